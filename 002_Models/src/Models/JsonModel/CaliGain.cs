/*
 * Holds one gain setting: a gain type, one byte gain per channel, and two arrays that matter only
 * in auto mode (target intensities and well indexes). The default constructor sizes Gains to
 * AppConsts.ChannelCount and leaves the auto arrays null. Comparison and cloning both check
 * GainType against GainType.Auto, so the auto arrays count only in that mode. GainType is stored
 * as a single byte, so only values 0–255 survive a save and load.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CaliGain : ICesModel<CaliGain>, ISerializable
    {
        private const int schema = 2;

        public int GainType { get; set; }
        public byte[] Gains { get; set; }
        public double[] AutoGainTargetIntensities { get; set; }
        public short[] AutoGainWellIndexes { get; set; }

        public CaliGain()
        {
            GainType = 0;
            Gains = new byte[AppConsts.ChannelCount];
        }

        public bool AreEqual(CaliGain other)
        {
            if (GainType != other.GainType) return false;
            if (!ArrayHelper.AreEqual(Gains, other.Gains)) return false;
            // The auto arrays are compared only in auto mode. Two non-auto settings with the same
            // Gains are equal even if their leftover auto arrays differ.
            if (GainType == (int)Models.GainType.Auto)
            {
                if (!ArrayHelper.AreEqual(AutoGainTargetIntensities, other.AutoGainTargetIntensities)) return false;
                if (!ArrayHelper.AreEqual(AutoGainWellIndexes, other.AutoGainWellIndexes)) return false;
            }
            return true;
        }

        public CaliGain DeepClone()
        {
            // A clone of a non-auto setting gets null auto arrays, whatever the source holds.
            return new CaliGain
            {
                GainType = GainType,
                Gains = Gains.DeepClone(),
                AutoGainTargetIntensities = GainType == (int)Models.GainType.Auto ? AutoGainTargetIntensities.DeepClone() : null,
                AutoGainWellIndexes = GainType == (int)Models.GainType.Auto ? AutoGainWellIndexes.DeepClone() : null
            };
        }

        #region 序列化

        protected CaliGain(SerializationInfo info, StreamingContext context)
        {
            // This constructor does not run the parameterless one, so every property starts at its
            // default until it is read here.
            GainType = info.GetByte("gainType");
            Gains = info.GetValue<byte[]>("gains");
            // Both auto arrays are optional when reading. If the first read throws, both stay
            // null. If only the second throws, the target intensities are kept.
            try
            {
                AutoGainTargetIntensities = info.GetValue<double[]>("autoGainTargetIntensities");
                AutoGainWellIndexes = info.GetValue<short[]>("autoGainWellIndexes");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("gainType", (byte)GainType);
            info.AddValue("gains", Gains);
            info.AddValue("autoGainTargetIntensities", AutoGainTargetIntensities);
            info.AddValue("autoGainWellIndexes", AutoGainWellIndexes);
        }

        #endregion
    }
}
