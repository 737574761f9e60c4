/*
 * Represents one report row for a sample, detector and well, with lazily created assay and
 * property collections. Equality and cloning work on the backing fields, so they never force those
 * collections into existence. Deserialization tolerates a missing "printed" or "properties" entry
 * but requires the others.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    /// <summary>
    /// 一行报告内容
    /// </summary>
    [Serializable]
    public class ExperReportItem : ICesModel<ExperReportItem>
    {
        private const int schema = 2;
        /// <summary>
        /// Null until AqAssays is first read.
        /// </summary>
        private AqReportAssayCollection _aqAssays;

        /// <summary>
        /// 样本编号
        /// </summary>
        public string SampleId { get; set; }

        /// <summary>
        /// 探针名称
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 靶点数组
        /// </summary>
        public AqReportAssayCollection AqAssays
        {
            get
            {
                if (_aqAssays == null)
                    _aqAssays = new AqReportAssayCollection();
                return _aqAssays;
            }
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        private StringProperties _properties;

        /// <summary>
        /// Created on first access; the backing field stays null until then.
        /// </summary>
        public StringProperties Properties
        {
            get
            {
                if (_properties == null)
                    _properties = new StringProperties();
                return _properties;
            }
        }

        /// <summary>
        /// 孔位
        /// </summary>
        public short WellIndex { get; set; }

        /// <summary>
        /// 是否已打印
        /// </summary>
        public bool? IsPrinted { get; set; }

        #region Construction

        public ExperReportItem()
        {
        }

        #endregion

        #region ICesModel<ExperReportItem> Members

        public bool AreEqual(ExperReportItem other)
        {
            // other must not be null. The two collections are compared through their fields, so a
            // collection that was never touched is compared as null.
            return SampleId == other.SampleId
                   && DetectorName == other.DetectorName
                   && WellIndex == other.WellIndex
                   && IsPrinted == other.IsPrinted
                   && CesModelHelper.AreEqual<StringProperties>(_properties, other._properties, null)
                   && CesModelHelper.AreEqual<AqReportAssayCollection>(_aqAssays, other._aqAssays, null);
        }

        public ExperReportItem DeepClone()
        {
            // MemberwiseClone copies the strings and value fields. The two collections are then
            // cloned so the copy does not share them.
            var clone = (ExperReportItem) MemberwiseClone();
            clone._properties = CesModelHelper.DeepClone(_properties);
            clone._aqAssays = CesModelHelper.DeepClone(_aqAssays);
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected ExperReportItem(SerializationInfo info, StreamingContext context)
        {
            SampleId = info.GetString("sampleId");
            DetectorName = info.GetString("detectorName");
            // Optional entry: when it is absent, the exception is ignored and IsPrinted stays
            // null.
            try
            {
                IsPrinted = info.GetValue<bool?>("printed");
            }
            catch (Exception)
            {
            }
            _aqAssays = info.GetValue<AqReportAssayCollection>("aqAssays");
            // GetInt16 throws when "wellIndex" is missing, so this entry is required.
            WellIndex = info.GetInt16("wellIndex");
            // Optional entry: a missing "properties" leaves the field null, to be created on first
            // access.
            try
            {
                _properties = info.GetValue<StringProperties>("properties");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("sampleId", SampleId);
            info.AddValue("detectorName", DetectorName);
            info.AddValue("printed", IsPrinted);
            info.AddValue("aqAssays", _aqAssays);
            info.AddValue("wellIndex", WellIndex);
            info.AddValue("properties", _properties);
        }

        #endregion
    }
}
