/*
 * Holds the standard curve results for several assays. Lookups match on channel index and detector
 * name. The collection serializes under the key standardResults and uses the CesCollection helpers
 * for cloning and equality.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class StandardCurveResultCollection : CesCollection<StandardCurveResult>, ICesModel<StandardCurveResultCollection>
    {
        public StandardCurveResultCollection()
        {
        }

        /// <summary>
        /// Returns the first result whose channel and detector name match the assay, or null if
        /// none does. AssayName is not part of the match, so two results that share a channel and a
        /// detector are told apart only by their order.
        /// </summary>
        public StandardCurveResult Find(Assay assay)
        {
            return this.Where(x => x.ChannelIndex == assay.ChannelIndex &&
                x.DetectorName == assay.Detector.Name).FirstOrDefault();
        }

        #region ISerializable 成员

        protected StandardCurveResultCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("standardResults", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("standardResults", this);
        }

        #endregion

        #region ICesModel<StandardCurveResultCollection> 成员

        public StandardCurveResultCollection DeepClone()
        {
            StandardCurveResultCollection clone = new StandardCurveResultCollection();

            this.InternalClone(clone);

            return clone;
        }

        public bool AreEqual(StandardCurveResultCollection other)
        {
            return this.InternalEquals(other, null);
        }

        #endregion
    }
}
