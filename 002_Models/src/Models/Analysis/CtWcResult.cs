/*
 * Holds the Ct value, concentration and fitted curve computed for one well and channel, with value
 * comparison, deep copy and versioned serialization through ISerializable. AreEqual checks the
 * scalar fields and hands the curve comparison to CesModelHelper. DeepClone starts from a shallow
 * copy and then replaces the curve with its own copy. The serialization constructor reads exactly
 * the keys GetObjectData writes, so the two must be changed together.
 */
using System;
using System.Linq;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// CT值和浓度的分析结果
    /// </summary>
    [Serializable]
    public class CtWcResult : ICesModel<CtWcResult>, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// 孔位
        /// </summary>
        public short WellIndex { get; set; }

        /// <summary>
        /// 通道号
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// 拟合曲线
        /// </summary>
        public FittedCurve FittedCurve { get; set; }

        /// <summary>
        /// CT值
        /// </summary>
        public double Ct { get; set; }

        /// <summary>
        /// 浓度
        /// </summary>
        public double Concentration { get; set; }

        public CtWcResult()
        {
        }
        #region IComparable<CtWcResult> 成员

        /// <summary>
        /// Identity fields are checked first, then Ct and Concentration with exact double equality,
        /// so values that differ only by rounding count as different; the curve comparison runs
        /// last.
        /// </summary>
        public bool AreEqual(CtWcResult other)
        {
            if (this.WellIndex != other.WellIndex || this.ChannelIndex != other.ChannelIndex)
                return false;
            if (this.Ct != other.Ct || this.Concentration != other.Concentration)
                return false;
            if (!CesModelHelper.AreEqual<FittedCurve>(this.FittedCurve, other.FittedCurve, null))
                return false;
            return true;
        }

        #endregion

        #region ICloneable 成员

        public CtWcResult DeepClone()
        {
            // MemberwiseClone copies the value-type fields, but on its own it would leave the
            // clone sharing this object's FittedCurve reference.
            CtWcResult clone = (CtWcResult)MemberwiseClone();
            // A null curve stays null in the clone rather than being cloned.
            if (this.FittedCurve != null)
                clone.FittedCurve = this.FittedCurve.DeepClone();
            return clone;
        }

        #endregion

        #region 序列化
        /// <summary>
        /// Written first by GetObjectData under the key "schema" so a stream records which field
        /// set it holds.
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected CtWcResult(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            int version = info.GetInt32("schema");

            this.WellIndex = info.GetInt16("WellIndex");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.Ct = info.GetDouble("Ct");
            this.Concentration = info.GetDouble("Concentration");
            this.FittedCurve = info.GetValue<FittedCurve>("FittedCurve");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("schema", schema);


            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("Ct", this.Ct);
            info.AddValue("Concentration", this.Concentration);
            info.AddValue("FittedCurve", this.FittedCurve);
        }
        #endregion


        /// <summary>
        /// Only well, channel and Ct go into the text; concentration and curve are left out. For
        /// example, well 3, channel 1 and Ct 24.5 give
        /// "CtWdResult{WellIndex=3,ChannelIndex=1,Ct=24.5}" under a culture that uses a dot as
        /// decimal separator.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder("CtWdResult{");
            sb.AppendFormat("WellIndex={0},", this.WellIndex);
            sb.AppendFormat("ChannelIndex={0},", this.ChannelIndex);
            sb.AppendFormat("Ct={0}", this.Ct);
            sb.Append("}");
            return sb.ToString();
        }
    }
}
