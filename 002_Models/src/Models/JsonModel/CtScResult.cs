/*
 * Summary result for one sample and assay: the mean and standard deviation of Ct and concentration
 * over WellCount wells, plus a conclusion text. The identity fields are copied out of the Assay at
 * construction, so no link to the assay is kept. All members are strings or value types, which is
 * why a memberwise copy serves as the deep clone.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CtScResult : ICesModel<CtScResult>, ISerializable
    {
        private const int schema = 3;

        public string SampleId { get; private set; }
        public string DetectorName { get; set; }
        public string AssayName { get; set; }
        public byte ChannelIndex { get; set; }
        public int TaskType { get; set; }

        public double CtMean { get; set; }
        public double ConcentrationMean { get; set; }
        public double CtSD { get; set; }
        public double ConcentrationSD { get; set; }
        public short WellCount { get; set; }
        public string Conslution { get; set; }

        /// <summary>
        /// assay and assay.Detector must both be non-null, or a NullReferenceException is thrown.
        /// </summary>
        public CtScResult(string sampleId, Assay assay, int taskType)
        {
            DetectorName = assay.Detector.Name;
            ChannelIndex = assay.ChannelIndex;
            TaskType = taskType;
            SampleId = sampleId;
            AssayName = assay.Name;
        }

        public bool AreEqual(CtScResult other)
        {
            if (SampleId != other.SampleId || DetectorName != other.DetectorName ||
                AssayName != other.AssayName || ChannelIndex != other.ChannelIndex)
                return false;
            if (TaskType != other.TaskType) return false;

            // The statistics are compared exactly with != on doubles, so a NaN value never equals
            // anything, including itself. Conslution does not take part in equality.
            if (CtMean != other.CtMean || CtSD != other.CtSD || ConcentrationMean != other.ConcentrationMean ||
                ConcentrationSD != other.ConcentrationSD)
                return false;
            if (WellCount != other.WellCount) return false;

            return true;
        }

        public CtScResult DeepClone()
        {
            // A shallow copy is enough: strings are immutable and every other member is a value
            // type.
            return (CtScResult)MemberwiseClone();
        }

        #region 序列化

        /// <summary>
        /// This is the only way besides the public constructor to set SampleId, because its setter
        /// is private.
        /// </summary>
        protected CtScResult(SerializationInfo info, StreamingContext context)
        {
            SampleId = info.GetString("sampleId");
            DetectorName = info.GetString("detectorName");
            ChannelIndex = info.GetByte("channelIndex");
            TaskType = info.GetByte("taskType");
            CtMean = info.GetDouble("ctMean");
            CtSD = info.GetDouble("ctSD");
            ConcentrationMean = info.GetDouble("concentrationMean");
            ConcentrationSD = info.GetDouble("concentrationSD");
            AssayName = info.GetString("assayName");
            WellCount = info.GetInt16("wellCount");
            // Conslution is optional when reading and stays null if its key is missing.
            try { Conslution = info.GetString("conslution"); }
            catch (Exception) { }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("sampleId", SampleId);
            info.AddValue("detectorName", DetectorName);
            info.AddValue("channelIndex", ChannelIndex);
            // TaskType is stored as a byte, so only values 0–255 round-trip.
            info.AddValue("taskType", (byte)TaskType);
            info.AddValue("assayName", AssayName);
            info.AddValue("ctMean", CtMean);
            info.AddValue("ctSD", CtSD);
            info.AddValue("concentrationMean", ConcentrationMean);
            info.AddValue("concentrationSD", ConcentrationSD);
            info.AddValue("wellCount", WellCount);
            info.AddValue("conslution", Conslution);
        }
        #endregion
    }
}
