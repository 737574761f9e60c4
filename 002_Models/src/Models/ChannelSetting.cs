/*
 * Holds per-channel wavelength ranges and a count of valid channels, with value equality, deep
 * copying and versioned ISerializable support. ChannelSetting owns an ordered list of
 * ChannelItemSetting entries and passes item comparison and cloning down to them. Both classes
 * write a schema number with their fields and read it back without acting on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ChannelSetting : ICesModel<ChannelSetting>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// This count is stored apart from Channels, and nothing here ties it to Channels.Count, so
        /// equality checks both.
        /// </summary>
        public byte ValidChannelCount { get; set;}
        public IList<ChannelItemSetting> Channels { get; private set; }

        public ChannelSetting()
        {
            Channels = new List<ChannelItemSetting>();
        }

        /// <summary>
        /// Items are compared by index, so two lists holding the same items in a different order
        /// are unequal. Expects a non-null other. The count check runs first, so the indexed loop
        /// never reads past the end of other.Channels.
        /// </summary>
        public bool AreEqual(ChannelSetting other)
        {
            if (this.ValidChannelCount != other.ValidChannelCount)
                return false;
            if (this.Channels.Count != other.Channels.Count)
                return false;
            for (int i = 0; i < Channels.Count; i++)
                if (!Channels[i].AreEqual(other.Channels[i]))
                    return false;

            return true;
        }

        public ChannelSetting DeepClone()
        {
            // Each item is cloned, so edits to the copy's channels leave the source untouched. The
            // private setter of Channels can be used here because this initializer is inside the
            // class.
            return new ChannelSetting()
            {
                ValidChannelCount = this.ValidChannelCount,
                Channels = this.Channels.Select(x=>x.DeepClone()).ToList(),
            };
        }

        #region  Serialization


        /// <summary>
        /// The special constructor is used to deserialize object.
        /// </summary>
        protected ChannelSetting(SerializationInfo info, StreamingContext context)
        {
            var schemaInfo = info.GetInt32("schema");// Never use it now.
            // Read order need not match write order, because SerializationInfo looks values up by
            // name.
            this.ValidChannelCount = info.GetByte("ValidChannelCount");
            this.Channels = new List<ChannelItemSetting>();
            info.ReadList("Channels", this.Channels);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ValidChannelCount", this.ValidChannelCount);
            info.AddList("Channels",this.Channels);
        }

        #endregion  Serialization
    }

    [Serializable]
    public class ChannelItemSetting : ICesModel<ChannelItemSetting>, ISerializable
    {

        private const int schema = 1;

        public byte Channel { get; set;}
        public int MinWaveLength { get; set; }
        public int MaxWaveLength { get; set; }

        public ChannelItemSetting()
        {

        }

        public bool AreEqual(ChannelItemSetting other)
        {
            return this.Channel == other.Channel && this.MinWaveLength == other.MinWaveLength && this.MaxWaveLength == other.MaxWaveLength;
        }

        public ChannelItemSetting DeepClone()
        {
            // A memberwise copy is a full deep copy here, because every field is a byte or an int.
            return (ChannelItemSetting)this.MemberwiseClone();
        }

        #region  Serialization


        /// <summary>
        /// The special constructor is used to deserialize object.
        /// </summary>
        protected ChannelItemSetting(SerializationInfo info, StreamingContext context)
        {
            var schemaInfo = info.GetInt32("schema");// Never use it now.           
            this.Channel = info.GetByte("Channel");
            this.MinWaveLength = info.GetInt32("MinWaveLength");
            this.MaxWaveLength = info.GetInt32("MaxWaveLength");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Channel", this.Channel);
            info.AddValue("MinWaveLength", this.MinWaveLength);
            info.AddValue("MaxWaveLength", this.MaxWaveLength);
        }

        #endregion  Serialization
    }
}
