/*
 * A serializable collection of ProportionSet built on CesCollection. Cloning and equality go
 * through the base class's InternalClone and InternalEquals, and the serialization constructor
 * passes straight through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ProportionCollection : CesCollection<ProportionSet>, ICesModel<ProportionCollection>, ISerializable
    {
        public ProportionCollection()
            : base()
        {
        }

        #region 序列化
        protected ProportionCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region ICloneable 成员

        public ProportionCollection DeepClone()
        {
            // A fresh, empty collection is filled from this one by the base class.
            ProportionCollection clone = new ProportionCollection();
            InternalClone(clone);
            return clone;
        }

        #endregion

        #region IComparable<ProportionCollection> 成员

        public bool AreEqual(ProportionCollection other)
        {
            return base.InternalEquals(other);
        }

        #endregion
    }
}
