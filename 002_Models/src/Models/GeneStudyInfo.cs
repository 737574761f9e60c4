/*
 * Describes a gene study built from relative-quantification experiments. GeneStudyInfo keeps the
 * study name and other string properties, its list of StudyExperiment snapshots, and the RQ
 * setting and result. Each StudyExperiment is cut from a full Experiment and keeps only wells that
 * have a sample and an unknown-type task, the samples those wells use, the used detectors and
 * their dyes, the run program, and the analysis settings. Dyes, assays and assay tasks refer to
 * each other by name and channel index, so AssociateRelatedObjects links them again after cloning
 * or deserializing. MergedStudyExperiment holds the same kinds of collections and offers the same
 * linking as a public static method.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 描述一个可以插入论文中的基因实验
    /// </summary>
    [Serializable]
    public class GeneStudyInfo : ICesModel<GeneStudyInfo>, ISerializable
    {
        private const int schema = 1;

        public StringProperties Properties { get; private set; }
        public StudyExperimentCollection Experiments { get; private set; }

        /// <summary>
        /// Stored in Properties under "StudyName", so it is compared, cloned and serialized
        /// together with the rest of the bag.
        /// </summary>
        public string StudyName { get { return Properties.Get("StudyName"); } set { Properties.Set("StudyName", value); } }
        
        public RqAnalysisSetting RqSetting { get; set; }
        public RqResult RqResult { get; set; }

        /// <summary>
        /// Not included in AreEqual, DeepClone or GetObjectData, so this is null on a clone or a
        /// reloaded study.
        /// </summary>
        public MergedStudyExperiment MergedExperiment { get; set; }
            
        public GeneStudyInfo()
        {
            this.Properties = new StringProperties();
            this.Experiments = new StudyExperimentCollection();
        }

        /// <summary>
        /// Returns false for a null other and stops at the first difference. RqSetting and RqResult
        /// go through CesModelHelper.AreEqual, while Properties and Experiments are compared by
        /// calling their own AreEqual.
        /// </summary>
        public bool AreEqual(GeneStudyInfo other)
        {
            if (other == null)
                return false;
            else if (!Properties.AreEqual(other.Properties))
                return false;
            else if (!Experiments.AreEqual(other.Experiments))
                return false;
            else if (!CesModelHelper.AreEqual(RqSetting, other.RqSetting))
                return false;
            else if (!CesModelHelper.AreEqual(RqResult, other.RqResult))
                return false;
            return true;
        }

        public GeneStudyInfo DeepClone()
        {
            var clonedObject = new GeneStudyInfo();
            // Replaces the empty bag and collection made by the constructor with deep copies, so
            // the clone does not share Properties or Experiments with the source.
            clonedObject.Properties = Properties.DeepClone();
            clonedObject.Experiments = this.Experiments.DeepClone();
            clonedObject.RqSetting = CesModelHelper.DeepClone(RqSetting);
            clonedObject.RqResult = CesModelHelper.DeepClone(RqResult);
            return clonedObject;
        }

        #region Serialization

        protected GeneStudyInfo(SerializationInfo info, StreamingContext context)
        {
            // The schema number is read but never used to branch; all four fields are read in
            // every case.
            var schemaInfo = info.GetInt32("schema");
            this.Properties = info.GetValue<StringProperties>("Properties");
            this.Experiments = info.GetValue<StudyExperimentCollection>("Experiments");
            this.RqSetting = info.GetValue<RqAnalysisSetting>("RqSetting");
            RqResult = info.GetValue<RqResult>("RqResult");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Properties", this.Properties);
            info.AddValue("Experiments", this.Experiments);
            info.AddValue("RqSetting", this.RqSetting);
            info.AddValue("RqResult", RqResult);
        }

        #endregion
    }

    /// <summary>
    /// 合并了一个实验中的各个子实验（如最终的多轮Augment）信息
    /// </summary>
    public class MergedStudyExperiment
    {
        /// <summary>
        /// Every collection is created empty in the constructor and has a private setter, so
        /// callers fill the collections in place.
        /// </summary>
        public DyeCollection  Dyes { get; private set; }
        public DetectorCollection Detectors { get; private set; }
        public SampleCollection Samples { get; private set; }
        public WellCollection Wells { get; private set; }
        public CtWcResultCollection WcResults { get; private set; }
        public CtScResultCollection ScResults { get; private set; }

        public MergedStudyExperiment()
        {
            this.Dyes = new DyeCollection();
            this.Detectors = new DetectorCollection();
            this.Wells = new WellCollection();
            this.Samples = new SampleCollection();
            this.WcResults = new CtWcResultCollection();
            this.ScResults = new CtScResultCollection();
        }

        //为各种对象加入关联的对象
        public static void AssociateRelatedObjects(MergedStudyExperiment exper)
        {
            // Add related dyes to assays
            foreach (var detector in exper.Detectors)
                foreach (var assay in detector.Assays)
                    assay.Dye = exper.Dyes.Where(x => x.Name == assay.DyeName).FirstOrDefault();
            
            // Dyes were linked above by name, and an assay gets null when no dye matches. Each
            // well task must name a detector in Detectors, because First throws when no detector
            // matches.
            foreach (var well in exper.Wells)
            {
                foreach (var task in well.Tasks)
                {
                    var detector = exper.Detectors.Where(x => x.Name == task.DetectorName).First();
                    // A lone assay task with channel index 99 is bound to the detector's first
                    // assay whatever its channel. Otherwise each assay task is bound by channel
                    // index, and also by assay name when one is set. Example: unnamed tasks on
                    // channels 0 and 2 get the first assays on channels 0 and 2. A missing match
                    // makes First throw.
                    if (task.AssayTasks.Count == 1 && task.AssayTasks.First().ChannelIndex == 99)
                        task.AssayTasks.First().Assay = detector.Assays[0];
                    else
                    {
                        foreach (var assayTask in task.AssayTasks)
                            if (assayTask.AssayName == null)
                                assayTask.Assay = detector.Assays.First(x => x.ChannelIndex == assayTask.ChannelIndex);
                            else
                                assayTask.Assay = detector.Assays.First(x => x.ChannelIndex == assayTask.ChannelIndex && x.Name == assayTask.AssayName);
                    }
                }
            }
        }
    }
    
    [Serializable]
    public class StudyExperimentCollection : CesCollection<StudyExperiment>, ICesModel<StudyExperimentCollection>, ISerializable
    {
        public StudyExperimentCollection()
        {
        }

        #region Serialization

        protected StudyExperimentCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Serialization

        #region ICesModel<StudyExperimentCollection> Members

        /// <summary>
        /// Builds an empty collection and lets the base InternalClone fill it. AreEqual below
        /// likewise calls InternalEquals with a null second argument.
        /// </summary>
        public StudyExperimentCollection DeepClone()
        {
            var clonedObject = new StudyExperimentCollection();
            this.InternalClone(clonedObject);
            return clonedObject;
        }

        public bool AreEqual(StudyExperimentCollection other)
        {
            return InternalEquals(other, null);
        }

        #endregion ICesModel<StudyExperimentCollection> Members
    }

    [Serializable]
    public class StudyExperiment : ICesModel<StudyExperiment>, ISerializable
    {
        private const int schema = 1;

        public StringProperties Properties { get; private set; }

        /// <summary>
        /// Not serialized. It is set from the source experiment in the constructor, copied by
        /// DeepClone, and counted again from Wells when deserializing.
        /// </summary>
        public int DetectorCount { get; private set; }
        public int SampleCount { get; private set; }
        public DyeCollection Dyes { get; private set; }
        public DetectorCollection Detectors { get; private set; }
        public SampleCollection Samples { get; private set; }
        public WellCollection Wells { get; private set; }
        public RunProgram Program { get; private set; }
        public CtAnalysisSetting CtSetting { get; private set; }
        public RqAnalysisSetting RqSetting { get; private set; }

        public CtWcResultCollection WcResults { get; private set; }

        #region Properties get delegates

        /// <summary>
        /// Read-only views into Properties, filled by the public constructor.
        /// </summary>
        public string ExperimentName { get { return Properties.Get("ExperimentName"); } }
        public string FilePath { get { return Properties.Get("FilePath"); } }
        public string RunDate { get { return Properties.Get("RunDate"); } }

        #endregion  Properties get delegates

        public StudyExperiment(Experiment exper, string filePath)
        {
            // Accepts only relative-quantification experiments that have quantification results
            // and a complete RQ analysis setting. Anything else throws before any field is set.
            if (exper.Experiment_Property.ExperimentType != ExperimentType.Relative || !exper.HasQuanResult()
                || exper.Analysis == null || exper.Analysis.Setting == null || exper.Analysis.Setting.RqSetting == null)
            {
                throw new Exception("Invalid experiment.");
            }

            this.Properties = new StringProperties();

            this.Properties.Set("ExperimentName", exper.Experiment_Property.Name);
            this.Properties.Set("FilePath", filePath);
            // A start time in year 2000 or earlier is recorded as "unknown". Otherwise the time is
            // formatted as year/month/day, then hour:minute in 24-hour time.
            if (exper.RunInfo.StartTime.Year > 2000)
                this.Properties.Set("RunDate", exper.RunInfo.StartTime.ToString("yyyy/MM/dd HH:mm"));
            else
                this.Properties.Set("RunDate", "unknown");

            this.Wells = new WellCollection();
            foreach (var well in exper.Plate.Wells)
            {
                // A well is kept only if it has a sample id, is in use and carries at least one
                // task of unknown type; every other well is skipped.
                if (String.IsNullOrEmpty(well.SampleId) || !well.IsUsed())
                {
                    continue;
                }

                bool has = well.Tasks.Any(x => x.TaskType == AssayTaskType.Unknown);         // 只保存未知样品检测孔
                if (!has)
                {
                    continue;
                }
                this.Wells.Add(well);
            }
            var detectors = exper.Plate.GetUsedDetectors();
            this.Detectors = new DetectorCollection();
            foreach (var detector in detectors)
                this.Detectors.Add(detector);

            this.Dyes = new DyeCollection();
            // Collects the assay dyes of each used detector, drops duplicates and orders them by
            // channel.
            foreach (var dye in detectors.SelectMany(x => x.Assays.Select(y => y.Dye)).Distinct().OrderBy(x => x.Channel).ToArray())
                this.Dyes.Add(dye);

            this.Samples = new SampleCollection();
            // Copies only samples referenced by a kept well, so Samples lines up with the filtered
            // Wells.
            var samples = exper.Sample_Collection.Where(x => this.Wells.Any(y => y.SampleId == x.SampleId)).ToArray();
            foreach (var sample in samples)
                this.Samples.Add(sample);

            this.Program = exper.RunInfo.Program;
            // CtSetting is deep-cloned and its per-well settings are cleared, keeping only
            // assay-level settings. RqSetting, WcResults and Program are assigned without cloning.
            this.CtSetting = exper.Analysis.Setting.CtSetting.DeepClone();
            foreach (var assaySetting in this.CtSetting.AssaySettings)
                assaySetting.WellSettings = null;

            this.RqSetting = exper.Analysis.Setting.RqSetting;
            this.WcResults = exper.Analysis.Result.WcResults;

            // Counts every used detector on the plate, including detectors whose tasks were all in
            // skipped wells, and every kept sample.
            this.DetectorCount = detectors.Count();
            this.SampleCount = samples.Count();
        }

        /// <summary>
        /// Used by DeepClone, which sets every property through its object initializer.
        /// </summary>
        private StudyExperiment()
        {
        }

        /// <summary>
        /// Returns false for a null other, then compares each part in turn and stops at the first
        /// difference. DetectorCount and SampleCount are not compared.
        /// </summary>
        public bool AreEqual(StudyExperiment other)
        {
            if (other == null)
                return false;
            else if (!Properties.AreEqual(other.Properties))
                return false;
            else if (!Dyes.AreEqual(other.Dyes))
                return false;
            else if (!Detectors.AreEqual(other.Detectors))
                return false;
            else if (!Samples.AreEqual(other.Samples))
                return false;
            else if (!Wells.AreEqual(other.Wells))
                return false;
            else if (!Program.AreEqual(other.Program))
                return false;
            else if (!CtSetting.AreEqual(other.CtSetting))
                return false;
            else if (!WcResults.AreEqual(other.WcResults))
                return false;
            else if (!RqSetting.AreEqual(other.RqSetting))
                return false;
            return true;
        }

        public StudyExperiment DeepClone()
        {
            var clonedObject = new StudyExperiment()
            {
                Properties = this.Properties.DeepClone(), 
                Dyes = this.Dyes.DeepClone(),
                DetectorCount = this.DetectorCount,
                SampleCount = this.SampleCount,
                Detectors = this.Detectors.DeepClone(),
                Samples = this.Samples.DeepClone(),
                Program = this.Program.DeepClone(),
                CtSetting = this.CtSetting.DeepClone(),
                Wells = this.Wells.DeepClone(),
                WcResults = this.WcResults.DeepClone(),
                RqSetting = this.RqSetting.DeepClone(),
            };

            // Links dyes to assays and assays to assay tasks again inside the cloned collections.
            // The copy's links then point at its own objects instead of depending on what the
            // collection clones carry over.
            AssociateRelatedObjects(clonedObject);

            return clonedObject;
        }
        #region Serialization

        protected StudyExperiment(SerializationInfo info, StreamingContext context)
        {
            var schemaInfo = info.GetInt32("schema");
            this.Properties = info.GetValue<StringProperties>("Properties");
            this.Dyes = info.GetValue<DyeCollection>("Dyes");
            this.Wells = info.GetValue<WellCollection>("Wells");
            this.Detectors = info.GetValue<DetectorCollection>("Detectors");
            this.Samples = info.GetValue<SampleCollection>("Samples");
            this.Program = info.GetValue<RunProgram>("Program");
            this.CtSetting = info.GetValue<CtAnalysisSetting>("CtSetting");
            this.WcResults = info.GetValue<CtWcResultCollection>("WcResults");
            this.RqSetting = info.GetValue<RqAnalysisSetting>("RqSetting");
            // Must follow the reads of Dyes, Detectors and Wells, because the linking looks across
            // all three. The counts below are worked out after linking.
            AssociateRelatedObjects(this);
            // Counts the distinct detectors across all assay tasks of the stored wells and the
            // distinct non-null sample ids. These replace the counts the constructor took from the
            // source experiment.
            this.DetectorCount = this.Wells.SelectMany(x => x.FindAssayTasks(r => true).Select(y => y.Detector)).Distinct().Count();
            this.SampleCount = this.Wells.Where(x => x.SampleId != null).Select(x => x.SampleId).Distinct().Count();
        }

        /// <summary>
        /// DetectorCount and SampleCount are not written; the deserializing constructor works them
        /// out again.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Properties", this.Properties);
            info.AddValue("Dyes", this.Dyes);
            info.AddValue("Detectors", this.Detectors);
            info.AddValue("Samples", this.Samples);
            info.AddValue("Wells", this.Wells);
            info.AddValue("Program", this.Program);
            info.AddValue("CtSetting", this.CtSetting);
            info.AddValue("WcResults", this.WcResults);
            info.AddValue("RqSetting", this.RqSetting);
        }

        #endregion Serialization

        /// <summary>
        /// Does the same linking as MergedStudyExperiment.AssociateRelatedObjects, applied to a
        /// StudyExperiment. Called from DeepClone and the deserializing constructor.
        /// </summary>
        private static void AssociateRelatedObjects(StudyExperiment exper)
        {
            // Add related dyes to assays
            foreach (var detector in exper.Detectors)
                foreach (var assay in detector.Assays)
                    assay.Dye = exper.Dyes.Where(x => x.Name == assay.DyeName).FirstOrDefault();
            
            foreach (var well in exper.Wells)
            {
                foreach (var task in well.Tasks)
                {
                    var detector = exper.Detectors.Where(x => x.Name == task.DetectorName).First();
                    // A lone assay task with channel index 99 takes the detector's first assay.
                    // The detector and assay lookups use First, so a task naming an unknown
                    // detector, channel or assay name throws InvalidOperationException.
                    if (task.AssayTasks.Count == 1 && task.AssayTasks.First().ChannelIndex == 99)
                        task.AssayTasks.First().Assay = detector.Assays[0];
                    else
                    {
                        foreach (var assayTask in task.AssayTasks)
                            if (assayTask.AssayName == null)
                                assayTask.Assay = detector.Assays.First(x => x.ChannelIndex == assayTask.ChannelIndex);
                            else
                                assayTask.Assay = detector.Assays.First(x => x.ChannelIndex == assayTask.ChannelIndex && x.Name == assayTask.AssayName);
                    }
                }
            }
        }
    }
}
