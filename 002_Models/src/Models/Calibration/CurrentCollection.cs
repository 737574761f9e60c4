/*
 * A serializable collection of CurrentInfo built on CesCollection. Cloning and equality go through
 * the base class's InternalClone and InternalEquals, and serialization is handled entirely by the
 * base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class CurrentCollection : CesCollection<CurrentInfo>, ICesModel<CurrentCollection>, ISerializable
    {
        public CurrentCollection()
            : base()
        {
        }

        #region 序列化
        protected CurrentCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region ICloneable 成员

        public CurrentCollection DeepClone()
        {
            // A fresh, empty collection is filled from this one by the base class.
            CurrentCollection clone = new CurrentCollection();
            InternalClone(clone);
            return clone;
        }

        #endregion

        #region IComparable<CurrentCollection> 成员

        public bool AreEqual(CurrentCollection other)
        {
            return base.InternalEquals(other);
        }

        #endregion
    }
}
