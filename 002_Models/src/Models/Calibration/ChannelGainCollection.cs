/*
 * A serializable collection of ChannelGain built on CesCollection. Cloning and equality go through
 * the base class's InternalClone and InternalEquals, and the serialization constructor passes
 * straight through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ChannelGainCollection : CesCollection<ChannelGain>, ICesModel<ChannelGainCollection>, ISerializable
    {
        public ChannelGainCollection()
            : base()
        {
        }

        #region 序列化
        protected ChannelGainCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region ICloneable 成员

        public ChannelGainCollection DeepClone()
        {
            // A fresh, empty collection is filled from this one by the base class.
            ChannelGainCollection clone = new ChannelGainCollection();
            InternalClone(clone);
            return clone;
        }

        #endregion

        #region IComparable<ChannelGainCollection> 成员

        public bool AreEqual(ChannelGainCollection other)
        {
            return base.InternalEquals(other);
        }

        #endregion
    }
}
