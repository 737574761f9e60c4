/*
 * Collection of sample-level Ct results. It is stored under "scResults", compared position by
 * position, and deep-cloned item by item into a new collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CtScResultCollection : CesCollection<CtScResult>, ICesModel<CtScResultCollection>
    {
        public CtScResultCollection() { }

        #region 序列化

        protected CtScResultCollection(SerializationInfo info, StreamingContext context)
        {
            // The key must match the one written in GetObjectData.
            info.ReadList("scResults", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("scResults", this);
        }
        #endregion

        public CtScResultCollection DeepClone()
        {
            var results = new CtScResultCollection();
            InternalClone(results);
            return results;
        }

        public bool AreEqual(CtScResultCollection other)
        {
            return InternalEquals(other);
        }
    }
}
