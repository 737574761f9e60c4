/*
 * Holds one experiment's setup (properties, run program, samples, dyes, detectors and plate), its
 * run data and its analysis, and answers questions about them: whether there is enough data to
 * analyze, which channels and assays the plate uses, and which Ct results belong to an assay. Many
 * parts live in private fields that their getters create on first read. Equality, cloning and
 * serialization read those fields directly, so parts that were never touched stay null.
 * Serialization writes a schema number, and reading takes later keys only when the stored number
 * is high enough. After cloning or deserializing, AssociateRelatedObjects links assays to dye
 * objects, and tasks and settings to assay objects, by name and channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 实验
    /// </summary>
    [Serializable]
    public class Experiment : ICesModel<Experiment>, ISerializable, IWithFileName
    {
        /// <summary>
        /// These backing fields stay null until a property getter creates a default. AreEqual,
        /// DeepClone and GetObjectData read the fields directly, so reading a property first
        /// changes what gets compared, cloned or written.
        /// </summary>
        private AnalysisSetting2 _analysisSetting2;
        private RunInfo _runInfo;
        private RawFlrDataCollection _rawData;
        private AnalysisInfo _analysis;
        private ScanMethod _scanMethod;
        private ExperReportInfo _report;
        private GainSetting _gainSetting;
        private ViewState _viewState;
        /// <summary>
        /// GetObjectData writes this number. The deserialization constructor compares the stored
        /// number against thresholds from above 1 to above 6 to decide which keys exist, so a new
        /// key needs a higher number here and a matching check there.
        /// </summary>
        const int schema = 7;
        private RuntimeInfo _runtimeInfo;

        /// <summary>
        /// 用于自动增益的强度
        /// </summary>
        public IEnumerable<RawFlrData> CaliIntensities;

        #region 判断有没有结果

        /// <summary>
        /// 运行是否完成，可以被分析
        /// </summary>
        /// <returns></returns>
        public bool CanAnalyze()
        {
            // Same answer as HasResult; it adds no check of its own.
            return this.HasResult();
        }

        /// <summary>
        /// 是否有结果(定性、定量有一个就有)
        /// </summary>
        /// <returns></returns>
        public bool HasResult()
        {
            // A normal experiment has results when either quantitative or melt data suffices; any
            // other purpose is decided entirely by ExperimentPurpose.
            if (ExperimentPurpose.IsNormalExperiment(this))
            {
                return this.HasQuanResult() || this.HasMeltResult();
            }
            else
            {
                return ExperimentPurpose.HasMeasurementResult(this);
            }
        }

        /// <summary>
        /// 是否有定量结果
        /// </summary>
        public bool HasQuanResult()
        {
            // This tests the field, not RawData, so the getter does not create a collection as a
            // side effect. Results also require the run to be Completed.
            if (RunState == RunStatus.Completed && _rawData != null)
            {
                // The stage index is the position in Run_Program.Stages and must match
                // RawFlrData.StageIndex.
                for (int iStage = 0; iStage < this.Run_Program.Stages.Count; iStage++)
                {
                    if (this.Run_Program.Stages[iStage].StageType == RunStageType.Cycle)//循环阶段
                    {
                        // Each stage scans all the raw data again, so the cost grows with stages
                        // times points.
                        int nCount = (
                            from x in RawData
                            where x.StageIndex == iStage
                            select x
                            ).Count();
                        // Returns at the first Cycle stage with enough points. With two Cycle
                        // stages where only the second has enough samples, the loop skips the
                        // first and returns true on the second.
                        if (nCount >= AppConsts.MinSamplingPointCount)//采样点数量足够就可以分析了
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 是否有定性结果
        /// </summary>
        public bool HasMeltResult()
        {
            // Melt results exist exactly when at least one Melting stage passes the same
            // completed-run and point-count test used for quantitative results.
            var stages = this.GetCanAnalyzedMeltStageIndexes();
            if (stages.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取可以分析的融解阶段索引
        /// </summary>
        public short[] GetCanAnalyzedMeltStageIndexes()
        {
            // Same guard as HasQuanResult. An incomplete run or missing data gives an empty array,
            // not null.
            if (RunState == RunStatus.Completed && _rawData != null)
            {
                List<short> stageIndexes = new List<short>();
                for (short iStage = 0; iStage < this.Run_Program.Stages.Count; iStage++)
                {
                    // Indexes are collected in stage order. For example, stages [Hold, Melting,
                    // Cycle, Melting] with enough points in both melting stages give {1, 3}.
                    if (this.Run_Program.Stages[iStage].StageType == RunStageType.Melting)//融解阶段
                    {
                        int nCount = (
                            from x in RawData
                            where x.StageIndex == iStage
                            select x
                            ).Count();
                        if (nCount >= AppConsts.MinSamplingPointCount)//采样点数量足够就可以分析了
                        {
                            stageIndexes.Add(iStage);
                        }
                    }
                }

                return stageIndexes.ToArray();
            }

            return new short[0];
        }

        /// <summary>
        /// 获取可以分析的融解阶段索引
        /// </summary>
        public short[] GetCanAnalyzedMeltStageIndexesBefore()
        {
            // Unlike GetCanAnalyzedMeltStageIndexes, this reads only the run program. It checks
            // neither run state nor raw data, so it lists scanning melt stages before any data
            // exists.
            List<short> stageIndexes = new List<short>();
            for (short iStage = 0; iStage < this.Run_Program.Stages.Count; iStage++)
            {
                if (this.Run_Program.Stages[iStage].StageType == RunStageType.Melting)//融解阶段
                {
                    // A Melting stage qualifies when any of its steps scans; the break stops the
                    // same stage index from being added twice.
                    foreach (RunStep pStep in this.Run_Program.Stages[iStage].Steps)
                    {
                        if (pStep.IsScan)
                        {
                            stageIndexes.Add(iStage);
                            break;
                        }
                    }
                }
            }
            return stageIndexes.ToArray();
        }

        #endregion 判断有没有结果

        /// <summary>
        /// 孔板的孔数
        /// </summary>
        public int GetWellCount()
        {
            return this.Plate.PlateType.WellCount;
        }

        /// <summary>
        /// 获取有效通道数量
        /// </summary>
        public int GetValidChannelCount()
        {
            return this.Experiment_Property.ValidChannelCount;
        }

        /// <summary>
        /// 清空运行信息和结果
        /// </summary>
        public void ClearRunAndResult()
        {
            // Resets the run state and drops run info, raw data and runtime info; the lazy getters
            // then hand out fresh empty objects. The analysis and report fields are kept. With
            // RunState NotRun, HasQuanResult and HasMeltResult return false, so for normal
            // experiments the report is no longer compared or written.
            this.RunState = RunStatus.NotRun;
            this._runInfo = null;
            this._rawData = null;
            this._runtimeInfo = null;
        }

        /// <summary>
        /// 获取板上用到的通道
        /// </summary>
        public byte[] GetPlateUsedChannels()
        {
            // ChannelIndex is zero-based and the returned numbers are one-based, so an assay on
            // ChannelIndex 2 yields channel 3. Duplicates are removed, but the order follows the
            // plate's assays, not channel number.
            return (
                from x in this.Plate.GetUsedAssays()
                select (byte)(x.ChannelIndex + 1)
                ).Distinct().ToArray();
        }

        /// <summary>
        /// 获取板上用到的染料
        /// </summary>
        public Dye[] GetPlateUsedDyes()
        {
            // Each dye comes from the assay's Dye link, which AssociateRelatedObjects sets from
            // DyeName. If no dye in Dye_Collection has that name, the link is null and a null
            // entry appears here.
            return (
                from x in this.Plate.GetUsedAssays()
                select x.Dye
                ).Distinct().ToArray();
        }

        /// <summary>
        /// 获取板上用到的Assay
        /// </summary>
        public Assay[] GetPlateUsedAssays()
        {
            return this.Plate.GetUsedAssays();
        }

        /// <summary>
        /// 获取指定Assay的Ct，Cq结果
        /// </summary>
        public IEnumerable<CtWcResult> GetCtWcResults(Assay assay)
        {
            // Builds the list in two parts: plate results first, in well order, then imported
            // standard-curve results when that setting is on.
            var res = new List<CtWcResult>();

            //常规
            CtWcResult[] coll = this.Analysis.Result.WcResults.Where(x => x.ChannelIndex == assay.ChannelIndex).ToArray();
            // A well counts when any of its tasks holds this assay.
            foreach (var well in this.Plate.Wells)
            {
                var task = well.Tasks.FirstOrDefault(x => x.Assays.Any(y => y == assay));
                if (task != null)
                {
                    // A result on the assay's channel must exist for every such well, since First
                    // throws when no result has that WellIndex.
                    res.Add(coll.First(x => x.WellIndex == well.WellIndex));
                }
            }

            //导入的标曲
            //参考WellIndex
            if (this.Analysis.Setting.StdCurveSetting.IsUsedImportedSetting)
            {
                // Imported results carry well indexes past the plate's wells, so GetAssay resolves
                // them through the imported setting instead of the plate.
                coll = this.Analysis.Result.ExWcResults.Where(x => GetAssay(x.WellIndex, x.ChannelIndex) == assay).ToArray();
                foreach (CtWcResult x in coll)
                    res.Add(x);
            }

            return res;
        }

        /// <summary>
        /// 通过孔的索引和通道获取Assay
        /// </summary>
        public Assay GetAssay(int wellIndex, int channelIndex)
        {
            // An index at or past the plate size points into the imported standard curve. With 96
            // wells, wellIndex 98 becomes imported entry 2.
            if (wellIndex >= this.Plate.PlateType.WellCount)//获取使用外部标曲的Assay
            {
                int i = wellIndex - this.Plate.PlateType.WellCount;
                var useAssay = this.Analysis.Setting.StdCurveSetting.ImportedSetting.GetUsedAssay(i);
                // The imported assay is matched by detector name, then by channel and assay name.
                // A missing detector or assay gives null. The channelIndex argument is not used on
                // this path; the imported entry's own channel decides.
                var detector = Detector_Collection.FirstOrDefault(x => x.Name == useAssay.DetectorName);
                if (detector == null)
                    return null;
                else
                    return detector.Assays.FirstOrDefault(x => x.ChannelIndex == useAssay.ChannelIndex && x.Name == useAssay.AssayName);
            }
            else//获取实验板上的孔使用的Assay
            {
                // For plate wells, tasks are scanned in order and the first assay on the channel
                // wins.
                foreach (var t in this.Plate.Wells[wellIndex].Tasks)
                {
                    foreach (var assay in t.Assays)
                    {
                        if (assay.ChannelIndex == channelIndex)
                            return assay;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取Assay任务
        /// </summary>
        public AssayTask GetAssayTask(int wellIndex, int channelIndex)
        {
            // The index goes straight into Plate.Wells, so only plate wells are valid here.
            // Returns the first AssayTask on the channel across the well's tasks, or null.
            var wt = this.Plate.Wells[wellIndex].Tasks;
            foreach (var t in wt)
            {
                var assayTask = t.AssayTasks.FirstOrDefault(x => x.ChannelIndex == channelIndex);
                if (assayTask != null)
                {
                    return assayTask;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取指定CtWcResult的CtScResult
        /// </summary>
        public CtScResult GetCtScResult(CtWcResult wcr)
        {
            // A single-sample result is found by the well's sample id together with its AssayTask.
            // If the well has no AssayTask on that channel, the method returns null without
            // searching.
            var well = this.Plate.Wells[wcr.WellIndex];
            var assayTask = this.GetAssayTask(wcr.WellIndex, wcr.ChannelIndex);
            if (assayTask == null)
                return null;
            else
                return this.Analysis.Result.ScResults.Find(well.SampleId, assayTask);
        }

        /// <summary>
        /// 获取标曲中的某个浓度对应的CtScResult
        /// </summary>
        public CtScResult GetStandardCtScResult(Assay assay, double concentration)
        {
            // Standard sample ids are compared as text, so the concentration is first turned into
            // a string with ConcentrationHelper.Format. Stored ids match only if they were
            // produced by the same formatting.
            string sampleId = ConcentrationHelper.Format(concentration);

            // Detector name, channel, Standard task type and sample id must all match;
            // FirstOrDefault gives null when none does.
            return this.Analysis.Result.ScResults.FirstOrDefault(x => x.DetectorName == assay.Detector.Name
                                                                  && x.ChannelIndex == assay.ChannelIndex
                                                                  && x.TaskType == AssayTaskType.Standard
                                                                  && x.SampleId == sampleId);
        }

        /// <summary>
        /// 看是不是归档文件
        /// </summary>
        /// <returns></returns>
        public bool IsArchivedExperiment()
        {
            // The comparison with bool.TrueString ("True") is an ordinal, case-sensitive string
            // comparison, so a stored "true" does not count as archived.
            return this.Experiment_Property.Properties.Get("IsArchived") == bool.TrueString;
        }

        /// <summary>
        /// 获取内置定标的通道增益
        /// </summary>
        public IEnumerable<ChannelGain> GetCaliChannelGains()
        {
            // Returns null, not an empty sequence, when calibration or crosstalk data is absent,
            // so callers must test for null.
            if (this.Calibration != null && this.Calibration.Crosstalk != null)
            {
                return this.Calibration.Crosstalk.Gains;
            }

            return null;
        }

        /// <summary>
        /// 获取采集通道
        /// </summary>
        public byte[] GetSamplingChannels()
        {
            // A crosstalk-parameter measurement samples every valid channel: four valid channels
            // give {1, 2, 3, 4}.
            if (ExperimentPurpose.IsCrosstalkCorrectionParameterMeasurement(this))
            {
                byte[] channels = new byte[this.GetValidChannelCount()];
                for (int i = 0; i < channels.Length; i++)
                    channels[i] = (byte)(i + 1);
                return channels;
            }
            else
            {
                // Otherwise the channels come from the dyes named by all detector assays, plus the
                // passive reference dye when it is set and not already listed. Each dye maps to a
                // channel, duplicates are dropped and the result is sorted, so dyes on channels 3,
                // 1, 3 give {1, 3}.
                var dyeNames = this.Detector_Collection.SelectMany(x => x.Assays.Select(y => y.DyeName)).Distinct().ToList();
                if (!string.IsNullOrEmpty(this.Experiment_Property.PassiveReferenceDyeName) && !dyeNames.Contains(this.Experiment_Property.PassiveReferenceDyeName))
                    dyeNames.Add(this.Experiment_Property.PassiveReferenceDyeName);
                return dyeNames.Select(x => this.Dye_Collection.GetChannelByDye(x)).Distinct().OrderBy(x => x).ToArray();
            }
        }

        /// <summary>
        /// 获取采集通道(默认带上被动参考染料)
        /// </summary>
        public byte[] GetSamplingChannels2()
        {
            // Same crosstalk branch as GetSamplingChannels.
            if (ExperimentPurpose.IsCrosstalkCorrectionParameterMeasurement(this))
            {
                byte[] channels = new byte[this.GetValidChannelCount()];
                for (int i = 0; i < channels.Length; i++)
                    channels[i] = (byte)(i + 1);
                return channels;
            }
            else
            {
                // Unlike GetSamplingChannels, this does not add the passive reference dye. A
                // reference dye that no assay uses therefore contributes no channel.
                var dyeNames = this.Detector_Collection.SelectMany(x => x.Assays.Select(y => y.DyeName)).Distinct().ToList();
                return dyeNames.Select(x => this.Dye_Collection.GetChannelByDye(x)).Distinct().OrderBy(x => x).ToArray();
            }


        }

        //基本

        /// <summary>
        /// 试验属性
        /// </summary>
        public ExperimentProperty Experiment_Property { get; private set; }

        /// <summary>
        /// 运行程序
        /// </summary>
        public RunProgram Run_Program { get; private set; }

        /// <summary>
        /// 样品集
        /// </summary>
        public SampleCollection Sample_Collection { get; private set; }

        /// <summary>
        /// 检测器集
        /// </summary>
        public DetectorCollection Detector_Collection { get; set; }

        /// <summary>
        /// 染料集
        /// </summary>
        public DyeCollection Dye_Collection { get; private set; }

        //实验板

        /// <summary>
        /// 实验板
        /// </summary>
        public Plate Plate { get; private set; }

        /// <summary>
        /// GetObjectData, AreEqual and DeepClone do not touch this property or plateEditFlg, so
        /// both are lost on cloning and on save and reload.
        /// </summary>
        public Plate plateBackupTwo { get; set; }

        // 更改过抄板的PcrPlate
        public bool plateEditFlg { get; set; }

        //分析设置

        /// <summary>
        /// 表格列信息
        /// </summary>
        public ColumnSetting ColumnSetting { get; set; }

        /// <summary>
        /// Created empty on first read and has no setter. AreEqual compares it only when there is
        /// no result, while GetObjectData always writes the field.
        /// </summary>
        public AnalysisSetting2 AnalysisSetting2
        {
            get
            {
                if (_analysisSetting2 == null)
                    _analysisSetting2 = new AnalysisSetting2();
                return _analysisSetting2;
            }
        }

        //运行信息

        /// <summary>
        /// 运行状态
        /// </summary>
        public RunStatus RunState { get; set; }

        /// <summary>
        /// 运行信息
        /// </summary>
        public RunInfo RunInfo
        {
            // There is no setter; only ClearRunAndResult, DeepClone and the deserialization
            // constructor assign the field.
            get
            {
                //避免为null
                if (_runInfo == null)
                    _runInfo = new RunInfo();
                return _runInfo;
            }
        }

        /// <summary>
        /// 数据(包含所有通道数据)
        /// </summary>
        public RawFlrDataCollection RawData
        {
            get
            {
                // The setter accepts null, and the next read then creates an empty collection.
                // HasQuanResult reads the field, so it sees no data in both cases.
                if (_rawData == null)
                    _rawData = new RawFlrDataCollection();
                return _rawData;
            }
            set
            {
                _rawData = value;
            }
        }

        /// <summary>
        /// 校准和补正信息
        /// </summary>
        public Calibration Calibration { get; private set; }

        /// <summary>
        /// 分析参数信息
        /// </summary>
        public AnalysisInfo Analysis
        {
            get
            {
                // Reading Analysis creates an empty AnalysisInfo. SetReferenceSampleId and
                // GetReferenceSampleId read it, so they can fill this field as a side effect.
                if (_analysis == null)
                    _analysis = new AnalysisInfo();
                return _analysis;
            }
            set
            {
                _analysis = value;
            }
        }

        /// <summary>
        /// 扫描方式
        /// </summary>
        public ScanMethod ScanMethod
        {
            get
            {
                // GetObjectData and DeepClone go through this getter, so a saved or cloned
                // experiment always carries a ScanMethod.
                if (_scanMethod == null)
                    _scanMethod = new ScanMethod();
                return _scanMethod;
            }
            set
            {
                _scanMethod = value;
            }
        }

        /// <summary>
        /// 报告属性
        /// </summary>
        public ExperReportInfo Report
        {
            get
            {
                // There is no setter. The report is written only when HasResult is true and read
                // back under the same test.
                if (_report == null)
                    _report = new ExperReportInfo();
                return _report;
            }
        }

        /// <summary>
        /// 增益相关信息
        /// </summary>
        public GainSetting GainSetting
        {
            get
            {
                // A new GainSetting starts with default gains. DeepClone assigns a clone of the
                // field through the setter, so if the source never created one, the clone also
                // creates defaults on first read.
                if (_gainSetting == null)
                {
                    _gainSetting = new GainSetting();
                    _gainSetting.SetDefaultGain();
                }
                return _gainSetting;
            }
            set { _gainSetting = value; }
        }

        /// <summary>
        /// 如果实验完成，获取运行的结果优先时，使用原始荧光
        /// </summary>
        public bool IsUseRawData { get; set; }

        public ViewState ViewState
        {
            get
            {
                // Created on first read. AreEqual and DeepClone use the field, and GetObjectData
                // writes it even when it is null.
                if (_viewState == null)
                    _viewState = new ViewState();
                return _viewState;
            }
        }

        /// <summary>
        /// Scratch storage for this instance only; it is neither serialized nor copied by
        /// DeepClone.
        /// </summary>
        public readonly Dictionary<string, object> TempCaches = new Dictionary<string, object>();

        #region 构造函数

        /// <summary>
        /// Leaves every part null. Apart from the public constructor that chains to it, only
        /// DeepClone uses it, and DeepClone fills each part itself.
        /// </summary>
        private Experiment()
        {
        }

        /// <summary>
        /// 创建一个新的实验
        /// </summary>
        /// <param name="experimentType">实验类型</param>
        /// <param name="validChannelCount">有效通道数</param>
        /// <param name="plateType">板型</param>
        public Experiment(ExperimentType experimentType, byte validChannelCount, PlateType plateType)
            : this()
        {
            // The new experiment has an empty program, samples, dyes, detectors and calibration,
            // and a plate of the given type. RunState is not set here.
            this.Experiment_Property = new ExperimentProperty(experimentType, validChannelCount);
            this.Run_Program = new RunProgram();
            this.Sample_Collection = new SampleCollection();
            this.Dye_Collection = new DyeCollection();
            this.Detector_Collection = new DetectorCollection();
            this.Plate = new Plate(plateType);
            this.Calibration = new Calibration();
            this.IsUseRawData = false;
        }

        #endregion 构造函数

        /// <summary>
        /// 是否相等(部分相等,只要程序充足可以就行)
        /// </summary>
        public bool PartEqual(Experiment other)
        {
            //以下比较前提为 RawData 为空的状态,其他属性用以判断实验情况或者通道染料探测器等情况

            if (!this.Run_Program.AreEqual(other.Run_Program))
                return false;

            // Only the run program, samples, plate, dyes, detectors and column setting are
            // compared. Properties, run state, calibration, scan method, data and analysis are
            // ignored.
            if (!this.Sample_Collection.AreEqual(other.Sample_Collection))
                return false;

            if (!this.Plate.AreEqual(other.Plate))
                return false;

            if (!this.Dye_Collection.AreEqual(other.Dye_Collection))
                return false;

            if (!this.Detector_Collection.AreEqual(other.Detector_Collection))
                return false;

            if (!CesModelHelper.AreEqual(this.ColumnSetting, other.ColumnSetting)) return false;

            return true;
        }

        /// <summary>
        /// 是否相等
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool AreEqual(Experiment other)
        {
            // Compares from setup through to results. Run state is checked before run data, so the
            // later tests that read this object's RunState hold for both sides.
            if (!this.Experiment_Property.AreEqual(other.Experiment_Property))
                return false;

            if (!this.Run_Program.AreEqual(other.Run_Program))
                return false;

            if (!this.Sample_Collection.AreEqual(other.Sample_Collection))
                return false;

            if (!this.Plate.AreEqual(other.Plate))
                return false;

            if (!this.Dye_Collection.AreEqual(other.Dye_Collection))
                return false;

            if (!this.Detector_Collection.AreEqual(other.Detector_Collection))
                return false;

            if (!CesModelHelper.AreEqual(this.ColumnSetting, other.ColumnSetting))
                return false;

            if (this.RunState != other.RunState)
                return false;

            if (!this.ScanMethod.AreEqual(other.ScanMethod))
                return false;

            if (!this.Calibration.AreEqual(other.Calibration))
                return false;

            // Both RunState values are equal here, so run info and raw data are compared only when
            // both experiments have run.
            if (this.RunState != RunStatus.NotRun)
            {
                if (!this.RunInfo.AreEqual(other.RunInfo))
                    return false;

                if (!this.RawData.AreEqual(other.RawData))
                    return false;
            }

            // Analysis and report are compared only when this experiment has results; otherwise
            // the stored AnalysisSetting2 is compared further down.
            if (this.HasResult())
            {
                if (!CesModelHelper.AreEqual(this._analysis, other._analysis))
                    return false;

                if (!CesModelHelper.AreEqual(this._report, other._report))
                    return false;
            }

            if (!CesModelHelper.AreEqual(this._viewState, other._viewState))
                return false;

            if (!this.HasResult())
            {
                if (!CesModelHelper.AreEqual(this._analysisSetting2, other._analysisSetting2))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 深度克隆
        /// </summary>
        public Experiment DeepClone()
        {
            // The object initializer can set private setters and fields because it runs inside the
            // class. Run data and the report are copied below only under the same conditions
            // GetObjectData uses to write them.
            var o = new Experiment
            {
                Experiment_Property = this.Experiment_Property.DeepClone(),
                Run_Program = this.Run_Program.DeepClone(),
                Sample_Collection = this.Sample_Collection.DeepClone(),
                Dye_Collection = this.Dye_Collection.DeepClone(),
                Detector_Collection = this.Detector_Collection.DeepClone(),
                Plate = this.Plate.DeepClone(),
                RunState = this.RunState,
                Calibration = this.Calibration.DeepClone(),
                ScanMethod = this.ScanMethod.DeepClone(),
                ColumnSetting = CesModelHelper.DeepClone(this.ColumnSetting),
                _analysis = CesModelHelper.DeepClone(this._analysis),
                _analysisSetting2 = CesModelHelper.DeepClone(this._analysisSetting2),
            };
            // The view state is copied from the field, so if the source never read ViewState, the
            // clone has none either.
            o._viewState = CesModelHelper.DeepClone(this._viewState);

            if (this.RunState != RunStatus.NotRun)
            {
                // Reading through the getters creates an empty RunInfo, raw data or RuntimeInfo on
                // the source if one was missing, so a clone of an experiment that has run always
                // gets all three.
                o._runInfo = this.RunInfo.DeepClone();
                o._rawData = this.RawData.DeepClone();
                o._runtimeInfo = RuntimeInfo.DeepClone();
            }

            if (this.HasResult())
            {
                o._report = CesModelHelper.DeepClone(this._report);
            }

            //本底信息
            o.Baseline = CesModelHelper.DeepClone(this.Baseline);

            //增益设置
            o.GainSetting = CesModelHelper.DeepClone(this._gainSetting);

            // These values, Baseline and the gain setting are copied outside the initializer.
            // Properties not listed, such as TempCaches, FileName and TemplateSetting, are not
            // carried over.
            o.RunFlrIntensityVersion = this.RunFlrIntensityVersion;
            o.IsUseRawData = this.IsUseRawData;

            //重新关联对象
            AssociateRelatedObjects(o);

            // The clone was linked just before this return because its assays, dyes, tasks and
            // settings are new objects that still need to be connected to each other by name and
            // channel.
            return o;
        }

        #region 序列化

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Experiment(SerializationInfo info, StreamingContext context)
        {
            // This local shadows the constant: the constant is the version written, and this local
            // is the version of the stream being read.
            int schema = info.GetInt32("schema");

            this.Experiment_Property = info.GetValue<ExperimentProperty>("Experiment_Property");
            this.Run_Program = info.GetValue<RunProgram>("Run_Program");
            this.Sample_Collection = info.GetValue<SampleCollection>("Sample_Collection");
            this.Dye_Collection = info.GetValue<DyeCollection>("Dye_Collection");
            this.Detector_Collection = info.GetValue<DetectorCollection>("Detector_Collection");
            this.Plate = info.GetValue<Plate>("Plate");
            this.ColumnSetting = info.GetValue<ColumnSetting>("ColumnSetting");
            // RunState is stored as a byte, matching the cast in GetObjectData.
            this.RunState = (RunStatus)info.GetByte("RunState");
            this.Calibration = info.GetValue<Calibration>("Calibration");
            this.ScanMethod = info.GetValue<ScanMethod>("ScanMethod");
            this._analysis = info.GetValue<AnalysisInfo>("Analysis");

            // Run data is present in the stream only when the saved RunState was not NotRun.
            // RuntimeInfo is read only from schema 4 on.
            if (this.RunState != RunStatus.NotRun)
            {
                this._runInfo = info.GetValue<RunInfo>("RunInfo");
                this._rawData = info.GetValue<RawFlrDataCollection>("RawData");
                if (schema > 3)
                    this._runtimeInfo = info.GetValue<RuntimeInfo>("RuntimeInfo");
            }

            // RunState, run program and raw data must already be restored here. GetObjectData
            // wrote Report only when HasResult was true, and this test must give the same answer.
            if (this.HasResult())
            {
                if (schema > 1)
                    this._report = info.GetValue<ExperReportInfo>("Report");
            }

            // For example, a stream with schema 4 yields ViewState, AnalysisSetting2 and
            // RuntimeInfo, but Baseline, GainSetting, RunFlrIntensityVersion and IsUseRawData keep
            // their defaults.
            if (schema > 1)
                this._viewState = info.GetValue<ViewState>("ViewState");

            if (schema > 2)
                this._analysisSetting2 = info.GetValue<AnalysisSetting2>("AnalysisSetting2");

            if (schema > 4)
            {
                this.Baseline = info.GetValue<CaliBackground>("Baseline");
                this._gainSetting = info.GetValue<GainSetting>("GainSetting");
            }

            if (schema > 5)
            {
                this.RunFlrIntensityVersion = info.GetInt32("RunFlrIntensityVersion");
            }

            if (schema > 6)
            {
                // The stored key is IsUseCaliIntensities while the property is IsUseRawData.
                // GetObjectData writes the same key, so both places must change together.
                this.IsUseRawData = info.GetBoolean("IsUseCaliIntensities");
            }

            // Linking runs only after every part, including the analysis settings, has been read.
            AssociateRelatedObjects(this);
        }

        /// <summary>
        /// Serialization function.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The keys written here must stay in step with the deserialization constructor. The
            // order of writes does not matter, since values are looked up by key.
            info.AddValue("schema", schema);
            info.AddValue("Experiment_Property", this.Experiment_Property);
            info.AddValue("Run_Program", this.Run_Program);
            info.AddValue("Sample_Collection", this.Sample_Collection);
            info.AddValue("Dye_Collection", this.Dye_Collection);
            info.AddValue("Detector_Collection", this.Detector_Collection);
            info.AddValue("Plate", this.Plate);
            info.AddValue("RunState", (byte)this.RunState);
            info.AddValue("Calibration", this.Calibration);
            info.AddValue("ScanMethod", this.ScanMethod);
            info.AddValue("ColumnSetting", this.ColumnSetting);
            info.AddValue("Analysis", this._analysis);
            // Same conditions as reading: run data only after a run, and the report only with
            // results. RuntimeInfo goes through its getter, so one is created if missing, while
            // ViewState, Baseline, GainSetting and AnalysisSetting2 are written from their fields
            // and may be null.
            if (this.RunState != RunStatus.NotRun)
            {
                info.AddValue("RunInfo", this.RunInfo);
                info.AddValue("RawData", this.RawData);
                info.AddValue("RuntimeInfo", this.RuntimeInfo);
            }

            if (this.HasResult())
            {
                info.AddValue("Report", this._report);
            }

            info.AddValue("ViewState", this._viewState);

            info.AddValue("Baseline", this.Baseline);
            info.AddValue("GainSetting", this._gainSetting);
            info.AddValue("RunFlrIntensityVersion", this.RunFlrIntensityVersion);

            info.AddValue("AnalysisSetting2", this._analysisSetting2);

            info.AddValue("IsUseCaliIntensities", this.IsUseRawData);
        }

        /// <summary>
        /// 设置参考品
        /// </summary>
        public void SetReferenceSampleId(string sampleId)
        {
            // The reference sample goes to the relative-quantification setting once the run is
            // Completed and that setting exists; otherwise it is stored as an experiment property.
            if (RunState == RunStatus.Completed && Analysis.Setting != null && Analysis.Setting.RqSetting != null)
            {
                Analysis.Setting.RqSetting.ReferenceSampleId = sampleId;
            }
            else
            {
                this.Experiment_Property.Properties.Set("ReferenceSampleId", sampleId);
            }
        }

        /// <summary>
        /// 获取参考品
        /// </summary>
        public string GetReferenceSampleId()
        {
            // This uses the same test as SetReferenceSampleId, but the two stores are separate.
            // Which value comes back depends on the run state when this is called, not when the
            // value was set.
            if (RunState == RunStatus.Completed && Analysis.Setting != null && Analysis.Setting.RqSetting != null)
            {
                return Analysis.Setting.RqSetting.ReferenceSampleId;
            }
            else
            {
                return this.Experiment_Property.Properties.Get("ReferenceSampleId");
            }
        }

        /// <summary>
        /// 关联相关联对象
        /// </summary>
        public static void AssociateRelatedObjects(Experiment exper)
        {
            //1.Detector的Assay的Dye属性关联
            foreach (Detector detector in exper.Detector_Collection)
            {
                foreach (Assay assay in detector.Assays)
                {
                    // Each assay is linked to the first dye with the same name; with no match, Dye
                    // is null.
                    assay.Dye = (from x in exper.Dye_Collection
                                 where x.Name == assay.DyeName
                                 select x).FirstOrDefault();
                }
            }

            //2.PcrTask中涉及的Assay
            foreach (Well well in exper.Plate.Wells)
            {
                foreach (DetectorTask task in well.Tasks)
                {
                    // First throws when a task names a detector that is not in
                    // Detector_Collection, so every task's detector must exist.
                    Detector detector = (from x in exper.Detector_Collection
                                         where x.Name == task.DetectorName
                                         select x).First();

                    // A single AssayTask on channel 99 gets the detector's first assay, whatever
                    // that assay's channel is.
                    if (task.AssayTasks.Count == 1 && task.AssayTasks.First().ChannelIndex == 99)
                    {
                        //兼容老的格式，内置染料定标的里面通道数是99，不属于任意一个通道
                        task.AssayTasks.First().Assay = detector.Assays[0];
                    }
                    else
                    {
                        foreach (AssayTask assayTask in task.AssayTasks)
                        {
                            // A null AssayName matches by channel alone and takes the first assay
                            // on that channel. Otherwise both channel and name must match, and
                            // First throws when nothing does.
                            if (assayTask.AssayName == null)
                                assayTask.Assay = (from x in detector.Assays
                                                   where x.ChannelIndex == assayTask.ChannelIndex
                                                   select x).First();
                            else
                                assayTask.Assay = (from x in detector.Assays
                                                   where x.ChannelIndex == assayTask.ChannelIndex && x.Name == assayTask.AssayName
                                                   select x).First();
                        }
                    }
                }
            }

            //3.分析参数中涉及的Assay
            if (exper.HasQuanResult() && exper.Analysis.Setting != null)
            {
                // Ct settings are linked only when quantitative results exist and Analysis.Setting
                // is set. Here a failed lookup throws, unlike the melt and HRM steps below.
                foreach (var ctAssaySetting in exper.Analysis.Setting.CtSetting.AssaySettings)
                {
                    Detector detector = (from x in exper.Detector_Collection
                                         where x.Name == ctAssaySetting.DetectorName
                                         select x).First();
                    if (ctAssaySetting.AssayName == null)
                        ctAssaySetting.Assay = (from x in detector.Assays
                                                where x.ChannelIndex == ctAssaySetting.ChannelIndex
                                                select x).First();
                    else
                        ctAssaySetting.Assay = (from x in detector.Assays
                                                where x.ChannelIndex == ctAssaySetting.ChannelIndex && x.Name == ctAssaySetting.AssayName
                                                select x).First();
                }
            }

            //4.定性
            if (exper.HasMeltResult() && exper.Analysis.Setting != null && exper.Analysis.Setting.MeltSetting.AssaySettings != null)
            {
                foreach (var assaySetting in exper.Analysis.Setting.MeltSetting.AssaySettings)
                {
                    Detector detector = (from x in exper.Detector_Collection
                                         where x.Name == assaySetting.DetectorName
                                         select x).First();
                    // Only the assay lookup is inside the try. A missing detector still throws
                    // from First above, while a missing assay leaves the setting's Assay
                    // unchanged.
                    try
                    {
                        if (assaySetting.AssayName == null)
                            assaySetting.Assay = (from x in detector.Assays
                                                  where x.ChannelIndex == assaySetting.ChannelIndex
                                                  select x).First();
                        else
                            assaySetting.Assay = (from x in detector.Assays
                                                  where x.ChannelIndex == assaySetting.ChannelIndex && x.Name == assaySetting.AssayName
                                                  select x).First();
                    }
                    catch
                    {
                    }
                }
            }
            //5.HRM
            if (exper.HasMeltResult() && exper.Analysis.Setting != null && exper.Analysis.Setting.HRMSetting.HRMAssaySettings != null)
            {
                // HRM settings are linked the same way as melt settings, and also only when melt
                // results exist.
                foreach (var assaySetting in exper.Analysis.Setting.HRMSetting.HRMAssaySettings)
                {
                    Detector detector = (from x in exper.Detector_Collection
                                         where x.Name == assaySetting.DetectorName
                                         select x).First();
                    try
                    {
                        if (assaySetting.AssayName == null)
                            assaySetting.Assay = (from x in detector.Assays
                                                  where x.ChannelIndex == assaySetting.ChannelIndex
                                                  select x).First();
                        else
                            assaySetting.Assay = (from x in detector.Assays
                                                  where x.ChannelIndex == assaySetting.ChannelIndex && x.Name == assaySetting.AssayName
                                                  select x).First();
                    }
                    catch
                    {
                    }
                }
            }
        }

        #endregion 序列化

        /// <summary>
        /// 运行时信息，如果为Null的话创建一个新的
        /// </summary>
        public RuntimeInfo RuntimeInfo
        {
            get
            {
                if (_runtimeInfo == null)
                {
                    // Double-checked locking on this instance makes concurrent first reads share
                    // one RuntimeInfo, created with TempSensor.LeftSensor.
                    lock (this)
                    {
                        if (_runtimeInfo == null)
                            _runtimeInfo = new RuntimeInfo(TempSensor.LeftSensor);
                    }
                }
                return _runtimeInfo;
            }
        }

        /// <summary>
        /// 本底信息：记录实验对象光路的本底信息,需要重新做的话这个数据要清空
        /// </summary>
        public CaliBackground Baseline { get; set; }

        /// <summary>
        /// Forwards to Calibration.Gain with no storage of its own, so it shares that object's
        /// values and needs Calibration to be non-null.
        /// </summary>
        public double[] AutoGainTargetIntensities
        {
            get
            {
                return Calibration.Gain.AutoGainTargetIntensities;
            }
            set
            {
                Calibration.Gain.AutoGainTargetIntensities = value;
            }
        }

        /// <summary>
        /// Forwards the automatic-gain well indexes to Calibration.Gain, the same way as
        /// AutoGainTargetIntensities.
        /// </summary>
        public short[] AutoGainWellIndexes
        {
            get
            {
                return Calibration.Gain.AutoGainWellIndexes;
            }
            set
            {
                Calibration.Gain.AutoGainWellIndexes = value;
            }
        }

        /// <summary>
        /// This property, RunFlrIntensityVersion aside, and the ones below it
        /// (ReferenceDyeDetector, TemplateSetting and FileName) are plain properties that
        /// GetObjectData does not write and DeepClone does not copy.
        /// </summary>
        public double[] AutoGainDefaultTargetIntensities { get; set; }

        public int RunFlrIntensityVersion { get; set; }

        public Detector ReferenceDyeDetector { get; set; }

        public ExperTemplateSettingContent TemplateSetting { get; set; }

        #region 通用模块模型

        public string FileName { get; set; }

        #endregion 通用模块模型
    }
}
