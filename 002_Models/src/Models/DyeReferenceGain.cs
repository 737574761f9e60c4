/*
 * A serializable record pairing a dye name with a channel byte and a gain byte, with
 * field-by-field equality and copying.
 */
namespace PellaRa.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class DyeReferenceGain : ICesModel<DyeReferenceGain>, ISerializable
    {
        private const int schema = 1;

        public string DyeName { get; set; }
        public byte Channel { get; set; }
        public byte Gain { get; set; }

        public DyeReferenceGain() { }

        public bool AreEqual(DyeReferenceGain other)
        {
            if (this.DyeName != other.DyeName
                || this.Channel != other.Channel
                || this.Gain != other.Gain)
                return false;
            return true;
        }

        public DyeReferenceGain DeepClone()
        {
            // A memberwise copy is enough for a deep clone, because the only fields are an
            // immutable string and two bytes, so the copy shares nothing mutable.
            return (DyeReferenceGain)this.MemberwiseClone();
        }

        protected DyeReferenceGain(SerializationInfo info, StreamingContext context)
        {
            var peek = info.GetInt32("schema");
            this.DyeName = info.GetString("DyeName");
            // Channel and Gain are stored as bytes, so each is limited to 0 through 255.
            this.Channel = info.GetByte("Channel");
            this.Gain = info.GetByte("Gain");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", DyeReferenceGain.schema);
            info.AddValue("DyeName", this.DyeName);
            info.AddValue("Channel", this.Channel);
            info.AddValue("Gain", this.Gain);
        }
    }
}
