/*
 * Holds the enumerations used by experiment templates: the roles of an assay task, the experiment
 * kinds, the target of a negative judgement, and the template management codes, which run from 97
 * to 101.
 */
using System.Xml.Serialization;

namespace PellaRa.LineGene.Models
{
    public enum AssayTaskType
    {
        None,
        Unknown,
        Standard,
        Negative,
        Positive,
        PositiveA11,
        PositiveA12,
        PositiveA22,
        /// <summary>
        /// The members above take the implicit values 0 to 7, so value 8 has no member and these
        /// two are pinned to 9 and 10.
        /// </summary>
        No_Template=9,
        No_Reverse_Transcriptase=10
    }

    public enum ExperimentType
    {
        Absolute = 1,
        Relative = 2,
        Snp = 3,
        HRM = 4
    }

    public enum NegativeJudgementTargets { None = 0, Concentration = 1, Ct = 2 }

    public enum TemplateManageType
    {
        GetTemplates = 97,
        DownloadTemplate = 98,
        DeleteTemplate = 99,
        SaveTemplate = 100,
        UploadTemplate = 101
    }
}
