/*
 * Exercises the experiment's plate layout: well names and indexes, the channels and dyes in use,
 * and the lookups from a well and an assay to its task. Further tests check that each task in a
 * well holds one detector and that tasks are kept sorted. Another test checks that once the run is
 * completed, the reference sample id goes to the analysis setting, and that clearing the run makes
 * it read from the experiment property again.
 */
using System;
using System.Linq;
using PellaRa.LineGene.Models;
using Xunit;
using Json = PellaRa.LineGene.Models.JsonModel;

namespace PellaRa.LineGene.Models.Tests
{
    public class ExperimentLayoutTests
    {
        [Fact]
        public void M8_ExperimentLaysOutWellsAssaysAndChannels()
        {
            var e = TestExperiments.Relative96();
            var plate = e.Plate;
            var d1 = e.Detector_Collection[0];

            // Names use a row letter plus a two-digit column over 12 columns: index 13 is row 1,
            // column 1, so B02, and 95 is H12. Index 96, one past the 96 wells, maps to and from
            // S01.
            Assert.Equal(new[] { "A01", "B02", "H12", "S01" }, new[] { 0, 13, 95, 96 }.Select(plate.GetWellName));
            Assert.Equal(95, plate.GetWellIndex("H12"));
            Assert.Equal(96, plate.GetWellIndex("S01"));
            Assert.Equal("B02", plate.GetRowWells(1).ElementAt(1).Name);
            Assert.Equal(96, e.GetWellCount());
            Assert.Equal(new byte[] { 1, 2 }, e.GetPlateUsedChannels());
            Assert.Equal(new[] { e.Dye_Collection[0], e.Dye_Collection[1] }, e.GetPlateUsedDyes());
            // Both lookups take the well index first; GetAssay(1, 1) on well 1 is expected to
            // return null rather than throw, and the well-level and collection-level finds return
            // the same AssayTask object.
            Assert.Same(d1.Assays[1], e.GetAssay(0, 1));
            Assert.Null(e.GetAssay(1, 1));
            Assert.Same(d1.Assays[1], e.GetAssayTask(0, 1).Assay);
            Assert.Same(e.GetAssayTask(0, 1), plate.Wells[0].FindAssayTask(d1.Assays[1]));
            Assert.Same(e.GetAssayTask(0, 1), plate.Wells[0].Tasks.FindAssayTask(d1.Assays[1]));

            // Naming ROX as the passive reference adds its channel 3 to the sampling channels,
            // while GetSamplingChannels2 leaves it out; the crosstalk measurement purpose widens
            // sampling to channels 1 to 4.
            e.Dye_Collection.Add(new Dye("ROX", 3));
            e.Experiment_Property.PassiveReferenceDyeName = "ROX";
            Assert.Equal(new byte[] { 1, 2, 3 }, e.GetSamplingChannels());
            Assert.Equal(new byte[] { 1, 2 }, e.GetSamplingChannels2());
            e.Experiment_Property.Purpose = ExperimentPurpose.CrosstalkCorrectionParameterMeasurement;
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, e.GetSamplingChannels());
        }

        [Fact]
        public void M8_TasksKeepOneDetectorPerTaskSortedByName()
        {
            var e = TestExperiments.Relative96();
            var d0 = new Detector { Name = "D0" };
            d0.Assays.Add(new Assay { Name = "C", Dye = e.Dye_Collection[0] });
            e.Detector_Collection.Add(d0);
            var well = e.Plate.Wells[1];
            // Assays are added with B before A, and with detector D0 after D1. The collection is
            // expected to order tasks by detector name and the assays within a task so that A
            // precedes B.
            well.Tasks.AddAssayTask(e.Detector_Collection[0].Assays[1], AssayTaskType.Standard, 100);
            well.Tasks.AddAssayTask(e.Detector_Collection[0].Assays[0], AssayTaskType.Standard, 100);
            well.Tasks.AddAssayTask(d0.Assays[0], AssayTaskType.Negative);

            Assert.Equal(new[] { "D0", "D1" }, well.Tasks.Select(x => x.DetectorName));
            Assert.Equal(new[] { "A", "B" }, well.Tasks[1].AssayTasks.Select(x => x.AssayName));
            Assert.Equal(AssayTaskType.Standard, well.Tasks[1].TaskType);
            Assert.Equal(100, well.Tasks[1].KnownConcentration);

            // A DetectorTask accepts assays of one detector only. Asking an empty task for its
            // type throws, because it has no assay task to take the type from.
            var mixed = new DetectorTask();
            mixed.AddAssayTask(e.Detector_Collection[0].Assays[0], AssayTaskType.Unknown);
            var error = Assert.Throws<Exception>(() => mixed.AddAssayTask(d0.Assays[0], AssayTaskType.Unknown));
            Assert.Equal("Only can add assay belong to same detector.", error.Message);
            error = Assert.Throws<Exception>(() => new DetectorTask().TaskType);
            Assert.Equal("No assay task in DetectorTask.", error.Message);
        }

        [Fact]
        public void M8_ReferenceSampleArchiveAndClearFollowRunState()
        {
            var e = TestExperiments.Relative96();
            e.SetReferenceSampleId("S1");
            Assert.Equal("S1", e.Experiment_Property.Properties.Get("ReferenceSampleId"));
            Assert.False(e.IsArchivedExperiment());
            e.Experiment_Property.Properties.Set("IsArchived", bool.TrueString);
            Assert.True(e.IsArchivedExperiment());

            // After completion, the setter writes to the RQ analysis setting and leaves the stored
            // property at S1; ClearRunAndResult then resets run state, raw data and run info, so
            // the id reads S1 again.
            e.RunState = RunStatus.Completed;
            e.Analysis.Setting = new AnalysisSetting();
            e.SetReferenceSampleId("S2");
            Assert.Equal("S2", e.GetReferenceSampleId());
            Assert.Equal("S2", e.Analysis.Setting.RqSetting.ReferenceSampleId);
            Assert.Equal("S1", e.Experiment_Property.Properties.Get("ReferenceSampleId"));

            e.RawData.Add(new RawFlrData());
            e.RunInfo.SerialNo = "X";
            e.ClearRunAndResult();
            Assert.Equal(RunStatus.NotRun, e.RunState);
            Assert.Empty(e.RawData);
            Assert.Null(e.RunInfo.SerialNo);
            Assert.Equal("S1", e.GetReferenceSampleId());
        }

        [Fact]
        public void M8_TaskWithoutAssayDoesNotStopAddingAssaysByChannel()
        {
            var d1 = TestExperiments.Relative96().Detector_Collection[0];
            var task = new DetectorTask();
            // An existing entry with no assay object, named Old, must not block ordered insertion:
            // adding B then A still yields Old, A, B.
            task.AssayTasks.Add(new AssayTask(99, "Old"));
            task.AddAssayTask(d1.Assays[1], AssayTaskType.Unknown);
            task.AddAssayTask(d1.Assays[0], AssayTaskType.Unknown);
            Assert.Equal(new[] { "Old", "A", "B" }, task.AssayTasks.Select(x => x.AssayName));

            var jd = new Json.Detector { Name = "D1" };
            jd.Assays.Add(new Json.Assay { Name = "A", Dye = new Json.Dye("FAM", 1, false) });
            // In the JSON model, A sets no channel index and B sets 1; the second argument to
            // AddAssayTask is the task type as an int.
            jd.Assays.Add(new Json.Assay { Name = "B", Dye = new Json.Dye("HEX", 2, false), ChannelIndex = 1 });
            var jt = new Json.DetectorTask();
            jt.AssayTasks.Add(new Json.AssayTask(99, "Old"));
            jt.AddAssayTask(jd.Assays[1], 1);
            jt.AddAssayTask(jd.Assays[0], 1);
            Assert.Equal(new[] { "Old", "A", "B" }, jt.AssayTasks.Select(x => x.AssayName));
        }
    }
}
