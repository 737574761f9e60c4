/*
 * Keeps an experiment's imported standard-curve data: the imported assays with their curves, and
 * the used assays that refer to them by id. The curves of all used assays, taken in UsedAssays
 * order and each assay's curve order, form one flat run of extra well indexes.
 * GetImportedStdCurveAndUsedAssay turns such an index into a used assay and curve, and
 * GetExWellIndex turns them back; both walk UsedAssays and resolve each entry through
 * GetImportedAssay.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveSetting : ICesModel<ImportedStdCurveSetting>, ISerializable {
        private ImportedStdCurveAssayCollection _importedAssays;
        private ImportedStdCurveUsedAssayCollection _usedAssays;

        // Schema 1
        // experimentName, fileName, importedAssays, usedAssays
        // Schema 2
        // ImportedStdCurveAssay に assayId が追加された。
        private const int schema = 2;

        public string ExperimentName { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Created on first read; AreEqual and DeepClone use the fields directly, while
        /// GetObjectData goes through these properties, so untouched collections are stored as
        /// empty ones.
        /// </summary>
        public ImportedStdCurveAssayCollection ImportedAssays { get { if (_importedAssays == null) _importedAssays = new ImportedStdCurveAssayCollection(); return _importedAssays; } }
        public ImportedStdCurveUsedAssayCollection UsedAssays { get { if (_usedAssays == null) _usedAssays = new ImportedStdCurveUsedAssayCollection(); return _usedAssays; } }

        public ImportedStdCurveSetting() {
        }

        public bool AreEqual(ImportedStdCurveSetting other) {
            if (this.ExperimentName != other.ExperimentName || this.FileName != other.FileName) return false;
            if (!CesModelHelper.AreEqual(this._importedAssays, other._importedAssays)) return false;
            if (!CesModelHelper.AreEqual(this._usedAssays, other._usedAssays)) return false;
            return true;
        }

        public ImportedStdCurveSetting DeepClone() {
            ImportedStdCurveSetting to = (ImportedStdCurveSetting)this.MemberwiseClone();
            to._importedAssays = CesModelHelper.DeepClone(this._importedAssays);
            to._usedAssays = CesModelHelper.DeepClone(this._usedAssays);
            return to;
        }

        protected ImportedStdCurveSetting(SerializationInfo info, StreamingContext context) {
            // SerializationInfo.GetString throws when a name is missing, so the names keep
            // whatever was read before the failure (null when nothing was) and reading goes on
            // with the collections.
            try {
                this.ExperimentName = info.GetString("experimentName");
                this.FileName = info.GetString("fileName");
            }
            catch (Exception) {
            }

            this._importedAssays = info.GetValue<ImportedStdCurveAssayCollection>("importedAssays");
            this._usedAssays = info.GetValue<ImportedStdCurveUsedAssayCollection>("usedAssays");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("experimentName", this.ExperimentName);
            info.AddValue("fileName", this.FileName);
            info.AddValue("importedAssays", this.ImportedAssays);
            info.AddValue("usedAssays", this.UsedAssays);
        }

        /// <summary>
        /// Wrapper that runs the shared lookup and keeps only one of its two outputs;
        /// GetImportedStdCurve below does the same for the other.
        /// </summary>
        public ImportedStdCurveUsedAssay GetUsedAssay(int exWellIndex) {
            ImportedStdCurveItem importedStdCurve;
            ImportedStdCurveUsedAssay usedAssay;
            this.GetImportedStdCurveAndUsedAssay(exWellIndex, out importedStdCurve, out usedAssay);
            return usedAssay;
        }

        public ImportedStdCurveItem GetImportedStdCurve(int exWellIndex) {
            ImportedStdCurveItem importedStdCurve;
            ImportedStdCurveUsedAssay usedAssay;
            this.GetImportedStdCurveAndUsedAssay(exWellIndex, out importedStdCurve, out usedAssay);
            return importedStdCurve;
        }

        /// <summary>
        /// Walks the used assays, subtracting each one's curve count until the index falls inside
        /// an assay. Example: used assays with 3 and 2 curves and index 4 skip the first (4 becomes
        /// 1) and return curve 1 of the second. An index at or past the total leaves both outputs
        /// null.
        /// </summary>
        public void GetImportedStdCurveAndUsedAssay(int exWellIndex, out ImportedStdCurveItem importedStdCurve, out ImportedStdCurveUsedAssay usedAssay) {
            importedStdCurve = null;
            usedAssay = null;
            foreach (ImportedStdCurveUsedAssay item in this.UsedAssays) {
                ImportedStdCurveAssay importedAssay = this.GetImportedAssay(item);
                int count = importedAssay.Curves.Count;
                if (exWellIndex >= count) {
                    exWellIndex -= count;
                    continue;
                }
                importedStdCurve = importedAssay.Curves[exWellIndex];
                usedAssay = item;
                break;
            }
        }

        /// <summary>
        /// Returns the flat index of the used assay's first curve by summing the curve counts of
        /// the entries before it; with counts 3 and 2, the second used assay starts at 3. Matching
        /// is by reference, so an equal but different instance is not found and ends in the Unknown
        /// exception.
        /// </summary>
        public int GetExWellIndex(ImportedStdCurveUsedAssay usedAssay) {
            int exWellIndex = 0;
            foreach (ImportedStdCurveUsedAssay item in this.UsedAssays) {
                if (usedAssay == item) return exWellIndex;

                ImportedStdCurveAssay importedAssay = this.GetImportedAssay(item);
                if (importedAssay == null) { throw new Exception("Cannot find imported assay."); }
                exWellIndex += importedAssay.Curves.Count;
            }
            throw new Exception("Unknown ImportedStdCurveUsedAssay.");
        }

        /// <summary>
        /// Adds the curve's position within its imported assay to the assay's starting index, so
        /// with a starting index of 3 the second curve maps to 4.
        /// </summary>
        public int GetExWellIndex(ImportedStdCurveUsedAssay usedAssay, ImportedStdCurveItem importedStdCurve) {
            ImportedStdCurveAssay importedAssay = this.GetImportedAssay(usedAssay);
            return this.GetExWellIndex(usedAssay) + importedAssay.Curves.IndexOf(importedStdCurve);
        }

        /// <summary>
        /// The count comes from the first imported assay, in ImportedAssays order, that has any
        /// curves, using the length of its first curve's intensities; with no curves anywhere the
        /// result is 0.
        /// </summary>
        public int GetSamplingCycleCount() {
            ImportedStdCurveAssay importedAssay = this.ImportedAssays.Where(x => x.Curves.Count > 0).FirstOrDefault();
            if (importedAssay == null) return 0;
            return importedAssay.Curves.First().Intensities.Count();
        }

        /// <summary>
        /// Links by id and returns the first imported assay whose AssayId equals the used assay's
        /// ImportedAssayId, or null when none does.
        /// </summary>
        public ImportedStdCurveAssay GetImportedAssay(ImportedStdCurveUsedAssay usedAssay) {
            return this.ImportedAssays.FirstOrDefault(x => x.AssayId == usedAssay.ImportedAssayId);
        }
    }
}
