/*
 * Chooses the relative quantification method, either delta-delta Ct or standard curve.
 */
namespace PellaRa.LineGene.Models
{
    public enum RqAnalysisAlgorithm { DeltaDeltaCt = 0, StandardCurve = 1 }
}
