/*
 * Turns a deserialized JSON experiment (the JsonModel types) into the runtime Experiment model
 * through extension methods that are all named Convert; C# picks the overload from the JsonModel
 * type of the receiver. The entry overload builds a new Experiment from its type, channel count
 * and plate type. It then walks the run program, dyes, detectors, samples, calibration, plate, raw
 * data, run and runtime info, analysis and settings, handing each part to the matching overload.
 * Some overloads build fresh objects, while others fill an object the Experiment or a parent
 * setting already owns and so take that owner as a parameter. Order matters: dyes must be loaded
 * before detectors, and detectors before the plate, analysis results and melt settings, because
 * these later steps find dyes and assays by searching collections already on the Experiment.
 */
using PellaRa.LineGene.Commons;
using PellaRa.LineGene.Models.JsonModel;
using System;
using System.Linq;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Each overload maps one JsonModel type onto its domain counterpart. Because these are
    /// extension methods, they can be called on a null receiver, which is why several begin with a
    /// null check rather than failing at the call site.
    /// </summary>
    public static class ExperimentExtension
    {
        /// <summary>
        /// ExperimentProperty, Plate, RunProgram, DetectorCollection, SamplesCollection and
        /// Calibration are used without null checks and must be present. GainSetting, RawData,
        /// RunInfo, RuntimeInfo, Analysis, AnalysisSetting2 and Baseline are optional; when one is
        /// missing, the matching part of the result keeps whatever the constructor gave it.
        /// </summary>
        public static Experiment Convert(this JsonModel.Experiment exp)
        {
            //全局设置与实验属性
            int exType = exp.ExperimentProperty.ExperimentType;
            // The int is cast to the enum without a range check, so a number with no named member
            // becomes an unnamed ExperimentType value rather than an error.
            ExperimentType expType = (ExperimentType)exType;
            int validCnlCount = exp.ExperimentProperty.ValidChannelCount;
            var tmpPt = exp.Plate.PlateType;
            // Pt96 is the fallback. Only an exact WellCount of 48 or 16 selects another type, so
            // 48 gives Pt48, while 384 or 0 both give Pt96.
            PlateType ptType = PlateType.Pt96;
            if (tmpPt.WellCount == 48)
            {
                ptType = PlateType.Pt48;
            }
            if (tmpPt.WellCount == 16)
            {
                ptType = PlateType.Pt16;
            }

            // The channel count is narrowed to byte here, so the stored value must fit in 0–255.
            var e = new Experiment(expType, (byte)validCnlCount, ptType);

            // Column settings and the language name come from shared static helpers, not from the
            // JSON, so the converted experiment carries the application's current values rather
            // than the ones saved in the file.
            e.ColumnSetting = ColumnHelper.ColumnSetting;
            e.Experiment_Property.LangName = I18nHelper.GetCurrentLangName();
            // These two properties get fixed values on every conversion, whatever the source file
            // contained.
            e.Experiment_Property.Properties.Set("SoftVersion", "20201031");
            e.Experiment_Property.Properties.Set("isProfessionalVersion", "true");

            e.Experiment_Property.Purpose = exp.ExperimentProperty.PurPose;
            e.Experiment_Property.Name = exp.ExperimentProperty.ExperimentName;
            e.Experiment_Property.PassiveReferenceDyeName = exp.ExperimentProperty.PassiveReferenceDyeName;

            // This overload fills e.Run_Program in place, so its return value is not needed here.
            exp.RunProgram.Convert(e);
            // Dyes are added before detectors are converted, because each assay finds its Dye in
            // e.Dye_Collection by name and channel. A dye missing from DyeHelper.UsedDyes leaves
            // that assay's Dye null.
            e.Dye_Collection.Add(DyeHelper.UsedDyes);
            DetectorCollection tarDetectors = e.Detector_Collection;
            // Detectors and their assays must exist before the plate and the analysis are
            // converted, since AssayTask, AnalysisResult and melt-setting conversion look assays
            // up in e.Detector_Collection.
            foreach (var det in exp.DetectorCollection)
            {
                tarDetectors.Add(det.Convert(e));
            }
            SampleCollection tarSamples = e.Sample_Collection;
            foreach (var ns in exp.SamplesCollection)
            {
                tarSamples.Add(ns.Convert());
            }
            // Only the four fields are copied, so e.Calibration stays the instance the Experiment
            // created rather than being replaced by the converted object.
            var cali = exp.Calibration.Convert();
            e.Calibration.Gain = cali?.Gain;
            e.Calibration.Crosstalk = cali?.Crosstalk;
            e.Calibration.FlrProportion = cali?.FlrProportion;
            e.Calibration.PassiveReferenceDyeName = cali?.PassiveReferenceDyeName;
            // A missing GainSetting sets e.GainSetting to null instead of leaving a default
            // object.
            e.GainSetting = exp.GainSetting?.Convert();
            // The plate is converted after the detectors, so each well's assay tasks can be linked
            // to existing Assay objects.
            exp.Plate.Convert(e);

            // RunState is cast without validation, like the other enum casts in this file.
            e.RunState = (RunStatus)exp.RunState;

            // With no raw data, e.RawData keeps the collection the constructor made. Otherwise the
            // frames are appended in source order.
            if (exp.RawData != null)
            {
                var tarRawData = e.RawData;
                foreach (var raw in exp.RawData)
                {
                    tarRawData.Add(raw.Convert());
                }
            }

            // RunInfo, RuntimeInfo and AnalysisSetting2 fill objects the Experiment already owns.
            // Analysis and Baseline are assigned, and become null when absent from the JSON.
            exp.RunInfo?.Convert(e);
            exp.RuntimeInfo?.Convert(e);
            e.Analysis = exp.Analysis?.Convert(e);
            exp.AnalysisSetting2?.Convert(e);
            e.Baseline = exp.Baseline?.Convert();
            e.RunFlrIntensityVersion = exp.RunFlrIntensityVersion;
            e.IsUseRawData = exp.IsUseRawData;
            // This call comes after every collection has been filled, so it sees the complete
            // graph.
            Experiment.AssociateRelatedObjects(e);
            return e;
        }

        /// <summary>
        /// Stages are appended to the existing e.Run_Program.Stages without clearing it first, so
        /// any stages the constructor placed there stay ahead of the loaded ones. The method
        /// returns that same shared instance.
        /// </summary>
        public static RunProgram Convert(this JsonModel.RunProgram source, Experiment e)
        {
            var p = e.Run_Program;
            RunStageCollection tarStages = p.Stages;
            foreach (var stag in source.Stages)
            {
                tarStages.Add(stag.Convert());
            }
            p.CoverTemp = source.CoverTemp;
            p.TubeVolume = source.TubeVolume;
            p.IsCoverEnabled = source.IsCoverEnabled;
            p.IsFastControl = source.IsFastControl;
            p.IsTubeMode = source.IsTubeMode;
            p.RunMode = source.RunMode;
            return p;
        }

        /// <summary>
        /// Builds a new stage and converts its steps in source order. source.Steps must not be
        /// null.
        /// </summary>
        public static RunStage Convert(this JsonModel.RunStage source)
        {
            var stage = new RunStage();
            stage.StageType = (RunStageType)source.StageType;
            stage.CycleCount = source.CycleCount;
            stage.StepHoldingSeconds = source.StepHoldingSeconds;
            stage.StepTempStat = source.StepTempStat;
            RunStepCollection tarSteps = stage.Steps;
            foreach (var step in source.Steps)
            {
                tarSteps.Add(step.Convert());
            }
            return stage;
        }

        /// <summary>
        /// A field-by-field copy with no conversion, so each value in the domain step equals the
        /// value in the JSON step.
        /// </summary>
        public static RunStep Convert(this JsonModel.RunStep source)
        {
            var step = new RunStep();
            step.TargetTemp = source.TargetTemp;
            step.HoldingSeconds = source.HoldingSeconds;
            step.RampRate = source.RampRate;
            step.IsScan = source.IsScan;
            step.GradTemp = source.GradTemp;
            step.TempChange = source.TempChange;
            step.TimeChange = source.TimeChange;
            step.StepTemp = source.StepTemp;
            step.TempCtlF = source.TempCtlF;
            step.TempCtlR = source.TempCtlR;
            step.ExtionBeginCycle = source.ExtionBeginCycle;
            step.ExtionTargetTemp = source.ExtionTargetTemp;
            step.IsDissociation = source.IsDissociation;
            step.LadderSet = source.LadderSet;
            step.tempNp = source.tempNp;
            step.timeNp = source.timeNp;
            step.IsContinueScan = source.IsContinueScan;
            return step;
        }

        /// <summary>
        /// The Experiment is passed through so that each assay can resolve its dye against
        /// e.Dye_Collection.
        /// </summary>
        public static Detector Convert(this JsonModel.Detector source, Experiment e)
        {
            var det = new Detector();
            det.Name = source.Name;
            det.IsSameTube = source.IsSameTube;
            det.TubeArrangement = source.TubeArrangement;
            det.IsEndogenousControl = source.IsEndogenousControl;
            AssayCollection tarAssays = det.Assays;
            foreach (var assay in source.Assays)
            {
                tarAssays.Add(assay.Convert(e));
            }
            return det;
        }

        /// <summary>
        /// The JSON dye is converted only to get a name and channel. The Dye actually stored is the
        /// matching instance already in e.Dye_Collection, so assays share dye objects. When nothing
        /// matches both name and channel, ass.Dye is null.
        /// </summary>
        public static Assay Convert(this JsonModel.Assay source, Experiment e)
        {
            var ass = new Assay();
            var mDye = source.Dye.Convert();
            Dye dye = e.Dye_Collection.FirstOrDefault(x => x.Name == mDye.Name && x.Channel == mDye.Channel);
            ass.Dye = dye;
            ass.Name = source.Name;
            // Only the colour is taken from the converted RenderSetting; the assay keeps its own
            // RenderSetting instance.
            ass.RenderSetting.BackColor = source.RenderSetting.Convert().BackColor;
            ass.ReferenceConcentration = source.ReferenceConcentration;
            ass.ReferenceCt = source.ReferenceCt;
            ass.TubeName = source.TubeName;
            ass.Remark = source.Remark;
            ass.PrintReferenceValue = source.PrintReferenceValue;
            ass.PositiveTemp = source.PositiveTemp;
            ass.QualityTemp = source.QualityTemp;

            // The typed Judgement field is the default. A "Judgement" entry in Properties
            // overrides it when present: the text "2" gives enum value 2, while non-numeric text
            // such as "abc" makes int.Parse throw FormatException.
            NegativeJudgementTargets pasJgt = source.Judgement;
            if (source.Properties != null)
            {
                if (source.Properties.ContainsKey("Judgement"))
                {
                    pasJgt = (NegativeJudgementTargets)int.Parse(source.Properties["Judgement"]);
                }
            }

            ass.Judgement = pasJgt;
            return ass;
        }

        public static Dye Convert(this JsonModel.Dye source)
        {
            return new Dye(source.Name, source.Channel, source.IsCustom);
        }

        /// <summary>
        /// BackColor is a packed 32-bit ARGB integer, and Color.FromArgb(int) reads alpha from the
        /// top byte. For example, -16777216 (0xFF000000) is opaque black.
        /// </summary>
        public static RenderSetting Convert(this JsonModel.RenderSetting source)
        {
            var r = new RenderSetting();
            r.BackColor = System.Drawing.Color.FromArgb(source.BackColor);
            return r;
        }

        /// <summary>
        /// Properties are copied through the indexer, so a repeated key keeps its last value.
        /// Properties and RenderSetting must both be non-null, because both are read without
        /// checks.
        /// </summary>
        public static Sample Convert(this JsonModel.Sample source)
        {
            string id = source.SampleId;
            var s = new Sample(id);
            foreach (var p in source.Properties)
                s.Properties[p.Key] = p.Value;
            s.SampleName = source.SampleName;
            s.RenderSetting = source.RenderSetting.Convert();
            return s;
        }

        /// <summary>
        /// Gain is required, since its Convert reads source.GainType directly. Crosstalk is
        /// optional and becomes null when absent.
        /// </summary>
        public static Calibration Convert(this JsonModel.Calibration source)
        {
            Calibration cali = new Calibration();
            cali.Gain = source.Gain.Convert();
            cali.Crosstalk = source.Crosstalk?.Convert();
            cali.FlrProportion = source.FlrProportion;
            cali.PassiveReferenceDyeName = source.PassiveReferenceDyeName;
            return cali;
        }

        public static CaliGain Convert(this JsonModel.CaliGain source)
        {
            CaliGain g = new CaliGain();
            // GainType arrives as an int and is cast without validation.
            g.GainType = (GainType)source.GainType;
            g.Gains = source.Gains;
            g.AutoGainTargetIntensities = source.AutoGainTargetIntensities;
            g.AutoGainWellIndexes = source.AutoGainWellIndexes;
            return g;
        }

        /// <summary>
        /// Both Gains and DyeCoes must be non-null. Entries are appended in source order.
        /// </summary>
        public static CaliCrosstalk Convert(this JsonModel.CaliCrosstalk source)
        {
            CaliCrosstalk ct = new CaliCrosstalk();
            foreach (var g in source.Gains)
            {
                ct.Gains.Add(g.Convert());
            }
            foreach (var deCoe in source.DyeCoes)
            {
                ct.DyeCoes.Add(deCoe.Convert());
            }
            return ct;
        }

        public static DyeCoe Convert(this JsonModel.DyeCoe source)
        {
            // The constructor is sized from MeltIntensities.Length, so MeltIntensities must be
            // non-null even before the clones are assigned.
            return new DyeCoe(source.StartTemp, source.MeltIntensities.Length)
            {
                DyeName = source.DyeName,
                Gains = ArrayHelper.DeepClone(source.Gains),
                Intensities = ArrayHelper.DeepClone(source.Intensities),
                MeltIntensities = ArrayHelper.DeepClone(source.MeltIntensities)
            };
        }

        public static ChannelGain Convert(this JsonModel.ChannelGain source)
        {
            // Channel and intensities go through the constructor; MaxGain is set afterwards.
            ChannelGain g = new ChannelGain(source.Channel, source.Intensities);
            g.MaxGain = source.MaxGain;
            return g;
        }

        public static GainSetting Convert(this JsonModel.GainSetting source)
        {
            GainSetting g = new GainSetting();
            g.GainZoom = source.GainZoom;
            g.CrosstalkFlag = source.CrosstalkFlag;
            g.AddGainValuePer3Cycle = source.AddGainValuePer3Cycle;
            g.CrosstalkStartCycleGain = source.CrosstalkStartCycleGain;
            g.BaselineStartCycleGain = source.BaselineStartCycleGain;
            g.MaxGainNum = source.MaxGainNum;
            return g;
        }

        /// <summary>
        /// Rebuilds the wells of the plate the Experiment already owns. The collection is unfrozen
        /// so it can be cleared and refilled, then frozen again once every well is added. `tasks`
        /// carries forward the task list of the most recent well that had real tasks.
        /// </summary>
        public static Plate Convert(this JsonModel.Plate source, Experiment e)
        {
            var plate = e.Plate;
            var tarWells = plate.Wells;
            tarWells.Unfreeze();
            tarWells.Clear();

            DetectorTaskCollection tasks = new DetectorTaskCollection();

            // Wells are added in source order, and task reuse depends on that order, since a well
            // can only inherit from a well processed before it.
            foreach (var well in source.Wells)
            {
                var w = well.Convert(e);
                tarWells.Add(w);
                if (well.Tasks != null)
                {
                    if (well.Tasks.Count > 0)
                    {
                        // When the first task entry is null, the well gets the tasks of the last
                        // well that had real ones. For example, well 0 with tasks [A] followed by
                        // well 1 with [null] gives well 1 the same A objects, shared by reference.
                        // If no earlier well had tasks, the well ends up with none.
                        if (well.Tasks[0] == null)//兼容老的分孔格式，重用先前保存的设置
                        {
                            w.Tasks.Clear();
                            foreach (var tmpTask in tasks)
                            {
                                w.Tasks.Add(tmpTask);
                            }
                        }
                        else//更新最新保存的设置，重用下一孔的设置
                        {
                            // A well whose first task is real becomes the new source for later
                            // wells. A well with a null or empty Tasks list neither inherits nor
                            // updates the carried list.
                            tasks.Clear();
                            foreach (var tmpTask in w.Tasks)
                            {
                                tasks.Add(tmpTask);
                            }
                        }
                    }
                }
            }
            // Freezing only after the loop keeps the collection editable for the whole rebuild.
            tarWells.Freeze();
            return plate;
        }

        public static Well Convert(this JsonModel.Well source, Experiment e)
        {
            // A null Tasks list is treated as empty. Null entries and tasks with no assay tasks
            // are skipped, so a well in the older all-null form comes out with no tasks and is
            // filled later by the plate-level reuse.
            var well = new Well(source.WellIndex);
            well.SampleId = source.SampleId;
            well.GroupIndex = source.GroupIndex;
            well.Omit = source.Omit;
            foreach (var task in source.Tasks ?? Enumerable.Empty<JsonModel.DetectorTask>())
            {
                if (task != null && task.AssayTasks.Count > 0)
                {
                    // The task's own DetectorName is passed down so that each assay task can find
                    // the assay belonging to that detector.
                    well.Tasks.Add(task.Convert(task.DetectorName, e));
                }
            }
            return well;
        }

        /// <summary>
        /// The detector name is not stored on the DetectorTask itself; it is only handed to each
        /// AssayTask for its assay lookup.
        /// </summary>
        public static DetectorTask Convert(this JsonModel.DetectorTask source, string detectorName, Experiment e)
        {
            var dtask = new DetectorTask();
            foreach (var at in source.AssayTasks)
            {
                dtask.AssayTasks.Add(at.Convert(detectorName, e));
            }
            return dtask;
        }

        public static AssayTask Convert(this JsonModel.AssayTask source, string detectorName, Experiment e)
        {
            // Channel index and assay name go into the constructor; the Assay reference is
            // resolved below.
            AssayTask at = new AssayTask(source.ChannelIndex, source.AssayName);
            at.TaskType = (AssayTaskType)source.TaskType;
            at.KnownConcentration = source.KnownConcentration;

            // Detectors are searched in collection order, and at.Assay is overwritten on each
            // pass. For detectors D1 and D2 with the match in D2, D1 sets null, then D2 sets the
            // assay and the loop stops. With no match anywhere, Assay stays null.
            foreach (Detector det in e.Detector_Collection)
            {
                // All three keys must match: channel index, the assay's Detector name, and assay
                // name.
                Assay ass = det.Assays.Where(y => y.ChannelIndex == source.ChannelIndex && y.Detector.Name == detectorName && y.Name == source.AssayName).FirstOrDefault();
                at.Assay = ass;
                if (ass != null)
                {
                    break;
                }
            }
            return at;
        }

        public static RawFlrData Convert(this JsonModel.RawFlrData source)
        {
            // A straight copy of one fluorescence frame, keyed by stage and cycle index.
            RawFlrData raw = new RawFlrData();
            raw.StageIndex = source.StageIndex;
            raw.CycleIndex = source.CycleIndex;
            raw.Temp = source.Temp;
            raw.Intensities = source.Intensities;
            raw.RawIntensities = source.RawIntensities;
            raw.IsCalibrated = source.IsCalibrated;
            raw.ChannelTemp = source.ChannelTemp;
            return raw;
        }

        public static RunInfo Convert(this JsonModel.RunInfo source, Experiment e)
        {
            // Fills the existing e.RunInfo. Temperatures are appended to its Temps list, which
            // must not already hold entries that should be replaced.
            var r = e.RunInfo;
            // TryParse returns false on null or unparseable text, which leaves StartTime
            // unchanged. Parsing follows the current culture.
            if (DateTime.TryParse(source.StartTime, out DateTime dt))
            {
                r.StartTime = dt;
            }
            // The same `dt` variable is reused as the out target for EndTime; only a successful
            // parse writes it.
            if (DateTime.TryParse(source.EndTime, out dt))
            {
                r.EndTime = dt;
            }
            r.SerialNo = source.SerialNo;
            r.Message = source.Message;
            // source.Temps must be non-null.
            foreach (var temp in source.Temps)
            {
                r.Temps.Add(temp.Convert());
            }
            // The standalone RunProgram overload is used here, so the recorded program is a new
            // object separate from e.Run_Program.
            r.Program = source.Program?.Convert();
            r.InstrumentVersion = source.InstrumentVersion;
            return r;
        }

        public static RunTemp Convert(this JsonModel.RunTemp source)
        {
            RunTemp rt = new RunTemp();
            rt.TargetTemp = source.TargetTemp;
            rt.CoverTemp = source.CoverTemp;
            rt.RealTemp = source.RealTemp;
            rt.Seconds = source.Seconds;
            return rt;
        }

        /// <summary>
        /// Unlike the overload that takes an Experiment, this one builds a new RunProgram and does
        /// not touch the experiment's own program.
        /// </summary>
        public static RunProgram Convert(this JsonModel.RunProgram source)
        {
            var p = new RunProgram();
            p.CoverTemp = source.CoverTemp;
            p.TubeVolume = source.TubeVolume;
            foreach (var src in source.Stages)
            {
                p.Stages.Add(src.Convert());
            }
            p.IsCoverEnabled = source.IsCoverEnabled;
            p.IsFastControl = source.IsFastControl;
            p.IsTubeMode = source.IsTubeMode;
            p.RunMode = source.RunMode;
            return p;
        }

        public static RuntimeInfo Convert(this JsonModel.RuntimeInfo source, Experiment e)
        {
            // Fills the existing e.RuntimeInfo in place and returns that same instance.
            var r = e.RuntimeInfo;
            r.RunStage = source.RunStage;
            r.RunStep = source.RunStep;
            r.RunCycle = source.RunCycle;
            r.TargetTemp = source.TargetTemp;
            r.CoverTemp = source.CoverTemp;
            r.LeftTemp = source.LeftTemp;
            r.MiddleTemp = source.MiddleTemp;
            r.RightTemp = source.RightTemp;
            // CoverState is stored as an int in the JSON and cast without validation.
            r.CoverState = (CoverState)source.CoverState;
            r.RunSeconds = source.RunSeconds;
            r.LeaveRunSeconds = source.LeaveRunSeconds;
            r.RunStepLeaveSeconds = source.RunStepLeaveSeconds;
            r.CycleCount = source.CycleCount;
            r.remainingTime = source.remainingTime;
            r.IsAutoGaining = source.IsAutoGaining;
            r.Temp4 = source.Temp4;
            r.Temp5 = source.Temp5;
            r.Temp6 = source.Temp6;
            return r;
        }

        public static AnalysisInfo Convert(this JsonModel.AnalysisInfo source, Experiment e)
        {
            // CtData, MeltData and Result must be non-null, because their Convert methods read
            // members without null checks. Setting may be null, since its Convert returns null for
            // a null source.
            AnalysisInfo info = new AnalysisInfo();
            info.IsNeedAnalyzeAgain = source.IsNeedAnalyzeAgain;
            info.CtData = source.CtData.Convert();
            info.MeltData = source.MeltData.Convert();
            info.Result = source.Result.Convert(e);
            info.Setting = source.Setting.Convert(e);
            return info;
        }

        public static AnalysisData Convert(this JsonModel.AnalysisData source)
        {
            AnalysisData data = new AnalysisData();
            // Entries are copied one at a time under their original keys; source.Intensities must
            // not be null.
            foreach (var item in source.Intensities)
            {
                data.Intensities.Add(item.Key, item.Value);
            }
            return data;
        }

        public static AnalysisResult Convert(this JsonModel.AnalysisResult source, Experiment e)
        {
            AnalysisResult result = new AnalysisResult();

            // The assays of all detectors are flattened once into a list and reused for both the
            // standard-curve lookups and the Ct sample lookups below.
            var assays = e.Detector_Collection.SelectMany(d => d.Assays).ToList();
            foreach (var scResult in source.StandardResults)
            {
                // The match uses only channel index and assay name, not detector name, so when two
                // detectors share an assay name on the same channel, the first in detector order
                // wins. With no match, the result is built with a null assay.
                var assay = assays.FirstOrDefault(x => x.ChannelIndex == scResult.ChannelIndex && x.Name == scResult.AssayName);
                result.StandardResults.Add(scResult.Convert(assay));
            }
            result.MeltResult = source.MeltResult.Convert();
            // SnpResult is the only optional section here. MeltResult, RqResult, HRMResult,
            // ScResults, ExWcResults and WcResults are all read without null checks.
            if (source.SnpResult != null)
            {
                foreach (var wdResult in source.SnpResult.WdResults)
                {
                    result.SnpResult.WdResults.Add(wdResult.Convert());
                }
            }

            foreach (var sdResult in source.RqResult.SdResults)
            {
                result.RqResult.SdResults.Add(sdResult.Convert());
            }
            result.HRMResult = source.HRMResult.Convert();
            foreach (var scResult in source.ScResults)
            {
                // Same lookup rule as the standard-curve results: channel index and assay name
                // only, first match, or null.
                var assay = assays.FirstOrDefault(x => x.ChannelIndex == scResult.ChannelIndex && x.Name == scResult.AssayName);
                result.ScResults.Add(scResult.Convert(assay));
            }
            foreach (var wcResult in source.ExWcResults)
            {
                result.ExWcResults.Add(wcResult.Convert());
            }
            foreach (var wcResult in source.WcResults)
            {
                result.WcResults.Add(wcResult.Convert());
            }
            return result;
        }

        public static StandardCurveResult Convert(this JsonModel.StandardCurveResult source, Assay assay)
        {
            // The assay may be null when the lookup in AnalysisResult found nothing.
            StandardCurveResult scResult = new StandardCurveResult(assay);
            scResult.DetectorName = source.DetectorName;
            scResult.NumberOfValidStandard = source.NumberOfValidStandard;
            scResult.Slop = source.Slop;
            scResult.Intercept = source.Intercept;
            scResult.Error = source.Error;
            scResult.Correlation = source.Correlation;
            return scResult;
        }

        public static MeltResult Convert(this JsonModel.MeltResult source)
        {
            // Assay results are converted in source order; AssayResults must be non-null.
            MeltResult result = new MeltResult();
            foreach (var assayResult in source.AssayResults)
            {
                result.AssayResults.Add(assayResult.Convert());
            }
            return result;
        }

        public static MeltAssayResult Convert(this JsonModel.MeltAssayResult source)
        {
            MeltAssayResult assayResult = new MeltAssayResult(source.DetectorName, source.ChannelIndex);
            assayResult.PeakThreshold = source.PeakThreshold;
            foreach (var wcResult in source.WcResults)
            {
                assayResult.WcResults.Add(wcResult.Convert());
            }
            return assayResult;
        }

        public static MeltWcResult Convert(this JsonModel.MeltWcResult source)
        {
            // Channel and well index go into the constructor; curves and temperature bounds are
            // copied afterwards.
            MeltWcResult wcResult = new MeltWcResult(source.ChannelIndex, source.WellIndex);
            wcResult.Intensities = source.Intensities;
            wcResult.Derivatives = source.Derivatives;
            wcResult.StartTemp = source.StartTemp;
            wcResult.EndTemp = source.EndTemp;

            // The target array gets the same length as the source, and `i` supplies the index that
            // foreach lacks, so the peaks keep their original order. Peaks must be non-null.
            wcResult.Peaks = new MeltPeakInfo[source.Peaks.Length];
            int i = 0;
            foreach (var peak in source.Peaks)
            {
                wcResult.Peaks[i] = peak.Convert();
                i++;
            }
            wcResult.ValidPeakCount = source.ValidPeakCount;
            return wcResult;
        }

        public static MeltPeakInfo Convert(this JsonModel.MeltPeakInfo source)
        {
            MeltPeakInfo peak = new MeltPeakInfo();
            peak.Temp = source.Temp;
            peak.Derivative = source.Derivative;
            return peak;
        }

        public static SnpWdResult Convert(this JsonModel.SnpWdResult source)
        {
            // Detector name and well index form the constructor keys; Genotype is cast from int
            // without validation.
            SnpWdResult wd = new SnpWdResult(source.DetectorName, source.WellIndex);
            wd.Genotype = (SnpGenotype)source.Genotype;
            wd.Data = source.Data;
            wd.IsManual = source.IsManual;
            return wd;
        }

        public static RqSdResult Convert(this JsonModel.RqSdResult source)
        {
            // Sample id and detector name go into the constructor; the remaining statistics are
            // copied one field at a time.
            RqSdResult sd = new RqSdResult(source.SampleId, source.DetectorName);
            sd.DetectorName = source.DetectorName;
            sd.Max = source.Max;
            sd.Max = source.Max;
            sd.Min = source.Min;
            sd.Avg = source.Avg;
            sd.IsStandardComparison = source.IsStandardComparison;
            sd.DeltaCtMean = source.DeltaCtMean;
            sd.DeltaCtSD = source.DeltaCtSD;
            sd.DeltaDeltaCt = source.DeltaDeltaCt;
            sd.NormalizedQuantityMean = source.NormalizedQuantityMean;
            sd.NormalizedQuantityStdDev = source.NormalizedQuantityStdDev;
            return sd;
        }

        public static HRMResult Convert(this JsonModel.HRMResult source)
        {
            // HRM assay results are converted in source order.
            HRMResult result = new HRMResult();
            foreach (var assayResult in source.AssayResults)
            {
                result.AssayResults.Add(assayResult.Convert());
            }
            return result;
        }

        public static HRMAssayResult Convert(this JsonModel.HRMAssayResult source)
        {
            // The constructor already receives the detector name, channel index and peak
            // threshold, which are then set again as properties. The per-well results follow in
            // source order.
            HRMAssayResult assayResult = new HRMAssayResult(source.DetectorName, source.ChannelIndex, source.PeakThreshold);
            assayResult.DetectorName = source.DetectorName;
            assayResult.ChannelIndex = source.ChannelIndex;
            assayResult.PeakThreshold = source.PeakThreshold;
            foreach (var hrmResult in source.HRMWcResults)
            {
                assayResult.HRMWcResults.Add(hrmResult.Convert());
            }
            return assayResult;
        }

        public static HRMWcResult Convert(this JsonModel.HRMWcResult source)
        {
            // Genotype shares the SnpGenotype enum with the SNP results and is cast from int.
            HRMWcResult wResult = new HRMWcResult(source.WellIndex, source.DetectorName, source.ChannelIndex);
            wResult.AlignedData = source.AlignedData;
            wResult.DifferenceData = source.DifferenceData;
            wResult.TempData = source.TempData;
            wResult.Genotype = (SnpGenotype)source.Genotype;
            return wResult;
        }

        public static CtScResult Convert(this JsonModel.CtScResult source, Assay assay)
        {
            // The assay may be null when no detector assay matched. TaskType is cast to
            // AssayTaskType.
            CtScResult result = new CtScResult(source.SampleId, assay, (AssayTaskType)source.TaskType);
            result.DetectorName = source.DetectorName;
            result.CtMean = source.CtMean;
            result.CtSD = source.CtSD;
            result.Conslution = source.Conslution;
            result.ConcentrationMean = source.ConcentrationMean;
            result.ConcentrationSD = source.ConcentrationSD;
            result.WellCount = source.WellCount;
            return result;
        }

        public static CtWcResult Convert(this JsonModel.CtWcResult source)
        {
            CtWcResult wResult = new CtWcResult();
            wResult.WellIndex = source.WellIndex;
            wResult.ChannelIndex = source.ChannelIndex;
            wResult.Ct = source.Ct;
            wResult.Concentration = source.Concentration;
            // FittedCurve may be null here, because its Convert returns null for a null source.
            wResult.FittedCurve = source.FittedCurve.Convert();
            return wResult;
        }

        /// <summary>
        /// Convert
        /// </summary>
        public static FittedCurve Convert(this JsonModel.FittedCurve source)
        {
            // The only null check among the result converters, so a well without a fitted curve
            // keeps FittedCurve null.
            if (source == null)
            { return null; }
            FittedCurve curve = new FittedCurve();
            curve.CurveType = source.CurveType;
            curve.Efficiency = source.Efficiency;
            curve.Coefficients = source.Coefficients;
            return curve;
        }

        public static AnalysisSetting Convert(this JsonModel.AnalysisSetting source, Experiment e)
        {
            // A null source yields null. Each sub-setting Convert fills the matching object
            // already inside `setting` and its return value is ignored, so a missing sub-setting
            // leaves the default object of the new AnalysisSetting untouched.
            if (source == null) return null;
            AnalysisSetting setting = new AnalysisSetting();
            source.CtSetting.Convert(setting);
            source.MeltSetting.Convert(setting, e);
            source.SnpSetting.Convert(setting);
            source.RqSetting.Convert(setting);
            source.HRMSetting.Convert(setting);
            source.StdCurveSetting.Convert(setting);
            return setting;
        }

        /// <summary>
        /// Ct
        /// </summary>
        public static CtAnalysisSetting Convert(this JsonModel.CtAnalysisSetting source, AnalysisSetting parent)
        {
            // Fills parent.CtSetting in place. Assay settings are appended to the existing
            // collection, and source.AssaySettings must be non-null.
            if (source == null)
            { return null; }
            CtAnalysisSetting ct = parent.CtSetting;
            ct.UsedStages = source.UsedStages;
            ct.UsedStep = source.UsedStep;
            ct.AlgorithmName = source.AlgorithmName;
            foreach (var assetSetting in source.AssaySettings)
            {
                ct.AssaySettings.Add(assetSetting.Convert());
            }
            ct.IsSCurveFittingEnabled = source.IsSCurveFittingEnabled;
            return ct;
        }

        public static CtAssayAnalysisSetting Convert(this JsonModel.CtAssayAnalysisSetting source)
        {
            if (source == null)
            { return null; }
            CtAssayAnalysisSetting setting = new CtAssayAnalysisSetting();
            // WellSettings is optional; when null, the per-well baseline list stays empty.
            if (source.WellSettings != null)
            {
                foreach (var tmpStting in source.WellSettings)
                {
                    setting.WellSettings.Add(tmpStting.Convert());
                }
            }

            setting.DetectorName = source.DetectorName;
            setting.ChannelIndex = source.ChannelIndex;
            setting.AutomaticThreshold = source.AutomaticThreshold;
            setting.AutomaticBaseline = source.AutomaticBaseline;
            setting.Threshold = source.Threshold;
            setting.BaselineStart = source.BaselineStart;
            setting.BaselineEnd = source.BaselineEnd;
            setting.AssayName = source.AssayName;
            setting.TubeName = source.TubeName;
            return setting;
        }

        public static WellBaselineSetting Convert(this JsonModel.WellBaselineSetting source)
        {
            // Null-tolerant like the other setting converters, so a null entry adds null to the
            // caller's collection.
            if (source == null)
            { return null; }
            WellBaselineSetting setting = new WellBaselineSetting();
            setting.WellIndex = source.WellIndex;
            setting.UseDetectorSetting = source.UseDetectorSetting;
            setting.AutomaticBaseline = source.AutomaticBaseline;
            setting.BaselineStart = source.BaselineStart;
            setting.BaselineEnd = source.BaselineEnd;
            return setting;
        }

        /// <summary>
        /// Melt
        /// </summary>
        public static MeltAnalysisSetting Convert(this JsonModel.MeltAnalysisSetting source, AnalysisSetting parent, Experiment e)
        {
            // Fills parent.MeltSetting in place. The assay-setting collection is created only when
            // missing, and new entries are appended after any already present.
            if (source == null)
            { return null; }
            MeltAnalysisSetting melt = parent.MeltSetting;
            melt.MultiPeakEnabled = source.MultiPeakEnabled;
            melt.UsedStageIndex = source.UsedStageIndex;
            melt.DerivativeMethodKey = source.DerivativeMethodKey;
            if (source.AssaySettings != null)
            {
                if (melt.AssaySettings == null) melt.AssaySettings = new MeltAssayAnalysisSettingCollection();
                foreach (var assetSetting in source.AssaySettings)
                {
                    melt.AssaySettings.Add(assetSetting.Convert(e));
                }
            }
            return melt;
        }

        public static MeltAssayAnalysisSetting Convert(this JsonModel.MeltAssayAnalysisSetting source, Experiment e)
        {
            // The assay list is rebuilt on each call. Matching uses channel index and assay name,
            // takes the first hit in detector order, and leaves Assay null when none is found.
            if (source == null)
            { return null; }
            MeltAssayAnalysisSetting setting = new MeltAssayAnalysisSetting();
            var assays = e.Detector_Collection.SelectMany(d => d.Assays).ToList();
            setting.DetectorName = source.DetectorName;
            setting.ChannelIndex = source.ChannelIndex;
            setting.AssayName = source.AssayName;
            var assay = assays.FirstOrDefault(x => x.ChannelIndex == source.ChannelIndex && x.Name == source.AssayName);
            setting.Assay = assay;
            setting.Used = source.Used;
            setting.MinTm = source.MinTm;
            setting.MaxWidth = source.MaxWidth;
            setting.MinWidth = source.MinWidth;
            setting.PeakSpace = source.PeakSpace;
            setting.PeakCloseFactor = source.PeakCloseFactor;
            setting.MinTem = source.MinTem;
            setting.MaxTem = source.MaxTem;
            setting.MinTm = source.MinTm;
            setting.MinWidth = source.MinWidth;
            return setting;
        }

        /// <summary>
        /// SNP
        /// </summary>
        public static SnpAnalysisSetting Convert(this JsonModel.SnpAnalysisSetting source, AnalysisSetting parent)
        {
            // Fills parent.SnpSetting and appends detector settings. DetectorSettings must be
            // non-null.
            if (source == null)
            { return null; }
            SnpAnalysisSetting snp = parent.SnpSetting;
            foreach (var detSetting in source.DetectorSettings)
            {
                snp.DetectorSettings.Add(detSetting.Convert());
            }
            return snp;
        }

        public static SnpDetectorAnalysisSetting Convert(this JsonModel.SnpDetectorAnalysisSetting source)
        {
            if (source == null)
            { return null; }
            // Every field is copied unchanged, including the lower-case tubeName.
            SnpDetectorAnalysisSetting setting = new SnpDetectorAnalysisSetting();
            setting.DetectorName = source.DetectorName;
            setting.tubeName = source.tubeName;
            setting.DataKind = source.DataKind;
            setting.IsKeepManualCalls = source.IsKeepManualCalls;
            setting.CycleIndex = source.CycleIndex;
            setting.XCtThreshold = source.XCtThreshold;
            setting.YCtThreshold = source.YCtThreshold;
            return setting;
        }

        /// <summary>
        /// Rq
        /// </summary>
        public static RqAnalysisSetting Convert(this JsonModel.RqAnalysisSetting source, AnalysisSetting parent)
        {
            // Fills parent.RqSetting. Algorithm is cast from int without validation.
            if (source == null)
            { return null; }
            RqAnalysisSetting rq = parent.RqSetting;
            rq.Algorithm = (RqAnalysisAlgorithm)source.Algorithm;
            rq.ReferenceSampleId = source.ReferenceSampleId;
            rq.EndogenousControlDetectors = source.EndogenousControlDetectors;
            rq.ConfidenceLevel = source.ConfidenceLevel;
            rq.StandardDeviations = source.StandardDeviations;
            return rq;
        }

        /// <summary>
        /// HRM
        /// </summary>
        public static HRMAnalysisSetting Convert(this JsonModel.HRMAnalysisSetting source, AnalysisSetting parent)
        {
            // Fills parent.HRMSetting, but unlike the Ct and Snp converters it replaces
            // HRMAssaySettings with a new collection, so any earlier entries are dropped.
            // source.HRMAssaySettings must be non-null.
            if (source == null)
            { return null; }
            HRMAnalysisSetting hrm = parent.HRMSetting;

            hrm.MultiPeakEnabled = source.MultiPeakEnabled;
            hrm.HRMUsedStageIndex = source.HRMUsedStageIndex;
            hrm.HRMAssaySettings = new HRMAssayAnalysisSettingCollection();
            foreach (var assetSetting in source.HRMAssaySettings)
            {
                hrm.HRMAssaySettings.Add(assetSetting.Convert());
            }

            hrm.ReferenceWellIndex = source.ReferenceWellIndex;
            return hrm;
        }

        public static HRMAssayAnalysisSetting Convert(this JsonModel.HRMAssayAnalysisSetting source)
        {
            if (source == null)
            { return null; }
            // A plain copy of the pre-melt and post-melt ranges along with the assay keys.
            HRMAssayAnalysisSetting assaySettning = new HRMAssayAnalysisSetting();
            assaySettning.DetectorName = source.DetectorName;
            assaySettning.ChannelIndex = source.ChannelIndex;
            assaySettning.AssayName = source.AssayName;
            assaySettning.Used = source.Used;
            assaySettning.PreMeltStart = source.PreMeltStart;
            assaySettning.PreMeltStop = source.PreMeltStop;
            assaySettning.PostMeltStart = source.PostMeltStart;
            assaySettning.PostMeltStop = source.PostMeltStop;
            assaySettning.Number = source.Number;
            return assaySettning;
        }

        /// <summary>
        /// StdCurve
        /// </summary>
        public static StandardCurveSetting Convert(this JsonModel.StandardCurveSetting source, AnalysisSetting parent)
        {
            // Fills parent.StdCurveSetting. A null ImportedSetting returns early inside its
            // Convert and leaves parent.ImportedSetting as it was.
            if (source == null)
            { return null; }
            StandardCurveSetting stdCurve = parent.StdCurveSetting;
            stdCurve.IsUsedImportedSetting = source.IsUsedImportedSetting;
            source.ImportedSetting.Convert(stdCurve);
            return stdCurve;
        }

        public static ImportedStdCurveSetting Convert(this JsonModel.ImportedStdCurveSetting source, StandardCurveSetting parent)
        {
            if (source == null)
            { return null; }
            // Fills parent.ImportedSetting and appends to both of its lists; ImportedAssays and
            // UsedAssays must be non-null.
            ImportedStdCurveSetting setting = parent.ImportedSetting;
            setting.ExperimentName = source.ExperimentName;
            setting.FileName = source.FileName;
            foreach (var assay in source.ImportedAssays)
            {
                setting.ImportedAssays.Add(assay.Convert());
            }
            foreach (var assay in source.UsedAssays)
            {
                setting.UsedAssays.Add(assay.Convert());
            }

            return setting;
        }

        public static ImportedStdCurveAssay Convert(this JsonModel.ImportedStdCurveAssay source)
        {
            if (source == null)
            { return null; }
            // Curves are appended in source order; source.Curves must be non-null.
            ImportedStdCurveAssay assay = new ImportedStdCurveAssay();
            assay.DetectorName = source.DetectorName;
            assay.AssayId = source.AssayId;
            assay.DyeName = source.DyeName;
            assay.AssayName = source.AssayName;
            foreach (var curve in source.Curves)
            {
                assay.Curves.Add(curve.Convert());
            }

            return assay;
        }

        public static ImportedStdCurveItem Convert(this JsonModel.ImportedStdCurveItem source)
        {
            if (source == null)
            { return null; }
            // Intensities and baseline bounds are copied as they are.
            ImportedStdCurveItem item = new ImportedStdCurveItem();
            item.Concentration = source.Concentration;
            item.Intensities = source.Intensities;
            item.BaselineStart = source.BaselineStart;
            item.BaselineEnd = source.BaselineEnd;
            item.BaselineGradient = source.BaselineGradient;
            return item;
        }

        public static ImportedStdCurveUsedAssay Convert(this JsonModel.ImportedStdCurveUsedAssay source)
        {
            if (source == null)
            { return null; }
            // Holds only keys (detector, channel, imported assay id and name) that point at an
            // imported assay.
            ImportedStdCurveUsedAssay assay = new ImportedStdCurveUsedAssay();
            assay.DetectorName = source.DetectorName;
            assay.ChannelIndex = source.ChannelIndex;
            assay.ImportedAssayId = source.ImportedAssayId;
            assay.AssayName = source.AssayName;
            return assay;
        }

        public static AnalysisSetting2 Convert(this JsonModel.AnalysisSetting2 source, Experiment e)
        {
            // Fills e.AnalysisSetting2 but replaces its AssaySettings with a new collection; a
            // null source list leaves that collection empty. The default negative judgement
            // becomes null when absent.
            AnalysisSetting2 setting = e.AnalysisSetting2;
            setting.DefaultNegativeJudgementSetting = source.DefaultNegativeJudgementSetting.Convert();
            setting.AssaySettings = new CtAssayAnalysisSettingCollection();
            if (source.AssaySettings != null)
            {
                foreach (var tmpStting in source.AssaySettings)
                {
                    setting.AssaySettings.Add(tmpStting.Convert());
                }
            }
            return setting;
        }

        public static NegativeJudgementSetting Convert(this JsonModel.NegativeJudgementSetting source)
        {
            if (source == null)
            { return null; }
            // Judgement is stored as an int and cast to NegativeJudgementTargets, the same enum
            // the assay-level Judgement uses.
            NegativeJudgementSetting setting = new NegativeJudgementSetting();
            setting.ReferenceConcentration = source.ReferenceConcentration;
            setting.ReferenceCt = source.ReferenceCt;
            setting.Judgement = (NegativeJudgementTargets)(source.Judgement);
            setting.PrintReferenceValue = source.PrintReferenceValue;
            return setting;
        }

        /// <summary>
        /// Background
        /// </summary>
        public static CaliBackground Convert(this JsonModel.CaliBackground source)
        {
            // Intensities is indexed [well][channel][gain], and each inner array must be at least
            // as long as the declared counts. With WellCount 2, ChannelCount 3 and GainCount 4
            // there are 24 SetIntensity calls, and a shorter inner array throws
            // IndexOutOfRangeException. Zero counts give an empty background without reading
            // Intensities.
            if (source == null) return null;
            CaliBackground background = new CaliBackground(source.WellCount, source.ChannelCount, source.GainCount);
            for (int i = 0; i < source.WellCount; i++)
            {
                for (int j = 0; j < source.ChannelCount; j++)
                {
                    for (int k = 0; k < source.GainCount; k++)
                    {
                        double d = source.Intensities[i][j][k];
                        background.SetIntensity(i, j, k, d);
                    }
                }
            }
            return background;
        }
    }
}
