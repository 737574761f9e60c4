/*
 * Selects which data an SNP analysis plots: fluorescence, Ct or derivative.
 */
namespace PellaRa.LineGene.Models
{
    public enum SnpAnalysisDataKind
    {
        Fluorescence = 1,
        Ct = 2,
        Derivative = 3
    }
}
