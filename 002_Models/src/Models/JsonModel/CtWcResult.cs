/*
 * Result for one well and channel: the Ct value, the concentration, and an optional fitted curve.
 * Equality compares the well, channel, Ct, concentration and the curve. Cloning copies the members
 * and then gives the clone its own curve when one exists.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CtWcResult : ICesModel<CtWcResult>, ISerializable
    {
        private const int schema = 1;

        public short WellIndex { get; set; }
        public byte ChannelIndex { get; set; }
        public FittedCurve FittedCurve { get; set; }
        public double Ct { get; set; }
        public double Concentration { get; set; }

        public CtWcResult()
        {
        }

        public bool AreEqual(CtWcResult other)
        {
            if (WellIndex != other.WellIndex || ChannelIndex != other.ChannelIndex)
                return false;

            // Exact double comparison: any tiny numeric difference makes the results unequal.
            if (Ct != other.Ct || Concentration != other.Concentration) return false;
            if (!CesModelHelper.AreEqual(FittedCurve, other.FittedCurve, null)) return false;

            return true;
        }

        public CtWcResult DeepClone()
        {
            var result = (CtWcResult)MemberwiseClone();
            // MemberwiseClone shares the curve reference, so the curve is replaced with its own
            // deep clone. A null curve stays null.
            if (FittedCurve != null) result.FittedCurve = FittedCurve.DeepClone();

            return result;
        }

        #region 序列化

        protected CtWcResult(SerializationInfo info, StreamingContext context)
        {
            WellIndex = info.GetInt16("wellIndex");
            ChannelIndex = info.GetByte("channelIndex");
            // The stored Ct is read as a nullable double, and a null value becomes 0.0.
            Ct = info.GetValue<double?>("ct") ?? 0.0;
            Concentration = info.GetDouble("concentration");
            // A missing or unreadable fittedCurve leaves FittedCurve null.
            try
            {
                FittedCurve = info.GetValue<FittedCurve>("fittedCurve");
            }
            catch (Exception)
            {
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("wellIndex", WellIndex);
            info.AddValue("channelIndex", ChannelIndex);
            info.AddValue("ct", Ct);
            info.AddValue("concentration", Concentration);
            info.AddValue("fittedCurve", this.FittedCurve);
        }
        #endregion

        /// <summary>
        /// Only the well, channel and Ct are printed. The concentration and curve are left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder("CtWdResult{");
            stringBuilder.AppendFormat("WellIndex={0},", WellIndex);
    
            stringBuilder.AppendFormat("ChannelIndex={0},", ChannelIndex);
            stringBuilder.AppendFormat("Ct={0}", Ct);

            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
