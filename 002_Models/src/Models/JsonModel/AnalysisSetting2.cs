/*
 * Pairs a default negative-judgement setting with a collection of per-assay Ct settings. Both are
 * compared and deep-cloned pair by pair through CesModelHelper and stored under named keys.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 分析设置2
	/// </summary>
	[Serializable]
    public class AnalysisSetting2 : ICesModel<AnalysisSetting2>, ISerializable
    {
        private const int schema = 3;
        /// <summary>
        /// 默认阴阳性判断设置
        /// </summary>
        public NegativeJudgementSetting DefaultNegativeJudgementSetting { get; set; }
        /// <summary>
        /// 各个检测物的设置
        /// </summary>
        public CtAssayAnalysisSettingCollection AssaySettings { get; set; }

        public AnalysisSetting2()
        {

        }

        /// <summary>
        /// Returns false at the first differing property. other must not be null, because its
        /// properties are read directly.
        /// </summary>
        public bool AreEqual(AnalysisSetting2 other)
        {
            if (!CesModelHelper.AreEqual(DefaultNegativeJudgementSetting, other.DefaultNegativeJudgementSetting)) return false;
            if (!CesModelHelper.AreEqual(AssaySettings, other.AssaySettings)) return false;
            return true;
        }

        /// <summary>
        /// The constructor sets neither property, so both may be null and are handed to
        /// CesModelHelper as they are.
        /// </summary>
        public AnalysisSetting2 DeepClone()
        {
            return new AnalysisSetting2
            {
                DefaultNegativeJudgementSetting = CesModelHelper.DeepClone(DefaultNegativeJudgementSetting),
                AssaySettings = CesModelHelper.DeepClone(AssaySettings),
            };
        }

        #region Serializable Support
        protected AnalysisSetting2(SerializationInfo info, StreamingContext context)
        {
            DefaultNegativeJudgementSetting = info.GetValue<NegativeJudgementSetting>("defaultNegativeJudgementSetting");
            // A failure reading assaySettings is swallowed and leaves AssaySettings null. A
            // failure reading the default judgement setting above still propagates and aborts the
            // load.
            try
            {
                AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("assaySettings");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("defaultNegativeJudgementSetting", DefaultNegativeJudgementSetting);
            info.AddValue("assaySettings", AssaySettings);
        }
        #endregion
    }
}
