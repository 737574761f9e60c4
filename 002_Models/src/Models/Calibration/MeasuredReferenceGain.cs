/*
 * A serializable collection of DyeReferenceGain built on CesCollection. Cloning and equality go
 * through the base class's InternalClone and InternalEquals, and the serialization constructor
 * passes straight through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class MeasuredReferenceGain : CesCollection<DyeReferenceGain>, ICesModel<MeasuredReferenceGain>, ISerializable
    {
        public MeasuredReferenceGain()
            : base()
        {
        }

        #region 序列化
        protected MeasuredReferenceGain(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region ICloneable 成员

        public MeasuredReferenceGain DeepClone()
        {
            // A fresh, empty collection is filled from this one by the base class.
            MeasuredReferenceGain clone = new MeasuredReferenceGain();
            InternalClone(clone);
            return clone;
        }

        #endregion

        #region IComparable<MeasuredReferenceGains> 成员

        public bool AreEqual(MeasuredReferenceGain other)
        {
            return base.InternalEquals(other);
        }

        #endregion
    }
}
