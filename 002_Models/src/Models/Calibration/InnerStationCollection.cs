/*
 * A serializable collection of InnerStationInfo built on CesCollection. Cloning and equality go
 * through the base class's InternalClone and InternalEquals, and the serialization constructor
 * passes straight through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class InnerStationCollection : CesCollection<InnerStationInfo>, ICesModel<InnerStationCollection>, ISerializable
    {
        public InnerStationCollection()
            : base()
        {
        }

        #region 序列化
        protected InnerStationCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region ICloneable 成员

        public InnerStationCollection DeepClone()
        {
            // A fresh, empty collection is filled from this one by the base class.
            InnerStationCollection clone = new InnerStationCollection();
            InternalClone(clone);
            return clone;
        }

        #endregion

        #region IComparable<InnerStationCollection> 成员

        public bool AreEqual(InnerStationCollection other)
        {
            return base.InternalEquals(other);
        }

        #endregion
    }
}
