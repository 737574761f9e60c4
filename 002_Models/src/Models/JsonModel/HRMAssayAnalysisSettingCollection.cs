/*
 * Ordered list of HRM analysis settings, serialized under one list key, with cloning and equality
 * handed to the base collection; Find looks up the setting that belongs to a given assay.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMAssayAnalysisSettingCollection : CesCollection<HRMAssayAnalysisSetting>, ICesModel<HRMAssayAnalysisSettingCollection>, ISerializable {
        public HRMAssayAnalysisSettingCollection()
            : base() {
        }

        protected HRMAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context)
            : base() {
            info.ReadList("hrmAssaySettings", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddList("hrmAssaySettings", this);
        }

        public HRMAssayAnalysisSettingCollection DeepClone() {
            HRMAssayAnalysisSettingCollection to = new HRMAssayAnalysisSettingCollection();
            this.InternalClone(to);
            return to;
        }

        public bool AreEqual(HRMAssayAnalysisSettingCollection other) {
            return this.InternalEquals(other);
        }

        /// <summary>
        /// A match needs detector name, channel and assay name all equal, using each setting's
        /// resolved keys; assay must be non-null, the first match wins, and null comes back when
        /// none match.
        /// </summary>
        public HRMAssayAnalysisSetting Find(Assay assay) {
            return this.FirstOrDefault(x => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex && x.AssayName == assay.Name);
        }
    }
}
