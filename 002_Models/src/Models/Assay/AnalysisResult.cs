/*
 * Holds every result an analysis produces: Ct values per well and channel, excluded Ct values,
 * standard-curve Ct values, standard curves, and melt, HRM, SNP and relative-quantification
 * results. Each part is created empty the first time its property is read. GetWcResult looks up
 * the Ct result for a well and channel, checking the included and then the excluded collection,
 * and adds a new entry to the included collection when neither has one. GetObjectData writes all
 * parts under schema 6. The deserialization constructor reads only the keys that the stored schema
 * version contains, so parts missing from older data stay null until first read.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class AnalysisResult : ICesModel<AnalysisResult>, ISerializable
    {
        /// <summary>
        /// These fields stay null until their getter or the deserialization constructor sets them.
        /// ClearCtResult, AreEqual, DeepClone and GetObjectData read the fields directly, so they
        /// do not create empty parts.
        /// </summary>
        private CtWcResultCollection _ctWcResults;
        private CtWcResultCollection _exCtWcResults;
        private CtScResultCollection _ctScResults;
        private StandardCurveResultCollection _standardResults;
        private MeltResult _meltResult;
        private HRMResult _HRMResult;
        private SnpResult _snpResult;
        private RqResult _rqResult;

        /// <summary>
        /// 扩增Ct值结果
        /// </summary>
        public CtWcResultCollection WcResults
        {
            // The collection properties have no setter, so callers change results by editing the
            // returned instance; every later read returns that same instance.
            get
            {
                if (_ctWcResults == null)
                    _ctWcResults = new CtWcResultCollection();
                return _ctWcResults;
            }
        }

        /// <summary>
        /// 扩增Ct值排除结果
        /// </summary>
        public CtWcResultCollection ExWcResults
        {
            get
            {
                if (_exCtWcResults == null)
                    _exCtWcResults = new CtWcResultCollection();
                return _exCtWcResults;
            }
        }

        /// <summary>
        /// 标曲Ct值结果
        /// </summary>
        public CtScResultCollection ScResults
        {
            get
            {
                if (_ctScResults == null)
                    _ctScResults = new CtScResultCollection();
                return _ctScResults;
            }
        }

        /// <summary>
        /// 标准曲线结果
        /// </summary>
        public StandardCurveResultCollection StandardResults
        {
            get
            {
                if (_standardResults == null)
                    _standardResults = new StandardCurveResultCollection();
                return _standardResults;
            }
        }

        /// <summary>
        /// 熔解结果
        /// </summary>
        public MeltResult MeltResult
        {
            get
            {
                if (_meltResult == null)
                    _meltResult = new MeltResult();
                return _meltResult;
            }
            // A null value is accepted here; the next read then creates a fresh empty MeltResult.
            set { _meltResult = value;}
        }

        /// <summary>
        /// HRMResult
        /// </summary>
        public HRMResult HRMResult
        {
            get
            {
                if (_HRMResult == null)
                    _HRMResult = new HRMResult();
                return _HRMResult;
            }
            set { _HRMResult = value; }
        }

        public SnpResult SnpResult
        {
            get
            {
                if (_snpResult == null)
                    _snpResult = new SnpResult();
                return _snpResult;
            }
        }

        /// <summary>
        /// 相对定量过程结果
        /// </summary>
        public RqResult RqResult
        {
            get
            {
                if (_rqResult == null)
                    _rqResult = new RqResult();
                return _rqResult;
            }
        }

        /// <summary>
        /// 获取扩增结果
        /// 如果扩增结果不存在，则新建一个
        /// </summary>
        public CtWcResult GetWcResult(int wellIndex, int channelIndex)
        {
            // Reading WcResults creates the included collection if it does not exist yet, so this
            // lookup never sees null.
            CtWcResult result = WcResults.Where(x => x.WellIndex == wellIndex && x.ChannelIndex == channelIndex).FirstOrDefault();
            if (result == null)
            {
                // The excluded collection is checked through its field, so a lookup does not
                // create it. A match there is returned as it is, without being moved into
                // WcResults.
                if(_exCtWcResults != null)
                {
                    result = _exCtWcResults.Where(x => x.WellIndex == wellIndex && x.ChannelIndex == channelIndex).FirstOrDefault();
                    if (result != null)
                        return result;
                }
                // The casts are unchecked by default, so out-of-range indexes wrap; for example,
                // channelIndex 256 becomes ChannelIndex 0.
                result = new CtWcResult { WellIndex = (short)wellIndex, ChannelIndex = (byte)channelIndex };
                WcResults.Add(result);
            }
            return result;
        }

        /// <summary>
        /// 清除ct数据
        /// </summary>
        public void ClearCtResult()
        {
            // Only the Ct, standard-curve and excluded Ct collections are emptied; melt, HRM, SNP
            // and RQ results are kept. Null fields are skipped, so nothing is created.
            if (_ctScResults != null)
                _ctScResults.Clear();
            if (_ctWcResults != null)
                _ctWcResults.Clear();

            if (_standardResults != null)
                _standardResults.Clear();

            if (_exCtWcResults != null)
                _exCtWcResults.Clear();
        }

        #region ICesModel成员

        /// <summary>
        /// Written as "schema" by GetObjectData; the deserialization constructor branches on the
        /// stored value.
        /// </summary>
        const int schema = 6;

        public AnalysisResult()
        {
        }

        /// <summary>
        /// other must not be null, because its fields are read without a check. The collections are
        /// compared by field, but MeltResult, SnpResult, HRMResult and RqResult go through their
        /// properties, which creates empty instances on both objects as a side effect.
        /// </summary>
        public bool AreEqual(AnalysisResult other)
        {
            if (!CesModelHelper.AreEqual(_ctWcResults, other._ctWcResults))
                return false;
            if (!CesModelHelper.AreEqual(_ctScResults, other._ctScResults))
                return false;
            if (!CesModelHelper.AreEqual(_standardResults, other._standardResults))
                return false;
            if (!CesModelHelper.AreEqual(MeltResult, other.MeltResult, true))
                return false;
            if (!CesModelHelper.AreEqual(SnpResult, other.SnpResult))
                return false;
            if (!CesModelHelper.AreEqual(HRMResult, other.HRMResult))
                return false;
            if (!CesModelHelper.AreEqual(RqResult, other.RqResult))
                return false;
            if (!CesModelHelper.AreEqual(_exCtWcResults, other._exCtWcResults))
                return false;
            return true;
        }


        /// <summary>
        /// Copies fields rather than properties, so the copy does not create parts that the source
        /// never created.
        /// </summary>
        public AnalysisResult DeepClone()
        {
            var copy = new AnalysisResult();
            copy._ctWcResults = CesModelHelper.DeepClone(_ctWcResults);
            copy._ctScResults = CesModelHelper.DeepClone(_ctScResults);
            copy._standardResults = CesModelHelper.DeepClone(_standardResults);
            copy._meltResult = CesModelHelper.DeepClone(_meltResult);
            copy._snpResult = CesModelHelper.DeepClone(_snpResult);
            copy._HRMResult = CesModelHelper.DeepClone(_HRMResult);
            copy._rqResult = CesModelHelper.DeepClone(_rqResult);
            copy._exCtWcResults = CesModelHelper.DeepClone(_exCtWcResults);
            return copy;
        }

        /// <summary>
        /// Example: data stored with version 3 yields StandardResults, MeltResult, SnpResult,
        /// WdResults and SdResults; ExWcResults, RqResult and HRMResult stay null.
        /// </summary>
        protected AnalysisResult(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            _standardResults = info.GetValue<StandardCurveResultCollection>("StandardResults");
            _meltResult = info.GetValue<MeltResult>("MeltResult");

            if (ver > 1)
                _snpResult = info.GetValue<SnpResult>("SnpResult");
            // Version 4 renamed the keys, and versions 1 to 3 stored the same two collections as
            // WdResults and SdResults. The included and standard Ct collections must keep matching
            // the key names that GetObjectData writes.
            if (ver > 3) // version 4 更改保存命名
            {
                _ctWcResults = info.GetValue<CtWcResultCollection>("CtWcResults");
                _ctScResults = info.GetValue<CtScResultCollection>("CtScResults");
            }
            else
            { // version 1 - 3
                _ctWcResults = info.GetValue<CtWcResultCollection>("WdResults");
                if (ver > 2) // version 3 添加ScResults
                    _ctScResults = info.GetValue<CtScResultCollection>("SdResults");
            }
            if (ver > 4) // version 5 增加相对定量部分
            {
                _exCtWcResults = info.GetValue<CtWcResultCollection>("ExCtWcResults");
                _rqResult = info.GetValue<RqResult>("RqResult");
            }
            if(ver > 5)
            {
                _HRMResult = info.GetValue<HRMResult>("HRMResult");
            }
        }

        /// <summary>
        /// All eight fields are written under the current key names, including null ones, so a
        /// schema-6 reader finds every key it asks for.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("CtWcResults", _ctWcResults);
            info.AddValue("CtScResults", _ctScResults);
            info.AddValue("StandardResults", _standardResults);
            info.AddValue("MeltResult", _meltResult);
            info.AddValue("SnpResult", _snpResult);
            info.AddValue("RqResult", _rqResult);
            info.AddValue("ExCtWcResults", _exCtWcResults);
            info.AddValue("HRMResult", _HRMResult);
        }

        #endregion
    }
}
