/*
 * Keeps DetectorTask entries sorted by detector name as they are inserted, and groups assay tasks
 * under one DetectorTask per detector. AddAssayTask reuses the entry whose Detector matches the
 * assay, or creates and adds a new one. FindAssayTask looks up by detector and then by channel
 * index. Serialization stores the items as a list under "tasks".
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class DetectorTaskCollection : CesCollection<DetectorTask>, ICesModel<DetectorTaskCollection>
    {
        public DetectorTaskCollection()
        {
        }

        /// <summary>
        /// Inserts before the first item whose name sorts after the new one, using
        /// culture-sensitive string comparison with a null new name treated as empty. For example,
        /// with "A" and "C" present, inserting "B" stops at i = 1 and lands between them. Equal
        /// names go after the existing ones. If nothing sorts later, the requested index is used,
        /// which for Add means the end.
        /// </summary>
        protected override void InsertItem(int index, DetectorTask item)
        {
            for (int i = 0; i < Count; i++)
            {
                var compareResult = (item.DetectorName ?? string.Empty).CompareTo(this[i].DetectorName);
                if (compareResult < 0)
                {
                    base.InsertItem(i, item);
                    return;
                }
            }
            base.InsertItem(index, item);
        }

        protected DetectorTaskCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList("tasks", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("tasks", this);
        }

        #region ICesModel<DetectorTaskCollection> Members

        public DetectorTaskCollection DeepClone()
        {
            DetectorTaskCollection clone = new DetectorTaskCollection();
            InternalClone(clone);
            return clone;
        }

        public bool AreEqual(DetectorTaskCollection other)
        {
            // For each index, a named item is matched in other by DetectorName, so differences in
            // order don't matter. An unnamed item falls back to the item at the same position.
            return InternalEquals(other, index => string.IsNullOrEmpty(this[index].DetectorName)
                                                ? other[index]
                                                : other.FirstOrDefault(x => x.DetectorName == this[index].DetectorName));
        }

        #endregion

        public void AddAssayTask(Assay assay, int taskType, double knownConcentration = 0)
        {
            DetectorTask detectorTask = this.FirstOrDefault(x => x.Detector == assay.Detector);
            if (detectorTask != null)
            {
                detectorTask.AddAssayTask(assay, taskType, knownConcentration);
            }
            else
            {
                // The task is filled before Add, so InsertItem sorts it by the DetectorName it has
                // at that moment.
                detectorTask = new DetectorTask();
                detectorTask.AddAssayTask(assay, taskType, knownConcentration);
                Add(detectorTask);
            }
        }

        public AssayTask FindAssayTask(Assay assay)
        {
            DetectorTask detectorTask = this.FirstOrDefault(x => x.Detector == assay.Detector);
            if (detectorTask == null)
                return null;

            // Returns null when the detector has no task, or when none of its assay tasks has the
            // assay's channel index.
            return detectorTask.AssayTasks.FirstOrDefault(x => x.ChannelIndex == assay.ChannelIndex);
        }
    }
}
