/*
 * Numbers the run modes, with Unknown as zero and measurement modes from 4 onward.
 */
namespace PellaRa.LineGene.Models
{
    public enum RunMode
    {
        Unknown = 0, Pcr=1, Melting=2, Infinite = 3, BackgroundMeasurement=4, CrasstalkGainMeasurement=5, ProportionMeasurement=6, WellCalMeasurement=7
    }
}
