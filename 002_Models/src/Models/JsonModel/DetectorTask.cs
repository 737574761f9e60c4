/*
 * A task set up for one detector: the task type and name, known-concentration fields, and one
 * AssayTask per assay. The Detector, the used channels and the assay list are not stored. They are
 * derived from AssayTasks in order, with the detector taken from the first task's Assay. The
 * AddAssayTask overloads add one assay, or all of a detector's assays with the same type and
 * concentration.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class DetectorTask : ICesModel<DetectorTask>, ISerializable
    {
        private const int schema = 3;

        public int TaskType { get; set; }
        public string TaskName { get; set; }

        public bool IsNeedKnownConcentration { get; set; }
        public double KnownConcentration { get; set; }

	    private string _detectorName;

        public string DetectorName
        {
            get { return _detectorName; }
            set { _detectorName = value; }
        }

        public Detector Detector
        { 
            get 
            {
                // Returns null when there are no tasks or the first task has no Assay. Later tasks
                // are not consulted.
                if (AssayTasks.Count == 0) return null;
                var firstItem = AssayTasks.First().Assay;
                return (firstItem == null ? null : firstItem.Detector);
            }
        }

        public AssayTaskCollection AssayTasks { get; private set; }

        public byte[] UsedChannels
        {
            get
            {
                // Builds a new array on each call, one entry per task in order, keeping duplicate
                // channels.
                return AssayTasks.Select(x => x.ChannelIndex).ToArray();
            }
        }

        public Assay[] Assays
        {
            get { return AssayTasks.Select(x => x.Assay).ToArray(); }
        }

        public DetectorTask()
        {
            AssayTasks = new AssayTaskCollection();
        }

        /// <summary>
        /// Only DetectorName and the assay tasks count. TaskType, TaskName and the concentration
        /// fields do not.
        /// </summary>
        public bool AreEqual(DetectorTask other)
        {
            if (other == null) return false;
            if (DetectorName != other.DetectorName)
            {
                return false;
            }
            if (!AssayTasks.AreEqual(other.AssayTasks)) return false;

            return true;
        }

        public DetectorTask DeepClone()
        {
            return new DetectorTask
            {
                TaskType = TaskType,
                TaskName = TaskName,
                IsNeedKnownConcentration = IsNeedKnownConcentration,
                KnownConcentration = KnownConcentration,
                _detectorName = DetectorName,
                AssayTasks = AssayTasks.DeepClone(),
            };
        }

        #region 序列化

        /// <summary>
        /// Only the assay tasks, the task type and the detector name are read. TaskName,
        /// IsNeedKnownConcentration and KnownConcentration keep their defaults after loading.
        /// </summary>
        protected DetectorTask(SerializationInfo info, StreamingContext context)
        {
            AssayTasks = info.GetValue<AssayTaskCollection>("assayTasks");
            // TaskType is written as an int under "assayTaskType" and read back here as a byte.
            TaskType = info.GetByte("assayTaskType");
            // Older data without detectorName leaves DetectorName null.
            try
            {
                DetectorName = info.GetString("detectorName");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("assayTasks", AssayTasks);
            info.AddValue("assayTaskType", TaskType);
            info.AddValue("detectorName", DetectorName);
        }

        #endregion

        /// <summary>
        /// Returns the created task so the caller can adjust it further.
        /// </summary>
        public AssayTask AddAssayTask(Assay assay, int taskType,double knownConcentration=0)
        {
            var assayTask = new AssayTask
            {
                Assay = assay,
                TaskType = taskType,
                KnownConcentration = knownConcentration,
            };
            AssayTasks.Add(assayTask);
            return assayTask;
        }

        /// <summary>
        /// Adds one task per assay of the detector, in the collection's order. Nothing is added
        /// when it has no assays, and a null detector throws a NullReferenceException.
        /// </summary>
        public void AddAssayTask(Detector detector, int taskType, double knownConcentration=0)
        {
            foreach (var assay in detector.Assays)
            {
                AssayTasks.Add(new AssayTask
                {
                    Assay = assay,
                    TaskType = taskType,
                    KnownConcentration = knownConcentration
                });
            }
        }
    }
}
