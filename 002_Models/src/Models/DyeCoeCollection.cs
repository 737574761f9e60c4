/*
 * A serializable collection of DyeCoe items that takes storage, serialization, cloning and
 * equality from CesCollection. DeepClone creates an empty instance and lets InternalClone fill it,
 * and AreEqual forwards to InternalEquals.
 */
namespace PellaRa.LineGene.Models
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class DyeCoeCollection : CesCollection<DyeCoe>, ICesModel<DyeCoeCollection>, ISerializable
    {
        public DyeCoeCollection()
        {
        }

        protected DyeCoeCollection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public DyeCoeCollection DeepClone()
        {
            DyeCoeCollection newModel = new DyeCoeCollection();
            this.InternalClone(newModel);
            return newModel;
        }

        public bool AreEqual(DyeCoeCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
