/*
 * Checks when a finished experiment counts as having results, and how analysis results, standard
 * curves and per-assay settings are looked up. Each test starts from the 96-well relative
 * experiment built by TestExperiments. Completed appends one stage, marks the run completed and
 * adds raw points, and CloneCompareTests reuses it. Results are reached through e.Analysis.Result,
 * where GetWcResult creates a well/channel result on first request. GetCtWcResults and
 * GetCtScResult then find the results created that way.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class AnalysisStateTests
    {
        /// <summary>A completed run of one stage of the given type with the given count of raw points.</summary>
        internal static Experiment Completed(Experiment e, RunStageType stageType, int points)
        {
            e.Run_Program.Stages.Add(new RunStage(stageType));
            e.RunState = RunStatus.Completed;
            // Every raw point is tagged stage 0, with cycles 0 to points-1, so the point count is
            // what the threshold checks in the tests see.
            for (int i = 0; i < points; i++)
                e.RawData.Add(new RawFlrData { StageIndex = 0, CycleIndex = i });
            return e;
        }

        [Fact]
        public void M9_BaselineMeasurementHasResultFrom78Points()
        {
            var e = TestExperiments.Relative96();
            e.Experiment_Property.Purpose = ExperimentPurpose.BaselineMeasurement;
            // 77 points is one short of what the baseline purpose needs. One more point turns both
            // HasResult and CanAnalyze true.
            Completed(e, RunStageType.Holding, 77);
            Assert.False(e.HasResult());
            Assert.False(e.CanAnalyze());

            e.RawData.Add(new RawFlrData());
            Assert.True(e.HasResult());
            Assert.True(e.CanAnalyze());
            // The rule depends on purpose: the same 78 points give no result once the purpose is a
            // well-calibration measurement.
            e.Experiment_Property.Purpose = ExperimentPurpose.WellCalMeasurement;
            Assert.False(e.HasResult());
        }

        [Fact]
        public void M9_NormalRunHasQuanOrMeltResultWhenCompletedWithPoints()
        {
            // A cycling stage with 2 points is below AppConsts.MinSamplingPointCount (3). One more
            // point gives a quantification result but no melt result.
            var quan = Completed(TestExperiments.Relative96(), RunStageType.Cycle, 2);
            Assert.False(quan.HasQuanResult());
            quan.RawData.Add(new RawFlrData());
            Assert.True(quan.HasQuanResult());
            Assert.False(quan.HasMeltResult());
            Assert.True(quan.HasResult());
            // A result needs a completed run, so the same data gives no result while the run is
            // Running.
            quan.RunState = RunStatus.Running;
            Assert.False(quan.HasResult());

            // A melting stage with 3 points is analysable only as melt, and its stage index 0 is
            // the one reported.
            var melt = Completed(TestExperiments.Relative96(), RunStageType.Melting, 3);
            Assert.False(melt.HasQuanResult());
            Assert.True(melt.HasMeltResult());
            Assert.Equal(new short[] { 0 }, melt.GetCanAnalyzedMeltStageIndexes());
        }

        [Fact]
        public void M9_StandardCurveEfficiency()
        {
            var assay = TestExperiments.Relative96().Detector_Collection[0].Assays[0];
            // The slope -3.3219281 is -1/log10(2), a perfect doubling per cycle, and must give an
            // efficiency of 100 to three decimals. A positive slope such as 0.5 gives 0.
            Assert.Equal(100, new StandardCurveResult(assay) { Slop = -3.3219281 }.Efficiency, 3);
            Assert.Equal(0, new StandardCurveResult(assay) { Slop = 0.5 }.Efficiency);
        }

        [Fact]
        public void M9_ResultsAreFoundByWellAssayAndSample()
        {
            // The standard result below is named "1.23e+04" and must be found for concentration
            // 12345. That text depends on the culture, so en-US is set here and the old culture is
            // restored in finally.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var e = Completed(TestExperiments.Relative96(), RunStageType.Cycle, 3);
                var a = e.Detector_Collection[0].Assays[0];
                var b = e.Detector_Collection[0].Assays[1];
                // Well 1 gets assay a as a Standard with concentration 12345. GetAssayTask and
                // GetStandardCtScResult rely on this task later.
                e.Plate.Wells[1].Tasks.AddAssayTask(a, AssayTaskType.Standard, 12345);
                e.Analysis.Setting = new AnalysisSetting();
                var result = e.Analysis.Result;

                // GetWcResult returns the same object on a repeat call. After (0,0) and (1,0) are
                // also requested, assay a (channel 0) sees wells 0 and 1, and assay b (channel 1)
                // sees only the well 0 channel 1 result.
                var wc = result.GetWcResult(0, 1);
                Assert.Same(wc, result.GetWcResult(0, 1));
                result.GetWcResult(0, 0);
                result.GetWcResult(1, 0);
                Assert.Equal(new[] { wc }, e.GetCtWcResults(b));
                Assert.Equal(new short[] { 0, 1 }, e.GetCtWcResults(a).Select(x => x.WellIndex));

                // Sample results are keyed by name and assay. Well 0 maps to the unknown "S1".
                // Well 1's standard task finds the standard with a null name, or through the
                // concentration 12345 for assay a only. Searching with the Standard type throws
                // NotSupportedException.
                var unknown = new CtScResult("S1", a, AssayTaskType.Unknown);
                var standard = new CtScResult("1.23e+04", a, AssayTaskType.Standard);
                result.ScResults.Add(unknown);
                result.ScResults.Add(standard);
                Assert.Same(unknown, result.ScResults.Find("S1", a));
                Assert.Same(unknown, e.GetCtScResult(result.GetWcResult(0, 0)));
                Assert.Same(standard, result.ScResults.Find(null, e.GetAssayTask(1, 0)));
                Assert.Same(standard, e.GetStandardCtScResult(a, 12345));
                Assert.Null(e.GetStandardCtScResult(b, 12345));
                Assert.Throws<NotSupportedException>(() => result.ScResults.Find("S1", a, AssayTaskType.Standard));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void M9_ImportedStandardCurveWellsFollowThePlate()
        {
            // Imported curves add extra wells numbered from 96. Each used assay takes one extra
            // well per curve of its imported assay, in UsedAssays order. So usedA (imported assay
            // 2, two curves) takes extra wells 0 and 1, and usedB (imported assay 1) takes 2 and
            // 3.
            var e = TestExperiments.Relative96();
            e.Analysis.Setting = new AnalysisSetting();
            var std = e.Analysis.Setting.StdCurveSetting;
            std.IsUsedImportedSetting = true;
            var imported = std.ImportedSetting;
            for (short id = 1; id <= 2; id++)
            {
                var assay = new ImportedStdCurveAssay { AssayId = id };
                assay.Curves.Add(new ImportedStdCurveItem { Concentration = 10 });
                assay.Curves.Add(new ImportedStdCurveItem { Concentration = 100 });
                imported.ImportedAssays.Add(assay);
            }
            var usedA = new ImportedStdCurveUsedAssay { DetectorName = "D1", ChannelIndex = 0, AssayName = "A", ImportedAssayId = 2 };
            var usedB = new ImportedStdCurveUsedAssay { DetectorName = "D1", ChannelIndex = 1, AssayName = "B", ImportedAssayId = 1 };
            imported.UsedAssays.Add(usedA);
            imported.UsedAssays.Add(usedB);

            // Without a curve, GetExWellIndex gives usedB's first extra well, 2; with its second
            // curve it gives 3. Extra index 1 maps back to usedA's second curve, which comes from
            // ImportedAssays[1].
            Assert.Equal(2, imported.GetExWellIndex(usedB));
            Assert.Equal(3, imported.GetExWellIndex(usedB, imported.ImportedAssays[0].Curves[1]));
            Assert.Same(usedB, imported.GetUsedAssay(3));
            Assert.Same(imported.ImportedAssays[1].Curves[1], imported.GetImportedStdCurve(1));
            Assert.Same(usedB, imported.UsedAssays.Find(e.Detector_Collection[0].Assays[1]));
            var b = e.Detector_Collection[0].Assays[1];
            // GetAssay on well 96+n resolves through the used assay. Extra well 2 on channel 1 is
            // assay B, and extra well 1 on channel 0 is assay A.
            Assert.Same(b, e.GetAssay(96 + 2, 1));
            Assert.Same(e.Detector_Collection[0].Assays[0], e.GetAssay(96 + 1, 0));

            var result = e.Analysis.Result;
            result.GetWcResult(0, 1);
            // Extra-well results live in ExWcResults, and GetWcResult finds them there. Assay b's
            // results list plate well 0, then extra well 98, and leave out the channel 0 entry for
            // well 96.
            result.ExWcResults.Add(new CtWcResult { WellIndex = 96 + 2, ChannelIndex = 1 });
            result.ExWcResults.Add(new CtWcResult { WellIndex = 96 + 0, ChannelIndex = 0 });
            Assert.Same(result.ExWcResults[0], result.GetWcResult(96 + 2, 1));
            Assert.Equal(new short[] { 0, 98 }, e.GetCtWcResults(b).Select(x => x.WellIndex));
        }

        [Fact]
        public void M9_AssaySettingLookupRejectsTwoSettingsForOneAssay()
        {
            var e = TestExperiments.Relative96();
            var a = e.Detector_Collection[0].Assays[0];
            var settings = new CtAssayAnalysisSettingCollection();
            var first = new CtAssayAnalysisSetting(a);
            settings.Add(first);
            settings.Add(new CtAssayAnalysisSetting(e.Detector_Collection[0].Assays[1]));
            // Find matches a setting by detector and channel, so it returns first while no other
            // setting shares D1 channel 0.
            Assert.Same(first, settings.Find(a, ExperimentType.Relative));

            var second = new CtAssayAnalysisSetting { DetectorName = "D1", ChannelIndex = 0, AssayName = "A2" };
            // Once two settings share D1 channel 0, an Absolute lookup throws, while Snp still
            // returns the first. An assay on an unknown detector D9 gives null.
            settings.Add(second);
            var error = Assert.Throws<ApplicationException>(() => settings.Find(a, ExperimentType.Absolute));
            Assert.Equal("Found target with same detector and channel.", error.Message);
            Assert.Same(first, settings.Find(a, ExperimentType.Snp));
            var d9 = new Detector { Name = "D9" };
            d9.Assays.Add(new Assay { Dye = e.Dye_Collection[0] });
            Assert.Null(settings.Find(d9.Assays[0], ExperimentType.Relative));
        }
    }
}
