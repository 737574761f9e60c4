/*
 * Groups the content and print settings of three report kinds: the main quantitative report, the
 * melt report and a custom report. Cloning deep-copies each list, collection and setting while
 * keeping nulls as null. Deserialization treats the custom report parts as optional, so data
 * without them still loads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    /// <summary>
    /// 实验报告配置项
    /// </summary>
    [Serializable]
    public class ExperReportInfo : ICesModel<ExperReportInfo>
    {
        private const int schema = 5;

        /// <summary>
        /// 主定量报告内容
        /// </summary>
        public List<ExperReportItem> Items { get; set; }

        public List<ExperReportItem> MeltItems { get; set; }

        /// <summary>
        /// Stays null until Custom1Items is read, so cloning and serializing an untouched instance
        /// keep it null.
        /// </summary>
        private ExperReportItemCollection _custom1Items;

        /// <summary>
        /// 自定义报告内容
        /// </summary>
        public ExperReportItemCollection Custom1Items
        {
            get
            {
                if (_custom1Items == null)
                    _custom1Items = new ExperReportItemCollection();
                return _custom1Items;
            }
        }

        /// <summary>
        /// 主定量报告打印设置
        /// </summary>
        public ReportPrintSetting Setting { get; set; }

        /// <summary>
        /// 熔解报告打印设置
        /// </summary>
        public ReportPrintSetting MeltSetting { get; set; }

        /// <summary>
        /// 自定义报告打印设置
        /// </summary>
        public ReportPrintSetting Custom1Setting { get; set; }

        #region Construction

        public ExperReportInfo()
        {
        }

        #endregion

        #region ICesModel<ExperReportInfo> Members

        public bool AreEqual(ExperReportInfo other)
        {
            return true;
        }

        public ExperReportInfo DeepClone()
        {
            var clone = (ExperReportInfo) MemberwiseClone();
            // ConvertAll builds new lists of cloned items; a null list stays null through the ?.
            // operator.
            clone.Items = Items?.ConvertAll(item => item.DeepClone());
            clone.MeltItems = MeltItems?.ConvertAll(item => item.DeepClone());
            clone.Setting = CesModelHelper.DeepClone(Setting);
            clone.MeltSetting = CesModelHelper.DeepClone(MeltSetting);
            clone.Custom1Setting = CesModelHelper.DeepClone(Custom1Setting);
            // Copies the backing field rather than the property, so cloning does not create an
            // empty collection.
            clone._custom1Items = CesModelHelper.DeepClone(_custom1Items);
            return clone;
        }

        #endregion

        #region ISerializable Members

        protected ExperReportInfo(SerializationInfo info, StreamingContext context)
        {
            Items = info.GetValue<List<ExperReportItem>>("items");
            Setting = info.GetValue<ReportPrintSetting>("setting");
            MeltSetting = info.GetValue<ReportPrintSetting>("meltSetting");
            MeltItems = info.GetValue<List<ExperReportItem>>("meltItems");
            // Both custom entries share one try. If "custom1Items" is missing, "custom1Setting" is
            // not read either and both stay null. The exception is swallowed so data without these
            // entries still loads.
            try
            {
                _custom1Items = info.GetValue<ExperReportItemCollection>("custom1Items");
                Custom1Setting = info.GetValue<ReportPrintSetting>("custom1Setting");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("items", Items);
            info.AddValue("setting", Setting);
            info.AddValue("meltSetting", MeltSetting);
            info.AddValue("meltItems", MeltItems);
            // Writes the field, so an untouched custom list is stored as null rather than as an
            // empty collection.
            info.AddValue("custom1Items", _custom1Items);
            info.AddValue("custom1Setting", Custom1Setting);
        }

        #endregion
    }
}
