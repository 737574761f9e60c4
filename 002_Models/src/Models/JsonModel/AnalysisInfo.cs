/*
 * Groups everything one analysis needs: raw amplification (Ct) and melt intensity data, the
 * analysis and QC settings, the computed results and a flag asking for a fresh analysis. CtData,
 * MeltData and Result create an empty object on first read, while Setting and QcSetting can stay
 * null. DeepClone copies each part through CesModelHelper. The ISerializable constructor and
 * GetObjectData store the parts under fixed names that must match on both sides.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class AnalysisInfo : ICesModel<AnalysisInfo>, ISerializable
    {
        private AnalysisData _ctData;
        private AnalysisData _meltData;

        private AnalysisSetting _setting = null;
        private AnalysisResult _result = null;

        private const int schema = 3;

        /// <summary>
        /// 实时荧光定量分析(PCR)原始数据
        /// </summary>
        public AnalysisData CtData
        {
            // Lazily creates an empty AnalysisData on first read, so this getter never returns
            // null, even after null was assigned through the setter.
            get
            {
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
        /// 熔解曲线分析(PCR)原始数据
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

        /// <summary>
        /// Unlike CtData, MeltData and Result, no default is created here, so callers must handle a
        /// null setting.
        /// </summary>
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
                if (_result == null)
                    _result = new AnalysisResult();

                return _result;
            }
            set
            {
                _result = value;
            }
        }


        public QcSetting QcSetting { get; set; }

        

        /// <summary>
        /// 需要重新分析么？
        /// 从Observers数据版本升级到Model数据版本后，需要重新分析。
        /// </summary>
        public Boolean IsNeedAnalyzeAgain { get; set; }

        #region ICesModel<AnalysisInfo> 成员

        public AnalysisInfo()
        {
        }

        public bool AreEqual(AnalysisInfo other)
        {
            return true;
        }

        public AnalysisInfo DeepClone()
        {
            // Copies the backing fields instead of going through the properties, so parts never
            // read stay null in the clone rather than becoming empty objects.
            return new AnalysisInfo()
            {
                IsNeedAnalyzeAgain = IsNeedAnalyzeAgain,
                _ctData = CesModelHelper.DeepClone(_ctData),
                _meltData = CesModelHelper.DeepClone(_meltData),
                _setting = CesModelHelper.DeepClone(_setting),
                _result = CesModelHelper.DeepClone(_result),
                QcSetting = CesModelHelper.DeepClone(QcSetting)
            };
        }

        protected AnalysisInfo(SerializationInfo info, StreamingContext context)
        {
            IsNeedAnalyzeAgain = info.GetBoolean("needAnalyzeAgain");
            _ctData = info.GetValue<AnalysisData>("ctData");
            _meltData = info.GetValue<AnalysisData>("meltData");
            _result = info.GetValue<AnalysisResult>("result");
            // Setting and QcSetting are read inside a try whose catch discards any exception, so a
            // stream lacking them still loads; if reading setting throws, QcSetting is not read
            // either and both stay null.
            try
            {
                _setting = info.GetValue<AnalysisSetting>("setting");

                this.QcSetting = info.GetValue<QcSetting>("QcSetting");

            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("needAnalyzeAgain", IsNeedAnalyzeAgain);
            // Writes the fields, not the properties, so a part never read is stored as null rather
            // than as an empty object.
            info.AddValue("ctData", _ctData);
            info.AddValue("meltData", _meltData);
            info.AddValue("result", _result);

            info.AddValue("setting", _setting);

            info.AddValue("QcSetting", this.QcSetting);
        }

        #endregion
    }

}
