/*
 * Defines the three possible conclusions for a result, with Unknown as the zero default.
 */
namespace PellaRa.LineGene.Models
{
    public enum AqResultConclusion
    {
        Unknown = 0,
        Negative = 1,
        Positive = 2
    }
}
