/*
 * Builds raw fluorescence data whose values encode stage and cycle. It then reads that data
 * through a GenericFlrCurve subclass to check stage filtering and write-back, and that the other
 * targets throw NotImplementedException.
 */
using System;
using System.Linq;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class FlrCurveTests
    {
        /// <summary>
        /// Only forwards to the base constructor so the curve can be built directly in tests.
        /// </summary>
        class WellCurve : GenericFlrCurve
        {
            public WellCurve(Experiment experiment, int[] usedStages, FlrCurveInOutTarget inTarget, FlrCurveInOutTarget outTarget)
                : base(experiment, usedStages, inTarget, outTarget)
            {
            }
        }

        static Experiment WithRawData()
        {
            var experiment = TestExperiments.Relative96();
            foreach (var (stage, cycle) in new[] { (0, 0), (0, 1), (0, 2), (1, 0) })
            {
                // Each entry holds 4 channels of 96 wells, all zero except channel 1, well 0,
                // which gets 100*stage + cycle: 0, 1 and 2 for stage 0, and 100 for stage 1.
                var intensities = Enumerable.Range(0, 4).Select(c => new double[96]).ToArray();
                intensities[1][0] = 100 * stage + cycle;
                experiment.RawData.Add(new RawFlrData { StageIndex = (byte)stage, CycleIndex = cycle, Intensities = intensities });
            }
            return experiment;
        }

        [Fact]
        public void M17_WellCurveReadsAndWritesRawData()
        {
            var experiment = WithRawData();
            var curve = new WellCurve(experiment, new[] { 0 }, FlrCurveInOutTarget.RawFlr, FlrCurveInOutTarget.RawFlr) { Channel = 1, Well = 0 };

            // Restricting to stage 0 gives its three cycles; passing null for the stages keeps all
            // four entries.
            Assert.Equal(3, curve.Count());
            var points = curve.Points();
            Assert.Equal(new[] { 0.0, 1.0, 2.0 }, points.Select(p => p.Y));
            // Points are live: setting Y on the third point writes straight into that raw data
            // entry's intensity.
            points[2].Y = 42;
            Assert.Equal(42, experiment.RawData[2].Intensities[1][0]);
            Assert.Equal(4, new WellCurve(experiment, null, FlrCurveInOutTarget.RawFlr, FlrCurveInOutTarget.RawFlr).Count());
        }

        [Fact]
        public void M17_OtherTargetsAreNotImplemented()
        {
            var experiment = WithRawData();
            Assert.Throws<NotImplementedException>(() => new WellCurve(experiment, null, FlrCurveInOutTarget.Analysis, FlrCurveInOutTarget.RawFlr).Count());
            Assert.Throws<NotImplementedException>(() => new WellCurve(experiment, null, FlrCurveInOutTarget.RawValue, FlrCurveInOutTarget.RawFlr).Points());
            Assert.Throws<NotImplementedException>(() => new WellCurve(experiment, null, FlrCurveInOutTarget.RawFlr, FlrCurveInOutTarget.Analysis).Points());
        }
    }
}
