/*
 * A serializable collection of StandardCurveResult built on CesCollection that adds lookup by
 * assay. Cloning and equality both go through the base class's InternalClone and InternalEquals.
 * The serialization constructor passes straight through to the base.
 */
using System;
using System.Linq;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 标曲集合
    /// </summary>
    [Serializable]
    public class StandardCurveResultCollection : CesCollection<StandardCurveResult>, ICesModel<StandardCurveResultCollection>, System.Runtime.Serialization.ISerializable
    {
        public StandardCurveResultCollection()
            : base()
        {
        }

        /// <summary>
        /// Matches on channel and detector name only, not on assay name. Returns the first match in
        /// collection order, or null when there is none, so a second result for the same channel
        /// and detector is never found.
        /// </summary>
        public StandardCurveResult Find(Assay assay)
        {
           return this.Where(x => x.ChannelIndex == assay.ChannelIndex && x.DetectorName == assay.Detector.Name).FirstOrDefault();
        }

        #region 序列化

        protected StandardCurveResultCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        #endregion

        #region ICloneable 成员

        public StandardCurveResultCollection DeepClone()
        {
            StandardCurveResultCollection clone = new StandardCurveResultCollection();
            // The new, empty collection is filled from this one by the base class.
            InternalClone(clone);
            return clone;
        }

        #endregion

        #region IComparable<StandardCurveResultCollection> 成员

        public bool AreEqual(StandardCurveResultCollection other)
        {
            return base.InternalEquals(other);
        }

        #endregion
    }
}
