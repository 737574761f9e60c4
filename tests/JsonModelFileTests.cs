using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PellaRa.LineGene.Models;
using Xunit;
using Json = PellaRa.LineGene.Models.JsonModel;

namespace PellaRa.LineGene.Models.Tests
{
    public class JsonModelFileTests
    {
        [Fact]
        public void M4_JsonExperimentFileLoadsBackPlainAndZipped()
        {
            var experiment = JsonExperiments.Relative48(40);
            experiment.Report = new Json.ExperReportInfo
            {
                Setting = new Json.ReportPrintSetting { HospitalName = "H1" },
                MeltSetting = new Json.ReportPrintSetting { ReportName = "Melt" },
                MeltItems = new List<Json.ExperReportItem> { new Json.ExperReportItem { SampleId = "S1" } },
            };
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile3<Json.Experiment>(path).Save(experiment);
            string zipPath = Path.GetTempFileName();
            using (var zip = new ZipArchive(File.Create(zipPath), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("experiment.json").Open()))
                writer.Write(File.ReadAllText(path));

            Assert.True(new FileInfo(path).Length > 100 * 1024);
            foreach (var file in new[] { path, zipPath })
            {
                var loaded = ModelFileHelper.CreateModelFile3<Json.Experiment>(file).Load();

                Assert.Equal(file, loaded.FileName);
                Assert.Equal("E1", loaded.ExperimentProperty.ExperimentName);
                Assert.Equal(48, loaded.Plate.Wells.Count);
                Assert.Equal("S1", loaded.Plate.Wells[0].SampleId);
                var task = loaded.Plate.Wells[0].Tasks[0];
                Assert.Equal(("D1", "GeneA", 1), (task.DetectorName, task.AssayTasks[0].AssayName, task.AssayTasks[0].TaskType));
                Assert.Equal(40, loaded.RawData.Count);
                Assert.Equal(experiment.RawData[39].RawIntensities, loaded.RawData[39].RawIntensities);
                Assert.Equal("H1", loaded.Report.Setting.HospitalName);
                Assert.Equal("Melt", loaded.Report.MeltSetting.ReportName);
                Assert.Equal("S1", loaded.Report.MeltItems[0].SampleId);
            }
        }

        [Fact]
        public void M4_UnparsableJsonFileFailsWithErrContent()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "{ \"experimentProperty\": [ not json");

            var e = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile3<Json.Experiment>(path).Load());

            Assert.Equal(ModelDeserializeException.ErrContent, ((ModelDeserializeException)e.InnerException).ErrorCode);
        }

        [Fact]
        public void M5_JsonExperimentConvertsToDomainExperimentThatSavesAsModelFile()
        {
            var e = JsonExperiments.Relative48(2).Convert();

            Assert.Equal(ExperimentType.Relative, e.Experiment_Property.ExperimentType);
            Assert.Equal("E1", e.Experiment_Property.Name);
            Assert.Same(PlateType.Pt48, e.Plate.PlateType);
            Assert.Equal("A01", e.Plate.Wells[0].Name);
            var assay = e.GetAssay(0, 0);
            Assert.Equal(("GeneA", 0, 12300.0), (assay.Name, (int)assay.ChannelIndex, assay.ReferenceConcentration));
            Assert.Same(e.Detector_Collection[0], assay.Detector);
            Assert.Equal("Patient", e.Sample_Collection[0].SampleName);
            Assert.Equal("S1", e.Plate.Wells[0].SampleId);
            Assert.Equal(2, e.RawData.Count);
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<Experiment>(path).Save(e);
            Assert.True(e.AreEqual(ModelFileHelper.CreateModelFile<Experiment>(path).Load()));
        }

        [Fact]
        public void M4_JsonExperimentKeepsOmittedWellSampleColumnsAndAssayDetector()
        {
            var experiment = JsonExperiments.Relative48(0);
            experiment.Plate.Wells[0].Omit = true;
            experiment.SamplesCollection[0].Set("Item00", "Ward 3");
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile3<Json.Experiment>(path).Save(experiment);

            var loaded = ModelFileHelper.CreateModelFile3<Json.Experiment>(path).Load();

            Assert.True(loaded.Plate.Wells[0].Omit);
            Assert.Equal("Ward 3", loaded.SamplesCollection[0].Get("Item00"));
            Assert.Same(loaded.DetectorCollection[0], loaded.DetectorCollection[0].Assays[0].Detector);
        }
    }
}
