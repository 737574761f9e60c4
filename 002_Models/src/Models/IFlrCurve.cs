/*
 * Contracts for a fluorescence curve bound to one channel and well, and for its individually
 * editable points.
 */
using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    public interface IFlrCurveData
    {
        double Y { get; set; }
    }

    public interface IFlrCurve
    {
        int Channel { get; set; }

        int Well { get; set; }

        /// <summary>
        /// 曲线数据起始X值。
        /// </summary>
        int BeginX { get; }

        int Count();

        IList<IFlrCurveData> Points();
    }
}
