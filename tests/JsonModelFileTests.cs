/*
 * Covers the JSON experiment model: saving and loading through CreateModelFile3 from a plain file
 * and from a zip, and failure on unparsable input. It also covers conversion to the domain
 * Experiment and round trips of settings, calibration and older layouts. Some tests edit the
 * serialized text directly to mimic files that lack newer fields.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using PellaRa.LineGene.Commons;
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
            // Forty cycles of raw data, each with four values for each of 48 wells, make the saved
            // file large; the check below expects more than 100 KiB.
            var experiment = JsonExperiments.Relative48(40);
            experiment.Report = new Json.ExperReportInfo
            {
                Setting = new Json.ReportPrintSetting { HospitalName = "H1", IsDefaultPrinterUsed = true, IsPrintOneAssayPerReport = true, PcrCurveDiscrimination = "Ct" },
                MeltSetting = new Json.ReportPrintSetting { ReportName = "Melt" },
                MeltItems = new List<Json.ExperReportItem> { new Json.ExperReportItem { SampleId = "S1" } },
                Custom1Setting = new Json.ReportPrintSetting { Tester = "T1" },
            };
            // Item properties and the Custom1 list are filled after construction, so the round
            // trip covers dictionaries and lists as well as plain settings.
            experiment.Report.MeltItems[0].Properties["Age"] = "42";
            experiment.Report.Custom1Items.Add(new Json.ExperReportItem { SampleId = "S2" });
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile3<Json.Experiment>(path).Save(experiment);
            string zipPath = Path.GetTempFileName();
            // The zip holds the same JSON as a single entry, experiment.json; the loop expects the
            // loader to accept both the plain file and this archive and give the same results.
            using (var zip = new ZipArchive(File.Create(zipPath), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("experiment.json").Open()))
                writer.Write(File.ReadAllText(path));

            Assert.True(new FileInfo(path).Length > 100 * 1024);
            foreach (var file in new[] { path, zipPath })
            {
                var loaded = ModelFileHelper.CreateModelFile3<Json.Experiment>(file).Load();

                // FileName is expected to be the path just loaded, including the zip path.
                Assert.Equal(file, loaded.FileName);
                Assert.Equal("E1", loaded.ExperimentProperty.ExperimentName);
                Assert.Equal(48, loaded.Plate.Wells.Count);
                Assert.Equal("S1", loaded.Plate.Wells[0].SampleId);
                var task = loaded.Plate.Wells[0].Tasks[0];
                // Task type 1 is the int JsonExperiments stores for AssayTaskType.Unknown.
                Assert.Equal(("D1", "GeneA", 1), (task.DetectorName, task.AssayTasks[0].AssayName, task.AssayTasks[0].TaskType));
                Assert.Equal(40, loaded.RawData.Count);
                Assert.Equal(experiment.RawData[39].RawIntensities, loaded.RawData[39].RawIntensities);
                Assert.Equal("H1", loaded.Report.Setting.HospitalName);
                Assert.Equal("Melt", loaded.Report.MeltSetting.ReportName);
                Assert.Equal("S1", loaded.Report.MeltItems[0].SampleId);
                Assert.Equal("42", loaded.Report.MeltItems[0].Properties["Age"]);
                Assert.True(experiment.Report.Setting.AreEqual(loaded.Report.Setting));
                Assert.Equal("Ct", loaded.Report.Setting.PcrCurveDiscrimination);
                Assert.Equal("T1", loaded.Report.Custom1Setting.Tester);
                Assert.Equal("S2", loaded.Report.Custom1Items[0].SampleId);
            }
        }

        [Fact]
        public void M4_UnparsableJsonFileFailsWithErrContent()
        {
            string path = Path.GetTempFileName();
            // The text starts like an experiment but breaks off, so loading fails with
            // ModelFileLoadException, whose inner ModelDeserializeException carries ErrContent.
            File.WriteAllText(path, "{ \"experimentProperty\": [ not json");

            var e = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile3<Json.Experiment>(path).Load());

            Assert.Equal(ModelDeserializeException.ErrContent, ((ModelDeserializeException)e.InnerException).ErrorCode);
        }

        [Fact]
        public void M5_JsonExperimentConvertsToDomainExperimentThatSavesAsModelFile()
        {
            var json = JsonExperiments.Relative48(2);
            // The Omit flag, a sample column and the calibration proportions are set on the JSON
            // side to check that conversion carries each one across.
            json.Plate.Wells[1].Omit = true;
            json.SamplesCollection[0].Set("Item00", "Ward 3");
            json.Calibration.FlrProportion = new CaliFlrProportion { Proportions = new[] { 1.0, 0.8 } };
            var e = json.Convert();

            Assert.Equal(ExperimentType.Relative, e.Experiment_Property.ExperimentType);
            Assert.Equal("E1", e.Experiment_Property.Name);
            Assert.Same(PlateType.Pt48, e.Plate.PlateType);
            Assert.Equal("A01", e.Plate.Wells[0].Name);
            var assay = e.GetAssay(0, 0);
            // The JSON assay stores 12345, and the converted one reads 12300 because the domain
            // assay keeps three significant figures; the channel index stays 0.
            Assert.Equal(("GeneA", 0, 12300.0), (assay.Name, (int)assay.ChannelIndex, assay.ReferenceConcentration));
            Assert.Same(e.Detector_Collection[0], assay.Detector);
            Assert.Equal("Patient", e.Sample_Collection[0].SampleName);
            Assert.Equal("S1", e.Plate.Wells[0].SampleId);
            Assert.Equal(2, e.RawData.Count);
            Assert.True(e.Plate.Wells[1].Omit);
            Assert.Equal("Ward 3", e.Sample_Collection[0].Get("Item00"));
            Assert.Equal(new[] { 1.0, 0.8 }, e.Calibration.FlrProportion?.Proportions);
            string path = Path.GetTempFileName();
            // The converted experiment must also save and load through the binary model file and
            // compare equal.
            ModelFileHelper.CreateModelFile<Experiment>(path).Save(e);
            Assert.True(e.AreEqual(ModelFileHelper.CreateModelFile<Experiment>(path).Load()));
        }

        [Fact]
        public void M4_JsonAnalysisSettingsKeepTheirValues()
        {
            var melt = JsonUtils.DeserializeObject<Json.MeltAssayAnalysisSetting>(JsonUtils.SerializeObject(new Json.MeltAssayAnalysisSetting { DetectorName = "D1", TubeName = "T1" }));
            Assert.Equal("T1", melt.TubeName);
            var rq = JsonUtils.DeserializeObject<Json.RqAnalysisSetting>(JsonUtils.SerializeObject(new Json.RqAnalysisSetting { Algorithm = 1 }));
            Assert.Equal(1, rq.Algorithm);
            // The CT setting JSON has no well settings field, and the auto-baseline well list is
            // expected to be empty rather than null or a throw.
            var ct = JsonUtils.DeserializeObject<Json.CtAssayAnalysisSetting>("{\"detectorName\":\"D1\",\"channelIndex\":1,\"automaticThreshold\":true,\"automaticBaseline\":true,"
                + "\"threshold\":2.0,\"baselineStart\":3,\"baselineEnd\":15,\"assayName\":\"GeneA\",\"tubeName\":null}");
            Assert.Empty(ct.GetAutoBaselineWellSettings());
        }

        [Fact]
        public void M4_JsonKeepsNonAsciiTextAndReadsOlderTemplates()
        {
            var experiment = JsonExperiments.Relative48(0);
            experiment.ExperimentProperty.ExperimentName = "Prüfung 样本";
            var stream = new MemoryStream();
            // ModelSerializer2 with a null flag writes JSON; the Latin and Chinese characters must
            // come back unchanged.
            new ModelSerializer2<Json.Experiment>(null).Save(stream, experiment);

            var loaded = new ModelSerializer2<Json.Experiment>(null).Load(new MemoryStream(stream.ToArray()));
            Assert.Equal("Prüfung 样本", loaded.ExperimentProperty.ExperimentName);

            // A schema 1 template without a plate type field is expected to load with PlateType 0.
            string schema1 = "{\"schema\":1,\"TemplateID\":3,\"TemplateCategory\":null,\"TemplateName\":\"T1\",\"TemplateFullPath\":null,"
                + "\"CreateTime\":\"2020-01-01T00:00:00\",\"UpdateTime\":\"2020-01-02T00:00:00\"}";
            var template = new ModelSerializer2<TemplateInfo>(null).Load(new MemoryStream(Encoding.ASCII.GetBytes(schema1)));
            Assert.Equal(("T1", 0), (template.TemplateName, template.PlateType));
        }

        [Fact]
        public void M5_WellWithoutTaskListConverts()
        {
            string json = JsonUtils.SerializeObject(JsonExperiments.Relative48(0));
            // The first empty task list in the text is expected to be well 1's, since well 0 has a
            // task. Replacing the 10 characters of "tasks":[] with "tasks":null mimics a well
            // whose list is null.
            int at = json.IndexOf("\"tasks\":[]");

            var e = JsonUtils.DeserializeObject<Json.Experiment>(json.Remove(at, 10).Insert(at, "\"tasks\":null")).Convert();

            Assert.Empty(e.Plate.Wells[1].Tasks);
            Assert.Equal("GeneA", e.GetAssay(0, 0).Name);
        }

        [Fact]
        public void M4_JsonCalibrationAndOlderStepLoadBack()
        {
            // A calibration with a gain, proportions and a passive reference dye must compare
            // equal after a JSON round trip.
            var calibration = new Json.Calibration { FlrProportion = new CaliFlrProportion { Proportions = new[] { 1.0, 0.8 } }, PassiveReferenceDyeName = "ROX" };
            calibration.Gain = new Json.CaliGain { GainType = 1, AutoGainTargetIntensities = new[] { 5000.0 }, AutoGainWellIndexes = new short[] { 0, 47 } };
            var loaded = JsonUtils.DeserializeObject<Json.Calibration>(JsonUtils.SerializeObject(calibration));
            Assert.Equal(new short[] { 0, 47 }, loaded.Gain.AutoGainWellIndexes);
            Assert.Equal(new[] { 1.0, 0.8 }, loaded.FlrProportion?.Proportions);
            Assert.Equal("ROX", loaded.PassiveReferenceDyeName);
            Assert.True(calibration.AreEqual(loaded));

            string step = JsonUtils.SerializeObject(new Json.RunStep { TargetTemp = 60 });
            // New steps write tempNp and timeNp; stripping both imitates an older step, which must
            // still load its target temperature.
            Assert.Contains("\"tempNp\":0,\"timeNp\":0,", step);
            var older = JsonUtils.DeserializeObject<Json.RunStep>(step.Replace("\"tempNp\":0,\"timeNp\":0,", ""));
            Assert.Equal(60, older.TargetTemp);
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

            // Loading the JSON file must restore Omit, the sample columns and the link from each
            // assay back to its own detector object.
            Assert.True(loaded.Plate.Wells[0].Omit);
            Assert.Equal("Ward 3", loaded.SamplesCollection[0].Get("Item00"));
            Assert.Same(loaded.DetectorCollection[0], loaded.DetectorCollection[0].Assays[0].Detector);
        }
    }
}
