/*
 * Aggregates an entire experiment: properties, run program, samples, dyes, detectors, plate,
 * calibration, gain, analysis, report, and the data collected during a run. The public constructor
 * creates the parts a new experiment needs. The serialization constructor reads them from stored
 * data, where run results exist only if RunState is not NotRun and several later parts are
 * optional. FileName is kept in memory only and is never serialized.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class Experiment : ICesModel<Experiment>, IWithFileName
    {
        public ExperimentProperty ExperimentProperty { get; set; }

        public RunProgram RunProgram { get; set; }

        public SampleCollection SamplesCollection { get; set; }

        public DyeCollection DyeCollecton { get; set; }

        public DetectorCollection DetectorCollection { get; set; }

        public Plate Plate { get; set; }

        public int RunState { get; set; }

        public Calibration Calibration { get; set; }

        public GainSetting GainSetting { get; set; }

        #region ICesModel<Experiment> Members

        /// <summary>
        /// Experiments are not compared or cloned through ICesModel; both of these members throw
        /// NotSupportedException.
        /// </summary>
        public bool AreEqual(Experiment other)
        {
            throw new NotSupportedException();
        }

        public Experiment DeepClone()
        {
            throw new NotSupportedException();
        }

        #endregion

        public AnalysisInfo Analysis { get; set; }
        public AnalysisSetting2 AnalysisSetting2 { get; set; }
        public RunInfo RunInfo { get; set; }

        public RuntimeInfo RuntimeInfo { get; set; }

        public RawFlrDataCollection RawData { get; set; }

        public CaliBackground Baseline { get; set; }

        /// <summary>
        /// 实验报告配置项
        /// </summary>
        public ExperReportInfo Report { get; set; }

        public int RunFlrIntensityVersion { get; set; }
        public bool IsUseRawData { get; set; }

        /// <summary>
        /// Leaves GainSetting, Analysis, Report and Baseline null; callers that need them must set
        /// them.
        /// </summary>
        public Experiment(int experimentType, byte validChannelCount, PlateType plateType)
        {
            ExperimentProperty = new ExperimentProperty(experimentType, validChannelCount);
            RunProgram = new RunProgram();
            SamplesCollection = new SampleCollection();
            DyeCollecton = new DyeCollection();
            DetectorCollection = new DetectorCollection();
            Plate = new Plate(plateType);
            RunInfo = new RunInfo();
            RuntimeInfo = new RuntimeInfo(TempSensor.LeftSensor);
            RawData = new RawFlrDataCollection();
            AnalysisSetting2 = new AnalysisSetting2();
            Calibration = new Calibration();
            IsUseRawData = true;
        }

        protected Experiment(SerializationInfo info, StreamingContext context)
        {
            ExperimentProperty = info.GetValue<ExperimentProperty>("experimentProperty");
            RunProgram = info.GetValue<RunProgram>("runProgram");
            SamplesCollection = info.GetValue<SampleCollection>("samples");
            DetectorCollection = info.GetValue<DetectorCollection>("detectors");
            DyeCollecton = info.GetValue<DyeCollection>("dyes");
            Plate = info.GetValue<Plate>("plate");
            // RunState is stored as a byte, so it must stay within the byte range to round-trip.
            RunState = info.GetByte("runState");
            Calibration = info.GetValue<Calibration>("calibration");

            GainSetting = info.GetValue<GainSetting>("gainSetting");

            // Must match the condition in GetObjectData, which writes these entries only for
            // experiments that have run. For a NotRun experiment, RawData, RunInfo and RuntimeInfo
            // therefore stay null after loading, unlike after the public constructor.
            if (RunState != (int)RunStatus.NotRun)
            {
                RawData = info.GetValue<RawFlrDataCollection>("rawData");
                RunInfo = info.GetValue<RunInfo>("runInfo");
                RuntimeInfo = info.GetValue<RuntimeInfo>("runtimeInfo");
            }

            // Each of the next four entries is optional. If one is missing, the exception is
            // swallowed and the property stays null. This includes AnalysisSetting2, which the
            // public constructor would otherwise have created.
            try
            {
                Analysis = info.GetValue<AnalysisInfo>("analysis");
            }
            catch
            {
            }

            try
            {
                Report = info.GetValue<ExperReportInfo>("report");
            }
            catch
            {
            }

            try
            {
                AnalysisSetting2 = info.GetValue<AnalysisSetting2>("analysisSetting2");
            }
            catch
            {
            }

            try
            {
                Baseline = info.GetValue<CaliBackground>("baseline");
            }
            catch (Exception)
            {
            }
            // These two entries are read without a guard, so stored data lacking them fails to
            // load.
            RunFlrIntensityVersion = info.GetInt32("runFlrIntensityVersion");
            IsUseRawData = info.GetBoolean("isUseRawData");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("experimentProperty", ExperimentProperty);
            info.AddValue("runProgram", RunProgram);
            info.AddValue("samples", SamplesCollection);
            info.AddValue("detectors", DetectorCollection);
            info.AddValue("dyes", DyeCollecton);
            info.AddValue("plate", Plate);
            info.AddValue("runState", (byte) RunState);
            info.AddValue("calibration", Calibration);
            info.AddValue("gainSetting", GainSetting);
            info.AddValue("analysis", Analysis);
            info.AddValue("analysisSetting2", AnalysisSetting2);

            // Kept in step with the read side: any run-only entry added here must also be read
            // under the same RunState condition.
            if (RunState != (int)RunStatus.NotRun)
            {
                info.AddValue("runInfo", RunInfo);
                info.AddValue("rawData", RawData);
                info.AddValue("runtimeInfo", RuntimeInfo);
            }

            info.AddValue("report", Report);
            info.AddValue("baseline", Baseline);
            info.AddValue("runFlrIntensityVersion", RunFlrIntensityVersion);
            info.AddValue("isUseRawData", IsUseRawData);
        }


        public string FileName { get; set; }
    }
}
