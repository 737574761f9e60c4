/*
 * Keeps a serializable list of RawFlrData items under the single key "rawData". Cloning fills a
 * new collection through CesCollection's InternalClone, and element comparison goes through
 * InternalEquals.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RawFlrDataCollection : CesCollection<RawFlrData>, ICesModel<RawFlrDataCollection>,ISerializable
    {
        /// <summary>
        /// Lock object for callers. Each instance gets its own, including deep copies and
        /// deserialized ones, because the field initializer runs in every constructor.
        /// </summary>
        public readonly object SyncObj = new object();
        public RawFlrDataCollection()
        {
        }
        protected RawFlrDataCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("rawData", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("rawData", this);
        }

        public RawFlrDataCollection DeepClone()
        {
            var copy = new RawFlrDataCollection();
            InternalClone(copy);
            return copy;
        }


        public bool AreEqual(RawFlrDataCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
