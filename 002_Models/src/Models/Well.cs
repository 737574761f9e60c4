/*
 * Represents one well: its index, group, sample ID, omit flag and the detector tasks run in it.
 * The well takes its name from its owning Plate when linked and uses a numbered label otherwise.
 * Serialization writes schema 2, and the reader accepts older data without GroupIndex or Omit. The
 * find helpers search the assay tasks of every detector task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class Well : ICesModel<Well>, ISerializable
    {
        private const int schema = 2;

        /// <summary>
        /// Well索引
        /// </summary>
        public short WellIndex { get; private set; }

        public int GroupIndex { get; set; }

        /// <summary>
        /// Set by WellCollection when the well is added or when the collection's Plate changes. It
        /// is not serialized; the owning Plate attaches it again after loading.
        /// </summary>
        public Plate Plate { get; internal set; }
        /// <summary>
        /// 是否省略
        /// </summary>
        public bool Omit { get; set; }
        

        /// <summary>
        /// IsEnable is not compared, cloned or serialized, so it resets to false on clone and
        /// reload.
        /// </summary>
        public bool IsEnable { get; set; }

        /// <summary>
        /// 检测任务
        /// </summary>
        public DetectorTaskCollection Tasks { get; private set; }

        /// <summary>
        /// 样本编号
        /// </summary>
        public string SampleId { get; set; }



        /// <summary>
        /// 智能孔名称 如：A1
        /// </summary>
        public string Name
        {
            get
            {
                if (this.Plate != null) return this.Plate.GetWellName(WellIndex);
                // An unlinked well gets a 1-based, three-digit label: index 0 gives "Well 001".
                return string.Format("Well {0:000}", WellIndex + 1);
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
        /// 判断是否为使用过的孔
        /// </summary>
        /// <returns></returns>
        public bool IsUsed()
        {
            // A well counts as used once it has any detector task.
            return (Tasks.Count > 0);
        }

       

        #region ICesModel<Well> 成员

        public bool AreEqual(Well other)
        {
            if (other == null) return false;
            // IsEnable and Plate are not compared.
            return WellIndex == other.WellIndex &&
                          GroupIndex == other.GroupIndex &&
                          SampleId == other.SampleId &&
                          Omit == other.Omit &&
                          Tasks.AreEqual(other.Tasks);
        }

        public Well DeepClone()
        {
            // The clone has no plate; Plate.DeepClone links cloned wells by setting the
            // collection's Plate.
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
            int schemaVersion = info.GetInt32("schema");
            this.WellIndex = info.GetInt16("WellIndex");
            try
            {
                // If GroupIndex is absent, GetInt16 throws; the exception is swallowed and
                // GroupIndex stays at 0.
                this.GroupIndex = info.GetInt16("GroupIndex");//在老的实验中存在没有这个的情况
            }
            catch (Exception){}
            this.SampleId = info.GetString("SampleId");
            this.Tasks = info.GetValue<DetectorTaskCollection>("Tasks");
            // Omit exists only from schema 2 onward, so older data leaves it false.
            if (schemaVersion > 1)
            {
                Omit = info.GetBoolean("Omit");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", this.WellIndex);
            // GroupIndex is an int but is stored as a 16-bit value.
            info.AddValue("GroupIndex", (short)this.GroupIndex);
            info.AddValue("SampleId", this.SampleId);
            info.AddValue("Tasks", this.Tasks);
            info.AddValue("Omit", Omit);
        }
        #endregion

        public AssayTask FindAssayTask(Assay assay)
        {
            foreach (var dt in Tasks)
            {
                // Returns the first assay task, in detector-task order, whose Assay equals the
                // given one, or null when none does.
                var at = dt.AssayTasks.FirstOrDefault(x => x.Assay == assay);
                if (at != null) return at;
            }
            return null;
        }

        /// <summary>
        /// Gathers every assay task that passes filter across all detector tasks, in detector-task
        /// order.
        /// </summary>
        public AssayTask[] FindAssayTasks(Predicate<AssayTask> filter)
        {
            var list = new List<AssayTask>();
            foreach (var dt in Tasks)
            {
                foreach (var at in dt.AssayTasks)
                    if (filter(at)) list.Add(at);
            }
            return list.ToArray();
        }
    }
}
