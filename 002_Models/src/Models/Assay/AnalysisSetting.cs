/*
 * Bundles the settings for Ct, standard-curve, melt, HRM, SNP and relative-quantification
 * analysis; each is created with defaults the first time its property is read. Only
 * StdCurveSetting can be replaced from outside. GetObjectData writes every part under schema 5.
 * The deserialization constructor reads later-added parts only when the stored version is high
 * enough, leaving the rest null until first read.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class AnalysisSetting : ICesModel<AnalysisSetting>, ISerializable
    {
        /// <summary>
        /// These fields stay null until a getter or the deserialization constructor fills them.
        /// AreEqual, DeepClone and GetObjectData use the fields directly, so they never create
        /// default instances.
        /// </summary>
        private CtAnalysisSetting _ctSetting;
        private StandardCurveSetting _stdCurveSetting;
        private MeltAnalysisSetting _meltSetting;
        private HRMAnalysisSetting _HRMSetting;
        private SnpAnalysisSetting _snpSetting;
        private RqAnalysisSetting _rqSetting;


        /// <summary>
        /// Ct分析设置字段
        /// </summary>
        public CtAnalysisSetting CtSetting
        {
            get
            {
                if (_ctSetting == null)
                    _ctSetting = new CtAnalysisSetting();
                return _ctSetting;
            }
        }

        /// <summary>
        /// 标准曲线设置
        /// </summary>
        public StandardCurveSetting StdCurveSetting
        {
            get
            {
                if (_stdCurveSetting == null)
                    _stdCurveSetting = new StandardCurveSetting();
                return _stdCurveSetting;
            }
            // Assigning null is allowed; the next read then creates a new default
            // StandardCurveSetting.
            set
            {
                _stdCurveSetting = value;
            }
        }

        /// <summary>
        /// 熔解分析设置
        /// </summary>
        public MeltAnalysisSetting MeltSetting
        {
            get
            {
                if (_meltSetting == null)
                    _meltSetting = new MeltAnalysisSetting();
                return _meltSetting;
            }
        }

        /// <summary>
        /// 高分辨分析设置
        /// </summary>
        public HRMAnalysisSetting HRMSetting
        {
            get
            {
                if (_HRMSetting == null)
                    _HRMSetting = new HRMAnalysisSetting();
                return _HRMSetting;
            }
        }

        public SnpAnalysisSetting SnpSetting
        {
            get
            {
                if (_snpSetting == null)
                    _snpSetting = new SnpAnalysisSetting();
                return _snpSetting;
            }
        }

        /// <summary>
        /// 相对定量分析设置字段
        /// </summary>
        public RqAnalysisSetting RqSetting
        {
            get
            {
                if (_rqSetting == null)
                    _rqSetting = new RqAnalysisSetting();
                return _rqSetting;
            }
        }

        #region ICesModel成员

        /// <summary>
        /// Stored under the key "schema"; the deserialization constructor compares it against 1 to
        /// 4 to decide which keys exist.
        /// </summary>
        const int schema = 5;

        public AnalysisSetting()
        {
        }

        /// <summary>
        /// other must not be null, because its fields are read without a check. Comparison stops at
        /// the first part that differs.
        /// </summary>
        public bool AreEqual(AnalysisSetting other)
        {
            if (!CesModelHelper.AreEqual(_ctSetting, other._ctSetting))
                return false;
            if (!CesModelHelper.AreEqual(_meltSetting, other._meltSetting))
                return false;
            if (!CesModelHelper.AreEqual(_HRMSetting, other._HRMSetting))
                return false;
            if (!CesModelHelper.AreEqual(_snpSetting, other._snpSetting))
                return false;
            if (!CesModelHelper.AreEqual(_rqSetting, other._rqSetting))
                return false;
            if (!CesModelHelper.AreEqual(_stdCurveSetting, other._stdCurveSetting))
                return false;
            return true;
        }


        /// <summary>
        /// Copies field by field, so parts that are null here stay uncreated in the copy.
        /// </summary>
        public AnalysisSetting DeepClone()
        {
            var copy = new AnalysisSetting();
            copy._ctSetting = CesModelHelper.DeepClone(_ctSetting);
            copy._meltSetting = CesModelHelper.DeepClone(_meltSetting);
            copy._HRMSetting = CesModelHelper.DeepClone(_HRMSetting);
            copy._snpSetting = CesModelHelper.DeepClone(_snpSetting);
            copy._rqSetting = CesModelHelper.DeepClone(_rqSetting);
            copy._stdCurveSetting = CesModelHelper.DeepClone(_stdCurveSetting);
            return copy;
        }

        /// <summary>
        /// Example: data stored with version 3 supplies the Ct, melt, SNP and RQ settings; the
        /// standard-curve and HRM settings stay null and get defaults on first read.
        /// </summary>
        protected AnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            _ctSetting = info.GetValue<CtAnalysisSetting>("CtSetting");
            _meltSetting = info.GetValue<MeltAnalysisSetting>("MeltSetting");

            if (ver > 1)
                _snpSetting = info.GetValue<SnpAnalysisSetting>("SnpSetting");
            if (ver > 2)
                _rqSetting = info.GetValue<RqAnalysisSetting>("RqSetting");
            if (ver > 3)
                _stdCurveSetting = info.GetValue<StandardCurveSetting>("StdCurveSetting");
            if (ver > 4)
                _HRMSetting = info.GetValue<HRMAnalysisSetting>("HRMSetting");
        }

        /// <summary>
        /// All six settings are written under their current key names, including null ones, so a
        /// version-5 reader finds each key.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("CtSetting", _ctSetting);
            info.AddValue("MeltSetting", _meltSetting);
            info.AddValue("HRMSetting", _HRMSetting);
            info.AddValue("SnpSetting", _snpSetting);
            info.AddValue("RqSetting", _rqSetting);
            info.AddValue("StdCurveSetting", _stdCurveSetting);
        }

        #endregion
    }
}
