/*
 * Tests the binary model files, where each type is registered under a text flag written at the
 * start; the QcSetting stream shows a gzip body after it. Covered are round trips that restore the
 * links between detectors, assays and dyes, and the property block written by CreateModelFile2.
 * Further tests cover type detection from the header, the flag registry, and the serialization
 * binder that writes short codes in place of type names.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using PellaRa.LineGene.Commons;
using PellaRa.LineGene.Models;
using PellaRa.LineGene.Models.Serialization;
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

            // Beyond equality, the loaded task must point at the very Assay object in the loaded
            // detector, and that assay at the loaded dye object.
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

            // The first 10 bytes are the ASCII flag, and the next two are the gzip magic bytes
            // 0x1F 0x8B.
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

            // A QcSetting file read as an Experiment fails with ErrFlag, and the outer message is
            // the localized FailedToLoadModelFileA text for the path.
            var e = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile<Experiment>(path).Load());

            Assert.Equal(I18nHelper.GetMessage("FailedToLoadModelFileA", path), e.Message);
            Assert.Equal(ModelDeserializeException.ErrFlag, ((ModelDeserializeException)e.InnerException).ErrorCode);
        }

        [Fact]
        public void M1_GarbageAfterRightFlagFailsWithErrContentAndUnregisteredTypeIsRefused()
        {
            string path = Path.GetTempFileName();
            // The flag is right, but what follows is not gzip, so the failure is ErrContent
            // instead of ErrFlag.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("bf_qcset01 this is not gzip data"));

            var e = Assert.Throws<ModelFileLoadException>(() => ModelFileHelper.CreateModelFile<QcSetting>(path).Load());
            Assert.Equal(ModelDeserializeException.ErrContent, ((ModelDeserializeException)e.InnerException).ErrorCode);

            // Sample has no registered flag, so creating the model file object already throws.
            var u = Assert.Throws<Exception>(() => ModelFileHelper.CreateModelFile<Sample>(path));
            Assert.Equal($"Model's type '{typeof(Sample)}' is not registered.", u.Message);
        }

        [Fact]
        public void M2_ExperimentFileKeepsPropertiesAndSaveTime()
        {
            var experiment = TestExperiments.Relative96();
            string path = Path.GetTempFileName();
            // CreateModelFile2 stores a property block next to the model. SaveTime is added by the
            // save itself in yyyy/MM/dd HH:mm:ss and read with the current culture, and it must be
            // within a minute of now.
            ModelFileHelper.CreateModelFile2<Experiment>(path).Save(experiment, new StringProperties { ["Operator"] = "bob" });

            var data = ModelFileHelper.CreateModelFile2<Experiment>(path).Load();

            Assert.True(experiment.AreEqual(data.Model));
            Assert.Equal(path, data.Model.FileName);
            Assert.Equal("bob", data.Properties["Operator"]);
            var saved = DateTime.ParseExact(data.Properties["SaveTime"], "yyyy/MM/dd HH:mm:ss", CultureInfo.CurrentCulture);
            Assert.True(Math.Abs((DateTime.Now - saved).TotalMinutes) < 1);
        }

        [Fact]
        public void M2_FileWithoutPropertyBlockLoadsWithoutProperties()
        {
            var experiment = TestExperiments.Relative96();
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<Experiment>(path).Save(experiment);

            // A file written by CreateModelFile has no property block, yet CreateModelFile2 still
            // loads it, leaving Properties null.
            var data = ModelFileHelper.CreateModelFile2<Experiment>(path).Load();

            Assert.True(experiment.AreEqual(data.Model));
            Assert.Null(data.Properties);
        }

        [Fact]
        public void M3_DetectsTypeFromHeaderAndRewinds()
        {
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<QcSetting>(path).Save(new QcSetting());

            using (var stream = File.OpenRead(path))
            {
                // DetectModelType reads the header to find the type and must seek back to 0, so
                // the same stream can then be handed to the serializer.
                Assert.Equal(typeof(QcSetting), ModelFileHelper.DetectModelType(stream));
                Assert.Equal(0, stream.Position);
                Assert.NotNull(new ModelSerializer<QcSetting>(ModelFileHelper.GetModelFlag(typeof(QcSetting))).Load(stream));
            }
            // Input with no known flag gives null rather than throwing, and so does an unknown
            // flag string.
            Assert.Null(ModelFileHelper.DetectModelType(new MemoryStream(Encoding.ASCII.GetBytes("hello"))));
            Assert.Equal(typeof(WellDiffAdjustCollection), ModelFileHelper.GetTypeByModelFlag("bf_wellAdjust"));
            Assert.Null(ModelFileHelper.GetTypeByModelFlag("bf_nothing"));
        }

        [Fact]
        public void M3_RegistryRefusesEmptyAndTakenFlags()
        {
            // The registry throws on an empty flag and on a flag another type already holds;
            // Sample stays unregistered afterwards, so GetModelFlag still throws.
            var empty = Assert.Throws<Exception>(() => ModelFileHelper.Registry(typeof(Sample), ""));
            Assert.Equal("Model flag can not be empty.", empty.Message);

            var taken = Assert.Throws<Exception>(() => ModelFileHelper.Registry(typeof(Sample), "bf_qcset01"));
            Assert.Equal("Model flag 'bf_qcset01' has registered.", taken.Message);
            Assert.Throws<Exception>(() => ModelFileHelper.GetModelFlag(typeof(Sample)));
        }

        [Fact]
        public void M6_FormatterWritesShortTypeNamesAndReadsThemBack()
        {
            var formatter = SerializationHelper.CreateFormatter(typeof(Experiment));
            var binder = (MySerializationBinder)formatter.Binder;
            var experiment = TestExperiments.Relative96();
            var stream = new MemoryStream();
            formatter.Serialize(stream, experiment);
            // The serialized bytes are read as ASCII to search for names: the short code must
            // appear and the namespace must not.
            string text = Encoding.ASCII.GetString(stream.ToArray());
            stream.Position = 0;

            Assert.Contains("bf.a16", text);
            Assert.DoesNotContain("PellaRa", text);
            Assert.True(experiment.AreEqual((Experiment)formatter.Deserialize(stream)));
            Assert.Equal("a16", binder.FindNameByType(typeof(Experiment)));
            // BindToName maps a type to the assembly name PCR and a code with the bf. prefix;
            // BindToType reverses it, and a58 resolves to a type named DiscardModel.
            binder.BindToName(typeof(QcSetting), out string assemblyName, out string typeName);
            Assert.Equal(("PCR", "bf.aa5"), (assemblyName, typeName));
            Assert.Equal(typeof(QcSetting), binder.BindToType("PCR", "bf.aa5"));
            Assert.Equal("DiscardModel", binder.BindToType("PCR", "bf.a58").Name);

            // DeepClone, and Serialize followed by Deserialize, must give equal experiments made
            // of new objects.
            var clone = SerializationHelper.DeepClone(experiment);
            Assert.True(experiment.AreEqual(clone));
            Assert.NotSame(experiment.Plate.Wells[0], clone.Plate.Wells[0]);
            Assert.True(experiment.AreEqual(SerializationHelper.Deserialize<Experiment>(SerializationHelper.Serialize(experiment))));
            var reportAssay = new AqReportAssayItem { Title = "A", TubeName = "Tube 1" };
            Assert.True(reportAssay.AreEqual(SerializationHelper.DeepClone(reportAssay)));
        }

        [Fact]
        public void M6_BinderRefusesUnknownAssemblyAndName()
        {
            var binder = SerializationHelper.Binder;

            // An unknown assembly, a name without the bf. prefix, an unknown code and a type
            // outside the map each throw.
            Assert.Equal("invalid assemblyName : Foo", Assert.Throws<Exception>(() => binder.BindToType("Foo", "bf.a16")).Message);
            Assert.Equal("invalid type : a16", Assert.Throws<Exception>(() => binder.BindToType("PCR", "a16")).Message);
            Assert.Contains("zz9", Assert.Throws<Exception>(() => binder.FindTypeByName("zz9")).Message);
            Assert.Throws<Exception>(() => binder.FindNameByType(typeof(ModelFileTests)));
        }

        [Fact]
        public void M6_DeserializeRefusesTypesTheBinderDoesNotKnow()
        {
            var stream = new MemoryStream();
            // A plain BinaryFormatter writes the full assembly name, which the binder used by
            // Deserialize rejects.
            new BinaryFormatter().Serialize(stream, new TemplateInfo { TemplateName = "T1" });

            var e = Assert.Throws<Exception>(() => SerializationHelper.Deserialize<TemplateInfo>(stream.ToArray()));

            Assert.StartsWith("invalid assemblyName : PellaRa.LineGene.Models", e.Message);
        }
    }
}
