/*
 * Holds one imported standard curve: a concentration, its intensity series and baseline settings.
 * A back-reference to the owning assay exists only in memory and is left out of equality, cloning
 * of contents and serialization.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveItem : ICesModel<ImportedStdCurveItem>, ISerializable {
        // Schema 1
        // concentration, intensities, baselineStart, baselineEnd, baselineGradient

        private const int schema = 1;

        /// <summary>
        /// XML に保存しない
        /// </summary>
        public ImportedStdCurveAssay Assay { get; set; }

        public double Concentration { get; set; }
        /// <summary>
        /// GetSamplingCycleCount in ImportedStdCurveSetting takes its cycle count from the length
        /// of this array on the first curve.
        /// </summary>
        public double[] Intensities { get; set; }
        public short BaselineStart { get; set; }
        public short BaselineEnd { get; set; }
        public double BaselineGradient { get; set; }

        /// <summary>
        /// Defaults for a new curve; the serialization constructor does not come through here, so
        /// stored values replace them.
        /// </summary>
        public ImportedStdCurveItem(){
            this.BaselineStart = 3;
            this.BaselineEnd = 15;
            this.BaselineGradient = 0;
        }

        /// <summary>
        /// Assay is not compared, so curves from different assays that hold the same data count as
        /// equal.
        /// </summary>
        public bool AreEqual(ImportedStdCurveItem other) {
            if (this.Concentration != other.Concentration || this.BaselineStart != other.BaselineStart || this.BaselineEnd != other.BaselineEnd || this.BaselineGradient != other.BaselineGradient) return false;
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities)) return false;
            return true;
        }

        /// <summary>
        /// Only Intensities is copied; Assay is copied by reference, so the clone still points at
        /// the original owner.
        /// </summary>
        public ImportedStdCurveItem DeepClone() {
            ImportedStdCurveItem to = (ImportedStdCurveItem)this.MemberwiseClone();
            to.Intensities = ArrayHelper.DeepClone(this.Intensities);
            return to;
        }

        /// <summary>
        /// Assay is not read, so it is null after deserialization until it is set again.
        /// </summary>
        protected ImportedStdCurveItem(SerializationInfo info, StreamingContext context){
            this.Concentration = info.GetDouble("concentration");
            this.Intensities = info.GetValue<double[]>("intensities");
            this.BaselineStart = info.GetInt16("baselineStart");
            this.BaselineEnd = info.GetInt16("baselineEnd");
            this.BaselineGradient = info.GetDouble("baselineGradient");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("concentration", this.Concentration);
            info.AddValue("intensities", this.Intensities);
            info.AddValue("baselineStart", this.BaselineStart);
            info.AddValue("baselineEnd", this.BaselineEnd);
            info.AddValue("baselineGradient", this.BaselineGradient);
        }
    }
}
