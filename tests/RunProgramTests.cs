/*
 * Exercises the run-program models: merging runs of equal temperature readings, scan indexes and
 * rate limits per stage type, ladder temperatures on a step, and cloning and copying stages so
 * that copied steps point back to their own stage. It also covers copying runtime readings and
 * storing analysis intensities, in both the plain models and JsonModel. CycleStage builds the
 * shared fixture of 40 cycles with 95, 60 and 72 degree steps, the last two of them scanned.
 */
using System;
using System.Linq;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class RunProgramTests
    {
        static RunStage CycleStage()
        {
            var stage = new RunStage(RunStageType.Cycle) { CycleCount = 40 };
            stage.Steps.Add(new RunStep { TargetTemp = 95, HoldingSeconds = 10 });
            stage.Steps.Add(new RunStep { TargetTemp = 60, HoldingSeconds = 30, IsScan = true });
            stage.Steps.Add(new RunStep { TargetTemp = 72, HoldingSeconds = 20, IsScan = true });
            return stage;
        }

        [Fact]
        public void M13_MergeSameTempKeepsFirstAndLastOfARun()
        {
            // There are four readings at 60 (seconds 0 to 3), then one at 95. The merge should
            // drop the inner readings 1 and 2 of that run.
            var temps = new RunTempCollection();
            foreach (int second in new[] { 0, 1, 2, 3 })
                temps.Add(new RunTemp { TargetTemp = 60, RealTemp = 59, CoverTemp = 105, Seconds = second });
            temps.Add(new RunTemp { TargetTemp = 95, RealTemp = 70, CoverTemp = 105, Seconds = 4 });

            temps.MergeSameTemp();

            Assert.Equal(new[] { 0, 3, 4 }, temps.Select(x => x.Seconds));
        }

        [Fact]
        public void M13_StageScanIndexesStepRatesAndLadderTemps()
        {
            var stage = CycleStage();
            Assert.Equal(2, stage.ScanCount);
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(stage.GetScanIndex));
            // Cycle steps expect rates from 0.1 to 5.0, and melting steps the narrower 0.02 to
            // 0.2.
            Assert.Equal(5.0, stage.Steps[1].MaxRate);
            Assert.Equal(0.1, stage.Steps[1].MinRate);
            var melt = new RunStage(RunStageType.Melting);
            melt.Steps.Add(new RunStep { TargetTemp = 95, IsScan = true });
            Assert.Equal(0.2, melt.Steps[0].MaxRate);
            Assert.Equal(0.02, melt.Steps[0].MinRate);

            var step = stage.Steps[0];
            Assert.Null(step.GetLadderTemp(0));
            // 60.26 is stored rounded to 60.3, so setting 60.3 again reports no change. Null
            // clears the value, and index 5 is out of range.
            Assert.True(step.SetLadderTemp(0, 60.26));
            Assert.Equal(60.3, step.GetLadderTemp(0));
            Assert.False(step.SetLadderTemp(0, 60.3));
            Assert.True(step.SetLadderTemp(0, null));
            Assert.Null(step.GetLadderTemp(0));
            Assert.Throws<IndexOutOfRangeException>(() => step.SetLadderTemp(5, 1));
        }

        [Fact]
        public void M13_ClonedStagesOwnTheirSteps()
        {
            var stage = CycleStage();
            var clone = stage.DeepClone();
            // The clone must compare equal, yet its step collection and every step must refer to
            // the clone.
            Assert.True(clone.AreEqual(stage));
            Assert.Same(clone, clone.Steps.Stage);
            Assert.All(clone.Steps, s => Assert.Same(clone, s.Stage));

            var source = new RunProgram { CoverTemp = 100, IsFastControl = true };
            source.Stages.Add(stage);
            var program = new RunProgram();
            program.UpdateFrom(source);
            Assert.True(program.AreEqual(source));
            var copied = program.Stages[0];
            Assert.NotSame(stage, copied);
            Assert.All(copied.Steps, s => Assert.Same(copied, s.Stage));
        }

        [Fact]
        public void M13_RuntimeInfoAndAnalysisIntensities()
        {
            var reported = new RuntimeInfo { LeftTemp = 94.5, MiddleTemp = 95.0, RightTemp = 95.5, Temp4 = 96, RunCycle = 7 };
            // With RightSensor selected, RealTemp follows RightTemp (95.5). A default instance
            // reports LeftTemp (94.5).
            var info = new RuntimeInfo(TempSensor.RightSensor);
            info.UpdateFrom(reported);
            Assert.Equal(95.5, info.RealTemp);
            Assert.Equal(7, info.RunCycle);
            Assert.Equal(94.5, reported.RealTemp);

            var data = new AnalysisData();
            data.SetIntensities(1, 5, new[] { 1.0, 2.0, 3.0 });
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, data.GetIntensities(1, 5));
            // Lookup is by ordered index pair, so (5, 1) finds nothing. The cycle count matches
            // the three stored values.
            Assert.Null(data.GetIntensities(5, 1));
            Assert.Equal(3, data.GetCycleCount());
        }

        [Fact]
        public void M13_RuntimeInfoUpdateCopiesAutoGaining()
        {
            var reported = new RuntimeInfo { IsAutoGaining = true, RunCycle = 3 };
            var info = new RuntimeInfo();
            info.UpdateFrom(reported);
            Assert.True(info.AreEqual(reported));

            var jsonReported = new JsonModel.RuntimeInfo { IsAutoGaining = true, RunCycle = 3 };
            var jsonInfo = new JsonModel.RuntimeInfo();
            jsonInfo.UpdateFrom(jsonReported);
            Assert.True(jsonInfo.AreEqual(jsonReported));
        }

        [Fact]
        public void M13_JsonStageCloneKeepsStepTempStatAndMeltScanStepIsFound()
        {
            // StepTempStat set to false must survive DeepClone. IsMeltScanStep should be true only
            // for the scanned step, in both the JSON stage and the plain melting stage.
            var stage = new JsonModel.RunStage(3) { StepTempStat = false };
            stage.Steps.Add(new JsonModel.RunStep(stage) { TargetTemp = 60 });
            stage.Steps.Add(new JsonModel.RunStep(stage) { TargetTemp = 95, IsScan = true });
            Assert.False(stage.DeepClone().StepTempStat);
            Assert.Equal(new[] { false, true }, stage.Steps.Select(s => s.IsMeltScanStep));

            var melt = new RunStage(RunStageType.Melting);
            melt.Steps.Add(new RunStep { TargetTemp = 60 });
            melt.Steps.Add(new RunStep { TargetTemp = 95, IsScan = true });
            Assert.Equal(new[] { false, true }, melt.Steps.Select(s => s.IsMeltScanStep));
        }
    }
}
