/*
 * A list of DyeCoe entries whose cloning and equality come from CesCollection, stored under the
 * key "dyeCoes".
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class DyeCoeCollection : CesCollection<DyeCoe>, ICesModel<DyeCoeCollection>
    {
        public DyeCoeCollection()
        {
        }

        protected DyeCoeCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("dyeCoes", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("dyeCoes", this);
        }

        #region ICesModel<DyeCoeCollection> Members

        public DyeCoeCollection DeepClone()
        {
            var clone = new DyeCoeCollection();
            // InternalClone fills the fresh collection from this one.
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(DyeCoeCollection other)
        {
            return InternalEquals(other);
        }

        #endregion
    }
}
