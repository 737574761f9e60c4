/*
 * Holds the fluorescence proportion calibration as a single array of doubles, with comparison,
 * cloning and versioned serialization. The parameterless constructor leaves Proportions null, so
 * it has to be set from outside before the object has content.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 荧光配比校准
    /// </summary>
    [Serializable]
    public class CaliFlrProportion : ICesModel<CaliFlrProportion>, ISerializable
    {
        /// <summary>
        /// 获取或设置 配比数据
        /// </summary>
        public double[] Proportions { get; set; }

        public CaliFlrProportion()
        {
        }
        #region IComparable<CaliFlrProportion> 成员

        public bool AreEqual(CaliFlrProportion other)
        {
            // The whole comparison goes through ArrayHelper.AreEqual on the one array.
            if (!ArrayHelper.AreEqual(this.Proportions, other.Proportions))
                return false;
            return true;
        }

        #endregion
        #region ICesModel<CaliFlrProportion> 成员

        public CaliFlrProportion DeepClone()
        {
            // The copy's array comes from ArrayHelper.DeepClone rather than sharing this object's
            // reference.
            return new CaliFlrProportion()
            {
                Proportions = ArrayHelper.DeepClone(this.Proportions),
            };
        }

        #endregion

        #region 序列化
        private const int schema = 1;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected CaliFlrProportion(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            // Reads the array under the same key that GetObjectData writes.
            this.Proportions = info.GetValue<double[]>("Proportions");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Proportions", this.Proportions);
        }
        #endregion
    }
}
