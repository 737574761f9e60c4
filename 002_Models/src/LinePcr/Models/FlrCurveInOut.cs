namespace PellaRa.LineGene.Models
{
    public enum FlrCurveInOutTarget
    {
        RawFlr, Analysis
    }
}
