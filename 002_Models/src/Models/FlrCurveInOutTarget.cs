/*
 * Selects which data a fluorescence curve reads from or writes to.
 */
namespace PellaRa.LineGene.Models
{
    public enum FlrCurveInOutTarget
    {
        RawFlr,
        RawValue,        
        Analysis
    }
}
