/*
 * Declares a fitted curve that maps an x value to its y value.
 */
namespace PellaRa.LineGene.Models
{
    public interface IFittedCurveFunction
    {
        double GetY(double x);
    }
}
