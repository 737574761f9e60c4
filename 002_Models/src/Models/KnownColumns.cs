/*
 * Named string keys for report and sample columns, where each value equals its field name so code
 * can refer to a column without repeating a literal. The fields are static readonly rather than
 * const, so they cannot be used as switch case labels or attribute arguments.
 */
namespace PellaRa.LineGene.Models
{
    public static class KnownColumns
    {
        /// <summary>
        /// Keys that identify a sample and its display color.
        /// </summary>
        public static readonly string SampleId = "SampleId";
        public static readonly string SampleName = "SampleName";
        public static readonly string Color = "Color";
        public static readonly string TestItem = "TestItem";
        /// <summary>
        /// Keys for Ct and the concentration values and conclusion.
        /// </summary>
        public static readonly string Ct = "Ct";
        /// <summary>
        /// 标准品浓度
        /// </summary>
        public static readonly string StandardConcentration = "StandardConcentration";
        public static readonly string CalculatedConcentration = "CalculatedConcentration";
        public static readonly string ReferenceConcentration = "ReferenceConcentration";
        public static readonly string ConcentrationConclusion = "ConcentrationConclusion";
        public static readonly string Assay = "Assay";
        public static readonly string ConcentrationUnit = "ConcentrationUnit";
        /// <summary>
        /// Keys for report header data.
        /// </summary>
        public static readonly string ReportDate = "ReportDate";
        public static readonly string ReportName = "ReportName";
        public static readonly string HospitalName = "HospitalName";
        public static readonly string Fluorescence = "Fluorescence";
        public static readonly string FileName = "FileName";
        public static readonly string SamplingTime = "SamplingTime";
        /// <summary>
        /// Keys for patient details.
        /// </summary>
        public static readonly string Name = "Name";
        public static readonly string Age = "Age";
        public static readonly string Sex = "Sex";
        public static readonly string Well = "Well";
        public static readonly string Genotype = "Genotype";
        /// <summary>
        /// Keys prefixed Aq, matching the value and conclusion fields of the Aq result model.
        /// </summary>
        public static readonly string AqTestResult = "AqTestResult";
        public static readonly string AqReferenceValue = "AqReferenceValue";
        public static readonly string AqConclusion = "AqConclusion";
        /// <summary>
        /// Keys for melt-curve results; the Txt variants below pair text forms with the melt and
        /// quality values.
        /// </summary>
        public static readonly string MeltResult = "MeltResult";
        public static readonly string MeltReference = "MeltReference";
        public static readonly string MeltConclusion = "MeltConclusion";
        public static readonly string QualityReference = "QualityReference";
        public static readonly string QualityResult = "QualityResult";
        public static readonly string QualityResultTxt = "QualityResultTxt";
        public static readonly string QualityReferenceTxt = "QualityReferenceTxt";
		public static readonly string MeltResultTxt = "MeltResultTxt";
        public static readonly string MeltReferenceTxt = "MeltReferenceTxt";
        public static readonly string AqCtResult = "AqCtResult";
        public static readonly string AqReferenceCtValue = "AqReferenceCtValue";
        /// <summary>
        /// Keys for ward details and the dye.
        /// </summary>
        public static readonly string Department = "Department";
        public static readonly string BedNo = "BedNo";
        public static readonly string Doctor = "Doctor";
        public static readonly string Dye = "Dye";
    }
}
