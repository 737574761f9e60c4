/*
 * Groups the assay tasks assigned to one detector and exposes values derived from them. Task type,
 * known concentration and the detector itself come from the first assay task. AddAssayTask gives
 * every task it creates for one detector the same type and concentration. The detector name is
 * read live from the first task's assay when that leads to a detector. Otherwise it comes from a
 * stored copy set by DeepClone and deserialization. Deserialization rebuilds the task list from
 * three stored layouts.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class DetectorTask : ICesModel<DetectorTask>, ISerializable
    {
        #region Static Members

        #endregion

        #region Consts Members
        private const Int32 schema = 3;
        #endregion

        #region Instance Members
        /// <summary>
        /// Taken from the first assay task. It throws when the collection is empty, so tasks must
        /// be added before it is read.
        /// </summary>
        public AssayTaskType TaskType
        {
            get
            {
                if (AssayTasks.Count == 0)
                    throw new Exception("No assay task in DetectorTask.");
                return this.AssayTasks.First().TaskType;
            }
        }

        public String TaskName
        {
            get
            {
                return DetectorHelper.GetTaskName(this.TaskType);
            }
        }

        /// <summary>
        /// True only for the Standard task type. It reads TaskType, so it also throws when there
        /// are no tasks.
        /// </summary>
        public Boolean IsNeedKnownConcentration
        {
            get { return this.TaskType == AssayTaskType.Standard; }
        }

        public Double KnownConcentration
        {
            get
            {
                if (AssayTasks.Count == 0)
                    throw new Exception("No assay task in DetectorTask.");
                return this.AssayTasks.First().KnownConcentration;
            }
        }

        /// <summary>
        /// The stored name, which only DeepClone and deserialization fill, is used only when no
        /// detector can be reached.
        /// </summary>
        public String DetectorName
        {
            get
            {
                if (this.Detector == null)
                    return this._detectorName;
                else
                    return this.Detector.Name;
            }
        }

        /// <summary>
        /// Resolved through the first task's assay. It is null when there are no tasks or that
        /// assay is null.
        /// </summary>
        public Detector Detector
        {
            get
            {
                if (AssayTasks.Count == 0)
                    return null;
                var assay = this.AssayTasks.First().Assay;
                return assay == null ? null : assay.Detector;
            }
        }

        public AssayTaskCollection AssayTasks { get; private set; }

        /// <summary>
        /// Channel index of each task, in collection order.
        /// </summary>
        public Byte[] UsedChannels
        {
            get
            {
                return this.AssayTasks.Select(x => x.ChannelIndex).ToArray();
            }
        }

        public Assay[] Assays
        {
            get
            {
                return this.AssayTasks.Select(x => x.Assay).ToArray();
            }
        }

        #endregion

        #region Constructors
        public DetectorTask()
        {
            this.AssayTasks = new AssayTaskCollection();
        }

        public Boolean AreEqual(DetectorTask other)
        {
            if (other == null)
                return false;

            // Compares names rather than detector instances, so a clone that holds only a stored
            // name can still equal its source.
            if (this.DetectorName != other.DetectorName)
            {
                return false;
            }

            if (!this.AssayTasks.AreEqual(other.AssayTasks))
                return false;

            return true;
        }

        public DetectorTask DeepClone()
        {
            // The current DetectorName is captured into the backing field, so the clone still
            // reports it even when its tasks do not lead back to a detector.
            return new DetectorTask()
            {
                _detectorName = this.DetectorName,
                AssayTasks = this.AssayTasks.DeepClone()
            };
        }
        #endregion

        #region Instance Methods
        protected DetectorTask(SerializationInfo info, StreamingContext context)
        {
            var schema = info.GetInt32("schema");
            this._detectorName = info.GetString("DetectorName");
            // Version 1 stored a single task type and an optional concentration, and they become
            // one AssayTask.
            if (schema == 1)
            {
                this.AssayTasks = new AssayTaskCollection();
                var assayTask = new AssayTask(99, null);
                assayTask.TaskType = (AssayTaskType)info.GetByte("TaskType");
                if (assayTask.IsNeedKnownConcentration)
                    assayTask.KnownConcentration = info.GetDouble("KnownConcentration");
                AssayTasks.Add(assayTask);
            }
            else if (schema == 2)
            {
                // Version 2 stored a list of channels plus one shared task type and concentration.
                // One task is created per channel, and each reads the same type and concentration.
                this.AssayTasks = new AssayTaskCollection();
                var channels = info.GetValue<Byte[]>("UsedChannels");
                foreach (var channel in channels)
                {
                    var assayTask = new AssayTask(channel, null);
                    assayTask.TaskType = (AssayTaskType)info.GetByte("TaskType");
                    if (assayTask.IsNeedKnownConcentration)
                        assayTask.KnownConcentration = info.GetDouble("KnownConcentration");
                    AssayTasks.Add(assayTask);
                }
            }
            else
            {
                // Any other version value reads the whole task collection directly.
                this.AssayTasks = info.GetValue<AssayTaskCollection>("AssayTasks");
            }
        }

        /// <summary>
        /// Writes version 3 only. DetectorName is read through the property, so a reachable
        /// detector's name wins over the stored one.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("AssayTasks", this.AssayTasks);
        }

        /// <summary>
        /// Creates a task for the assay with the given type and concentration, appends it and
        /// returns it. The concentration defaults to 0.
        /// </summary>
        public AssayTask AddAssayTask(Assay assay, AssayTaskType taskType, Double knownConcentration = 0)
        {
            var at = new AssayTask()
            {
                Assay = assay,
                TaskType = taskType,
                KnownConcentration = knownConcentration
            };
            this.AssayTasks.Add(at);
            return at;
        }

        /// <summary>
        /// Adds one task per assay of the detector, all with the same type and concentration. An
        /// empty assay list adds nothing.
        /// </summary>
        public void AddAssayTask(Detector detector, AssayTaskType taskType, Double knownConcentration = 0)
        {
            foreach (var a in detector.Assays)
            {
                this.AddAssayTask(a, taskType, knownConcentration);
            }
        }
        #endregion

        private String _detectorName;
    }
}
