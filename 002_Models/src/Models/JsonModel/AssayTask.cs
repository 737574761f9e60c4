/*
 * Represents one task run against an assay, identified by channel and assay name, with a task
 * type, a task name and an optional known concentration. Once an Assay is linked, ChannelIndex,
 * AssayName and Detector follow it, and the locally stored channel and name serve only as
 * fallbacks. Serialization writes those resolved values, so a reload keeps the assay's channel and
 * name even though the link itself is not saved.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 检测任务
	/// </summary>
	[Serializable]
    public class AssayTask : ICesModel<AssayTask>, ISerializable
    {
        private const int schema = 2;

        public int TaskType { get; set; }

        public string TaskName { get; set; }

        private double _knownConcentration;

        public double KnownConcentration
		{
			get { return _knownConcentration; }
			set { _knownConcentration = value; }
		}

        private byte _channelIndex;

        public byte ChannelIndex
        {
            get
            {
                if (Assay != null) return Assay.ChannelIndex;
                return _channelIndex;
            }
        }

        private string _assayName;

        public string AssayName
		{
			get
			{
				if (Assay != null) return Assay.Name;
				return _assayName;
			}
			set { _assayName = value; }
		}

		/// <summary>
		/// Only code in this assembly can link the assay, and the link is not serialized.
		/// </summary>
		public Assay Assay { get; internal set; }

        public Detector Detector
        {
            get
            {
                if (Assay == null) return null;
                return Assay.Detector;
            }
        }

		public bool IsNeedKnownConcentration { get; set; }

        public AssayTask(byte channelIndex, string assayName)
        {
            _channelIndex = channelIndex;
            _assayName = assayName;
        }

        public AssayTask()
        {
        }

        public bool AreEqual(AssayTask other)
        {
            if (other == null) return false;
            if (ChannelIndex != other.ChannelIndex) return false;
            if (AssayName != other.AssayName) return false;
	        if (TaskType != other.TaskType)
	        {
				return false;
	        }
            // KnownConcentration is compared only when this task needs it, and the flag on other
            // is not consulted. So a.AreEqual(b) and b.AreEqual(a) can give different results.
            if (IsNeedKnownConcentration
                && KnownConcentration != other.KnownConcentration)
            {
                return false;
            }
            return true;
        }

        public AssayTask DeepClone()
        {
            // Shallow copy: the clone shares the same Assay object.
            return (AssayTask)this.MemberwiseClone();
        }

        #region Serializable Support
        protected AssayTask(SerializationInfo info, StreamingContext context)
        {
	        // TaskType is written as a byte, so only values from 0 to 255 round-trip.
	        TaskType = info.GetByte("assayTaskType");
			_channelIndex = info.GetByte("channelIndex");

            // Both names share one try. If assayName is missing, taskName is not read either. If
            // only taskName is missing, the assay name has already been set.
            try
            {
                _assayName = info.GetString("assayName");
                TaskName = info.GetString("taskName");
            }
            catch (Exception)
            {

            }
	        KnownConcentration = info.GetDouble("knownConcentration");
			IsNeedKnownConcentration = info.GetBoolean("needKnownConcentration");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
	        info.AddValue("assayTaskType", (byte)TaskType);
            info.AddValue("channelIndex", ChannelIndex);
            info.AddValue("assayName", AssayName);
            info.AddValue("taskName", TaskName);
	        info.AddValue("needKnownConcentration", IsNeedKnownConcentration);
			info.AddValue("knownConcentration", KnownConcentration);
        }
        #endregion
    }
}
