/*
 * Keeps the assay tasks of one detector ordered by dye channel. The detector rule is enforced when
 * tasks are inserted or replaced. Cloning and channel-matched comparison are added on top of the
 * base collection, and serialization is left to the base collection's constructor.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable()]
    public class AssayTaskCollection : CesCollection<AssayTask>, ICesModel<AssayTaskCollection>, System.Runtime.Serialization.ISerializable
    {
        #region constructor

        public AssayTaskCollection()
            : base()
        {
        }

        #endregion

        #region protected methods

        /// <summary>
        /// 插入项目。
        /// </summary>
        /// <param name="index">插入的位置索引。</param>
        /// <param name="item">插入的项目。</param>
        protected override void InsertItem(int index, AssayTask item)
        {
            // An item is rejected only when both it and the first item have an assay and their
            // detectors differ by !=. Items without an assay skip this check.
            if (Count > 0 && item.Assay != null && this[0].Assay != null && this[0].Assay.Detector != item.Assay.Detector)
                throw new Exception("Only can add assay belong to same detector.");

            //如果试剂有荧光角色，则按荧光角色排序
            if (item.Assay != null
                && item.Assay.Dye != null)
            {
                // Finds the first task whose dye channel is strictly higher than the new one's.
                // With existing channels 0 and 2, a new channel-1 task lands at position 1, before
                // channel 2. A task with an equal channel goes after the existing one.
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Assay != null && this[i].Assay.Dye != null
                        && item.Assay.Dye.Channel < this[i].Assay.Dye.Channel)
                    {
                        base.InsertItem(i, item);
                        return;
                    }
                }
            }

            // Reached when the new item has no dye or no existing task has a higher channel, so
            // the caller's index is used. For example, a channel-3 task added after channels 0 and
            // 2 goes here.
            base.InsertItem(index, item);
        }

        /// <summary>
        /// 设置项目。
        /// </summary>
        /// <param name="index">设置的位置索引。</param>
        /// <param name="item">设置的项目。</param>
        protected override void SetItem(int index, AssayTask item)
        {
            // The detector check here runs only when more than one task is already present.
            if (Count > 1 && item.Assay != null && this[0].Assay != null && this[0].Assay.Detector != item.Assay.Detector)
                throw new Exception("Only can add assay belong to same detector.");

            base.SetItem(index, item);
        }

        #endregion

        #region public methods

        #region ICesModel<AssayTaskCollection> Members

        /// <summary>
        /// Deeps the clone.
        /// </summary>
        /// <returns></returns>
        public new AssayTaskCollection DeepClone()
        {
            var collection = new AssayTaskCollection();
            this.InternalClone(collection);
            return collection;
        }

        public bool AreEqual(AssayTaskCollection other)
        {
            // Pairs each task of this collection with the first task in other that has the same
            // ChannelIndex, or with null when none does.
            return this.InternalEquals(other, (index) => other.FirstOrDefault(x => x.ChannelIndex == this[index].ChannelIndex));
        }

        #endregion

        #endregion

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="AssayTaskCollection"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected AssayTaskCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion
    }
}
