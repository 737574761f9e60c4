/*
 * Top-level Ct analysis settings: the stages and step used, the algorithm name, a per-assay
 * settings collection, and an S-curve fitting switch. A new instance has an empty assay collection
 * and fitting enabled. AreEqual and DeepClone go down into the assay settings, and UsedStages is
 * copied only when it is not null.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CtAnalysisSetting : ICesModel<CtAnalysisSetting>, ISerializable
    {
        private const int schema = 4;

        public int[] UsedStages { get; set; }
        public int UsedStep { get; set; }
        public string AlgorithmName { get; set; }
        public CtAssayAnalysisSettingCollection AssaySettings { get; private set; }
        public bool IsSCurveFittingEnabled { get; set; }

        public CtAnalysisSetting()
        {
            AssaySettings = new CtAssayAnalysisSettingCollection();
            IsSCurveFittingEnabled = true;
        }

        public bool AreEqual(CtAnalysisSetting other)
        {
            if (IsSCurveFittingEnabled != other.IsSCurveFittingEnabled) return false;
            if (!UsedStages.AreEqual(other.UsedStages)) return false;
            if (UsedStep != other.UsedStep) return false;
            if (AlgorithmName != other.AlgorithmName) return false;
            if (!AssaySettings.AreEqual(other.AssaySettings)) return false;
            return true;
        }

        /// <summary>
        /// The assay settings are deep-cloned through their collection's DeepClone, so the clone
        /// shares no per-assay objects with the source.
        /// </summary>
        public CtAnalysisSetting DeepClone()
        {
            return new CtAnalysisSetting
            {
                AlgorithmName = AlgorithmName,
                IsSCurveFittingEnabled = IsSCurveFittingEnabled,
                UsedStages = UsedStages == null ? null : UsedStages.ToArray(),
                UsedStep = UsedStep,
                AssaySettings = AssaySettings.DeepClone(),
            };
        }

        #region 序列化

        /// <summary>
        /// The parameterless constructor is not run here. If the data has no sCurveFittingEnabled
        /// key, IsSCurveFittingEnabled stays false, unlike a newly constructed setting where it
        /// starts as true.
        /// </summary>
        protected CtAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            UsedStages = info.GetValue<int[]>("usedStages");
            UsedStep = info.GetValue<int>("usedStep");
            AlgorithmName = info.GetString("algorithmName");
            AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("assaySettings");

            try { IsSCurveFittingEnabled = info.GetBoolean("sCurveFittingEnabled"); }
            catch (Exception) { }
        }

        /// <summary>
        /// The write order differs from the read order. That is harmless because SerializationInfo
        /// looks values up by name.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("usedStages", UsedStages);
            info.AddValue("usedStep", UsedStep);
            info.AddValue("algorithmName", AlgorithmName);
            info.AddValue("sCurveFittingEnabled", IsSCurveFittingEnabled);
            info.AddValue("assaySettings", AssaySettings);
        }
        #endregion
    }
}
