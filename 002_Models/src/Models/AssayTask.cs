using PellaRa.LineGene.Models.Serialization;
using System;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Represents the task for specified assay.
    /// </summary>
    [Serializable()]
    public class AssayTask : ICesModel<AssayTask>, System.Runtime.Serialization.ISerializable
    {
        #region public properties

        /// <summary>
        /// Gets or sets the type of the task.
        /// </summary>
        /// <value>The type of the task.</value>
        public AssayTaskType TaskType { get; set; }

        /// <summary>
        /// Gets the name of the task.
        /// </summary>
        /// <value>The name of the task.</value>
        public string TaskName { get { return DetectorHelper.GetTaskName(TaskType); } }

        private double _knownConcentration;
        /// <summary>
        /// Gets or sets the known concentration.
        /// </summary>
        /// <value>The known concentration.</value>
        public double KnownConcentration
        {
            get { return _knownConcentration; }
            set { _knownConcentration = value; }
        }

        private byte _channelIndex;
        /// <summary>
        /// Gets the channel index.
        /// </summary>
        /// <value>The channel index.</value>
        public byte ChannelIndex
        {
            // When an Assay is attached, its channel always wins. The stored field is only reached
            // for tasks built by the two-argument constructor or by deserialization.
            get { if (this.Assay != null) return Assay.ChannelIndex; else return _channelIndex; }
        }

        private string _assayName;
        /// <summary>
        /// Gets the name of the assay.
        /// </summary>
        /// <value>The name of the assay.</value>
        public string AssayName
        {
            // Same rule as ChannelIndex: the attached Assay's name wins, and the stored name
            // serves only detached tasks.
            get { if (this.Assay != null) return Assay.Name; else return _assayName; }
        }

        /// <summary>
        /// Gets or sets the assay.
        /// </summary>
        /// <value>The assay.</value>
        public Assay Assay { get; set; }

        /// <summary>
        /// Gets the detector.
        /// </summary>
        /// <value>The detector.</value>
        public Detector Detector
        {
            get { if (Assay == null) return null; else return Assay.Detector; }
        }

        /// <summary>
        /// Gets a value indicating whether [is need known concentration].
        /// </summary>
        /// <value><c>true</c> if [is need known concentration]; otherwise, <c>false</c>.</value>
        public bool IsNeedKnownConcentration
        {
            get { return this.TaskType == AssayTaskType.Standard; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AssayTask"/> class.
        /// </summary>
        /// <param name="channelIndex">Index of the channel.</param>
        /// <param name="assayName">Name of the assay.</param>
        public AssayTask(byte channelIndex, string assayName)
        {
            this._channelIndex = channelIndex;
            this._assayName = assayName;
        }

        public AssayTask()
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// Channel, assay name and task type must all match. Known concentration counts only when
        /// this task is a Standard. A null argument gives false.
        /// </summary>
        public bool AreEqual(AssayTask other)
        {
            if (other == null) return false;
            else if (this.ChannelIndex != other.ChannelIndex) return false;
            else if (this.AssayName != other.AssayName) return false;
            else if (this.TaskType != other.TaskType) return false;
            else if(this.IsNeedKnownConcentration && this.KnownConcentration != other.KnownConcentration) return false;
            else return true;
        }

        public AssayTask DeepClone()
        {
            // This is a shallow copy. The clone shares the same Assay instance as the original,
            // and only the value fields and the name reference are copied.
            return (AssayTask)this.MemberwiseClone();
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="AssayTask"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected AssayTask(SerializationInfo info, StreamingContext context)
        {
            // Schema 1 streams carry no AssayName, so for them _assayName stays null.
            int schema = info.GetInt32("schema");

            // TaskType must be read before the concentration check, because
            // IsNeedKnownConcentration is derived from it. The writer stores a concentration only
            // for Standard tasks.
            this.TaskType = (AssayTaskType)info.GetByte("TaskType");
            this._channelIndex = info.GetByte("ChannelIndex");
            if (this.IsNeedKnownConcentration)
                this.KnownConcentration = info.GetDouble("KnownConcentration");

            if (schema > 1)
                this._assayName = info.GetString("AssayName");
        }

        /// <summary>
        /// Raise this when adding a field, and gate reading the new field on the stored schema, as
        /// AssayName is.
        /// </summary>
        const int schema = 2;
        /// <summary>
        /// Implements the GetObjectData.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("TaskType", (byte)this.TaskType);
            // This writes the effective channel and name, taken from the Assay when one is
            // attached, so a reloaded task keeps them without its Assay.
            info.AddValue("ChannelIndex", this.ChannelIndex);
            if (this.IsNeedKnownConcentration)
                info.AddValue("KnownConcentration", this.KnownConcentration);
            info.AddValue("AssayName", this.AssayName);
        }
        #endregion
    }
}
