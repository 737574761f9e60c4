/*
 * Stores the result of fitting a standard curve for one assay: the number of usable standards, the
 * slope and intercept of the linear fit, the fit error and correlation, and the detector, channel
 * and assay it belongs to. The constructor takes only the identifying fields from an Assay, and
 * the numeric results are set afterwards through the property setters. Efficiency is derived from
 * the slope on every read and is not stored. Serialization is at schema 2, and the reader still
 * accepts schema-1 streams that lack AssayName.
 */
using System;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 标曲拟合的结果
    /// </summary>
    [Serializable]
    public class StandardCurveResult : ICesModel<StandardCurveResult>, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// 可用的标准品数量
        /// </summary>
        public short NumberOfValidStandard { get; set; }

        /// <summary>
        /// 线性拟合参数a
        /// </summary>
        public double Slop { get; set; }

        /// <summary>
        /// 线性拟合参数b
        /// </summary>
        public double Intercept { get; set; }

        /// <summary>
        /// 拟合误差
        /// </summary>
        public double Error { get; set; }

        /// <summary>
        /// 相关系数/一致性
        /// </summary>
        public double Correlation { get; set; }

        /// <summary>
        /// 检测器
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 通道号
        /// </summary>
        public byte ChannelIndex;

        /// <summary>
        /// Copied from the assay's Name in the constructor; after reading a schema-1 stream it
        /// stays null.
        /// </summary>
        public string AssayName;

        /// <summary>
        /// Requires assay and assay.Detector to be non-null. Only the detector name, channel and
        /// assay name are set here, so every numeric result starts at zero.
        /// </summary>
        public StandardCurveResult(Assay assay)
        {
            this.DetectorName = assay.Detector.Name;
            this.ChannelIndex = assay.ChannelIndex;
            this.AssayName = assay.Name;
        }

        #region IComparable<StandardCurveResult> 成员

        /// <summary>
        /// Every stored field takes part, with exact comparison for strings and doubles; Efficiency
        /// is left out because it follows from Slop.
        /// </summary>
        public bool AreEqual(StandardCurveResult other)
        {
            if (this.DetectorName != other.DetectorName || this.ChannelIndex != other.ChannelIndex)
                return false;
            if (this.AssayName != other.AssayName || this.NumberOfValidStandard != other.NumberOfValidStandard)
                return false;
            if (this.Slop != other.Slop
                || this.Intercept != other.Intercept
                || this.Error != other.Error)
                return false;
            if (this.Correlation != other.Correlation)
                return false;

            return true;
        }

        #endregion

        #region ICloneable 成员

        /// <summary>
        /// A shallow copy is enough here because every field is either a value type or an immutable
        /// string.
        /// </summary>
        public StandardCurveResult DeepClone()
        {
            return (StandardCurveResult)this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// 计算得到标曲拟合线的效率
        /// </summary>
        public double Efficiency
        {
            get
            {
                // A slope of zero would divide by zero, and a positive slope would give a negative
                // efficiency, so both cases return 0.
                if (this.Slop >= 0)
                    return 0;

                // For example, a slope of -3.32 gives -1/-3.32 ≈ 0.301, then 10^0.301 ≈ 2.00,
                // minus 1 is 1.00, and times 100 is about 100 percent.
                return (Math.Pow(10, -1 / this.Slop) - 1) * 100;
            }
        }

        #region 序列化
        /// <summary>
        /// Schema-2 streams carry an AssayName entry, and the reader checks for version above 1
        /// before reading it.
        /// </summary>
        private const int schema = 2;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected StandardCurveResult(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            int version = info.GetInt32("schema");

            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.NumberOfValidStandard = info.GetInt16("NumberOfValidStandard");
            this.Slop = info.GetDouble("Slop");
            this.Intercept = info.GetDouble("Intercept");
            this.Error = info.GetDouble("Error");
            this.Correlation = info.GetDouble("Correlation");
            // A schema-1 stream has no AssayName entry, and GetString throws
            // SerializationException for a missing key, so the read is guarded by version.
            if (version > 1)
                this.AssayName = info.GetString("AssayName");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("schema", schema);


            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            // Written on every call, even when the value is null.
            info.AddValue("AssayName", this.AssayName);
            info.AddValue("NumberOfValidStandard", this.NumberOfValidStandard);
            info.AddValue("Slop", this.Slop);
            info.AddValue("Intercept", this.Intercept);
            info.AddValue("Error", this.Error);
            info.AddValue("Correlation", this.Correlation);
        }
        #endregion
    }
}
