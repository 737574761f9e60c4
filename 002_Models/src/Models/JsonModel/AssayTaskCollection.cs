/*
 * Holds the assay tasks for a single detector, keeps them ordered by dye channel on insert, and
 * serializes them under one key.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 检测任务集合
	/// </summary>
	[Serializable]
    public class AssayTaskCollection : CesCollection<AssayTask>, ICesModel<AssayTaskCollection>, ISerializable
    {
        public AssayTaskCollection()
        {

        }

        protected override void InsertItem(int index, AssayTask item)
        {
            // Each new task is checked against the first task only. A task whose assay has a
            // different Detector is rejected, while tasks with no assay always pass.
            if (Count > 0 && item.Assay != null && this[0].Assay != null && this[0].Assay.Detector != item.Assay.Detector) throw new Exception("Only can add assay belong to same detector.");

            if (item.Assay != null && item.Assay.Dye!=null)
            {
	            // Places the item before the first task with a higher dye channel and ignores the
	            // requested index. For example, channels [1, 3] plus 2 gives [1, 2, 3]. A channel
	            // equal to or above all the others falls through to the requested index.
	            for (int i = 0; i < Count; i++)
	            {
					if (this[i].Assay != null && this[i].Assay.Dye != null && item.Assay.Dye.Channel < this[i].Assay.Dye.Channel)
					{
						base.InsertItem(i, item);
						return;
					}
	            }
            }
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, AssayTask item)
        {
            // The detector check runs only when more than one item exists, so replacing the only
            // item is not checked. Replacing a task does not reorder the list.
            if (Count > 1 && item.Assay != null && this[0].Assay != null && this[0].Assay.Detector != item.Assay.Detector) throw new Exception("Only can add assay belong to same detector.");

            base.SetItem(index, item);
        }

        #region Serializable Support
        protected AssayTaskCollection(SerializationInfo info, StreamingContext context)
        {
	        info.ReadList<AssayTask>("assayTasks", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
	        info.AddList<AssayTask>("assayTasks", this);
        }
        #endregion

        #region ICesModel<AssayTaskCollection> Members
        public AssayTaskCollection DeepClone()
        {
            AssayTaskCollection newInstance = new AssayTaskCollection();
            InternalClone(newInstance);
            return newInstance;
        }

        public bool AreEqual(AssayTaskCollection other)
        {
            // Tasks in the two collections are matched by channel index.
            return InternalEquals(other, (int index) => other.FirstOrDefault(x => x.ChannelIndex == this[index].ChannelIndex));
        }
        #endregion
    }

}
