using PellaRa.LineGene.Models;

namespace PellaRa.LineGene.Models.Tests
{
    /// <summary>
    /// The experiment of job M8: Pt96, detector D1 with assays A (FAM) and B (HEX), sample S1 in well 0.
    /// </summary>
    static class TestExperiments
    {
        public static Experiment Relative96()
        {
            // The assays reuse the dye instances from Dye_Collection, so load tests can check that
            // references are shared.
            var e = new Experiment(ExperimentType.Relative, 4, PlateType.Pt96);
            e.Dye_Collection.Add(new Dye("FAM", 1));
            e.Dye_Collection.Add(new Dye("HEX", 2));
            var d1 = new Detector { Name = "D1" };
            d1.Assays.Add(new Assay { Name = "A", Dye = e.Dye_Collection[0] });
            d1.Assays.Add(new Assay { Name = "B", Dye = e.Dye_Collection[1] });
            e.Detector_Collection.Add(d1);
            e.Sample_Collection.Add(new Sample("S1"));
            var well = e.Plate.Wells[0];
            well.SampleId = "S1";
            // Both assays end up in one detector task in well 0. The load test reads AssayTasks[1]
            // of Tasks[0].
            well.Tasks.AddAssayTask(d1.Assays[0], AssayTaskType.Unknown);
            well.Tasks.AddAssayTask(d1.Assays[1], AssayTaskType.Unknown);
            return e;
        }
    }
}
