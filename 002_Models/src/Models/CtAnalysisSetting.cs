/*
 * Holds the Ct analysis choices: stages, step, algorithm name, S-curve fitting flag and per-assay
 * settings. It supports value comparison, a deep copy and versioned serialization. The reading
 * constructor accepts older schema numbers and fills in defaults for fields those versions lacked.
 * Writing always emits schema 4 with every field.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Models.Serialization;
using System.Linq;

namespace PellaRa.LineGene.Models
{
    [Serializable()]
    public class CtAnalysisSetting : ICesModel<CtAnalysisSetting>, System.Runtime.Serialization.ISerializable
    {
        #region constructor

        public CtAnalysisSetting()
        {
            // AssaySettings has a private setter, so the collection created here is the one
            // callers fill. It is replaced only by cloning or deserialization.
            AssaySettings = new CtAssayAnalysisSettingCollection();
            IsSCurveFittingEnabled = true;
        }

        #endregion

        #region public properties

        public int[] UsedStages { get; set; }

        public int UsedStep { get; set; }

        public string AlgorithmName { get; set; }

        public bool IsSCurveFittingEnabled { get; set; }

        public CtAssayAnalysisSettingCollection AssaySettings { get; private set; }

        #endregion

        #region public methods

        public bool AreEqual(CtAnalysisSetting other)
        {
            if (this.IsSCurveFittingEnabled != other.IsSCurveFittingEnabled) return false;
            else if (!PellaRa.LineGene.Commons.ArrayHelper.AreEqual(this.UsedStages, other.UsedStages)) return false;
            else if (this.UsedStep != other.UsedStep) return false;
            else if (this.AlgorithmName != other.AlgorithmName) return false;
            else if (!this.AssaySettings.AreEqual(other.AssaySettings)) return false;
            else return true;
        }

        public CtAnalysisSetting DeepClone()
        {
            // UsedStages is copied with ToArray so the clone never shares the array, and a null
            // array stays null. AssaySettings is cloned through its own DeepClone.
            return new CtAnalysisSetting()
            {
                AlgorithmName = this.AlgorithmName,
                IsSCurveFittingEnabled = this.IsSCurveFittingEnabled,
                UsedStages = this.UsedStages == null ? null : this.UsedStages.ToArray(),
                UsedStep = this.UsedStep,
                AssaySettings = this.AssaySettings.DeepClone()
            };
        }

        #endregion

        #region Serialization

        protected CtAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");
            this.UsedStages = info.GetValue<int[]>("UsedStages");
            // Files older than schema 4 carry no step, so UsedStep becomes -1.
            if (schema > 3)
                this.UsedStep = info.GetValue<int>("UsedStep");
            else
                this.UsedStep = -1;
            this.AlgorithmName = info.GetString("AlgorithmName");
            // Schemas 1 and 2 stored the same collection under the key DetectorSettings, so those
            // files are read from that key.
            if (schema > 2)
                this.AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("AssaySettings");
            else
                this.AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("DetectorSettings");
            // Schema 1 files have no fitting flag and fall back to true, which matches the default
            // set by the public constructor.
            if (schema > 1)
                this.IsSCurveFittingEnabled = info.GetBoolean("IsSCurveFittingEnabled");
            else
                this.IsSCurveFittingEnabled = true;
        }

        /// <summary>
        /// Raise this when a field is added, and branch on it in the reading constructor so files
        /// written with a lower number still load.
        /// </summary>
        const int schema = 4;
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("UsedStages", this.UsedStages);
            info.AddValue("UsedStep", this.UsedStep);
            info.AddValue("AlgorithmName", this.AlgorithmName);
            info.AddValue("IsSCurveFittingEnabled", this.IsSCurveFittingEnabled);
            info.AddValue("AssaySettings", this.AssaySettings);
        }

        #endregion
    }
}
