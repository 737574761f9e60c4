using System.IO;
using System.Linq;
using PellaRa.LineGene.Commons;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class ModelFileTests
    {
        [Fact]
        public void M1_ExperimentFileLoadsBackEqualAndLinked()
        {
            var experiment = TestExperiments.Relative96();
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<Experiment>(path).Save(experiment);

            var loaded = ModelFileHelper.CreateModelFile<Experiment>(path).Load();

            Assert.True(experiment.AreEqual(loaded));
            Assert.Equal(path, loaded.FileName);
            var task = loaded.Plate.Wells[0].Tasks[0].AssayTasks[1];
            Assert.Same(loaded.Detector_Collection[0].Assays[1], task.Assay);
            Assert.Same(loaded.Dye_Collection[1], task.Assay.Dye);
        }

        [Fact]
        public void M1_QcSettingStreamHasFlagThenGzip()
        {
            var setting = new QcSetting();
            setting.Rules.Add(KnownQcRules.GetDefaultRule("NcAmp"));
            var stream = new MemoryStream();
            new ModelSerializer<QcSetting>("bf_qcset01").Save(stream, setting);
            byte[] bytes = stream.ToArray();

            Assert.Equal("bf_qcset01", System.Text.Encoding.ASCII.GetString(bytes, 0, 10));
            Assert.Equal(new byte[] { 0x1F, 0x8B }, bytes.Skip(10).Take(2));
            var loaded = new ModelSerializer<QcSetting>("bf_qcset01").Load(new MemoryStream(bytes));
            Assert.True(setting.AreEqual(loaded));
            Assert.Equal(38, loaded.Rules[0].Value);
        }

        [Fact]
        public void M1_FileOfAnotherTypeFailsWithErrFlag()
        {
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<QcSetting>(path).Save(new QcSetting());

            var e = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile<Experiment>(path).Load());

            Assert.Equal(I18nHelper.GetMessage("FailedToLoadModelFileA", path), e.Message);
            Assert.Equal(ModelDeserializeException.ErrFlag, ((ModelDeserializeException)e.InnerException).ErrorCode);
        }
    }
}
