using System;
using System.Runtime.Serialization;

using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// SNP分析数据井结果模型
    /// </summary>
    [Serializable]
    public class SnpWdResult : ICesModel<SnpWdResult>, ISerializable
    {
        /// <summary>
        /// 模型的序列化架构版本
        /// </summary>
        private const int schema = 2;

        /// <summary>
        /// 井序号
        /// </summary>
        public short WellIndex { get; private set; }

        /// <summary>
        /// 获取或设置 检测器Name
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 获取或设置 直线分析结果基因型数据
        /// </summary>
        public double[] Data { get; set; }

        /// <summary>
        /// 获取或设置 是否手动添加的分型结果
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is manual; otherwise, <c>false</c>.
        /// </value>
        public bool IsManual { get; set; }

        /// <summary>
        /// 获取或设置 直线分析结果
        /// </summary>
        public SnpGenotype Genotype { get; set; }


        /// <summary>
        /// 初始化类<see cref="SnpWdResult"/>的新实例. 
        /// </summary>
        public SnpWdResult(string detectorName, short wellIndex)
        {
            // Genotype starts as Undetermined, IsManual as false, and Data as null until set.
            this.DetectorName = detectorName;
            this.WellIndex = wellIndex;
            this.Genotype = SnpGenotype.Undetermined;

        }


        #region IEquals and IDeepClone 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(SnpWdResult other)
        {
            // String != compares by value. Data is compared through ArrayHelper rather than by
            // reference.
            if (this.WellIndex != other.WellIndex ||
                   this.Genotype != other.Genotype ||
                   this.DetectorName != other.DetectorName ||
                   this.IsManual != other.IsManual)
                return false;
            if (!ArrayHelper.AreEqual(this.Data, other.Data)) return false;

            return true;
        }



        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public SnpWdResult DeepClone()
        {
            // MemberwiseClone can share the immutable string and the enum. Only the Data array
            // gets a fresh copy, so the clone's array is not the original's.
            SnpWdResult obj = (SnpWdResult)this.MemberwiseClone();

            obj.Data = ArrayHelper.DeepClone(this.Data);
            return obj;
        }

        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected SnpWdResult(SerializationInfo info, StreamingContext context)
        {
            int readerSchema = info.GetInt32("schema");
            // WellIndex has a private setter, so only the constructors assign it.
            this.WellIndex = info.GetInt16("WellIndex");
            this.DetectorName = info.GetString("DetectorName");
            // Genotype is stored as a byte (see GetObjectData), so a round trip needs every
            // SnpGenotype value to fit in 0..255.
            this.Genotype = (SnpGenotype)info.GetByte("Genotype");
            this.Data = info.GetValue<double[]>("Data");
            // Schema 1 had no IsManual, so older results load as not manual.
            if (readerSchema > 1)
                this.IsManual = info.GetBoolean("IsManual");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("Genotype", (byte)this.Genotype);
            info.AddValue("Data", this.Data);
            info.AddValue("IsManual", this.IsManual);
        }

        #endregion // ISerializable 成员
    }
}
