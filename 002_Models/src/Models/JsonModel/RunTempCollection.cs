/*
 * Holds a sequence of temperature samples and can thin out runs of repeated readings. The list is
 * serialized under the "temps" key, and cloning and comparison go through the base collection
 * helpers.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunTempCollection : CesCollection<RunTemp>, ICesModel<RunTempCollection>, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunTempCollection"/> class.
        /// </summary>
        public RunTempCollection() { }


        /// <summary>
        /// 连续温度相同的取最后一个值
        /// 置盖温度设置相同情况下，仪器稍微调整可能会导致不同的系统温度数值
        /// 考虑到客户偏好，只取最后一个实验温度值，不要取中间值
        /// 2015-4-14    合并相同温度和目标温度数据
        /// </summary>
        public void MergeSameTemp()
        {
            // Counts the samples after the first of the current run that match it. For A1 A2 A3 A4
            // B, where the A samples differ only in Seconds, A2 and then A3 are removed, leaving
            // A1 A4 B: each run keeps its first and last sample.
            int sameTimes = 0;

            // Lists of fewer than three samples are left unchanged.
            if (Count < 3)
                return;

            // Seconds is ignored, so readings taken at different times still count as equal.
            Func<RunTemp, RunTemp, bool> equalsWithoutSeconds = (x, y) => { return x.TargetTemp == y.TargetTemp && x.RealTemp == y.RealTemp && x.CoverTemp == y.CoverTemp; };

            RunTemp last = this[0];
            for (int i = 1; i < Count; )
            {
                if (equalsWithoutSeconds(last, this[i]))
                {
                    sameTimes++;
                    // From the second match on, the previously kept duplicate is removed and i
                    // stays put, because the removal shifts the next unread sample into position
                    // i.
                    if (sameTimes > 1)
                        RemoveAt(i - 1);
                    else
                        i++;//允许出现两个相同的温度点   继续运行
                }
                else
                {
                    last = this[i];
                    i++;
                    sameTimes = 0;
                }
            }
        }




        #region Serialize relative

        protected RunTempCollection(SerializationInfo info, StreamingContext context)
            : base()
        {
            info.ReadList("temps", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList("temps", this);
        }

        #endregion

        public RunTempCollection DeepClone()
        {
            RunTempCollection clonedCollection = new RunTempCollection();
            this.InternalClone(clonedCollection);
            return clonedCollection;
        }
        public bool AreEqual(RunTempCollection other)
        {
            return this.InternalEquals(other, null);
        }
    }
}
