/*
 * Wraps a collection of per-sample, per-detector RQ results. The collection is created on the
 * first read of SdResults, so callers never get null from that property. Cloning, equality and
 * serialization work on the backing field directly, so they can see and carry a null collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RqResult : ICesModel<RqResult>, ISerializable
    {
        private RqSdResultCollection _sdResults;
        public RqSdResultCollection SdResults
        {
           
            get
            {
                if (_sdResults == null)
                    _sdResults = new RqSdResultCollection();
                return _sdResults;
            }
        }
        private const int schema = 1;
        public RqResult()
        {
            
        }
        /// <summary>
        /// Only empties an existing collection; it does not create one.
        /// </summary>
        public void Clear()
        {
            if (_sdResults != null)
                _sdResults.Clear();
        }

        public bool AreEqual(RqResult other)
        {
            if (
                !CesModelHelper.AreEqual(_sdResults, other._sdResults, null)
            )
            {
                return false;
            }

            return true;
        }

        public RqResult DeepClone()
        {
            return new RqResult
            {
                _sdResults = CesModelHelper.DeepClone(_sdResults),
            };
        }
        #region Serialization
        protected RqResult(SerializationInfo info, StreamingContext context)
        {
            
               // If null was stored, _sdResults stays null until SdResults is next read.
               _sdResults = info.GetValue<RqSdResultCollection>("sdResults");
            
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("sdResults", _sdResults);
        }
        #endregion
    }
}
