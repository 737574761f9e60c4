/*
 * A serializable collection of PMTInfo items built on CesCollection. DeepClone builds an empty
 * instance for the base InternalClone to fill, and AreEqual relies on the base InternalEquals, so
 * the item comparison rules live there.
 */
namespace PellaRa.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class PMTInfoCollection : CesCollection<PMTInfo>, ICesModel<PMTInfoCollection>, ISerializable
    {
        public PMTInfoCollection()
        {
        }

        protected PMTInfoCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public PMTInfoCollection DeepClone()
        {
            PMTInfoCollection newModel = new PMTInfoCollection();
            this.InternalClone(newModel);
            return newModel;
        }

        public bool AreEqual(PMTInfoCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
