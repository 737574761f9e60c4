/*
 * Records one well's SNP outcome for a detector: the well index, a data array, the genotype and
 * whether the call was made manually. Equality checks the scalar fields first and then compares
 * the arrays through ArrayHelper. Cloning copies the array so that the clone does not share it.
 * Serialization stores the genotype as a single byte.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SnpWdResult : ICesModel<SnpWdResult>
    {
        private const int schema = 2;

        public short WellIndex { get; private set; }
        public string DetectorName { get; set; }

        public double[] Data { get; set; }

        public bool IsManual { get; set; }

        public int Genotype { get; set; }

        public SnpWdResult(string detectorName, short wellIndex)
        {
            DetectorName = detectorName;
            WellIndex = wellIndex;
            Genotype = 0;
        }

        #region ICesModel<SnpWdResult> 成员

        /// <summary>
        /// The cheap scalar comparisons run before the array comparison, so a mismatch in any of
        /// them returns without walking Data.
        /// </summary>
        public bool AreEqual(SnpWdResult other)
        {
            if (WellIndex != other.WellIndex ||
               Genotype != other.Genotype ||
               DetectorName != other.DetectorName ||
               IsManual!=other.IsManual)
                return false;

            if (!ArrayHelper.AreEqual<double>(Data, other.Data))
                return false;

            return true;
        }

        public SnpWdResult DeepClone()
        {
            // MemberwiseClone keeps the private-set WellIndex, which a constructor call would need
            // passed in again. The next line then replaces the shared array reference with a copy.
            SnpWdResult clone = (SnpWdResult)MemberwiseClone();

            clone.Data = ArrayHelper.DeepClone<double>(this.Data);

            return clone;
        }

        #endregion

        #region ISerializable 成员

        protected SnpWdResult(SerializationInfo info, StreamingContext context)
        {
            WellIndex = info.GetInt16("wellIndex");
            DetectorName = info.GetString("detectorName");
            // The genotype is stored as a byte, so it must lie between 0 and 255 to survive a
            // round trip.
            Genotype = (int)info.GetByte("genotype");
            Data = info.GetValue<double[]>("data");
            IsManual = info.GetBoolean("manual");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("wellIndex", this.WellIndex);
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("genotype", (byte)Genotype);
            info.AddValue("data", this.Data);
            info.AddValue("manual", IsManual);
        }

        #endregion
    }
}
