/*
 * Describes one imported assay, identified by a numeric AssayId, with detector, dye and assay
 * names and its list of standard curves. The curve list is created in the constructor, replaced by
 * a deep copy when cloning, and taken from the stored data when deserializing.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveAssay : ICesModel<ImportedStdCurveAssay>, ISerializable {
        // Schema 1
        // assayId, detectorName, dyeName, assayName, curves

        private const int schema = 1;

        /// <summary>
        /// Matched against ImportedStdCurveUsedAssay.ImportedAssayId to link a used assay to this
        /// imported one.
        /// </summary>
        public short AssayId { get; set; }
        public string DetectorName { get; set; }
        public string DyeName { get; set; }
        public string AssayName { get; set; }
        /// <summary>
        /// The private setter keeps the list instance under this class's control; callers edit its
        /// contents, not the reference.
        /// </summary>
        public ImportedStdCurveCollection Curves { get; private set; }

        public ImportedStdCurveAssay() {
            this.Curves = new ImportedStdCurveCollection();
        }

        public bool AreEqual(ImportedStdCurveAssay other) {
            if (this.AssayId != other.AssayId || this.DetectorName != other.DetectorName || this.DyeName != other.DyeName || this.AssayName != other.AssayName) return false;
            // The key and names are compared first, then each curve through the list's own
            // AreEqual.
            if (!this.Curves.AreEqual(other.Curves)) return false;
            return true;
        }

        public ImportedStdCurveAssay DeepClone() {
            ImportedStdCurveAssay to = (ImportedStdCurveAssay)this.MemberwiseClone();
            to.Curves = this.Curves.DeepClone();
            return to;
        }

        protected ImportedStdCurveAssay(SerializationInfo info, StreamingContext context)
            : base() {
            this.AssayId = info.GetInt16("assayId");
            this.DetectorName = info.GetString("detectorName");
            this.DyeName = info.GetString("dyeName");
            this.AssayName = info.GetString("assayName");
            // The serialization constructor does not run the public one, so Curves here is
            // whatever list was stored.
            this.Curves = info.GetValue<ImportedStdCurveCollection>("curves");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("assayId", this.AssayId);
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("dyeName", this.DyeName);
            info.AddValue("assayName", this.AssayName);
            info.AddValue("curves", this.Curves);
        }
    }
}
