/*
 * List of standard curves belonging to one imported assay, stored under the key curves. Its order
 * matters, because ImportedStdCurveSetting maps flat indexes onto positions in this list.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveCollection : CesCollection<ImportedStdCurveItem>, ICesModel<ImportedStdCurveCollection>, ISerializable {
        public ImportedStdCurveCollection()
            : base() {
        }

        protected ImportedStdCurveCollection(SerializationInfo info, StreamingContext context)
            : base() {
            // This key must stay in step with the one written in GetObjectData below.
            info.ReadList("curves", this);
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddList("curves", this);
        }

        public ImportedStdCurveCollection DeepClone() {
            ImportedStdCurveCollection to = new ImportedStdCurveCollection();
            this.InternalClone(to);
            return to;
        }

        public bool AreEqual(ImportedStdCurveCollection other) {
            return this.InternalEquals(other);
        }
    }
}
