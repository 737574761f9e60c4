/*
 * Lists the SNP call outcomes, with Undetermined as the zero default.
 */
namespace PellaRa.LineGene.Models
{
    public enum SnpGenotype
    {
        Undetermined, Homozygote1, Homozygote2, Heterozygote, NTC
    }
}
