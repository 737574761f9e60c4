/*
 * Checks the deep-clone and equality rules of the experiment model and of the JsonModel types. A
 * clone must compare equal and own every nested object and array, so edits to it leave the source
 * unchanged. It must also point its references at its own copies: wells to plate, tasks to assays,
 * assays to dyes, and analysis settings to assays. Equality is by content: a missing property key
 * equals an empty value, null equals an empty collection, and detector order does not matter. The
 * plate's well collection stays frozen until Unfreeze is called.
 */
using System;
using System.Collections.Generic;
using PellaRa.LineGene.Models;
using Xunit;
using Json = PellaRa.LineGene.Models.JsonModel;

namespace PellaRa.LineGene.Models.Tests
{
    public class CloneCompareTests
    {
        [Fact]
        public void M7_CloneOfExperimentIsEqualAndSharesNoWells()
        {
            var experiment = TestExperiments.Relative96();

            var clone = experiment.DeepClone();

            Assert.True(experiment.AreEqual(clone));
            Assert.True(experiment.PartEqual(clone));
            // The clone has its own wells, each pointing back at the clone's plate. Its tasks use
            // the clone's assays and dyes, not the source's.
            Assert.NotSame(experiment.Plate.Wells[0], clone.Plate.Wells[0]);
            Assert.Same(clone.Plate, clone.Plate.Wells[0].Plate);
            var task = clone.Plate.Wells[0].Tasks[0].AssayTasks[1];
            Assert.Same(clone.Detector_Collection[0].Assays[1], task.Assay);
            Assert.Same(clone.Dye_Collection[1], task.Assay.Dye);
            // Changing one sample id in the clone is enough to break AreEqual, so equality covers
            // well data.
            clone.Plate.Wells[0].SampleId = "S2";
            Assert.False(experiment.AreEqual(clone));
        }

        [Fact]
        public void M7_CloneOfAnalysedExperimentKeepsResultsAndRelinksSettings()
        {
            var experiment = AnalysisStateTests.Completed(TestExperiments.Relative96(), RunStageType.Cycle, 3);
            experiment.Analysis.Setting = new AnalysisSetting();
            // An assay setting for assay b, a Ct of 25 on well 0 channel 1 and one HRM assay
            // result give the clone settings and results to copy.
            experiment.Analysis.Setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting(experiment.Detector_Collection[0].Assays[1]));
            experiment.Analysis.Result.GetWcResult(0, 1).Ct = 25;
            var hrm = new HRMAssayResult("GeneA", 1, 0.2);
            experiment.Analysis.Result.HRMResult.AssayResults.Add(hrm);

            var clone = experiment.DeepClone();

            Assert.True(experiment.AreEqual(clone));
            // The cloned setting points at the clone's assay b. The HRM result is a separate but
            // equal copy, and a new Ct in the clone leaves the source at 25.
            Assert.Same(clone.Detector_Collection[0].Assays[1], clone.Analysis.Setting.CtSetting.AssaySettings[0].Assay);
            var hrmCopy = Assert.Single(clone.Analysis.Result.HRMResult.AssayResults);
            Assert.NotSame(hrm, hrmCopy);
            Assert.True(hrm.AreEqual(hrmCopy));
            clone.Analysis.Result.GetWcResult(0, 1).Ct = 26;
            Assert.False(experiment.AreEqual(clone));
            Assert.Equal(25, experiment.Analysis.Result.GetWcResult(0, 1).Ct);
        }

        [Fact]
        public void M7_PropertiesAndCollectionsCompareByContentAndKey()
        {
            var a = new StringProperties { { "a", "1" } };
            // A missing key equals an empty value, so {a=1} matches {a=1, b=""} but not {a=1,
            // b="x"}. Null equals an empty DetectorCollection but not a non-empty property set.
            Assert.True(a.AreEqual(new StringProperties { { "a", "1" }, { "b", "" } }));
            Assert.False(a.AreEqual(new StringProperties { { "a", "2" } }));
            Assert.False(a.AreEqual(new StringProperties { { "a", "1" }, { "b", "x" } }));
            Assert.True(CesModelHelper.AreEqual<DetectorCollection>(null, new DetectorCollection()));
            Assert.False(CesModelHelper.AreEqual<StringProperties>(null, a));
            Assert.True(CesModelHelper.IsEmpty<DetectorCollection>(new DetectorCollection()));

            // Detector collections compare regardless of order, so D1,D2 equals D2,D1 until one
            // detector's IsEndogenousControl differs.
            var d1 = new DetectorCollection { new Detector { Name = "D1" }, new Detector { Name = "D2" } };
            var d2 = new DetectorCollection { new Detector { Name = "D2" }, new Detector { Name = "D1" } };
            Assert.True(d1.AreEqual(d2));
            d2[0].IsEndogenousControl = true;
            Assert.False(d1.AreEqual(d2));
        }

        [Fact]
        public void M7_AddingToFrozenCollectionFails()
        {
            var wells = TestExperiments.Relative96().Plate.Wells;

            // The plate's 96 wells are frozen: Add and Clear throw a plain Exception and leave the
            // count unchanged. After Unfreeze, a 97th well can be added.
            var e = Assert.Throws<Exception>(() => wells.Add(new Well(96)));

            Assert.Equal("Collection has been frozen.", e.Message);
            Assert.Throws<Exception>(() => wells.Clear());
            Assert.Equal(96, wells.Count);
            wells.Unfreeze();
            wells.Add(new Well(96));
            Assert.Equal(97, wells.Count);
        }

        [Fact]
        public void M7_JsonReportCloneOwnsItsItemsAndPrintSettingsCompareEveryField()
        {
            var report = new Json.ExperReportInfo { Items = new List<Json.ExperReportItem> { new Json.ExperReportItem { SampleId = "S1" } } };

            // The report clone owns its item list and its items. Adding to the list and renaming
            // the first item leave the source with one item, "S1".
            var clone = report.DeepClone();
            clone.Items.Add(new Json.ExperReportItem());
            clone.Items[0].SampleId = "S2";

            Assert.Equal("S1", Assert.Single(report.Items).SampleId);
            var setting = new Json.ReportPrintSetting { HospitalName = "H1" };
            Assert.True(setting.AreEqual(setting.DeepClone()));
            Assert.False(setting.AreEqual(new Json.ReportPrintSetting { HospitalName = "H2" }));
        }

        [Fact]
        public void M7_AnalysisSettingsWithoutAssayCompareAndReferenceWellCounts()
        {
            // Settings with no assay compare equal and clone without error. HRM settings that
            // differ only in ReferenceWellIndex are not equal.
            Assert.True(new CtAssayAnalysisSetting().AreEqual(new CtAssayAnalysisSetting()));
            Assert.True(new Json.CtAssayAnalysisSetting().DeepClone().AreEqual(new Json.CtAssayAnalysisSetting()));
            Assert.True(new Json.MeltAssayAnalysisSetting().AreEqual(new Json.MeltAssayAnalysisSetting()));
            Assert.True(new MeltAssayAnalysisSetting().AreEqual(new MeltAssayAnalysisSetting()));
            Assert.False(new HRMAnalysisSetting { ReferenceWellIndex = 5 }.AreEqual(new HRMAnalysisSetting()));
        }

        [Fact]
        public void M7_CloneOfWellResultsAndJsonAnalysisInfoCopiesTheirData()
        {
            // Each result array is copied, so writing 9 into the clone's arrays leaves the
            // source's 1, 2 and 3 in place.
            var hrm = new HRMWcResult(0, "D1", 1) { AlignedData = new[] { 1.0 }, DifferenceData = new[] { 2.0 }, TempData = new[] { 3.0 } };
            var hrmCopy = hrm.DeepClone();
            hrmCopy.AlignedData[0] = hrmCopy.DifferenceData[0] = hrmCopy.TempData[0] = 9;
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { hrm.AlignedData[0], hrm.DifferenceData[0], hrm.TempData[0] });

            var melt = new MeltWcResult(1, 0) { Intensities = new[] { 1.0 }, Derivatives = new[] { 2.0 } };
            var meltCopy = melt.DeepClone();
            meltCopy.Intensities[0] = meltCopy.Derivatives[0] = 9;
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { melt.Intensities[0], melt.Derivatives[0] });

            var info = new Json.AnalysisInfo { Setting = new Json.AnalysisSetting(), QcSetting = new QcSetting() };
            // Raw Ct and melt intensities, the analysis setting and the QC setting all survive
            // cloning a Json AnalysisInfo.
            info.CtData.SetIntensities(1, 0, new[] { 1.0 });
            info.MeltData.SetIntensities(1, 0, new[] { 2.0 });
            var infoCopy = info.DeepClone();
            Assert.True(info.CtData.AreEqual(infoCopy.CtData) && info.MeltData.AreEqual(infoCopy.MeltData), "raw data lost");
            Assert.NotNull(infoCopy.Setting);
            Assert.NotNull(infoCopy.QcSetting);
        }

        [Fact]
        public void M7_QueryConditionsAndTemplatesCloneAndCompareByContent()
        {
            var cond = new QueryCond { Name = "SampleId", Operator = "=", Value = "S1" };
            var query = new UpperExperQueryCond { queryConds = new List<QueryCond> { cond } };

            // Query conditions compare by content. The clone's list is separate, so clearing it
            // leaves the source with one condition.
            Assert.True(query.AreEqual(new UpperExperQueryCond { queryConds = new List<QueryCond> { cond } }));
            query.DeepClone().queryConds.Clear();
            Assert.Single(query.queryConds);
            Assert.False(new TemplateInfo { PlateType = 1 }.AreEqual(new TemplateInfo { PlateType = 2 }));
        }

        [Fact]
        public void M7_ClonesKeepGroupIndexTaskSettingsAssayValuesAndSampleName()
        {
            // Each clone must keep these fields: GroupIndex on both Well types, the Json task
            // settings, the Json assay's reference values, judgement, channel, properties and dye,
            // and the sample name.
            Assert.Equal(2, new Well(5) { GroupIndex = 2 }.DeepClone().GroupIndex);
            Assert.Equal(2, new Json.Well(5) { GroupIndex = 2 }.DeepClone().GroupIndex);
            var task = new Json.DetectorTask { TaskType = 2, TaskName = "Standard", IsNeedKnownConcentration = true, KnownConcentration = 100 }.DeepClone();
            Assert.Equal((2, "Standard", true, 100.0), (task.TaskType, task.TaskName, task.IsNeedKnownConcentration, task.KnownConcentration));
            var assay = new Json.Assay { Dye = new Json.Dye("HEX", 2, false), ChannelIndex = 1, ReferenceConcentration = 12345, ReferenceCt = 30, PrintReferenceValue = "p", Judgement = NegativeJudgementTargets.Ct };
            assay.Properties["Note"] = "n";
            var copy = assay.DeepClone();
            Assert.Equal(((double?)12345, (double?)30, "p", NegativeJudgementTargets.Ct, (byte)1, "n"), (copy.ReferenceConcentration, copy.ReferenceCt, copy.PrintReferenceValue, copy.Judgement, copy.ChannelIndex, copy.Properties["Note"]));
            Assert.True(assay.Dye.AreEqual(copy.Dye));
            Assert.Equal("Patient", new Json.Sample("S1") { SampleName = "Patient" }.DeepClone().SampleName);
        }
    }
}
