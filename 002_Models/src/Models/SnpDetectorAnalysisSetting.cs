using System.Runtime.Serialization;
using System;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// SNP分析设置模型
    /// </summary>
    [Serializable]
    public class SnpDetectorAnalysisSetting : ICesModel<SnpDetectorAnalysisSetting>,ISerializable
    {
        /// <summary>
        /// 模型序列化架构版本
        /// </summary>
        private const int schema = 3;
        /// <summary>
        /// 获取或设置 检测器Name
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// Gets or sets the name of the tube.
        /// </summary>
        /// <value>The name of the tube.</value>
        public string tubeName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is keep manual calls].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is keep manual calls]; otherwise, <c>false</c>.
        /// </value>
        public bool IsKeepManualCalls { get; set; }

        /// <summary>
        /// 获取或设置 SNP分析数据类别
        /// </summary>
        public SnpAnalysisDataKind DataKind { get; set; }

        /// <summary>
        /// 获取或设置 分析使用的循环
        /// </summary>
        public int CycleIndex { get; set; }


        /// <summary>
        /// 获取或设置 x轴的Ct阈值
        /// </summary>
        /// <value>The X ct threshold.</value>
        public double XCtThreshold { get; set; }

        /// <summary>
        /// 获取或设置 Y轴的Ct阈值
        /// </summary>
        /// <value>The Y ct threshold.</value>
        public double YCtThreshold { get; set; }


        /// <summary>
        /// New settings analyse by Ct at cycle 0 and drop manual calls.
        /// </summary>
        public SnpDetectorAnalysisSetting()
        {
            this.DataKind = SnpAnalysisDataKind.Ct;
            this.CycleIndex = 0;
            this.IsKeepManualCalls = false;
            this.tubeName = this.tubeName;
        }

        #region IEquals and IDeepClone 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(SnpDetectorAnalysisSetting other)
        {
            if (other == null) return false;
            if (this.DetectorName != other.DetectorName ||
                this.tubeName != other.tubeName ||
                this.IsKeepManualCalls != other.IsKeepManualCalls ||
                this.DataKind != other.DataKind ||
                this.XCtThreshold != other.XCtThreshold ||
                this.YCtThreshold != other.YCtThreshold) return false;
            // CycleIndex counts only for fluorescence data. Two Ct settings that differ only in
            // CycleIndex are equal.
            if (this.DataKind == SnpAnalysisDataKind.Fluorescence)
                if (this.CycleIndex != other.CycleIndex) return false;
            return true;
        }

        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public SnpDetectorAnalysisSetting DeepClone()
        {
            // All members are strings, numbers, a bool or an enum, so a shallow copy shares
            // nothing mutable.
            return (SnpDetectorAnalysisSetting)this.MemberwiseClone();
        }

        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected SnpDetectorAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            int readerSchema = info.GetInt32("schema");
            this.DetectorName = info.GetString("DetectorName");
            // Stored as a byte, so the enum's values must fit in 0..255.
            this.DataKind = (SnpAnalysisDataKind)info.GetByte("DataKind");
            this.IsKeepManualCalls = info.GetBoolean("IsKeepManualCalls");
            this.CycleIndex = info.GetInt32("CycleIndex");
            // Schema 1 data leaves both thresholds at 0.0. Data before schema 3 leaves tubeName
            // null.
            if (readerSchema > 1)
            {
                this.XCtThreshold = info.GetDouble("XCtThreshold");
                this.YCtThreshold = info.GetDouble("YCtThreshold");
            }
            if (readerSchema > 2)
                this.tubeName = info.GetString("TubeName");

        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("DataKind", (byte)this.DataKind);
            info.AddValue("IsKeepManualCalls", this.IsKeepManualCalls);
            info.AddValue("CycleIndex", this.CycleIndex);
            info.AddValue("XCtThreshold", this.XCtThreshold);
            info.AddValue("YCtThreshold", this.YCtThreshold);
            // The key is spelled "TubeName" while the property is tubeName. Rename either one only
            // together with the read in the deserializer.
            info.AddValue("TubeName", this.tubeName);
        }

        #endregion // ISerializable 成员
    }
}
