/*
 * Holds the high-resolution melt analysis options for a run: the reference well, whether
 * multi-peak analysis is on, which HRM stage to use, and the per-assay HRM settings. The
 * constructor sets defaults and AreEqual compares every property. DeepClone starts from a
 * memberwise copy and then replaces the one reference member, the assay settings collection, with
 * its own clone. Serialization stores a schema number and all four values under fixed keys.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class HRMAnalysisSetting : ICesModel<HRMAnalysisSetting>, ISerializable
    {
        private const int schema = 3;

        /// <summary>
        /// Reference well index (base 0)
        /// </summary>
        public short ReferenceWellIndex { get; set; }

        /// <summary>
        /// Multi-Peak enabled
        ///  Called Multiple mutation Analysis in CFX Manager.
        /// </summary>
        public bool MultiPeakEnabled { get; set; }

        /// <summary>
        /// 使用的Hrm阶段的索引号. -1表示auto detect.
        /// </summary>
        public short HRMUsedStageIndex { get; set; }

        /// <summary>
        /// HRM Assay Analysis Settings 
        /// </summary>
        public HRMAssayAnalysisSettingCollection HRMAssaySettings { get; set; }

        public HRMAnalysisSetting()
        {
            // Defaults: reference well 0 (indices start at 0), multi-peak analysis on, stage index
            // -1 so the stage is detected automatically, and an empty assay settings collection
            // rather than null.
            ReferenceWellIndex = 0;
            MultiPeakEnabled = true;
            HRMUsedStageIndex = -1;
            HRMAssaySettings = new HRMAssayAnalysisSettingCollection();
        }

        public bool AreEqual(HRMAnalysisSetting other)
        {
            if (this.ReferenceWellIndex != other.ReferenceWellIndex)
                return false;

            if (this.MultiPeakEnabled != other.MultiPeakEnabled)
                return false;

            if (this.HRMUsedStageIndex != other.HRMUsedStageIndex)
                return false;

            if (!CesModelHelper.AreEqual(this.HRMAssaySettings, other.HRMAssaySettings))
                return false;
            return true;
        }

        public HRMAnalysisSetting DeepClone()
        {
            // MemberwiseClone already copies the three value-type properties. Only the collection
            // is a reference, so it is cloned separately to keep edits on the clone's assay
            // settings away from this instance.
            HRMAnalysisSetting newInstance = (HRMAnalysisSetting)this.MemberwiseClone();
            newInstance.HRMAssaySettings = CesModelHelper.DeepClone(this.HRMAssaySettings);
            return newInstance;
        }

        protected HRMAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            // Each value is read by key name, so the order here need not match GetObjectData. All
            // four keys are read for every stored version.
            MultiPeakEnabled = info.GetBoolean("MultiPeakEnabled");

            HRMUsedStageIndex = info.GetInt16("HRMUsedStageIndex");
            HRMAssaySettings = info.GetValue<HRMAssayAnalysisSettingCollection>("HRMAssaySettings");
            ReferenceWellIndex = info.GetInt16("ReferenceWellIndex");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("MultiPeakEnabled", MultiPeakEnabled);
            info.AddValue("HRMAssaySettings", HRMAssaySettings);
            info.AddValue("HRMUsedStageIndex", HRMUsedStageIndex);
            info.AddValue("ReferenceWellIndex", ReferenceWellIndex);
        }
    }
}
