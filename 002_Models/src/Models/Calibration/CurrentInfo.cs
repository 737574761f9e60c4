/*
 * Pairs a channel number with an integer current value. Cloning and comparison copy and compare
 * those two ints, and serialization stores them under fixed keys at schema 1.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class CurrentInfo : ICesModel<CurrentInfo>, ISerializable
    {
        /// <summary>
        /// 通道
        /// </summary>
        public int Channel { get; set; }
        /// <summary>
        /// 电流值
        /// </summary>
        public int CurrentValue { get; set; }

        public CurrentInfo()
        {
        }

        #region ICloneable 成员

        /// <summary>
        /// Both members are ints, so a plain copy shares nothing with the original.
        /// </summary>
        public CurrentInfo DeepClone()
        {
            return new CurrentInfo()
            {
                Channel = this.Channel,
                CurrentValue = this.CurrentValue
            };
        }

        #endregion

        #region IComparable<CurrentInfo> 成员

        /// <summary>
        /// Two entries are equal only when both channel and current match.
        /// </summary>
        public bool AreEqual(CurrentInfo other)
        {
            if (this.Channel != other.Channel || this.CurrentValue != other.CurrentValue)
                return false;
            return true;
        }

        #endregion

        #region 序列化
        private const int schema = 1;
        /// <summary>
        /// Reads the same keys GetObjectData writes; the schema value is read first, as in the
        /// other models.
        /// </summary>
        protected CurrentInfo(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            this.Channel = info.GetInt32("Channel");
            this.CurrentValue = info.GetInt32("CurrentValue");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Channel", this.Channel);
            info.AddValue("CurrentValue", this.CurrentValue);
        }
        #endregion
    }
}
