/*
 * Immutable description of an instrument: a version byte, a plate type and a channel count, all
 * set once by a constructor. DeepClone builds a new instance from the same three values. AreEqual
 * compares the two bytes directly and the plate types through PlateType.AreEqual.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class InstrumentFeature : ICesModel<InstrumentFeature>, ISerializable
    {
        private readonly PlateType mPlateType;
        private readonly byte mVersion;
        private readonly byte mChannelCount;

        public PlateType PlateType { get { return mPlateType; } }
        public byte Version { get { return mVersion; } }
        public byte ChannelCount { get { return mChannelCount; } }

        public InstrumentFeature(byte version, PlateType plateType, byte channelCount)
        {
            mVersion = version;
            mChannelCount = channelCount;
            mPlateType = plateType;
        }

        public bool AreEqual(InstrumentFeature other)
        {
            return Version == other.Version
                && ChannelCount == other.ChannelCount
                && PlateType.AreEqual(other.PlateType);
        }

        public InstrumentFeature DeepClone()
        {
            return new InstrumentFeature(mVersion, mPlateType, mChannelCount);
        }

        #region ISerializable ≥…‘±
        private const int schema = 0x1;
        /// <summary>
        /// Readonly fields can be assigned here because this is a constructor, and the keys read
        /// match those that GetObjectData writes.
        /// </summary>
        protected InstrumentFeature(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");
            this.mVersion = info.GetByte("Version");
            
            this.mPlateType = info.GetValue<PlateType>("PlateType");
            this.mChannelCount = info.GetByte("ChannelCount");
        }

        /// <summary>
        /// Writes schema 1, followed by the three values under their property names.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Version", Version);
            info.AddValue("PlateType", PlateType);
            info.AddValue("ChannelCount", ChannelCount);
        }

        #endregion
    }
}
