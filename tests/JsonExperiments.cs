using Json = PellaRa.LineGene.Models.JsonModel;

namespace PellaRa.LineGene.Models.Tests
{
    /// <summary>
    /// The JSON experiment of job M5: type 2 (Relative), 4 channels, "E1", Pt48, detector D1 with assay GeneA on FAM
    /// (channel 1, ReferenceConcentration 12345), sample S1 "Patient", well 0 with S1 and an Unknown task for GeneA.
    /// With cycles > 0 the run is completed and every well has raw data for that many cycles.
    /// </summary>
    static class JsonExperiments
    {
        /// <summary>
        /// With cycles of 0, RunState is never set and no raw data is added. Tests use that case
        /// for an experiment without run results.
        /// </summary>
        public static Json.Experiment Relative48(int cycles)
        {
            var e = new Json.Experiment(2, 4, Json.PlateType.Pt48);
            e.ExperimentProperty.ExperimentName = "E1";
            var stage = new Json.RunStage(1) { CycleCount = cycles };
            stage.Steps.Add(new Json.RunStep(stage) { TargetTemp = 95, HoldingSeconds = 10 });
            stage.Steps.Add(new Json.RunStep(stage) { TargetTemp = 60, HoldingSeconds = 30, IsScan = true });
            e.RunProgram.Stages.Add(stage);
            var fam = new Json.Dye("FAM", 1, false);
            e.DyeCollecton.Add(fam);
            var d1 = new Json.Detector { Name = "D1" };
            // Convert is expected to turn 12345 into 12300, so this value also checks the
            // conversion's rounding.
            d1.Assays.Add(new Json.Assay { Name = "GeneA", Dye = fam, ChannelIndex = 0, ReferenceConcentration = 12345 });
            e.DetectorCollection.Add(d1);
            e.SamplesCollection.Add(new Json.Sample("S1") { SampleName = "Patient" });
            var well = e.Plate.Wells[0];
            well.SampleId = "S1";
            var task = new Json.DetectorTask { DetectorName = "D1" };
            task.AddAssayTask(d1.Assays[0], (int)AssayTaskType.Unknown);
            well.Tasks.Add(task);
            if (cycles > 0)
            {
                e.RunState = (int)RunStatus.Completed;
                for (int c = 0; c < cycles; c++)
                {
                    var raw = new Json.RawFlrData { CycleIndex = c, Temp = 60, IsCalibrated = new bool[4], ChannelTemp = new double[4] };
                    // There are 48 rows for the Pt48 wells and 4 values per row for the 4
                    // channels.
                    raw.RawIntensities = new double[48][];
                    for (int w = 0; w < 48; w++)
                        raw.RawIntensities[w] = new[] { 1000.25 + c * w, 2000.5 + c, 3000.75 + w, 4000.125 };
                    // Intensities shares the very arrays held by RawIntensities.
                    raw.Intensities = raw.RawIntensities;
                    e.RawData.Add(raw);
                }
            }
            return e;
        }
    }
}
