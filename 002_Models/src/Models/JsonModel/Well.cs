/*
 * Models one plate well: its index, group, sample id, omit flag and the detector tasks assigned to
 * it. The owning WellCollection sets Plate, which Name uses to format the well's label. Equality,
 * cloning and serialization cover the index, group, sample id, omit flag and tasks, but they leave
 * out IsEnable and Plate. FindAssayTask and FindAssayTasks search the assay tasks of every
 * detector task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class Well : ICesModel<Well>
    {
        private const int schema = 2;

        public short WellIndex { get; private set; }

        public int GroupIndex { get; set; }

        public Plate Plate { get; internal set; }

        //实验板孔是否被忽略
        public bool Omit { get; set; }

        public bool IsEnable { get; set; }

        public DetectorTaskCollection Tasks { get; private set; }

        public string SampleId { get; set; }

        /// <summary>
        /// The plate gives the well its name when one is set. Without a plate, the 1-based index is
        /// padded to three digits. For example, WellIndex 0 gives "Well 001" and WellIndex 41 gives
        /// "Well 042".
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Plate != null)
                    return this.Plate.GetWellName(WellIndex);
                else
                    return String.Format("Well {0:000}", WellIndex + 1);
            }
        }

        public Well(short wellIndex)
        {
            WellIndex = wellIndex;

            GroupIndex = 0;

            Tasks = new DetectorTaskCollection();

            Omit = false;

            IsEnable = false;
        }

        public bool IsOmitted()
        {
            return false;
        }

        /// <summary>
        /// A well counts as used as soon as it has at least one detector task.
        /// </summary>
        public bool IsUsed()
        {
            return Tasks.Count > 0;
        }

        #region ICesModel<Well> 成员

        public bool AreEqual(Well other)
        {
            if (other == null)
                return false;

            return WellIndex == other.WellIndex &&
                GroupIndex == other.GroupIndex &&
                SampleId == other.SampleId &&
                Omit == other.Omit &&
                Tasks.AreEqual(other.Tasks);
        }

        /// <summary>
        /// The clone gets a deep copy of the tasks. Its Plate stays null and IsEnable stays false,
        /// because the constructor sets it to false.
        /// </summary>
        public Well DeepClone()
        {
            return new Well(WellIndex)
            {
                GroupIndex = GroupIndex,
                SampleId = SampleId,
                Omit = Omit,
                Tasks = Tasks.DeepClone()
            };
        }


        #endregion

        #region ISerializable 成员

        protected Well(SerializationInfo info, StreamingContext context)
        {
            WellIndex = info.GetInt16("wellIndex");
            // All three reads share one try block. If the sample id key is missing, the group
            // index and omit flag are skipped as well and keep their defaults of 0 and false.
            try
            {
                SampleId = info.GetString("sampleId");
                //读取分组索引
                GroupIndex = info.GetInt16("groupIndex");
                Omit = info.GetBoolean("omit");
            }
            catch (Exception)
            {

            }

            Tasks = info.GetValue<DetectorTaskCollection>("tasks");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("wellIndex", WellIndex);
            info.AddValue("groupIndex", (short)GroupIndex);
            info.AddValue("sampleId", SampleId);
            info.AddValue("omit", Omit);
            info.AddValue("tasks", Tasks);
        }

        #endregion


        /// <summary>
        /// Returns the first assay task, across all detector tasks in order, whose Assay equals the
        /// given one under ==, or null if none does.
        /// </summary>
        public AssayTask FindAssayTask(Assay assay)
        {
            foreach (var dTask in Tasks)
            {
                var aTask = dTask.AssayTasks.FirstOrDefault(x => x.Assay == assay);
                if (aTask != null)
                    return aTask;
            }

            return null;
        }

        /// <summary>
        /// Collects every assay task that the predicate accepts, keeping the detector task order.
        /// It returns an empty array when none match.
        /// </summary>
        public AssayTask[] FindAssayTasks(Predicate<AssayTask> filter)
        {
            var outList = new List<AssayTask>();

            foreach (var dTask in Tasks)
                foreach (var aTask in dTask.AssayTasks)
                    if (filter(aTask))
                        outList.Add(aTask);

            return outList.ToArray();
        }
    }
}
