/*
 * Holds the analysis parameters that apply across assays: a default negative-judgement setting and
 * a collection of per-assay Ct settings. Equality and deep cloning hand each property to
 * CesModelHelper. Custom serialization stores a schema number, so streams older than schema 3
 * still load, just without the assay settings.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;
using System.Security.Permissions;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Store the parametes used for analysis
    /// </summary>
    [Serializable]
    public class AnalysisSetting2 : ICesModel<AnalysisSetting2>, ISerializable
    {
        /// <summary>
        /// Current version written out; the deserializing constructor reads AssaySettings back only
        /// when the stored version is above 2.
        /// </summary>
        private const int schema = 3;

        /// <summary>
        /// default negative judgement method
        /// </summary>
        public NegativeJudgementSetting DefaultNegativeJudgementSetting { get; set; }

        public CtAssayAnalysisSettingCollection AssaySettings { get; set; }

        public AnalysisSetting2()
        {

        }

        public bool AreEqual(AnalysisSetting2 other)
        {
            if (!CesModelHelper.AreEqual(this.DefaultNegativeJudgementSetting, other.DefaultNegativeJudgementSetting))
                return false;
            if (!CesModelHelper.AreEqual(this.AssaySettings, other.AssaySettings))
                return false;
            return true;
        }

        public AnalysisSetting2 DeepClone()
        {
            return new AnalysisSetting2()
            {
                DefaultNegativeJudgementSetting = CesModelHelper.DeepClone(DefaultNegativeJudgementSetting),
                AssaySettings = CesModelHelper.DeepClone(AssaySettings)
            };
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected AnalysisSetting2(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            DefaultNegativeJudgementSetting = info.GetValue<NegativeJudgementSetting>("DefaultNegativeJudgementSetting");
            // Streams from schemas 1 and 2 carry no AssaySettings key, so the collection stays
            // null for them and callers must handle that after loading such data.
            if (version > 2)
            {
                AssaySettings = info.GetValue<CtAssayAnalysisSettingCollection>("AssaySettings");
            }
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes both keys along with schema 3, so a stream saved here is read back in
            // full.
            info.AddValue("schema", schema);
            info.AddValue("DefaultNegativeJudgementSetting", DefaultNegativeJudgementSetting);
            info.AddValue("AssaySettings", AssaySettings);
        }
    }
}
