/*
 * Stores background calibration intensities indexed by well, channel and gain in a jagged array,
 * with the three dimension counts kept alongside. Serialization converts the jagged data to a
 * rectangular three-dimensional array and back through ArrayHelper.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;


namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CaliBackground : ICesModel<CaliBackground>, ISerializable
    {
        private const int schema = 1;

        public ushort WellCount { get; private set; }

        public byte ChannelCount { get; private set; }

        public byte GainCount { get; private set; }

        public double[][][] Intensities { get; private set; }

        public double GetIntensity(int well, int channel, int gain)
        {
            return Intensities[well][channel][gain];
        }

        /// <summary>
        /// Returns the stored inner array itself, so writing to it changes this object's data.
        /// </summary>
        public double[] GetIntensities(int well, int channel)
        {
            return Intensities[well][channel];
        }

        /// <summary>
        /// Indexes are not checked against the counts, so out-of-range values throw from the array
        /// access.
        /// </summary>
        public void SetIntensity(int well, int channel, int gain, double intensity)
        {
            Intensities[well][channel][gain] = intensity;
        }

        public CaliBackground(ushort wellCount, byte channelCount, byte gainCount)
        {
            WellCount = wellCount;
            ChannelCount = channelCount;
            GainCount = gainCount;
            Intensities = ArrayHelper.Initalize<double>(wellCount, channelCount, gainCount);
        }

        public bool AreEqual(CaliBackground other)
        {
            // Dimensions are compared first, so arrays of different shapes never reach
            // ArrayHelper.AreEqual.
            if (WellCount != other.WellCount || ChannelCount != other.ChannelCount || GainCount != other.GainCount) return false;
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities)) return false;
            return true;
        }

        public CaliBackground DeepClone()
        {
            // The constructor allocates a fresh array, which the initializer then replaces with a
            // deep copy of this object's array.
            return new CaliBackground(WellCount, ChannelCount, GainCount)
            {
                Intensities = ArrayHelper.DeepClone(Intensities),
            };
        }

        #region Serializable Support
        protected CaliBackground(SerializationInfo info, StreamingContext context)
        {
            WellCount = info.GetUInt16("wellCount");
            ChannelCount = info.GetByte("channelCount");
            GainCount = info.GetByte("gainCount");
            // The array is stored as double[,,] and converted back to the jagged form here. The
            // counts are read separately and are not checked against the array's size.
            Intensities = ArrayHelper.Convert2(info.GetValue<double[, ,]>("intensities"));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("wellCount", WellCount);
            info.AddValue("channelCount", ChannelCount);
            info.AddValue("gainCount", GainCount);
            info.AddValue("intensities", ArrayHelper.Convert1(Intensities));
        }
        #endregion
    }
}
