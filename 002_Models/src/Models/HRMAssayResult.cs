/*
 * Holds the HRM results for one detector channel: the detector name, channel index, the peak
 * threshold used and a collection of per-well results. The well collection is created on first
 * read and has no setter, so callers add results to the returned collection. Equality compares the
 * detector identity and the well results. DeepClone clones the collection after a memberwise copy,
 * and serialization stores it under the key WcResults.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 存储HRM/分析的结果
    /// </summary>
    [Serializable]
    public class HRMAssayResult : ICesModel<HRMAssayResult>, ISerializable
    {
        private const int schema = 1;
        /// <summary>
        /// 检测通道名称
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 通道所属的检测通道
        /// </summary>
        public byte ChannelIndex { get; set; }

        // schema 1
        private HRMWcResultCollection _hrmWcResults;

        /// <summary>
        /// 各孔结果
        /// </summary>
        public HRMWcResultCollection HRMWcResults
        {
            get
            {
                // Creating on demand means the getter never returns null, even after loading a
                // stream whose WcResults value was null.
                if (_hrmWcResults == null)
                    _hrmWcResults = new HRMWcResultCollection();

                return _hrmWcResults;
            }
        }

        /// <summary>
        /// peak threshold used
        /// </summary>
        public double PeakThreshold { get; set; }

        /// <summary>
        /// No public parameterless constructor exists, so every result is created with its channel
        /// identity and threshold.
        /// </summary>
        public HRMAssayResult(string detectorName, byte channelIndex, double peakThreshold)
        {
            DetectorName = detectorName;
            ChannelIndex = channelIndex;
            PeakThreshold = peakThreshold;
        }

        public bool AreEqual(HRMAssayResult other)
        {
            if (DetectorName != other.DetectorName || ChannelIndex != other.ChannelIndex)
                return false;

            // Uses the backing field so a comparison does not create an empty collection on either
            // side.
            if (!CesModelHelper.AreEqual(this._hrmWcResults, other._hrmWcResults))
                return false;

            return true;
        }

        public HRMAssayResult DeepClone()
        {
            HRMAssayResult newInstance = (HRMAssayResult)MemberwiseClone();
            newInstance._hrmWcResults = CesModelHelper.DeepClone(this._hrmWcResults);
            return newInstance;
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected HRMAssayResult(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            DetectorName = info.GetString("DetectorName");
            ChannelIndex = info.GetByte("ChannelIndex");
            _hrmWcResults = info.GetValue<HRMWcResultCollection>("WcResults");
            PeakThreshold = info.GetDouble("PeakThreshold");
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("DetectorName", DetectorName);
            info.AddValue("ChannelIndex", ChannelIndex);
            // Writes through the property, so an empty collection is created and saved even if
            // none was ever requested. The key WcResults differs from the property name and must
            // match the constructor's read.
            info.AddValue("WcResults", HRMWcResults);
            info.AddValue("PeakThreshold", PeakThreshold);
        }
    }
}
