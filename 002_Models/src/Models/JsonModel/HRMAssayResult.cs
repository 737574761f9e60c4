/*
 * Holds one detector channel's HRM result: its key, a peak threshold and a lazily created
 * collection of per-well results. Comparison and cloning pass the raw field to CesModelHelper,
 * while writing goes through the property.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMAssayResult : ICesModel<HRMAssayResult>, ISerializable {
        private HRMWcResultCollection _hrmWcResults;

        private const int schema = 1;

        public string DetectorName { get; set; }
        public byte ChannelIndex { get; set; }
        /// <summary>
        /// Created on first read, so callers get a collection; until then the field is null, and
        /// AreEqual and DeepClone hand that null to the helpers as-is.
        /// </summary>
        public HRMWcResultCollection HRMWcResults { get { if (_hrmWcResults == null) _hrmWcResults = new HRMWcResultCollection(); return _hrmWcResults; } }
        public double PeakThreshold { get; set; }

        public HRMAssayResult(string detectorName, byte channelIndex, double peakThreshold) {
            this.DetectorName = detectorName;
            this.ChannelIndex = channelIndex;
            this.PeakThreshold = peakThreshold;
        }

        /// <summary>
        /// The key and threshold are compared exactly before the per-well results are checked.
        /// </summary>
        public bool AreEqual(HRMAssayResult other) {
            if (this.DetectorName != other.DetectorName || this.ChannelIndex != other.ChannelIndex || this.PeakThreshold != other.PeakThreshold) return false;
            if (!CesModelHelper.AreEqual(this._hrmWcResults, other._hrmWcResults)) return false;
            return true;
        }

        public HRMAssayResult DeepClone() {
            HRMAssayResult to = (HRMAssayResult)this.MemberwiseClone();
            to._hrmWcResults = CesModelHelper.DeepClone(this._hrmWcResults);
            return to;
        }

        protected HRMAssayResult(SerializationInfo info, StreamingContext context) {
            this.DetectorName = info.GetString("detectorName");
            this.ChannelIndex = info.GetByte("channelIndex");
            this._hrmWcResults = info.GetValue<HRMWcResultCollection>("hrmWcResults");
            this.PeakThreshold = info.GetDouble("peakThreshold");
        }

        /// <summary>
        /// Reads through the property, so a result whose per-well list was never touched stores an
        /// empty collection rather than null.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("channelIndex", this.ChannelIndex);
            info.AddValue("hrmWcResults", this.HRMWcResults);
            info.AddValue("peakThreshold", this.PeakThreshold);
        }
    }
}
