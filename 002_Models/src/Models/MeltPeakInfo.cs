using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 熔解峰信息模型
    /// </summary>
    [Serializable]
    public class MeltPeakInfo : ICesModel<MeltPeakInfo>, ISerializable
    {
        /// <summary>
        /// 模型序列化架构版本
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 获取或设置 熔解温度
        /// </summary>
        /// <value>The temp.</value>
        public double Temp { get; set; }

        /// <summary>
        /// 获取或设置 熔解峰值
        /// </summary>
        /// <value>The derivative.</value>
        public double Derivative { get; set; }

        /// <summary>
        /// 初始化类<see cref="MeltPeakInfo"/>的新实例. 
        /// </summary>
        public MeltPeakInfo()
        {

        }
        #region IEquals and IDeepClone 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(MeltPeakInfo other)
        {
            // Exact double comparison. other must not be null.
            if (this.Derivative != other.Derivative ||
                this.Temp != other.Temp) return false;

            return true;
        }

        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public MeltPeakInfo DeepClone()
        {
            // Both members are doubles, so copying them gives a fully independent object.
            return new MeltPeakInfo()
            {
                Temp = this.Temp,
                Derivative = this.Derivative
            };
        }

        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected MeltPeakInfo(SerializationInfo info, StreamingContext context)
        {
            // Only one schema exists, so Temp and Derivative are always present.
            int readerSchema = info.GetInt32("schema");
            this.Temp = info.GetDouble("Temp");
            this.Derivative = info.GetDouble("Derivative");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Key names are case-sensitive and must match the reading constructor.
            info.AddValue("schema", schema);
            info.AddValue("Temp", this.Temp);
            info.AddValue("Derivative", this.Derivative);
        }
        #endregion // ISerializable 成员
    }
}
