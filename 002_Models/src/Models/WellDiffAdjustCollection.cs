/*
 * A serializable collection of WellDiffAdjust items. DeepClone fills a fresh empty instance
 * through the base InternalClone, and AreEqual forwards to the base InternalEquals.
 */
namespace PellaRa.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class WellDiffAdjustCollection : CesCollection<WellDiffAdjust>, ICesModel<WellDiffAdjustCollection>, ISerializable
    {
        public WellDiffAdjustCollection()
        {
        }

        /// <summary>
        /// Deserialization is handled wholly by the base CesCollection constructor.
        /// </summary>
        protected WellDiffAdjustCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public WellDiffAdjustCollection DeepClone()
        {
            WellDiffAdjustCollection newModel = new WellDiffAdjustCollection();
            this.InternalClone(newModel);
            return newModel;
        }

        public bool AreEqual(WellDiffAdjustCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
