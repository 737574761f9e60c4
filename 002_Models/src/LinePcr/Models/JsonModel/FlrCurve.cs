using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    public interface IFlrCurveData
    {
        double Y { get; set; }
    }

    public interface IFlrCurve
    {
        int BeginX { get; }

        int Count();


        IList<IFlrCurveData> Points();
    }
}
