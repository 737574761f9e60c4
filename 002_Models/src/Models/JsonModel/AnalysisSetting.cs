/*
 * Holds one settings object for each analysis type (Ct, standard curve, melt, HRM, SNP and
 * relative quantification) as a single serializable unit. Each public getter creates its
 * sub-setting on first read, so callers never see null. AreEqual, DeepClone and the serialization
 * members work on the raw fields instead, and those fields stay null until a getter or the
 * standard-curve setter fills them. Each sub-setting is stored under its own named key, and the
 * deserializing constructor reads those keys back.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 分析设置
	/// </summary>
	[Serializable]
    public class AnalysisSetting : ICesModel<AnalysisSetting>, ISerializable
    {
        /// <summary>
        /// Backing fields stay null until first read through their getters, so a null here means
        /// the setting was never touched or was loaded as null.
        /// </summary>
        private CtAnalysisSetting _ctSetting;

        private StandardCurveSetting _stdCurveSetting;

        private MeltAnalysisSetting _meltSetting;


        private HRMAnalysisSetting _HRMSetting;

        private SnpAnalysisSetting _snpSetting;

        private RqAnalysisSetting _rqSetting;

        private const int schema = 5;

		public CtAnalysisSetting CtSetting
		{
			get
			{
				// The first read installs a default instance, and later reads and edits through
				// the property act on that same object.
				if (_ctSetting == null) _ctSetting = new CtAnalysisSetting();
				return _ctSetting;
			}
		}

		public StandardCurveSetting StdCurveSetting
		{
			get
			{
				if (_stdCurveSetting == null) _stdCurveSetting = new StandardCurveSetting();
				return _stdCurveSetting;
			}
			// Only the standard-curve setting can be replaced from outside. Assigning null is
			// allowed, and the next get then creates a fresh default.
			set { _stdCurveSetting = value; }
		}

		public MeltAnalysisSetting MeltSetting
		{
			get
			{
				if (_meltSetting == null) _meltSetting = new MeltAnalysisSetting();
				return _meltSetting;
			}
		}

		public HRMAnalysisSetting HRMSetting
		{
			get
			{
				if (_HRMSetting == null) _HRMSetting = new HRMAnalysisSetting();
				return _HRMSetting;
			}
		}


		public SnpAnalysisSetting SnpSetting
        {
            get
            {
                if (_snpSetting == null) _snpSetting = new SnpAnalysisSetting();
                return _snpSetting;
            }
        }

		public RqAnalysisSetting RqSetting
        {
            get
            {
                if (_rqSetting == null) _rqSetting = new RqAnalysisSetting();
                return _rqSetting;
            }
        }

        public AnalysisSetting()
        {

        }

        /// <summary>
        /// Compares the raw fields, not the properties, so the comparison never creates default
        /// sub-settings on either object. Each pair goes to CesModelHelper.AreEqual, and the first
        /// mismatch returns false.
        /// </summary>
        public bool AreEqual(AnalysisSetting other)
        {
            if (!CesModelHelper.AreEqual(_ctSetting, other._ctSetting)) return false;
            if (!CesModelHelper.AreEqual(_meltSetting, other._meltSetting)) return false;
            if (!CesModelHelper.AreEqual(_HRMSetting, other._HRMSetting)) return false;
            if (!CesModelHelper.AreEqual(_snpSetting, other._snpSetting)) return false;
            if (!CesModelHelper.AreEqual(_rqSetting, other._rqSetting)) return false;
            if (!CesModelHelper.AreEqual(_stdCurveSetting, other._stdCurveSetting)) return false;
            return true;
        }

        /// <summary>
        /// The object initializer can assign the private fields because it runs inside this class.
        /// A field that is still null is passed to CesModelHelper.DeepClone as null.
        /// </summary>
        public AnalysisSetting DeepClone()
        {
            return new AnalysisSetting
            {
                _ctSetting = CesModelHelper.DeepClone(_ctSetting),
                _meltSetting = CesModelHelper.DeepClone(_meltSetting),
                _HRMSetting = CesModelHelper.DeepClone(_HRMSetting),
                _snpSetting = CesModelHelper.DeepClone(_snpSetting),
                _rqSetting = CesModelHelper.DeepClone(_rqSetting),
                _stdCurveSetting = CesModelHelper.DeepClone(_stdCurveSetting)
            };
        }

        #region Serializable Support
        protected AnalysisSetting(SerializationInfo info, StreamingContext context)
        {

            // Keys are matched by name, so the read order here need not follow the write order in
            // GetObjectData. The HRM key is the lowercase "hrmSetting", not the field name.
            _ctSetting = info.GetValue<CtAnalysisSetting>("ctSetting");
            _meltSetting = info.GetValue<MeltAnalysisSetting>("meltSetting");
            _snpSetting = info.GetValue<SnpAnalysisSetting>("snpSetting");
            _rqSetting = info.GetValue<RqAnalysisSetting>("rqSetting");
            _stdCurveSetting = info.GetValue<StandardCurveSetting>("stdCurveSetting");
            _HRMSetting = info.GetValue<HRMAnalysisSetting>("hrmSetting");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ctSetting", _ctSetting);
            info.AddValue("meltSetting", _meltSetting);
            info.AddValue("hrmSetting", _HRMSetting);
            info.AddValue("snpSetting", _snpSetting);
            info.AddValue("rqSetting", _rqSetting);
            info.AddValue("stdCurveSetting", _stdCurveSetting);
        }
        #endregion
    }
}
