/*
 * A serializable list of RawFlrData readings with a public lock object for callers that share it.
 * Cloning and equality are delegated to CesCollection's InternalClone and InternalEquals.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RawFlrDataCollection : CesCollection<RawFlrData>, ICesModel<RawFlrDataCollection>
    {
        /// <summary>
        /// 同步锁。
        /// </summary>
        public readonly object SyncObj = new object();

        public RawFlrDataCollection()
        {

        }

        #region ISerializable

        protected RawFlrDataCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion ISerializable

        /// <summary>
        /// Fills a fresh collection through InternalClone, so the result has its own SyncObj lock.
        /// </summary>
        public RawFlrDataCollection DeepClone()
        {
            var dest = new RawFlrDataCollection();
            InternalClone(dest);
            return dest;
        }

        public bool AreEqual(RawFlrDataCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
