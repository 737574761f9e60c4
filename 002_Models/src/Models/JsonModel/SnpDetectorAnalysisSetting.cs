/*
 * Stores the SNP analysis options for one detector and tube: the data kind to use, the cycle
 * index, two thresholds and whether manual calls are kept. Equality compares every option, but it
 * compares CycleIndex only when the data kind is Fluorescence. Serialization writes each option
 * under a fixed key. On reading, the tube name is optional, so data saved without it still loads.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class SnpDetectorAnalysisSetting : ICesModel<SnpDetectorAnalysisSetting>, ISerializable
    {
        private const int schema = 2;

        public string DetectorName { get; set; }
        public string tubeName { get; set; }

        public bool IsKeepManualCalls { get; set; }

        public SnpAnalysisDataKind DataKind { get; set; }
        public int CycleIndex { get; set; }

        public double XCtThreshold { get; set; }

        public double YCtThreshold { get; set; }

        public SnpDetectorAnalysisSetting()
        {
            DataKind = SnpAnalysisDataKind.Ct;
            CycleIndex = 0;
            IsKeepManualCalls = false;
            tubeName = tubeName;
        }

        #region ICesModel<SnpDetectorAnalysisSetting> 成员

        /// <summary>
        /// Returns false for a null argument, then compares each option in turn. The thresholds are
        /// doubles and are compared exactly.
        /// </summary>
        public bool AreEqual(SnpDetectorAnalysisSetting other)
        {
            if (other == null)
                return false;

            if (DetectorName != other.DetectorName || tubeName != other.tubeName || IsKeepManualCalls != other.IsKeepManualCalls || DataKind != other.DataKind
                || XCtThreshold != other.XCtThreshold || YCtThreshold != other.YCtThreshold)
                return false;

            // CycleIndex matters only for fluorescence data. For example, two Ct settings with
            // cycle indexes 5 and 9 still compare equal.
            if (DataKind == SnpAnalysisDataKind.Fluorescence)
                if (CycleIndex != other.CycleIndex)
                    return false;

            return true;
        }

        /// <summary>
        /// A shallow copy is enough here because every member is either a value type, an enum or an
        /// immutable string.
        /// </summary>
        public SnpDetectorAnalysisSetting DeepClone()
        {
            return (SnpDetectorAnalysisSetting)this.MemberwiseClone();
        }

        #endregion

        #region ISerializable 成员

        protected SnpDetectorAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            this.DetectorName = info.GetString("detectorName");
            this.DataKind = (SnpAnalysisDataKind)info.GetByte("dataKind");
            this.IsKeepManualCalls = info.GetBoolean("keepManualCalls");
            this.CycleIndex = info.GetInt32("cycleIndex");
            this.XCtThreshold = info.GetDouble("xCtThreshold");
            this.YCtThreshold = info.GetDouble("yCtThreshold");
            // GetString throws when the key is absent. Catching that exception lets data written
            // without a tube name load, leaving tubeName null.
            try { this.tubeName = info.GetString("tubeName"); }
            catch (Exception) { }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("dataKind", (byte)this.DataKind);
            info.AddValue("keepManualCalls", this.IsKeepManualCalls);
            info.AddValue("cycleIndex", this.CycleIndex);
            info.AddValue("xCtThreshold", this.XCtThreshold);
            info.AddValue("yCtThreshold", this.YCtThreshold);
            info.AddValue("tubeName", this.tubeName);
        }

        #endregion
    }
}
