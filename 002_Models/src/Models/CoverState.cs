/*
 * Lists the cover states, with Closing between Closed and Open.
 */
namespace PellaRa.LineGene.Models
{
    public enum CoverState { Closed = 0, Closing = 1, Open = 2 }
}
