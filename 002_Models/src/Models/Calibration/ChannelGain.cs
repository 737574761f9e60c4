/*
 * Holds per-channel gain data: the channel number, a maximum gain value and an intensity array
 * with one slot per gain. One constructor allocates a zeroed array of a given length, and the
 * other adopts a supplied array. Channel and Intensities have private setters, so after
 * construction they change only through the clone initializer or serialization. Comparison covers
 * all three members, and serialization stores them under fixed keys at schema 1.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 单个通道的增益
    /// </summary>
    [Serializable]
    public class ChannelGain : ICesModel<ChannelGain>, ISerializable
    {
        /// <summary>
        /// 通道
        /// </summary>
        public byte Channel { get; private set; }

        /// <summary>
        /// 最大增益
        /// </summary>
        public byte MaxGain { get; set; }

        /// <summary>
        /// 强度
        /// </summary>
        public double[] Intensities { get; private set; }

        public ChannelGain(byte channel, int maxGainNum)
        {
            this.Channel = channel;
            // maxGainNum only sets the array length; MaxGain is not set here and stays 0.
            this.Intensities = new double[maxGainNum];
        }

        public ChannelGain(byte channel, double[] intensities)
        {
            this.Channel = channel;
            // The supplied array is kept by reference, not copied.
            this.Intensities = intensities;
        }

        #region IComparable<ChannelGain> 成员

        public bool AreEqual(ChannelGain other)
        {
            // Channel and MaxGain are compared before the array.
            if (this.Channel != other.Channel || this.MaxGain != other.MaxGain)
            {
                return false;
            }
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities))
                return false;
            return true;
        }

        #endregion

        #region ICloneable 成员

        public ChannelGain DeepClone()
        {
            // The array the constructor allocates is replaced by the ToArray copy, so the clone's
            // intensity length always matches the original's.
            return new ChannelGain(this.Channel, this.MaxGain)
            {
                MaxGain = this.MaxGain,
                Intensities = this.Intensities.ToArray()
            };
        }

        #endregion

        #region 序列化
        private const int schema = 1;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected ChannelGain(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            this.Channel = info.GetByte("Channel");
            this.MaxGain = info.GetByte("MaxGain");
            this.Intensities = info.GetValue<double[]>("Intensities");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Channel", this.Channel);
            info.AddValue("MaxGain", this.MaxGain);
            info.AddValue("Intensities", this.Intensities);
        }
        #endregion
    }
}
