/*
 * Describes a dye by name, channel number and custom flag, with equality over all three fields and
 * versioned serialization.
 */
using PellaRa.LineGene.Models;
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class Dye : ICesModel<Dye>, ISerializable
    {
        #region Static Members
        #endregion

        #region Consts Members
        private const Int32 schema = 1;
        #endregion

        #region Instance Members
        public String Name { get; set; }

        public Byte Channel { get; set; }

        /// <summary>
        /// Set only by the constructors, so it cannot change after creation.
        /// </summary>
        public Boolean IsCustom { get; private set; }
        #endregion

        #region Constructors
        public Dye(String name, Byte channel, Boolean isCustom = false)
        {
            this.Name = name;
            this.Channel = channel;
            this.IsCustom = isCustom;
        }
        #endregion

        #region Instance Methods
        public Boolean AreEqual(Dye other)
        {
            if (other == null)
                return false;

            return this.Name == other.Name &&
                this.Channel == other.Channel &&
                this.IsCustom == other.IsCustom;
        }


        /// <summary>
        /// A memberwise copy is enough, because the fields are a string, a byte and a bool, and
        /// none of them can be changed through the copy.
        /// </summary>
        public Dye DeepClone()
        {
            return (Dye)this.MemberwiseClone();
        }
        #endregion


        #region Extern Members
        /// <summary>
        /// The stored version is read, but no field depends on it, so all three keys must be
        /// present.
        /// </summary>
        protected Dye(SerializationInfo info, StreamingContext context)
        {
            var schema = info.GetInt32("schema");
            this.Name = info.GetString("Name");
            this.Channel = info.GetByte("Channel");
            this.IsCustom = info.GetBoolean("IsCustom");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Name", this.Name);
            info.AddValue("Channel", this.Channel);
            info.AddValue("IsCustom", this.IsCustom);
        }
        #endregion

    }
}
