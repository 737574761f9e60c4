/*
 * Describes a dye by name, instrument channel number and whether it is custom, with value
 * equality, cloning and serialization under the keys "name", "channel" and "custom".
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class Dye : ICesModel<Dye>
    {
        private const int schema = 1;

        public string Name { get; set; }

        public byte Channel { get; set; }

        /// <summary>
        /// Set only by the constructors, so it stays fixed after creation.
        /// </summary>
        public bool IsCustom { get; private set; }

        public Dye(string name, byte channel, bool isCustom)
        {
            Name = name;
            Channel = channel;
            IsCustom = isCustom;
        }

        #region ICesModel<Dye> Members

        public bool AreEqual(Dye other)
        {
            if (other == null)
                return false;

            return Name == other.Name && Channel == other.Channel && IsCustom == other.IsCustom;
        }

        public Dye DeepClone()
        {
            // A shallow copy is enough because every field is a string or a value type.
            return (Dye) MemberwiseClone();
        }

        #endregion

        #region ISerializable Members

        protected Dye(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("name");
            Channel = info.GetByte("channel");
            IsCustom = info.GetBoolean("custom");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", Name);
            info.AddValue("channel", Channel);
            info.AddValue("custom", IsCustom);
        }

        #endregion
    }
}
