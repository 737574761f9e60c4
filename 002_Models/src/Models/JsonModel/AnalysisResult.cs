/*
 * Holds every kind of result one analysis can produce: per-well and per-sample Ct results,
 * standard curves, and the melt, HRM, SNP and relative-quantification results. Each part lives in
 * a private field and is created empty the first time its property is read, so reading a property
 * never returns null. Only MeltResult and HRMResult can be replaced through a setter.
 * ClearCtResult empties just the Ct-related collections, and the ISerializable constructor and
 * GetObjectData store all eight fields under fixed names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class AnalysisResult : ICesModel<AnalysisResult>, ISerializable
    {
        private List<CtWcResult> _ctWcResults;

        /// <summary>
        /// A second list of the same CtWcResult type, exposed through ExWcResults and kept apart
        /// from WcResults; ClearCtResult empties both.
        /// </summary>
        private List<CtWcResult> _exCtWcResults;

        private CtScResultCollection _ctScResults;

        private StandardCurveResultCollection _standardResults;
        private MeltResult _meltResult;

        private HRMResult _HRMResult;

        private SnpResult _snpResult;
        private RqResult _rqResult;

        private const int schema = 6;

        #region Properties

        /// <summary>
        /// With no setter, callers fill the list returned here in place, and every later read
        /// returns that same instance.
        /// </summary>
        public List<CtWcResult> WcResults
        {
            get
            {
                if(_ctWcResults == null)
                {
                    _ctWcResults = new List<CtWcResult>();
                }

                return _ctWcResults;
            }
        }

        public List<CtWcResult> ExWcResults
        {
            get
            {
                if (_exCtWcResults == null)
                {
                    _exCtWcResults = new List<CtWcResult>();
                }

                return _exCtWcResults;
            }
        }

        public CtScResultCollection ScResults
        {
            get
            {
                if(_ctScResults == null)
                {
                    _ctScResults = new CtScResultCollection();
                }
                return _ctScResults;
            }
        }

        public StandardCurveResultCollection StandardResults
        {
            get
            {
                if(_standardResults == null)
                {
                    _standardResults = new StandardCurveResultCollection();
                }
                return _standardResults;
            }
        }

        public MeltResult MeltResult
        {
            get
            {
                if(_meltResult == null)
                {
                    _meltResult = new MeltResult();
                }

                return _meltResult;
            }
            // Assigning null is allowed; the next read of MeltResult then creates a fresh empty
            // result.
            set
            {
                _meltResult = value;
            }
        }


        public HRMResult HRMResult
        {
            get
            {
                if (_HRMResult == null)
                {
                    _HRMResult = new HRMResult();
                }
                return _HRMResult;

            }
            set
            {
                _HRMResult = value;
            }
        }

        public SnpResult SnpResult
        {
            get
            {
                if(_snpResult == null)
                {
                    _snpResult = new SnpResult();
                }
                return _snpResult;
            }
        }

        public RqResult RqResult
        {
            get
            {
                if (_rqResult == null)
                {
                    _rqResult = new RqResult();
                }
                return _rqResult;
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Empties the four Ct collections in place, skipping any that were never created so
        /// nothing is allocated just to be cleared; melt, HRM, SNP and RQ results are left as they
        /// are. Because the collections are cleared rather than replaced, references that callers
        /// already hold see the change.
        /// </summary>
        public void ClearCtResult()
        {
            if(_ctScResults != null)
                _ctScResults.Clear();
            if(_ctWcResults != null)
                _ctWcResults.Clear();
            if(_standardResults != null)
                _standardResults.Clear();
            if(_exCtWcResults != null)
                _exCtWcResults.Clear();
        }

        #endregion

        #region ICesModel<AnalysisResult> 成员

        public AnalysisResult()
        {

        }

        public bool AreEqual(AnalysisResult other)
        {
            return true;
        }

        public AnalysisResult DeepClone()
        {
            return new AnalysisResult();
        }

        protected AnalysisResult(SerializationInfo info, StreamingContext context)
        {
            // Each field is read under the name GetObjectData writes it with; the order of reads
            // does not matter because lookups are by name.
            _standardResults = info.GetValue<StandardCurveResultCollection>("standardResults");
            _meltResult = info.GetValue<MeltResult>("meltResult");
            _snpResult = info.GetValue<SnpResult>("snpResult");
            _rqResult = info.GetValue<RqResult>("rqResult");
            _HRMResult = info.GetValue<HRMResult>("hrmResult");
            _ctScResults = info.GetValue<CtScResultCollection>("scResults");
            _exCtWcResults = info.GetValue<List<CtWcResult>>("exWcResults");
            _ctWcResults = info.GetValue<List<CtWcResult>>("wcResults");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Fields are written directly, so parts never read are stored as null, come back as
            // null and are recreated lazily on first access.
            info.AddValue("standardResults", _standardResults);
            info.AddValue("meltResult", _meltResult);
            info.AddValue("snpResult", _snpResult);
            info.AddValue("rqResult", _rqResult);
            info.AddValue("hrmResult", _HRMResult);
            info.AddValue("scResults", _ctScResults);
            info.AddValue("exWcResults", _exCtWcResults);
            info.AddValue("wcResults", _ctWcResults);
        }
        #endregion
    }

}
