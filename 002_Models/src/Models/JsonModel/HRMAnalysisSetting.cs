/*
 * Holds the HRM analysis settings: a reference well, whether multiple peaks are enabled, which
 * stage is used, and a collection of per-assay settings. Equality, cloning and serialization cover
 * all four, with the collection deep-copied and compared through CesModelHelper.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class HRMAnalysisSetting : ICesModel<HRMAnalysisSetting>
    {
        private const int schema = 3;

        public short ReferenceWellIndex { get; set; }

        public bool MultiPeakEnabled { get; set; }

        public short HRMUsedStageIndex { get; set; }

        public HRMAssayAnalysisSettingCollection HRMAssaySettings { get; set; }

        /// <summary>
        /// Defaults are well 0, multiple peaks on, stage index -1 and an empty per-assay
        /// collection.
        /// </summary>
        public HRMAnalysisSetting()
        {
            ReferenceWellIndex = 0;
            MultiPeakEnabled = true;
            HRMUsedStageIndex = -1;
            HRMAssaySettings = new HRMAssayAnalysisSettingCollection();
        }

        #region ICesModel<HRMAnalysisSetting> Members

        public bool AreEqual(HRMAnalysisSetting other)
        {
            // other must not be null; the checks stop at the first field that differs.
            if (ReferenceWellIndex != other.ReferenceWellIndex)
                return false;
            if (MultiPeakEnabled != other.MultiPeakEnabled)
                return false;
            if (HRMUsedStageIndex != other.HRMUsedStageIndex)
                return false;
            if (!CesModelHelper.AreEqual<HRMAssayAnalysisSettingCollection>(HRMAssaySettings, other.HRMAssaySettings, null))
                return false;

            return true;
        }

        public HRMAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies the value fields. The collection is then replaced with a deep
            // copy so the two instances don't share it.
            var clone = (HRMAnalysisSetting)MemberwiseClone();
            clone.HRMAssaySettings = CesModelHelper.DeepClone(HRMAssaySettings);
            return clone;
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Every entry is required, so a missing key makes loading fail. The defaults from the
        /// parameterless constructor do not apply on this path.
        /// </summary>
        protected HRMAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            MultiPeakEnabled = info.GetBoolean("multiPeakEnabled");
            HRMUsedStageIndex = info.GetInt16("hrmUsedStageIndex");
            HRMAssaySettings = info.GetValue<HRMAssayAnalysisSettingCollection>("hrmAssaySettings");
            ReferenceWellIndex = info.GetInt16("referenceWellIndex");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("multiPeakEnabled", MultiPeakEnabled);
            info.AddValue("hrmAssaySettings", HRMAssaySettings);
            info.AddValue("hrmUsedStageIndex", HRMUsedStageIndex);
            info.AddValue("referenceWellIndex", ReferenceWellIndex);
        }

        #endregion
    }
}
