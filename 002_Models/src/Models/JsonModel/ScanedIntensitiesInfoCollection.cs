/*
 * Holds the per-step intensity records of a run, serialized under the "allStepIntensities" key.
 * Copying and comparison go through the base collection helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class ScanedIntensitiesInfoCollection : CesCollection<ScanedIntensitiesInfo>, ICesModel<ScanedIntensitiesInfoCollection>, ISerializable
    {
        /// <summary>
        /// The collection never locks this object itself. Code sharing an instance across threads
        /// must lock this same object for access to be serialized, and each clone gets its own new
        /// lock object.
        /// </summary>
        public readonly object SyncObj = new object();


        public ScanedIntensitiesInfoCollection()
            : base()
        {

        }


        #region Serialize relative

        protected ScanedIntensitiesInfoCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("allStepIntensities", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("allStepIntensities", this);
        }

        #endregion

        #region ICesModel<ScanedIntensitiesInfoCollection> Memebers

        public ScanedIntensitiesInfoCollection DeepClone()
        {
            ScanedIntensitiesInfoCollection clonedCollection = new ScanedIntensitiesInfoCollection();
            this.InternalClone(clonedCollection);
            return clonedCollection;
        }

        public bool AreEqual(ScanedIntensitiesInfoCollection other)
        {
            return this.InternalEquals(other, null);
        }

        #endregion
    }
}
