/*
 * Checks that calibration models keep their values through a save and load of their own model
 * file, and through both cloning routes. SavedAndLoaded writes a model to a temporary file with
 * ModelFileHelper and reads it back through a second model file object. It asserts that the copy
 * AreEqual to the source and deletes the file even when a step fails. The remaining checks use
 * SerializationHelper.DeepClone or the model's own DeepClone instead of a file.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using PellaRa.LineGene.Models;
using PellaRa.LineGene.Models.Serialization;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class CalibrationTests
    {
        static T SavedAndLoaded<T>(T model) where T : class, ISerializable, ICesModel<T>
        {
            string path = Path.GetTempFileName();
            try
            {
                ModelFileHelper.CreateModelFile<T>(path).Save(model);
                var loaded = ModelFileHelper.CreateModelFile<T>(path).Load();
                Assert.True(model.AreEqual(loaded));
                return loaded;
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void M14_BackgroundIntensitySurvivesItsFile()
        {
            // The background is sized 2, 3 and 4. GetIntensities(1, 2) returns the 4 innermost
            // values, zeros except the one set, and any cell never set reads 0.
            var background = new CaliBackground(2, 3, 4);
            background.SetIntensity(1, 2, 3, 5.5);
            Assert.Equal(5.5, background.GetIntensity(1, 2, 3));

            var loaded = SavedAndLoaded(background);

            Assert.Equal(5.5, loaded.GetIntensity(1, 2, 3));
            Assert.Equal(new double[] { 0, 0, 0, 5.5 }, loaded.GetIntensities(1, 2));
            Assert.Equal(0, loaded.GetIntensity(0, 2, 3));
        }

        [Fact]
        public void M14_EachCalibrationTypeSavesAsItsOwnFile()
        {
            SavedAndLoaded(new CaliFlrProportion { Proportions = new[] { 1.0, 0.8, 1.2 } });

            var crosstalk = new CaliCrosstalk();
            var fam = new DyeCoe { DyeName = "FAM" };
            // SetMeltIntensity(1, 45, 0.7) lands at MeltIntensities[1][15]. After the file round
            // trip, GetMeltIntensity reads it back by the same 45.
            fam.Intensities[1] = 0.25;
            fam.SetMeltIntensity(1, 45, 0.7);
            Assert.Equal(0.7, fam.MeltIntensities[1][15]);
            crosstalk.DyeCoes.Add(fam);
            crosstalk.Gains.Add(new ChannelGain(1, new[] { 100.0, 200.0 }) { MaxGain = 1 });
            var loaded = SavedAndLoaded(crosstalk);
            Assert.Equal(0.7, loaded.DyeCoes[0].GetMeltIntensity(1, 45));

            var referenceGain = new MeasuredReferenceGain();
            referenceGain.Add(new DyeReferenceGain { DyeName = "ROX", Channel = 3, Gain = 2 });
            SavedAndLoaded(referenceGain);

            var wellAdjust = new WellDiffAdjustCollection();
            wellAdjust.Add(new WellDiffAdjust { Slop = 1.02, Intercept = -3.5 });
            Assert.Equal(1.02, SavedAndLoaded(wellAdjust)[0].Slop);
        }

        [Fact]
        public void M14_GainsPmtAndScanLines()
        {
            var gain = new GainSetting();
            // SetDefaultGain fills GainZoom 1.21, MaxGainNum 35 and AddGainValuePer3Cycle 2.
            gain.SetDefaultGain();
            Assert.Equal(1.21, gain.GainZoom);
            Assert.Equal(35, gain.MaxGainNum);
            Assert.Equal(2, gain.AddGainValuePer3Cycle);
            Assert.True(gain.AreEqual(SerializationHelper.DeepClone(gain)));

            var calibration = new Calibration { PassiveReferenceDyeName = "ROX" };
            calibration.Gain.Gains[2] = 3;
            // The Gain setter rejects null with ArgumentNullException, and CrosstalkEnabled starts
            // false.
            Assert.Throws<ArgumentNullException>(() => calibration.Gain = null);
            Assert.False(calibration.CrosstalkEnabled);
            Assert.True(calibration.AreEqual(SerializationHelper.DeepClone(calibration)));

            var pmt = new PMTInfo { SerialNo = "P1", Sensitivity = 0.29 };
            Assert.Equal(0.29, SerializationHelper.DeepClone(pmt).Sensitivity);

            var scan = new ScanMethod();
            // A new ScanMethod scans every line. Once IsScanAll is off, only lines switched on
            // with SetScanLine are scanned, and switching a line off again clears it.
            Assert.True(scan.IsScanLine(7));
            scan.IsScanAll = false;
            scan.SetScanLine(2, true);
            scan.SetScanLine(3, true);
            scan.SetScanLine(3, false);
            Assert.True(scan.IsScanLine(2));
            Assert.False(scan.IsScanLine(3));
            Assert.True(scan.AreEqual(SerializationHelper.DeepClone(scan)));
        }

        [Fact]
        public void M14_GainSettingKeepsPmtVoltageGains()
        {
            // Both clone routes, the model's DeepClone and serialization, must carry
            // PMTVoltageGain1 and PMTVoltageGain8.
            var gain = new GainSetting { PMTVoltageGain1 = 600, PMTVoltageGain8 = 650 };
            foreach (var copy in new[] { gain.DeepClone(), SerializationHelper.DeepClone(gain) })
                Assert.Equal((600, 650), (copy.PMTVoltageGain1, copy.PMTVoltageGain8));
        }
    }
}
