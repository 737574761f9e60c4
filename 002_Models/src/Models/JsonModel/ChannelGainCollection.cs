/*
 * Collection of ChannelGain items. It is stored under the key "gains", compared position by
 * position, and cloned item by item into a new collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class ChannelGainCollection : CesCollection<ChannelGain>, ICesModel<ChannelGainCollection>
    {
        public ChannelGainCollection() { }

        #region 序列化

        protected ChannelGainCollection(SerializationInfo info, StreamingContext context)
        {
            // Uses "gains" instead of the base "Items", so the key must match on both write and
            // read.
            info.ReadList("gains", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("gains", this);
        }

        #endregion

        public ChannelGainCollection DeepClone()
        {
            var results = new ChannelGainCollection();
            InternalClone(results);
            return results;
        }

        public bool AreEqual(ChannelGainCollection other)
        {
            return InternalEquals(other);
        }
    }
}
