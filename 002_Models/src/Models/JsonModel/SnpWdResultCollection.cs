/*
 * Holds a list of SNP well results. It serializes the list under the key wdResults and uses the
 * CesCollection helpers for cloning and equality. SnpResult creates one of these lazily and stores
 * its per-well results in it.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SnpWdResultCollection : CesCollection<SnpWdResult>, ICesModel<SnpWdResultCollection>
    {
        public SnpWdResultCollection()
        {
        }

        #region ISerializable 成员

        protected SnpWdResultCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("wdResults", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("wdResults", this);
        }

        #endregion

        #region ICesModel<SnpWdResultCollection> 成员

        public SnpWdResultCollection DeepClone()
        {
            SnpWdResultCollection clone = new SnpWdResultCollection();

            this.InternalClone(clone);

            return clone;
        }

        public bool AreEqual(SnpWdResultCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion
    }
}
