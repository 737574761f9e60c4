/*
 * Numbers the experiment management operations with consecutive codes running from 97 to 104.
 */
namespace PellaRa.LineGene.Models
{
    public enum ExperManageType
    {
        GetExpers = 97,
        DeleteExper = 98,
        DownloadExper = 99,
        UploadExper = 100,
        ClearExper = 101,
        RecoverExper = 102,
        RealDeleteExper = 103,
        SaveExper = 104
    }
}
