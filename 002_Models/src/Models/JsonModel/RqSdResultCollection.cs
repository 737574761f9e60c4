/*
 * Keeps a serializable list of RqSdResult items under the key "sdResults". Cloning fills a fresh
 * collection through CesCollection's InternalClone, and element comparison goes through
 * InternalEquals.
 */
using System;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RqSdResultCollection : CesCollection<RqSdResult>, ICesModel<RqSdResultCollection>, ISerializable
    {
        public RqSdResultCollection()
        {
        }

        #region Serialization

        protected RqSdResultCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("sdResults", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("sdResults", this);
        }
        #endregion


        public RqSdResultCollection DeepClone()
        {
            var copy = new RqSdResultCollection();
            InternalClone(copy);
            return copy;
        }


        /// <summary>
        /// The null second argument is passed to InternalEquals as-is, the same way in each
        /// collection type here.
        /// </summary>
        public bool AreEqual(RqSdResultCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
