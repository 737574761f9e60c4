/*
 * Holds an ordered list of samples, serialized under the "samples" key. Copying and comparison go
 * through the base collection's InternalClone and InternalEquals helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SampleCollection : CesCollection<Sample>, ICesModel<SampleCollection>, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SampleCollection"/> class.
        /// </summary>
        public SampleCollection()
        {
        }


        #region Serialize relative

        protected SampleCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("samples", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("samples", this);
        }

        #endregion

        #region ICesModel<SampleCollection> Memebers

        public SampleCollection DeepClone()
        {
            // The clone starts empty, and InternalClone fills it from this collection.
            SampleCollection clonedCollection = new SampleCollection();
            this.InternalClone(clonedCollection);
            return clonedCollection;
        }

        public bool AreEqual(SampleCollection other)
        {
            return this.InternalEquals(other, null);
        }

        #endregion
    }
}
