/*
 * List of imported assays stored under the key importedAssays; ImportedStdCurveSetting looks up
 * entries in it by AssayId, and cloning and equality come from the base collection.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveAssayCollection : CesCollection<ImportedStdCurveAssay>, ICesModel<ImportedStdCurveAssayCollection>, ISerializable {
        public ImportedStdCurveAssayCollection()
            : base() {
        }

        protected ImportedStdCurveAssayCollection(SerializationInfo info, StreamingContext context)
            : base() {
            info.ReadList("importedAssays", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddList("importedAssays", this);
        }

        /// <summary>
        /// Creates an empty collection and has the base class copy the items into it.
        /// </summary>
        public ImportedStdCurveAssayCollection DeepClone() {
            ImportedStdCurveAssayCollection to = new ImportedStdCurveAssayCollection();
            this.InternalClone(to);
            return to;
        }

        public bool AreEqual(ImportedStdCurveAssayCollection other) {
            return this.InternalEquals(other);
        }
    }
}
