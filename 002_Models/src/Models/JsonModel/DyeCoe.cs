/*
 * Holds per-dye coefficients: one gain and one intensity per channel, plus a
 * channel-by-temperature table of melt intensities whose temperature axis starts at StartTemp.
 * Every per-channel array has AppConsts.ChannelCount entries. The table is kept jagged in memory
 * and is converted for storage when serialized.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class DyeCoe : ICesModel<DyeCoe>
    {
        private const int schema = 2;

        public string DyeName { get; set; }

        public byte[] Gains { get; set; }

        public double[] Intensities { get; set; }

        /// <summary>
        /// 熔解温度起始值
        /// </summary>
        public byte StartTemp { get; set; }

        public double[][] MeltIntensities { get; set; }

        public double GetMeltIntensity(int channelIndex, int temp)
        {
            // Temperatures are offset by StartTemp. With the defaults of 30 and 61 points, temp 45
            // reads column 15 and valid temps run from 30 to 90; outside that range the index
            // throws.
            return MeltIntensities[channelIndex][temp - StartTemp];
        }

        public void SetMeltIntensity(int channelIndex, int temp, double intensity)
        {
            MeltIntensities[channelIndex][temp - StartTemp] = intensity;
        }

        public DyeCoe(byte startTemp, int tempCount)
        {
            Gains = new byte[AppConsts.ChannelCount];
            Intensities = new double[AppConsts.ChannelCount];
            MeltIntensities = new double[AppConsts.ChannelCount][];
            for (int i = 0; i < AppConsts.ChannelCount; i++)
                MeltIntensities[i] = new double[tempCount];

            StartTemp = startTemp;
        }

        /// <summary>
        /// Default temperature table of 61 points starting at 30.
        /// </summary>
        public DyeCoe() : this(30, 61)
        {
        }

        #region ICesModel<DyeCoe> Members

        public bool AreEqual(DyeCoe other)
        {
            // other must not be null. Every array is compared, and the melt table is checked
            // channel by channel for ChannelCount rows.
            if (DyeName != other.DyeName || StartTemp != other.StartTemp)
                return false;

            if (!ArrayHelper.AreEqual(Gains, other.Gains))
                return false;
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities))
                return false;

            for (int i = 0; i < AppConsts.ChannelCount; i++)
                if (!ArrayHelper.AreEqual(MeltIntensities[i], other.MeltIntensities[i]))
                    return false;

            return true;
        }

        public DyeCoe DeepClone()
        {
            // The arrays this constructor allocates are replaced by the copies in the initializer,
            // so only StartTemp comes from this call.
            return new DyeCoe(StartTemp, MeltIntensities.Length)
                       {
                           DyeName = DyeName,
                           Gains = Gains.DeepClone(),
                           Intensities = Intensities.DeepClone(),
                           MeltIntensities = MeltIntensities.DeepClone()
                       };
        }

        #endregion

        #region ISerializable Members

        protected DyeCoe(SerializationInfo info, StreamingContext context)
        {
            DyeName = info.GetString("dyeName");
            StartTemp = info.GetByte("startTemp");
            Intensities = info.GetValue<double[]>("intensities");
            // Read back as a double[,] and turned into the jagged per-channel form by Convert2.
            MeltIntensities = info.GetValue<double[,]>("meltIntensities").Convert2<double>();
            Gains = info.GetValue<byte[]>("gains");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("dyeName", DyeName);
            info.AddValue("gains", Gains);
            info.AddValue("startTemp", StartTemp);
            info.AddValue("intensities", Intensities);
            info.AddValue("meltIntensities", MeltIntensities.Convert1());
        }
        #endregion
    }
}
