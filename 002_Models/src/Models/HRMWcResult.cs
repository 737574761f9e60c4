/*
 * Holds one well's HRM result for one detector channel. It keeps the well index, detector name and
 * channel index set at construction, the aligned, difference and normalized temporary data arrays,
 * and the genotype called for the sample. Equality checks identity, every array and the genotype.
 * DeepClone gives a memberwise copy its own arrays. Serialization stores the genotype as a byte,
 * and the deserializing constructor reads it only for schema 2 or later.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// HRM分析各孔结果
    /// </summary>
    [Serializable]
    public class HRMWcResult : ICesModel<HRMWcResult>, ISerializable
    {
        private const int schema = 2;

        /// <summary>
        /// Identity properties have private setters, so they are fixed once the constructor or
        /// deserialization has set them.
        /// </summary>
        public short WellIndex { get; private set; }

        public string DetectorName { get; private set; }

        public byte ChannelIndex { get; private set; }

        /// <summary>
        /// 对齐数据
        /// </summary>
        public double[] AlignedData { get; set; }

        /// <summary>
        /// 差异数据
        /// </summary>
        public double[] DifferenceData { get; set; }

        /// <summary>
        /// 归一化处理后的临时数据
        /// </summary>
        public double[] TempData { get; set; }

        /// <summary>
        /// 孔中的样品基因型
        /// </summary>
        public SnpGenotype Genotype { get; set; }

        public HRMWcResult(short wellIndex, string detectorName, byte channelIndex)
        {
            WellIndex = wellIndex;
            DetectorName = detectorName;
            ChannelIndex = channelIndex;
        }

        public bool AreEqual(HRMWcResult other)
        {
            if (WellIndex != other.WellIndex || this.DetectorName != other.DetectorName ||
                this.ChannelIndex != other.ChannelIndex)
                return false;
            // Lengths are compared first with null counted as 0, so a null array equals an empty
            // one. The element loop runs only when both have the same length, and a zero length
            // skips it, so other.AlignedData is never indexed while null.
            if ((this.AlignedData == null ? 0 : this.AlignedData.Length) != (other.AlignedData == null ? 0 : other.AlignedData.Length))
                return false;
            if (this.AlignedData != null)
            {
                for (int i = 0; i < this.AlignedData.Length; i++)
                    if (this.AlignedData[i] != other.AlignedData[i])
                        return false;
            }
            // Genotype compares the enum values directly; the remaining two arrays go through
            // ArrayHelper.
            if (this.Genotype != other.Genotype || !ArrayHelper.AreEqual(this.DifferenceData, other.DifferenceData) ||
                !ArrayHelper.AreEqual(this.TempData, other.TempData))
                return false;
            return true;
        }

        public HRMWcResult DeepClone()
        {
            HRMWcResult newInstance = (HRMWcResult)MemberwiseClone();
            // Each array is copied through ArrayHelper so the clone's data can be changed without
            // touching this well's arrays.
            newInstance.AlignedData = ArrayHelper.DeepClone(this.AlignedData);
            newInstance.DifferenceData = ArrayHelper.DeepClone(this.DifferenceData);
            newInstance.TempData = ArrayHelper.DeepClone(this.TempData);
            return newInstance;
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected HRMWcResult(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            WellIndex = info.GetInt16("WellIndex");
            DetectorName = info.GetString("DetectorName");
            ChannelIndex = info.GetByte("ChannelIndex");
            AlignedData = info.GetValue<double[]>("AlignedData");
            DifferenceData = info.GetValue<double[]>("DifferenceData");
            TempData = info.GetValue<double[]>("TempData");

            // Schema 1 streams have no Genotype key, so Genotype keeps the enum's default value.
            if (version > 1)
                Genotype = (SnpGenotype)info.GetByte("Genotype");
        }


        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", WellIndex);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            info.AddValue("AlignedData", AlignedData);
            info.AddValue("DifferenceData", DifferenceData);
            info.AddValue("TempData", TempData);
            // Cast to byte to match the GetByte read and cast back to SnpGenotype in the
            // deserializing constructor.
            info.AddValue("Genotype", (byte)Genotype);
        }
    }
}
