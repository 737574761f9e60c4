/*
 * Per-assay Ct analysis settings: automatic or manual threshold, automatic or manual baseline
 * cycle range, and per-well baseline overrides. The detector name, channel, assay name and tube
 * name read through to the linked Assay when one is set and fall back to their backing fields
 * otherwise. DeepClone and GetObjectData both capture these resolved values, so a clone or a
 * loaded copy carries them without the Assay link.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CtAssayAnalysisSetting : ICesModel<CtAssayAnalysisSetting>, ISerializable
    {
        private const int schema = 2;

        private string _detectorName;
        public string DetectorName
        {
            // A stored detector name takes precedence. Only when it is null and an Assay is linked
            // does the value come from Assay.Detector.Name, so that Detector must not be null.
            get { return _detectorName == null && Assay != null ? Assay.Detector.Name : _detectorName; }
            set { _detectorName = value; }
        }

        private byte _channelIndex;
        public byte ChannelIndex
        {
            // While an Assay is linked, the value set here is ignored on read. The same holds for
            // AssayName and TubeName.
            get { return Assay != null ? Assay.ChannelIndex : _channelIndex; }
            set { _channelIndex = value; }
        }

        private string _assayName;
        public string AssayName {
            get { return Assay != null ? Assay.Name : _assayName; }
            set { _assayName = value; }
        }

        private string _tubeName;
        public string TubeName
        {
            get { return Assay != null ? Assay.TubeName : _tubeName; }
            set { _tubeName = value; }
        }

        /// <summary>
        /// Not serialized. A loaded instance has no Assay and answers from its backing fields.
        /// </summary>
        public Assay Assay { get; set; }
        
        public bool AutomaticThreshold { get; set; }
        public double Threshold { get; set; }

        public bool AutomaticBaseline { get; set; }
        public int BaselineStart { get; set; }
        public int BaselineEnd { get; set; }

        public WellBaselineSettingCollection WellSettings { get; set; }

        public CtAssayAnalysisSetting()
        {
            AutomaticThreshold = true;
            AutomaticBaseline = true;
            //默认值为3~15循环数
            BaselineStart = 3;
            BaselineEnd = 15;
            // The default threshold of 2 applies only when AutomaticThreshold is switched off.
            Threshold = 2;
            WellSettings = new WellBaselineSettingCollection();
        }

        public CtAssayAnalysisSetting(Assay assay) : this()
        {
            Assay = assay;
        }

        /// <summary>
        /// A well is included only if its own AutomaticBaseline is set. It is also dropped when it
        /// defers to the assay-level setting (UseDetectorSetting) and that setting is manual. For
        /// example, a well with auto on and UseDetectorSetting on is excluded when
        /// AutomaticBaseline is false. A well with UseDetectorSetting off is included either way.
        /// The result is a new list.
        /// </summary>
        public IEnumerable<WellBaselineSetting> GetAutoBaselineWellSettings()
        {
            var used = new List<WellBaselineSetting>();
            foreach (var well in WellSettings)
            {                
                if (!well.AutomaticBaseline)
                    continue;
                if (well.UseDetectorSetting && !AutomaticBaseline)
                    continue;
                used.Add(well);
            }

            return used;
        }

        public bool AreEqual(CtAssayAnalysisSetting other)
        {
            if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex ||
                AutomaticThreshold != other.AutomaticThreshold || AutomaticBaseline != other.AutomaticBaseline)
                return false;

            if (AssayName != other.AssayName) return false;

            // The threshold counts only when it is manual, and the baseline range only when the
            // baseline is manual. Two automatic settings with different stored values compare
            // equal. TubeName is not compared.
            if (!AutomaticThreshold)
            {
                if (Threshold != other.Threshold) return false;
            }

            if (!AutomaticBaseline)
            {
                if (BaselineStart != other.BaselineStart || BaselineEnd != other.BaselineEnd) return false;
            }

            //判断Well基线设置
            if (!CesModelHelper.AreEqual(WellSettings, other.WellSettings, null)) return false;

            return true;
        }

        public CtAssayAnalysisSetting DeepClone()
        {
            // MemberwiseClone copies the Assay reference and the well collection reference, so the
            // well settings are replaced with a deep copy. The source's getters resolve through
            // its own Assay. The clone therefore keeps the same names and channel after its Assay
            // link is cleared.
            var result = (CtAssayAnalysisSetting)MemberwiseClone();
            result.WellSettings = CesModelHelper.DeepClone<WellBaselineSettingCollection>(WellSettings);
            result._detectorName = DetectorName;
            result._channelIndex = ChannelIndex;
            result._assayName = AssayName;
            result._tubeName = TubeName;
            result.Assay = null;

            return result;
        }

        #region 序列化

        /// <summary>
        /// Values go into the backing fields. With no Assay linked, the getters return exactly
        /// these.
        /// </summary>
        protected CtAssayAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            _detectorName = info.GetString("detectorName");
            _channelIndex = info.GetByte("channelIndex");
            AutomaticThreshold = info.GetBoolean("automaticThreshold");
            AutomaticBaseline = info.GetBoolean("automaticBaseline");
            Threshold = info.GetDouble("threshold");
            BaselineStart = info.GetInt16("baselineStart");
            BaselineEnd = info.GetInt16("baselineEnd");
            _assayName = info.GetString("assayName");
            TubeName = info.GetString("tubeName");
            // Any failure reading the well settings leaves an empty collection instead of null.
            try
            {
                 WellSettings = info.GetValue<WellBaselineSettingCollection>("wellSettings");
            }
            catch (Exception)
            {
                WellSettings = new WellBaselineSettingCollection();
            }
        }

        /// <summary>
        /// The baseline bounds are narrowed to short, so only values within the short range
        /// round-trip.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("detectorName", DetectorName);
            info.AddValue("channelIndex", ChannelIndex);
            info.AddValue("automaticThreshold", AutomaticThreshold);
            info.AddValue("automaticBaseline", AutomaticBaseline);
            info.AddValue("threshold", Threshold);
            info.AddValue("baselineStart", (short)BaselineStart);
            info.AddValue("baselineEnd", (short)BaselineEnd);
            info.AddValue("wellSettings", WellSettings);
            info.AddValue("assayName", AssayName);
            info.AddValue("tubeName", TubeName);
        }
        #endregion
    }
}
