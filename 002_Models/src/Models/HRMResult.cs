/*
 * Top-level HRM result holding one collection of per-channel results, created on first read. Clear
 * empties that collection only if it already exists, so it never allocates one. Equality, cloning
 * and serialization all work on the backing field, so none of them creates an empty collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// HRM结果
    /// </summary>
    [Serializable]
    public class HRMResult : ICesModel<HRMResult>, ISerializable
    {
        private const int schema = 1;

        // included in Schema 1
        private HRMAssayResultCollection _assayResults;
        public HRMAssayResultCollection AssayResults
        {
            get
            {
                if (_assayResults == null)
                    _assayResults = new HRMAssayResultCollection();

                return _assayResults;
            }
        }

        public HRMResult()
        {
        }

        public void Clear()
        {
            // Keeps the same collection instance, so references obtained earlier from AssayResults
            // see it emptied.
            if (_assayResults != null)
                _assayResults.Clear();
        }

        public bool AreEqual(HRMResult other)
        {
            if (!CesModelHelper.AreEqual(this._assayResults, other._assayResults))
                return false;
            return true;
        }

        public HRMResult DeepClone()
        {
            // The initializer can set the private field because it is inside the class; going
            // through the read-only property would not allow assignment.
            return new HRMResult()
                 {
                     _assayResults = CesModelHelper.DeepClone(this._assayResults)
                 };
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected HRMResult(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            this._assayResults = info.GetValue<HRMAssayResultCollection>("AssayResults");
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("AssayResults", this._assayResults);
        }
    }
}
