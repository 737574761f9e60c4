/*
 * Holds the HRM curves computed for one well on one detector channel: three double arrays and an
 * integer genotype. Equality and cloning handle each array's contents rather than its reference,
 * and serialization writes the genotype as a single byte.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMWcResult : ICesModel<HRMWcResult>, ISerializable {
        // Schema 2.
        // wellIndex, detectorName, channelIndex, alignedData, differenceData, tempData, genotype.
        private const int schema = 2;

        public short WellIndex { get; set; }
        public string DetectorName { get; set; }
        public byte ChannelIndex { get; set; }
        public double[] AlignedData { get; set; }
        public double[] DifferenceData { get; set; }
        public double[] TempData { get; set; }
        public int Genotype { get; set; }

        public HRMWcResult(short wellIndex, string detectorName, byte channelIndex) {
            this.WellIndex = wellIndex;
            this.DetectorName = detectorName;
            this.ChannelIndex = channelIndex;
        }

        public bool AreEqual(HRMWcResult other) {
            if (this.WellIndex != other.WellIndex || this.DetectorName != other.DetectorName || this.ChannelIndex != other.ChannelIndex) return false;
            // Lengths are compared with null counted as zero, so a null and an empty AlignedData
            // are equal; once lengths match, the loop runs only when both arrays hold elements.
            if ((this.AlignedData == null ? 0 : this.AlignedData.Length) != (other.AlignedData == null ? 0 : other.AlignedData.Length)) return false;
            if (this.AlignedData != null) {
                for (int i = 0; i < this.AlignedData.Length; i++) if (this.AlignedData[i] != other.AlignedData[i]) return false;
            }
            // DifferenceData and TempData, unlike AlignedData, are compared through ArrayHelper.
            if (this.Genotype != other.Genotype || !ArrayHelper.AreEqual(this.DifferenceData, other.DifferenceData) || !ArrayHelper.AreEqual(this.TempData, other.TempData)) return false;
            return true;
        }

        /// <summary>
        /// MemberwiseClone alone would leave both objects holding the same three arrays, so each is
        /// replaced by the ArrayHelper.DeepClone result.
        /// </summary>
        public HRMWcResult DeepClone() {
            HRMWcResult to = (HRMWcResult)this.MemberwiseClone();
            to.AlignedData = ArrayHelper.DeepClone(this.AlignedData);
            to.DifferenceData = ArrayHelper.DeepClone(this.DifferenceData);
            to.TempData = ArrayHelper.DeepClone(this.TempData);
            return to;
        }

        protected HRMWcResult(SerializationInfo info, StreamingContext context) {
            this.WellIndex = info.GetInt16("wellIndex");
            this.DetectorName = info.GetString("detectorName");
            this.ChannelIndex = info.GetByte("channelIndex");

            this.AlignedData = info.GetValue<double[]>("alignedData");
            this.DifferenceData = info.GetValue<double[]>("differenceData");
            this.TempData = info.GetValue<double[]>("tempData");
            // Genotype is read back with GetByte to match the byte written below; the two sides
            // must change together.
            this.Genotype = info.GetByte("genotype");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("wellIndex", this.WellIndex);
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("channelIndex", this.ChannelIndex);
            info.AddValue("alignedData", this.AlignedData);
            info.AddValue("differenceData", this.DifferenceData);
            info.AddValue("tempData", this.TempData);
            // In the default unchecked context the cast keeps only the low byte, so stored values
            // run 0 to 255; for example 300 is written as 44.
            info.AddValue("genotype", (byte)this.Genotype);
        }
    }
}
