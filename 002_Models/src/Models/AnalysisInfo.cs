/*
 * Holds one run's Ct and melt analysis state. That state is the hold data for each, the analysis
 * settings, the results, a quantification control setting and a flag that asks for re-analysis; a
 * small descriptor for Ct analysis algorithms sits alongside. AnalysisInfo creates CtData,
 * MeltData and Result on first read, while Setting and QcSetting stay null until assigned.
 * AreEqual and DeepClone go through CesModelHelper one backing field at a time. Custom
 * serialization writes a schema number first, so the deserializing constructor can skip fields
 * that older streams lack.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// analyzis algorithm information
    /// </summary>
    public class CtAnalysisAlgInfo
    {
        /// <summary>
        /// Name can only be set here. LocalizedName starts as the same string and may be
        /// overwritten afterwards without changing Name.
        /// </summary>
        public CtAnalysisAlgInfo(string name)
        {
            Name = name;
            LocalizedName = Name;
        }

        /// <summary>
        /// 算法名称，具有唯一性
        /// </summary>
        public string Name { get; private set; }

        public string LocalizedName { get; set; }

        /// <summary>
        /// can user edit threshold
        /// </summary>
        public bool CanEditThreshold { get; set; }

        /// <summary>
        /// can user edit baseline
        /// </summary>
        public bool CanEditBaseline { get; set; }
    }

    /// <summary>
    /// Store Ct and melt analysis data, settings and results
    /// </summary>
    [Serializable]
    public class AnalysisInfo : ICesModel<AnalysisInfo>, ISerializable
    {
        // included in schema 1
        private AnalysisData _ctData;
        private AnalysisData _meltData;

        /// <summary>
        /// Unlike the other data parts, _setting is not created on demand, so Setting can return
        /// null and callers must check it.
        /// </summary>
        private AnalysisSetting _setting = null;
        private AnalysisResult _result = null;

        /// <summary>
        /// Version number written with every serialized instance; the deserializing constructor
        /// reads it back to decide which fields exist. A new field needs a higher number here and a
        /// read guarded by that number.
        /// </summary>
        private const int schema = 3;

        /// <summary>
        /// save temp Ct hold data
        /// </summary>
        public AnalysisData CtData
        {
            get
            {
                // Lazily creates an empty AnalysisData, so the getter never returns null.
                // Assigning null through the setter just means a fresh empty instance is made on
                // the next read.
                if (_ctData == null)
                    _ctData = new AnalysisData();

                return _ctData;
            }
            set
            {
                _ctData = value;
            }
        }

        /// <summary>
        /// save temp Melt hold data
        /// </summary>
        public AnalysisData MeltData
        {
            get
            {
                if (_meltData == null)
                    _meltData = new AnalysisData();

                return _meltData;
            }
            set
            {
                _meltData = value;
            }
        }

        public AnalysisSetting Setting
        {
            get
            {
                return _setting;
            }
            set
            {
                _setting = value;
            }
        }
        public AnalysisResult Result
        {
            get
            {
                // Same lazy pattern as CtData, so Result is never null when read through the
                // property.
                if (_result == null)
                    _result = new AnalysisResult();
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        // included in schema 3
        /// <summary>
        /// Quantification Control Setting
        /// </summary>
        public QcSetting QcSetting { get; set; }


        // included in schema 2
        /// <summary>
        /// 是否需要重新分析
        /// 当分析参数有修改时，设置为true,应该进行重新分析，否则分析结果有可能不正确。
        /// </summary>
        public bool IsNeedAnalyzeAgain { get; set; }

        public AnalysisInfo()
        {

        }

        public bool AreEqual(AnalysisInfo other)
        {
            // Compares the backing fields rather than the properties, so comparing two instances
            // does not create empty parts on either side.
            if (this.IsNeedAnalyzeAgain != other.IsNeedAnalyzeAgain)
                return false;
            if (!CesModelHelper.AreEqual(_ctData, other._ctData))
                return false;
            if (!CesModelHelper.AreEqual(_meltData, other._meltData))
                return false;
            if (!CesModelHelper.AreEqual(_setting, other._setting))
                return false;
            if (!CesModelHelper.AreEqual(_result, other._result))
                return false;
            if (!CesModelHelper.AreEqual(this.QcSetting, other.QcSetting))
                return false;
            return true;
        }

        public AnalysisInfo DeepClone()
        {
            // Reads the backing fields directly, so cloning does not itself trigger lazy creation
            // on the source.
            AnalysisInfo newInstance = new AnalysisInfo();
            newInstance.IsNeedAnalyzeAgain = this.IsNeedAnalyzeAgain;
            newInstance._ctData = CesModelHelper.DeepClone(this._ctData);
            newInstance._meltData = CesModelHelper.DeepClone(this._meltData);
            newInstance._setting = CesModelHelper.DeepClone(this._setting);
            newInstance._result = CesModelHelper.DeepClone(this._result);
            newInstance.QcSetting = CesModelHelper.DeepClone(this.QcSetting);
            return newInstance;
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected AnalysisInfo(SerializationInfo info, StreamingContext context)
        {
            // IsNeedAnalyzeAgain exists from schema 2 and QcSetting from schema 3. Example: a
            // schema-1 stream leaves IsNeedAnalyzeAgain false and QcSetting null, while the four
            // data parts are read for every version.
            int version = info.GetInt32("schema");
            if (version > 1)
                this.IsNeedAnalyzeAgain = info.GetBoolean("IsNeedAnalyzeAgain");
            this._ctData = info.GetValue<AnalysisData>("CtData");
            this._meltData = info.GetValue<AnalysisData>("MeltData");
            this._setting = info.GetValue<AnalysisSetting>("Setting");
            this._result = info.GetValue<AnalysisResult>("Result");
            if (version >= 3)
                this.QcSetting = info.GetValue<QcSetting>("QcSetting");
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes schema 3 and every field, taking the backing fields so nothing is
            // created just for saving. The key names must match those read in the deserializing
            // constructor.
            info.AddValue("schema", schema);
            info.AddValue("IsNeedAnalyzeAgain", this.IsNeedAnalyzeAgain);
            info.AddValue("CtData", this._ctData);
            info.AddValue("MeltData", this._meltData);
            info.AddValue("Setting", this._setting);
            info.AddValue("Result", this._result);
            info.AddValue("QcSetting", this.QcSetting);
        }
    }
}
