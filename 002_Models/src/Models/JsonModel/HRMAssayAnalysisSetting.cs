/*
 * Holds one assay's HRM analysis parameters: a used flag, four melt-window bounds and a count,
 * keyed by detector name, channel and assay name. When an Assay object is attached, the three key
 * properties read through to it; otherwise they return the values kept in the private fields.
 * DeepClone and serialization both copy the resolved key values into plain fields, so the copy or
 * the stored form no longer depends on the attached Assay.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMAssayAnalysisSetting : ICesModel<HRMAssayAnalysisSetting>, ISerializable {
        // Schema 1.
        // used, preMeltStart, preMeltStop, postMeltStart, postMeltStop, number

        private string _detectorName;
        private byte _channelIndex;
        private string _assayName;

        private const int schema = 1;

        /// <summary>
        /// Each key getter prefers the attached Assay, so a setter call has no visible effect while
        /// Assay is non-null; the stored value shows only once Assay is cleared.
        /// </summary>
        public string DetectorName { get { if (this.Assay != null) return this.Assay.Detector.Name; else return _detectorName; } set { _detectorName = value; } }
        public byte ChannelIndex { get { if (this.Assay != null) return this.Assay.ChannelIndex; else return _channelIndex; } set { _channelIndex = value; } }

        public string AssayName { get { if (this.Assay != null) return this.Assay.Name; else return _assayName; } set { _assayName = value; } }

        /// <summary>
        /// XML に保存しない
        /// </summary>
        public Assay Assay { get; set; }

        public bool Used { get; set; }
        public double PreMeltStart { get; set; }
        public double PreMeltStop { get; set; }
        public double PostMeltStart { get; set; }
        public double PostMeltStop { get; set; }
        public double Number { get; set; }

        /// <summary>
        /// Defaults for a new setting; the serialization constructor does not chain here, so
        /// deserialized objects get only the stored values.
        /// </summary>
        public HRMAssayAnalysisSetting() {
            this.Used = true;
            this.PreMeltStart = 75.8;
            this.PreMeltStop = 76.3;
            this.PostMeltStart = 85.112;
            this.PostMeltStop = 85.831;
            this.Number = 6;
        }

        public HRMAssayAnalysisSetting(Assay assay)
            : this() {
            this.Assay = assay;
        }

        /// <summary>
        /// Compares the resolved keys and each parameter with exact equality, so two settings
        /// linked to different Assay objects with the same names and channel count as equal; Assay
        /// itself is not compared, and other must be non-null.
        /// </summary>
        public bool AreEqual(HRMAssayAnalysisSetting other) {
            if (this.DetectorName != other.DetectorName || this.ChannelIndex != other.ChannelIndex || this.Used != other.Used) return false;
            if (this.AssayName != other.AssayName) return false;
            if (this.PreMeltStart != other.PreMeltStart || this.PreMeltStop != other.PreMeltStop || this.PostMeltStart != other.PostMeltStart || this.PostMeltStop != other.PostMeltStop || this.Number != other.Number) return false;
            return true;
        }

        /// <summary>
        /// MemberwiseClone copies the parameters, then the resolved keys are frozen into the fields
        /// before Assay is cleared, so the clone keeps the same key values but is detached from the
        /// assay.
        /// </summary>
        public HRMAssayAnalysisSetting DeepClone() {
            HRMAssayAnalysisSetting to = (HRMAssayAnalysisSetting)this.MemberwiseClone();
            to._detectorName = this.DetectorName;
            to._channelIndex = this.ChannelIndex;
            to._assayName = this.AssayName;
            to.Assay = null;
            return to;
        }

        /// <summary>
        /// Restores the keys into the fields only; Assay stays null after reading, so the getters
        /// return these stored values until an assay is attached.
        /// </summary>
        protected HRMAssayAnalysisSetting(SerializationInfo info, StreamingContext context) {
            this._detectorName = info.GetString("detectorName");
            this._channelIndex = info.GetByte("channelIndex");
            this._assayName = info.GetString("assayName");
            this.Used = info.GetBoolean("used");
            this.PreMeltStart = info.GetDouble("preMeltStart");
            this.PreMeltStop = info.GetDouble("preMeltStop");
            this.PostMeltStart = info.GetDouble("postMeltStart");
            this.PostMeltStop = info.GetDouble("postMeltStop");
            this.Number = info.GetDouble("number");
        }

        /// <summary>
        /// Writes the resolved keys, so an attached assay's current names and channel are what gets
        /// stored; each key string must match the one read in the constructor above.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("channelIndex", this.ChannelIndex);
            info.AddValue("assayName", this.AssayName);
            info.AddValue("used", this.Used);
            info.AddValue("preMeltStart", this.PreMeltStart);
            info.AddValue("preMeltStop", this.PreMeltStop);
            info.AddValue("postMeltStart", this.PostMeltStart);
            info.AddValue("postMeltStop", this.PostMeltStop);
            info.AddValue("number", this.Number);
        }
    }
}
