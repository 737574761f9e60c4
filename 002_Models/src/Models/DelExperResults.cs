/*
 * Integer result codes: Success is 1, Failed is 0.
 */
namespace PellaRa.LineGene.Models;
public class DelExperResults
{
    public const int Success = 1;
    public const int Failed = 0;
}
