/*
 * Holds the Ct analysis settings for one assay: threshold and baseline modes and values, plus
 * per-well baseline overrides. The identifying properties (detector name, channel, assay name,
 * tube) read live from the linked Assay when one is set and fall back to stored fields otherwise.
 * DeepClone and serialization copy those live values into the fields, so a clone or a reloaded
 * object keeps its identity without the Assay link. Equality ignores the threshold value while the
 * threshold is automatic, and ignores the baseline range while the baseline is automatic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class CtAssayAnalysisSetting : ICesModel<CtAssayAnalysisSetting>, ISerializable
    {
        /// <summary>
        /// Schema 2 added AssayName and schema 3 added TubeName. The reading constructor checks the
        /// stored number so it can load older data.
        /// </summary>
        const int schema = 3;

        private string _detectorName;
        /// <summary>
        /// 检测器名称
        /// </summary>
        public string DetectorName
        {
            get
            {
                // Unlike the other identity getters, a stored name wins here. The Assay's detector
                // name is used only when the field is null, and in that case Assay.Detector must
                // not be null.
                if (_detectorName == null && this.Assay != null) return this.Assay.Detector.Name;
                return _detectorName;
            }
            set
            {
                _detectorName = value;
            }
        }
        private byte _channelIndex;
        /// <summary>
        /// 检测器通道
        /// </summary>
        public byte ChannelIndex
        {
            get
            {
                // While Assay is set, its channel always overrides the stored one, so the setter
                // has no visible effect until Assay is cleared.
                if (this.Assay != null) return this.Assay.ChannelIndex;
                return _channelIndex;
            }
            set
            {
                _channelIndex = value;
            }
        }

        private string _assayName;
        /// <summary>
        /// 检测名称
        /// </summary>
        public string AssayName
        {
            get
            {
                // Same rule as ChannelIndex: a linked Assay overrides the stored name.
                if (this.Assay != null) return this.Assay.Name;
                return _assayName;
            }
            set
            {
                _assayName = value;
            }
        }
        private string _tubeName;
        /// <summary>
        /// 管子名称
        /// </summary>
        public string TubeName
        {
            get
            {
                if (this.Assay != null) return this.Assay.TubeName;
                return _tubeName;
            }
            set
            {
                _tubeName = value;
            }
        }

        /// <summary>
        /// 对应检测项目
        /// </summary>
        public Assay Assay { get; set; }

        /// <summary>
        /// 自动计算阈值
        /// </summary>
        public bool AutomaticThreshold { get; set; }
        /// <summary>
        /// 阈值
        /// </summary>
        public double Threshold { get; set; }

        /// <summary>
        /// 基线自动计算
        /// </summary>
        public bool AutomaticBaseline { get; set; }
        /// <summary>
        /// 基线起始点
        /// 基线自动计算时，BaselineAutoStartCycle为自动计算范围起始点
        /// 基线人工设置时，BaselineAutoStartCycle为基线起始点
        /// </summary>
        public int BaselineStart { get; set; }
        /// <summary>
        /// 基线终止点
        /// 基线自动计算时，BaselineAutoEndCycle为自动计算范围终止点
        /// 基线人工设置时，BaselineAutoEndCycle为基线终止点
        /// </summary>
        public int BaselineEnd { get; set; }

        /// <summary>
        /// 孔基线设置集合
        /// </summary>
        public WellBaselineSettingCollection WellSettings { get; set; }

        /// <summary>
        /// Defaults are automatic threshold and baseline, baseline cycles 3 to 15, threshold 2, and
        /// no per-well overrides.
        /// </summary>
        public CtAssayAnalysisSetting()
        {
            AutomaticThreshold = true;
            AutomaticBaseline = true;
            BaselineStart = 3;
            BaselineEnd = 15;
            Threshold = 2;
            WellSettings = new WellBaselineSettingCollection();
        }

        public CtAssayAnalysisSetting(Assay assay)
            : this()
        {
            Assay = assay;
        }

        /// <summary>
        /// A well is included only if it allows automatic baseline itself. If it also defers to the
        /// detector setting, this object's AutomaticBaseline must be on as well; a well with its
        /// own setting (UseDetectorSetting false) passes regardless. The list is built at call
        /// time, so later changes to WellSettings do not affect it.
        /// </summary>
        public IEnumerable<WellBaselineSetting> GetAutoBaselineWellSettings()
        {
            List<WellBaselineSetting> list = new List<WellBaselineSetting>();
            foreach (var item in this.WellSettings)
            {
                if (item.AutomaticBaseline == false)
                {   //孔未开放自动计算
                    continue;
                }
                if (item.UseDetectorSetting == true && this.AutomaticBaseline == false)
                {   //未开放基线自动计算
                    continue;
                }
                list.Add(item);
            }
            return list;
        }

        #region ICesModel<CtAssayAnalysisSetting> 成员

        /// <summary>
        /// other must not be null. TubeName is not compared.
        /// </summary>
        public bool AreEqual(CtAssayAnalysisSetting other)
        {
            if (this.DetectorName != other.DetectorName ||
                this.ChannelIndex != other.ChannelIndex ||
                this.AutomaticThreshold != other.AutomaticThreshold ||
                this.AutomaticBaseline != other.AutomaticBaseline)
                return false;
            if (this.AssayName != other.AssayName)
                return false;
            // The threshold value counts only when it is set manually, so two automatic settings
            // with different stored thresholds compare equal.
            if (!this.AutomaticThreshold)
            {
                if (this.Threshold != other.Threshold) return false;
            }
            if (!this.AutomaticBaseline)
            {
                if (this.BaselineStart != other.BaselineStart ||
                    this.BaselineEnd != other.BaselineEnd)
                    return false;
            }

            if (!CesModelHelper.AreEqual<WellBaselineSettingCollection>(this.WellSettings, other.WellSettings, null)) return false;
            return true;
        }

        public CtAssayAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies every field, including the Assay and WellSettings references.
            // The next line gives the clone its own WellSettings.
            var target = (CtAssayAnalysisSetting)MemberwiseClone();
            target.WellSettings = CesModelHelper.DeepClone(this.WellSettings);
            #region 保留实体部分的属性
            // The getters are read here so the live Assay values are stored in the clone's fields
            // before its Assay link is cleared below. Without this, a channel that read 2 from the
            // Assay would read back as the old stored value on the clone.
            target._detectorName = this.DetectorName;
            target._channelIndex = this.ChannelIndex;
            target._assayName = this.AssayName;
            target._tubeName = this.TubeName;
            #endregion
            target.Assay = null;
            return target;
        }
        #endregion

        #region ISerializable 成员
        protected CtAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            int schemaVersion = info.GetInt32("schema");
            this._detectorName = info.GetString("DetectorName");
            this._channelIndex = info.GetByte("ChannelIndex");
            this.AutomaticThreshold = info.GetBoolean("AutomaticThreshold");
            this.AutomaticBaseline = info.GetBoolean("AutomaticBaseline");
            this.Threshold = info.GetDouble("Threshold");
            // Baseline cycles are stored as 16-bit values, so they round-trip only within the
            // short range.
            this.BaselineStart = info.GetInt16("BaselineStart");
            this.BaselineEnd = info.GetInt16("BaselineEnd");
            this.WellSettings = info.GetValue<WellBaselineSettingCollection>("WellSettings");
            // Data written before schema 2 has no AssayName, and data before schema 3 has no
            // TubeName; those fields then stay null.
            if (schemaVersion > 1)
                _assayName = info.GetString("AssayName");
            if (schemaVersion > 2)
                _tubeName = info.GetString("TubeName");
        }

        /// <summary>
        /// Writes the getter values, so a linked Assay's identity is saved, and always stamps the
        /// current schema.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("AutomaticThreshold", this.AutomaticThreshold);
            info.AddValue("AutomaticBaseline", this.AutomaticBaseline);
            info.AddValue("Threshold", this.Threshold);
            info.AddValue("BaselineStart", (short)this.BaselineStart);
            info.AddValue("BaselineEnd", (short)this.BaselineEnd);
            info.AddValue("WellSettings", this.WellSettings);
            info.AddValue("AssayName", AssayName);
            info.AddValue("TubeName", TubeName);
        }
        #endregion
    }
}
