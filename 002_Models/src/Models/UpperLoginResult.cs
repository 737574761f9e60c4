/*
 * Lists the outcomes of logging in to the upper machine.
 */
namespace PellaRa.LineGene.Models
{
    public enum UpperLoginResult
    {
        Access, Denied, PlateTypeNotSame, ConnectedFail
    }
}
