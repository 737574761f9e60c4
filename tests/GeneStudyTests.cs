/*
 * Builds a completed relative experiment with an unknown well and a standard well, then wraps it
 * in a StudyExperiment. The tests check what the study keeps and that it survives saving and
 * cloning. They also check which experiments it refuses.
 */
using System;
using System.IO;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class GeneStudyTests
    {
        static Experiment CompletedRelative()
        {
            var e = AnalysisStateTests.Completed(TestExperiments.Relative96(), RunStageType.Cycle, 3);
            e.Experiment_Property.Name = "E1";
            e.RunInfo.Program = e.Run_Program;
            var d0 = new Detector { Name = "D0" };
            d0.Assays.Add(new Assay { Name = "C", Dye = e.Dye_Collection[0] });
            e.Detector_Collection.Add(d0);
            // Well 0 gets a second detector task, for D0, while well 1 gets a standard task at 100
            // and its own sample, S2.
            e.Plate.Wells[0].Tasks.AddAssayTask(d0.Assays[0], AssayTaskType.Unknown);
            e.Sample_Collection.Add(new Sample("S2"));
            var standard = e.Plate.Wells[1];
            standard.SampleId = "S2";
            standard.Tasks.AddAssayTask(e.Detector_Collection[0].Assays[0], AssayTaskType.Standard, 100);
            e.Analysis.Setting = new AnalysisSetting();
            e.Analysis.Setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting(e.Detector_Collection[0].Assays[0]));
            e.Analysis.Result.GetWcResult(0, 0).Ct = 25;
            return e;
        }

        [Fact]
        public void M15_StudyKeepsUnknownWellsAndSavesAsStudyFile()
        {
            var study = new GeneStudyInfo { StudyName = "Study" };
            var experiment = new StudyExperiment(CompletedRelative(), "e1.pcr");
            study.Experiments.Add(experiment);

            // The study keeps only well 0 and only sample S1; S2, which only the standard well
            // uses, is not counted, while both detectors are.
            Assert.Single(experiment.Wells);
            Assert.Equal(0, experiment.Wells[0].WellIndex);
            Assert.Equal("S1", Assert.Single(experiment.Samples).SampleId);
            Assert.Equal(1, experiment.SampleCount);
            Assert.Equal(2, experiment.DetectorCount);
            Assert.Equal("E1", experiment.ExperimentName);
            Assert.Equal("unknown", experiment.RunDate);
            Assert.Null(experiment.CtSetting.AssaySettings[0].WellSettings);

            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<GeneStudyInfo>(path).Save(study);
            var loaded = ModelFileHelper.CreateModelFile<GeneStudyInfo>(path).Load();

            Assert.True(study.AreEqual(loaded));
            Assert.True(study.AreEqual(study.DeepClone()));
            Assert.Equal(2, loaded.Experiments[0].DetectorCount);
            // Tasks are sorted by detector name, so Tasks[1] is D1's. D0 has a single assay, so
            // Detectors[1].Assays[1] must be D1's too. After loading, both must be the same Assay
            // object.
            var task = loaded.Experiments[0].Wells[0].Tasks[1].AssayTasks[1];
            Assert.Same(loaded.Experiments[0].Detectors[1].Assays[1], task.Assay);
        }

        [Fact]
        public void M15_OnlyCompletedRelativeExperimentsAreStudied()
        {
            // An absolute experiment is rejected with "Invalid experiment.", and so is a relative
            // one whose analysis setting is null.
            var absolute = new Experiment(ExperimentType.Absolute, 4, PlateType.Pt96);
            var error = Assert.Throws<Exception>(() => new StudyExperiment(absolute, "a.pcr"));
            Assert.Equal("Invalid experiment.", error.Message);

            var notAnalysed = CompletedRelative();
            notAnalysed.Analysis.Setting = null;
            Assert.Throws<Exception>(() => new StudyExperiment(notAnalysed, "b.pcr"));
        }
    }
}
