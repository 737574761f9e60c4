using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 熔解曲线分析的分析设置模型类
    /// </summary>
    [Serializable]
    public class MeltAnalysisSetting : ICesModel<MeltAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// 模型的序列化架构版本
        /// </summary>
        private const int schema = 4;
        /// <summary>
        /// 获取或设置 峰类型（单峰/多峰）
        /// </summary>
        public bool MultiPeakEnabled { get; set; }

        /// <summary>
        /// Gets or sets the index of the used stage.
        /// </summary>
        /// <value>The index of the used stage.</value>
        public short UsedStageIndex { get; set; }

        /// <summary>
        /// Gets or sets the assay settings.
        /// </summary>
        /// <value>The assay settings.</value>
        public MeltAssayAnalysisSettingCollection AssaySettings { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="MeltAnalysisSetting"/> class.
        /// </summary>
        public MeltAnalysisSetting()
        {
            // These defaults must match the fallbacks in the deserialization constructor (-1 and
            // 1), which apply when older streams lack those fields.
            this.MultiPeakEnabled = true;
            this.UsedStageIndex = -1;

            DerivativeMethodKey = 1;
        }

        /// <summary>
        /// Gets or sets the derivative method key. 熔解统一数据拟合的方法Key
        /// </summary>
        /// <value>The derivative method key.</value>
        public short DerivativeMethodKey
        {
            get;
            set;
        }
        #region IDeepClone 成员
        /// <summary>
        /// other is dereferenced directly and must not be null.
        /// </summary>
        public bool AreEqual(MeltAnalysisSetting other)
        {
            if (this.MultiPeakEnabled != other.MultiPeakEnabled) return false;
            if (this.UsedStageIndex != other.UsedStageIndex) return false;
            if (this.DerivativeMethodKey != other.DerivativeMethodKey) return false;
            if (!CesModelHelper.AreEqual(this.AssaySettings, other.AssaySettings)) return false;

            return true;
        }

        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public MeltAnalysisSetting DeepClone()
        {
            // MemberwiseClone already copies the bool and short values. Only AssaySettings needs
            // its own deep copy; otherwise the clone and the original would share one collection.
            MeltAnalysisSetting obj = (MeltAnalysisSetting)this.MemberwiseClone();
            obj.AssaySettings = CesModelHelper.DeepClone(this.AssaySettings);

            return obj;
        }
        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected MeltAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            #region 反序列化

            // Each schema adds one field: 1 has only MultiPeakEnabled, 2 adds AssaySettings, 3
            // adds UsedStageIndex and 4 adds DerivativeMethodKey. Reading a name the stream lacks
            // throws, so each later field is guarded.
            int readerSchema = info.GetInt32("schema");

            this.MultiPeakEnabled = info.GetBoolean("MultiPeakEnabled");

            // For schema 1, AssaySettings stays null.
            if (readerSchema > 1)
                this.AssaySettings = info.GetValue<MeltAssayAnalysisSettingCollection>("AssaySettings");

            if (readerSchema > 2)
                this.UsedStageIndex = info.GetInt16("UsedStageIndex");
            else
                this.UsedStageIndex = -1;

            #endregion // 反序列化
            if (readerSchema > 3)
            {
                this.DerivativeMethodKey = info.GetInt16("DerivativeMethodKey");
            }
            else
            {
                this.DerivativeMethodKey = 1;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            #region 序列化
            // Always writes the current schema with every field. Adding a field means raising
            // schema and guarding its read above.
            info.AddValue("schema", schema);
            info.AddValue("MultiPeakEnabled", MultiPeakEnabled);
            info.AddValue("AssaySettings", AssaySettings);
            info.AddValue("UsedStageIndex", UsedStageIndex);
            info.AddValue("DerivativeMethodKey", DerivativeMethodKey);


            #endregion // 序列化
        }
        #endregion // ISerializable 成员
    }
}
