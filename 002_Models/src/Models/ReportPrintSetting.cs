/*
 * Holds report-printing preferences. The printer, paper, default template, the
 * one-assay-per-report flag and the curve discrimination value all live in one StringProperties
 * bag, while IsDefaultPrinterUsed is a plain field. Equality, cloning and serialization therefore
 * only handle the bag and that one flag.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 保存报告打印时相关的配置信息
    /// </summary>
    [Serializable]
    public class ReportPrintSetting : ICesModel<ReportPrintSetting>, ISerializable
    {
        private const int schema = 1;

        public string PrinterName { get { return Properties.Get("Printer"); } set { Properties.Set("Printer", value); } }

        /// <summary>
        /// 使用何种纸张规格
        /// </summary>
        public string PaperName { get { return Properties.Get("Paper"); } set { Properties.Set("Paper", value); } }

        /// <summary>
        /// 默认使用哪个模板，必须是存在的模板文件名
        /// </summary>
        public string DefaultTemplateName { get { return Properties.Get("DefaultTemplateName"); } set { Properties.Set("DefaultTemplateName", value); } }

        /// <summary>
        /// 决定打印时是否打印到要求的打印机
        /// </summary>
        public bool IsDefaultPrinterUsed { get; set; }

        /// <summary>
        /// Stored as "1" when true and as null when false. Any other stored string reads back as
        /// false.
        /// </summary>
        public bool IsPrintOneAssayPerReport { get { return Properties.Get("IsPrintOneAssayPerReport") == "1"; } set { Properties.Set("IsPrintOneAssayPerReport", value ? "1" : null); } }

        public string PcrCurveDiscrimination { get { return Properties.Get("PcrCurveDiscrimination"); } set { Properties.Set("PcrCurveDiscrimination", value); } }

        public StringProperties Properties { get; private set; }

        public ReportPrintSetting()
        {
            Properties = new StringProperties();
        }

        public bool AreEqual(ReportPrintSetting other)
        {
            // PrinterName also lives in Properties, so it is checked twice: here and again in the
            // bag comparison. Expects a non-null other.
            if (this.IsDefaultPrinterUsed != other.IsDefaultPrinterUsed || this.PrinterName != other.PrinterName)
                return false;
            else if (!this.Properties.AreEqual(other.Properties))
                return false;
            return true;
        }

        public ReportPrintSetting DeepClone()
        {
            // MemberwiseClone copies IsDefaultPrinterUsed. Properties is then replaced, so the two
            // settings do not share one bag.
            var clonedObject = (ReportPrintSetting)this.MemberwiseClone();
            clonedObject.Properties = this.Properties.DeepClone();
            return clonedObject;
        }

        #region Serialization

        protected ReportPrintSetting(SerializationInfo info, StreamingContext context)
        {
            var schemaInfo = info.GetInt32("schema");
            // Every string-backed setting comes back through Properties; only the flag has its own
            // entry.
            this.IsDefaultPrinterUsed = info.GetBoolean("IsDefaultPrinterUsed");
            this.Properties = info.GetValue<StringProperties>("Properties");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("IsDefaultPrinterUsed", this.IsDefaultPrinterUsed);
            info.AddValue("Properties", this.Properties);
        }

        #endregion
    }
}
