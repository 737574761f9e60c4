/*
 * Keeps DetectorTask items sorted by detector name, and files each assay task under the task for
 * its detector. A detector task is created the first time its detector is used.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class DetectorTaskCollection : CesCollection<DetectorTask>, ICesModel<DetectorTaskCollection>, ISerializable
    {
        public DetectorTaskCollection()
            : base()
        {
        }

        /// <summary>
        /// The new item goes before the first existing item whose DetectorName sorts after its own,
        /// and the requested index is ignored unless no such item exists. Example: with "FAM" and
        /// "ROX" present, adding "HEX" lands at 1. A null name on the new item is compared as an
        /// empty string.
        /// </summary>
        protected override void InsertItem(int index, DetectorTask item)
        {
            for (int i = 0; i < Count; i++)
            {
                int compareResult = (item.DetectorName ?? string.Empty).CompareTo(this[i].DetectorName);
                if (compareResult < 0)
                {
                    base.InsertItem(i, item);
                    return;
                }
            }
            base.InsertItem(index, item);
        }

        #region ISerializable 成员

        protected DetectorTaskCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        public DetectorTaskCollection DeepClone()
        {
            var target = new DetectorTaskCollection();
            this.InternalClone(target);
            return target;
        }


        public bool AreEqual(DetectorTaskCollection other)
        {
            // Items with a named detector are matched by name anywhere in other. Items without one
            // are matched with the item at the same index in other.
            return this.InternalEquals(other, index =>
            {
                if (string.IsNullOrEmpty(this[index].DetectorName)) return other[index];
                return other.FirstOrDefault(x => x.DetectorName == this[index].DetectorName);
            });
        }

        public void AddAssayTask(Assay assay, AssayTaskType taskType, double knownConcentration = 0)
        {
            // Finds the existing task for the assay's detector by Detector equality.
            var dt = this.FirstOrDefault(x => x.Detector == assay.Detector);
            if (dt != null)
            {
                dt.AddAssayTask(assay, taskType, knownConcentration);
            }
            else
            {
                // The new DetectorTask receives the assay task before it is added, and InsertItem
                // then places it by detector name.
                dt = new DetectorTask();
                dt.AddAssayTask(assay, taskType, knownConcentration);
                Add(dt);
            }
        }

        public AssayTask FindAssayTask(Assay assay)
        {
            var dt = this.FirstOrDefault(x => x.Detector == assay.Detector);
            if (dt == null) return null;
            return dt.AssayTasks.FirstOrDefault(x => x.ChannelIndex == assay.ChannelIndex);
        }
    }
}
