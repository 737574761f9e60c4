/*
 * Typed collection of ScanedIntensitiesInfo items that adds the ICesModel contract on top of
 * CesCollection, with cloning and equality handled by the base class's InternalClone and
 * InternalEquals.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ScanedIntensitiesInfoCollection : CesCollection<ScanedIntensitiesInfo>, ICesModel<ScanedIntensitiesInfoCollection>, ISerializable
    {
        /// <summary>
        /// This object is created per instance, so a collection made by DeepClone gets its own lock
        /// object rather than sharing this one.
        /// </summary>
        public readonly object SyncObj = new object();

        public ScanedIntensitiesInfoCollection()
        { }

        protected ScanedIntensitiesInfoCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region ICesModel<ScanedIntensitiesInfoCollection> √Ê≥…‘±

        public ScanedIntensitiesInfoCollection DeepClone()
        {
            ScanedIntensitiesInfoCollection clone = new ScanedIntensitiesInfoCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(ScanedIntensitiesInfoCollection other)
        {
            return InternalEquals(other, null);
        }
        #endregion
    }
}
