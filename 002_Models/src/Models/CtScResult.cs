using System;
using System.Runtime.Serialization;


using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Ct值统计结果模型
    /// </summary>
    [Serializable]
    public class CtScResult : ICesModel<CtScResult>, ISerializable
    {
        /// <summary>
        /// 模型的序列化架构版本
        /// </summary>
        private const int schema = 4;

        /// <summary>
        /// Gets the sampe id.
        /// </summary>
        /// <value>The sampe id.</value>
        public string SampleId
        {
            // Set only by the constructors.
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the detector.
        /// </summary>
        /// <value>The name of the detector.</value>
        public string DetectorName
        {
            get;
            set;
        }
        /// <summary>
        ///  检测对象
        /// </summary>
        public string AssayName { get; private set; }
        /// <summary>
        ///  通道索引
        /// </summary>
        public byte ChannelIndex { get; private set; }
        /// <summary>
        /// Gets the type of the task.
        /// </summary>
        /// <value>The type of the task.</value>
        public AssayTaskType TaskType
        {
            get;
            private set;
        }

        /// <summary>
        /// Ct值均值
        /// </summary>
        /// <value>The ct mean.</value>
        public double CtMean { get; set; }

        /// <summary>
        /// Gets the concentration mean.
        /// </summary>
        /// <value>The concentration mean.</value>
        public double ConcentrationMean { get; set; }

        /// <summary>
        /// Ct值标准偏差
        /// </summary>
        /// <value>The sd of ct.</value>
        public double CtSD { get; set; }

        /// <summary>
        /// Gets the concentration sd.
        /// </summary>
        /// <value>The concentration sd.</value>
        public double ConcentrationSD { get; set; }

        /// <summary>
        /// Gets the well count.
        /// </summary>
        /// <value>The well count.</value>
        public short WellCount { get; set; }

        /// <summary>
        /// Gets the conslution.
        /// </summary>
        /// <value>The conslution.</value>
        public string Conslution { get; set; }

        /// <summary>
        /// 初始化类<see cref="CtScResult"/>的新实例. 
        /// </summary>
        /// <param name="sampleId">The sample id.</param>
        /// <param name="assay">The assay.</param>
        /// <param name="taskType">Type of the task.</param>
        public CtScResult(string sampleId, Assay assay, AssayTaskType taskType)
        {
            // Requires assay and assay.Detector to be non-null. The assay itself is not kept; only
            // its names and channel are copied.
            this.DetectorName = assay.Detector.Name;
            this.ChannelIndex = assay.ChannelIndex;
            this.TaskType = taskType;
            this.SampleId = sampleId;
            this.AssayName = assay.Name;
        }


        #region IEquals and IDeepClone 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(CtScResult other)
        {
            // Conslution does not take part in equality.
            if (this.SampleId != other.SampleId ||
                this.DetectorName != other.DetectorName || 
                this.AssayName!=other.AssayName ||
                this.ChannelIndex != other.ChannelIndex ||
                this.TaskType != other.TaskType) return false;

            if (this.CtMean != other.CtMean ||
                this.CtSD != other.CtSD ||
                this.ConcentrationMean != other.ConcentrationMean ||
                this.ConcentrationSD != other.ConcentrationSD) return false;

            if (this.WellCount != other.WellCount) return false;


            return true;
        }

        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public CtScResult DeepClone()
        {
            // MemberwiseClone gives an independent copy because every member is a value type, an
            // enum or a string.
            return (CtScResult)this.MemberwiseClone();
        }

        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected CtScResult(SerializationInfo info, StreamingContext context)
        {
            // AssayName exists from schema 2, WellCount from schema 3 and Conslution from schema
            // 4. Older data leaves them null or 0.
            int readerSchema = info.GetInt32("schema");
            this.SampleId = info.GetString("SampleId");
            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            // TaskType is stored as a byte, so AssayTaskType numbers must stay stable.
            this.TaskType = (AssayTaskType)info.GetByte("TaskType");
            this.CtMean = info.GetDouble("CtMean");
            this.CtSD = info.GetDouble("CtSD");
            this.ConcentrationMean = info.GetDouble("ConcentrationMean");
            this.ConcentrationSD = info.GetDouble("ConcentrationSD");
            if (readerSchema > 1)
                this.AssayName = info.GetString("AssayName");
            if (readerSchema > 2)
                this.WellCount = info.GetInt16("WellCount");
            if (readerSchema > 3)
                this.Conslution = info.GetString("Conslution");
        }

        /// <summary>
        /// Keys are read by name, so their order does not matter. The existing spellings, including
        /// "Conslution", must be kept for stored data to load.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("SampleId", this.SampleId);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("TaskType", (byte)this.TaskType);
            info.AddValue("AssayName", this.AssayName);
            info.AddValue("CtMean", this.CtMean);
            info.AddValue("CtSD", this.CtSD);
            info.AddValue("ConcentrationMean", this.ConcentrationMean);
            info.AddValue("ConcentrationSD", this.ConcentrationSD);
            info.AddValue("WellCount", this.WellCount);
            info.AddValue("Conslution", this.Conslution);
        }
        #endregion // ISerializable成员
    }
}
