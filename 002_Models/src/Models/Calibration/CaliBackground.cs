/*
 * Stores background calibration intensities in a jagged array indexed by well, then channel, then
 * gain, along with the three dimension sizes. The accessors index the array directly, so each
 * index must be below WellCount, ChannelCount or GainCount, or the array access throws
 * IndexOutOfRangeException. The copy constructor and DeepClone both produce copies with their own
 * arrays. For serialization the jagged array is converted to a rectangular double[,,], and on
 * reading it is converted back.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 背景校准
    /// </summary>
    [Serializable]
    public class CaliBackground : ICesModel<CaliBackground>, ISerializable
    {
        /// <summary>
        /// 份数
        /// </summary>
        public ushort WellCount { get; protected set; }

        /// <summary>
        /// 通道数
        /// </summary>
        public byte ChannelCount { get; protected set; }

        /// <summary>
        /// 增益数
        /// </summary>
        public byte GainCount { get; protected set; }

        /// <summary>
        /// 背景信号强度， 以份数、通道、增益分开存储
        /// </summary>
        public double[][][] Intensities { get; protected set; }

        public double GetIntensity(int well, int channel, int gain)
        {
            return this.Intensities[well][channel][gain];
        }

        /// <summary>
        /// Returns the per-gain inner array itself, so writes into it change this calibration.
        /// </summary>
        public double[] GetIntensities(int well, int channel)
        {
            return this.Intensities[well][channel];
        }

        public void SetIntensity(int well, int channel, int gain, double intensity)
        {
            this.Intensities[well][channel][gain] = intensity;
        }

        public CaliBackground(ushort wellCount, byte channelCount, byte gainCount)
        {
            this.WellCount = wellCount;
            this.ChannelCount = channelCount;
            this.GainCount = gainCount;
            // Allocates the nested array from the three counts, so its shape matches the stored
            // sizes.
            this.Intensities = ArrayHelper.Initalize<double>(wellCount, channelCount, gainCount);
        }

        #region ICloneable 成员

        /// <summary>
        /// Gives the same result as DeepClone; the sizes are copied, and the intensities go through
        /// ArrayHelper.DeepClone.
        /// </summary>
        public CaliBackground(CaliBackground model)
        {
            this.WellCount = model.WellCount;
            this.ChannelCount = model.ChannelCount;
            this.GainCount = model.GainCount;

            this.Intensities = ArrayHelper.DeepClone(model.Intensities);
        }

        #endregion

        #region IComparable<CaliBackground> 成员

        public bool AreEqual(CaliBackground other)
        {
            // The sizes are compared before the arrays, so calibrations of different shape are
            // rejected without comparing their values.
            if (this.WellCount != other.WellCount || this.ChannelCount != other.ChannelCount || this.GainCount != other.GainCount)
                return false;

            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities))
                return false;

            return true;
        }

        #endregion

        public CaliBackground DeepClone()
        {
            // The array the constructor allocates is replaced at once by the initializer's copy.
            return new CaliBackground(WellCount, ChannelCount, GainCount)
            {
                Intensities = ArrayHelper.DeepClone(this.Intensities),
            };
        }
        #region 序列化
        private const int schema = 1;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected CaliBackground(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            this.WellCount = info.GetUInt16("WellCount");
            this.ChannelCount = info.GetByte("ChannelCount");
            this.GainCount = info.GetByte("GainCount");

            // The sizes read above come from their own entries and are not recomputed from the
            // array.
            this.Intensities = info.GetValue<double[,,]>("Intensities").Convert2<double>();
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);


            info.AddValue("WellCount", this.WellCount);
            info.AddValue("ChannelCount", this.ChannelCount);
            info.AddValue("GainCount", this.GainCount);

            // Convert1 turns the jagged array into the rectangular form that the reader's Convert2
            // expects.
            info.AddValue("Intensities", this.Intensities.Convert1());
        }
        #endregion
    }
}
