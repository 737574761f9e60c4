/*
 * A serializable list of Sample items that clones into a new instance and compares itself with
 * another through the CesCollection base helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class SampleCollection : CesCollection<Sample>, ICesModel<SampleCollection>, ISerializable
    {
        public SampleCollection()
            : base()
        {
        }

        #region ISerializable 成员

        protected SampleCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public SampleCollection DeepClone()
        {
            var target = new SampleCollection();
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(SampleCollection other)
        {
            return this.InternalEquals(other);
        }
    }
}
