/*
 * Top-level HRM result container wrapping one lazily created collection of per-channel results;
 * the field stays null until AssayResults is first read.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMResult : ICesModel<HRMResult>, ISerializable {
        private HRMAssayResultCollection _assayResults;

        private const int schema = 1;

        public HRMAssayResultCollection AssayResults { get { if (_assayResults == null) _assayResults = new HRMAssayResultCollection(); return _assayResults; } }

        public HRMResult() {
        }

        /// <summary>
        /// Empties the existing collection in place and creates none, so other references to it see
        /// the change.
        /// </summary>
        public void Clear() {
            if (_assayResults != null) _assayResults.Clear();
        }

        public bool AreEqual(HRMResult other) {
            if (!CesModelHelper.AreEqual(this._assayResults, other._assayResults)) return false;
            return true;
        }

        /// <summary>
        /// The object initializer may set the private field because it runs inside the same class.
        /// </summary>
        public HRMResult DeepClone() {
            return new HRMResult() {
                _assayResults = CesModelHelper.DeepClone(this._assayResults),
            };
        }

        protected HRMResult(SerializationInfo info, StreamingContext context) {
            this._assayResults = info.GetValue<HRMAssayResultCollection>("assayResults");
        }

        /// <summary>
        /// Writes the raw field, so a container whose AssayResults was never read stores null here.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("assayResults", this._assayResults);
        }
    }
}
