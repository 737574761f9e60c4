/*
 * Carries report printing options: printer and paper choice, the one-assay-per-report split,
 * header texts and a curve discrimination text. It provides value equality, copying and key-based
 * serialization. AreEqual compares every stored property, so two settings match only when all nine
 * values agree. Deserialization accepts incomplete data by stopping at the first missing key.
 */
using System;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class ReportPrintSetting : ICesModel<ReportPrintSetting>, ISerializable
    {
        private const int schema = 1;
        public string PrinterName { get; set; }

        public string PaperName { get; set; }

        public bool IsDefaultPrinterUsed { get; set; }
        public bool IsPrintOneAssayPerReport { get; set; }

        public string HospitalName { get; set; }
        public string ReportName { get; set; }
        public string Tester { get; set; }
        public string Checker { get; set; }

        public string PcrCurveDiscrimination { set; get; }

        public ReportPrintSetting() { }

        /// <summary>
        /// Strings are compared by value, so null text and empty text count as different.
        /// </summary>
        public bool AreEqual(ReportPrintSetting other)
        {
            if (IsDefaultPrinterUsed != other.IsDefaultPrinterUsed || PrinterName != other.PrinterName
                || PaperName != other.PaperName || IsPrintOneAssayPerReport != other.IsPrintOneAssayPerReport
                || HospitalName != other.HospitalName || ReportName != other.ReportName
                || Tester != other.Tester || Checker != other.Checker || PcrCurveDiscrimination != other.PcrCurveDiscrimination)
            {
                return false;
            }
            return true;
        }
        public ReportPrintSetting DeepClone()
        {
            // A shallow copy is complete here because every member is a string or a bool, and
            // strings are immutable.
            return (ReportPrintSetting)MemberwiseClone();
        }
        protected ReportPrintSetting(SerializationInfo info, StreamingContext context)
        {
            // Keys are read in this order. If one is absent, the exception ends the read: earlier
            // properties keep their values and later ones stay null or false. For example, data
            // lacking "tester" loads the printer, paper, hospital and report names but leaves
            // Tester, Checker, both flags and PcrCurveDiscrimination unset.
            try
            {
                PrinterName = info.GetString("printerName");
                PaperName = info.GetString("paperName");
                HospitalName = info.GetString("hospitalName");
                ReportName = info.GetString("reportName");
                Tester = info.GetString("tester");
                Checker = info.GetString("checker");
                IsDefaultPrinterUsed = info.GetBoolean("defaultPrinterUsed");
                IsPrintOneAssayPerReport = info.GetBoolean("printOneAssayPerReport");
                PcrCurveDiscrimination = info.GetString("pcrCurveDiscrimination");
            }
            catch (Exception)
            {

            }
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("printerName", PrinterName);
            info.AddValue("paperName", PaperName);
            info.AddValue("hospitalName", HospitalName);
            info.AddValue("reportName", ReportName);
            info.AddValue("tester", Tester);
            info.AddValue("checker", Checker);
            info.AddValue("defaultPrinterUsed", IsDefaultPrinterUsed);
            info.AddValue("printOneAssayPerReport", IsPrintOneAssayPerReport);
            info.AddValue("pcrCurveDiscrimination", PcrCurveDiscrimination);
        }
    }
}
