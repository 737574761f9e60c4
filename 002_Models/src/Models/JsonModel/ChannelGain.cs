/*
 * Holds one channel's intensity values, one entry per gain step, together with the maximum usable
 * gain. The intensities array comes either zero-filled from a count or as the caller's own array
 * reference. Equality compares the channel, MaxGain and every intensity. A clone gets its own copy
 * of the array.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class ChannelGain : ICesModel<ChannelGain>, ISerializable
    {
        private const int schema = 1;

        public byte Channel { get; private set; }
        public byte MaxGain { get; set; }
        public double[] Intensities { get; private set; }

        public ChannelGain(byte channel, int maxGainNum)
        {
            Channel = channel;
            Intensities = new double[maxGainNum];
        }

        /// <summary>
        /// The passed array is stored as is, so later changes the caller makes to it show up here.
        /// </summary>
        public ChannelGain(byte channel, double[] intensities)
        {
            Channel = channel;
            Intensities = intensities;
        }

        public bool AreEqual(ChannelGain other)
        {
            if (Channel != other.Channel || MaxGain != other.MaxGain) return false;
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities)) return false;
            return true;
        }

        public ChannelGain DeepClone()
        {
            // The count constructor allocates an array of MaxGain entries, which is then replaced
            // by a copy of Intensities. The clone's length therefore follows the source array, not
            // MaxGain.
            return new ChannelGain(Channel, (int)MaxGain)
            {
                MaxGain = MaxGain,
                Intensities = Intensities.ToArray()
            };
        }

        #region 序列化

        protected ChannelGain(SerializationInfo info, StreamingContext context)
        {
            Channel = info.GetByte("channel");
            MaxGain = info.GetByte("maxGain");
            Intensities = info.GetValue<double[]>("intensities");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("channel", Channel);
            info.AddValue("maxGain", MaxGain);
            info.AddValue("intensities", Intensities);
        }

        #endregion
    }
}
