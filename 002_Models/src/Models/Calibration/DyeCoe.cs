/*
 * Stores one dye's calibration coefficients: per-channel gains and intensities, plus a per-channel
 * table of melt coefficients indexed by temperature offset from StartTemp. GetMeltIntensity and
 * SetMeltIntensity turn an absolute temperature into an index by subtracting StartTemp. The
 * parameterless constructor sizes the table for 61 temperatures starting at 30. Serialization is
 * at schema 2 and stores per-channel gains. Schema-1 streams carry a single gain, which the reader
 * copies to every channel. The melt table goes through a rectangular double[,] form when saved.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 染料系数
    /// </summary>
    [Serializable]
    public class DyeCoe : ICesModel<DyeCoe>, ISerializable
    {
        /// <summary>
        /// 染料名称
        /// </summary>
        public string DyeName { get; set; }

        /// <summary>
        /// 增益
        /// </summary>
        public byte[] Gains { get; set; }

        /// <summary>
        /// 系数
        /// </summary>
        public double[] Intensities { get; set; }

        /// <summary>
        /// 开始温度
        /// </summary>
        public byte StartTemp { get; set; }

        /// <summary>
        /// 熔解系数
        /// </summary>
        public double[][] MeltIntensities { get; set; }

        /// <summary>
        /// 得到指定通道， 指定温度的熔解数据。
        /// </summary>
        /// <param name="channelIndex">通道号</param>
        /// <param name="temp">温度</param>
        /// <returns>返回该通道在对应温度下熔解系数。</returns>
        public double GetMeltIntensity(int channelIndex, int temp)
        {
            // For example, with StartTemp 30, a temp of 45 reads index 15. A temperature below
            // StartTemp, or at StartTemp plus the row length or above, throws
            // IndexOutOfRangeException.
            return this.MeltIntensities[channelIndex][temp - this.StartTemp];
        }

        /// <summary>
        /// 设置指定通道， 指定温度的熔解系数
        /// </summary>
        /// <param name="channelIndex">通道号</param>
        /// <param name="temp">温度</param>
        /// <param name="intensity">系数值</param>
        public void SetMeltIntensity(int channelIndex, int temp, double intensity)
        {
            // Uses the same offset rule as GetMeltIntensity, so the same range applies.
            this.MeltIntensities[channelIndex][temp - this.StartTemp] = intensity;
        }

        /// <summary>
        /// Allocates AppConsts.ChannelCount gains and intensities and ChannelCount rows of
        /// tempCount melt values; DyeName stays null.
        /// </summary>
        public DyeCoe(byte startTemp, int tempCount)
        {
            this.Gains = new byte[AppConsts.ChannelCount];
            this.Intensities = new double[AppConsts.ChannelCount];
            this.MeltIntensities = new double[AppConsts.ChannelCount][];
            for (int i = 0; i < AppConsts.ChannelCount; i++)
                this.MeltIntensities[i] = new double[tempCount];

            this.StartTemp = startTemp;

        }

        /// <summary>
        /// 30 and 61 cover the temperatures 30 through 90 inclusive.
        /// </summary>
        public DyeCoe()
            : this(30, 61)
        {
        }
        #region IComparable<DyeCoe> 成员

        public bool AreEqual(DyeCoe other)
        {
            if (this.DyeName != other.DyeName || this.StartTemp != other.StartTemp)
            {
                return false;
            }

            if (!ArrayHelper.AreEqual(this.Gains, other.Gains))
                return false;
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities))
                return false;
            // Loops over AppConsts.ChannelCount rows, so both melt tables need at least that many.
            for (int i = 0; i < AppConsts.ChannelCount; i++)
                if (!ArrayHelper.AreEqual(this.MeltIntensities[i], other.MeltIntensities[i]))
                    return false;
            return true;
        }

        #endregion

        #region ICesModel 成员
        public DyeCoe DeepClone()
        {
            // Every array the constructor allocates is then replaced by the initializer's copies,
            // so its size arguments only shape arrays that are thrown away.
            return new DyeCoe(this.StartTemp, this.MeltIntensities.Length)
            {
                DyeName = this.DyeName,
                Gains = this.Gains.DeepClone(),
                Intensities = this.Intensities.DeepClone(),
                MeltIntensities = this.MeltIntensities.DeepClone(),
            };
        }
        #endregion

        #region 序列化
        private const int schema = 2;
        protected DyeCoe(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            this.DyeName = info.GetString("DyeName");
            this.StartTemp = info.GetByte("StartTemp");
            this.Intensities = info.GetValue<double[]>("Intensities");
            // The melt table is stored in rectangular form and converted back to a jagged array
            // here.
            this.MeltIntensities = info.GetValue<double[,]>("MeltIntensities").Convert2<double>();
            // Schema 1 stored one gain under "Gain", and it is copied to every channel; for
            // example, a stored gain of 2 gives each channel's entry the value 2.
            if (version == 1)
            {
                var gain = info.GetByte("Gain");
                this.Gains = new byte[AppConsts.ChannelCount];
                for (int i = 0; i < AppConsts.ChannelCount; i++)
                    this.Gains[i] = gain;
            }
            if (version > 1)
            {
                // Schema 2 and later store the per-channel array directly under "Gains".
                this.Gains = info.GetValue<byte[]>("Gains");
            }
        }
        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DyeName", this.DyeName);
            info.AddValue("Gains", this.Gains);
            info.AddValue("StartTemp", this.StartTemp);
            info.AddValue("Intensities", this.Intensities);
            // Converted to rectangular form to match the reader's Convert2 call.
            info.AddValue("MeltIntensities", this.MeltIntensities.Convert1<double>());
        }
        #endregion
    }
}
