/*
 * Plain property holder for a template's assay settings, name, category and threshold options,
 * with no equality, cloning or serialization members of its own.
 */
namespace PellaRa.LineGene.Models
{
    public class ExperTemplateSettingContent
    {
        public CtAssayAnalysisSettingCollection AssaySettings { get; set; }
        public string TemplateCategory { get; set; }
        public string TemplateName { get; set; }
        public bool IsUseTemplateGain { get; set; }
        public double XCtThreshold { get; set; }
        public double YCtThreshold { get; set; }
        public bool IsUseYinAndYangParam { get; set; }
    }
}
