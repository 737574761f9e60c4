/*
 * List of used imported-curve assays stored under the key usedAssays, with lookups by detector
 * channel; its order sets the flat extra-well numbering in ImportedStdCurveSetting.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveUsedAssayCollection : CesCollection<ImportedStdCurveUsedAssay>, ICesModel<ImportedStdCurveUsedAssayCollection>, ISerializable {
        public ImportedStdCurveUsedAssayCollection()
            : base() {
        }

        /// <summary>
        /// The byte key is widened to int for the comparison, so a channelIndex outside 0 to 255
        /// never matches; returns the first match or null.
        /// </summary>
        public ImportedStdCurveUsedAssay Find(string detectorName, int channelIndex) {
            return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
        }

        /// <summary>
        /// Matches on detector name and channel only, not on assay name, unlike the HRM setting
        /// lookup; assay must be non-null.
        /// </summary>
        public ImportedStdCurveUsedAssay Find(Assay assay) {
            return this.FirstOrDefault(x => x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex);
        }

        protected ImportedStdCurveUsedAssayCollection(SerializationInfo info, StreamingContext context)
            : base() {
            info.ReadList("usedAssays", this);
        }

        /// <summary>
        /// This key must match the one read in the constructor above.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddList("usedAssays", this);
        }

        public ImportedStdCurveUsedAssayCollection DeepClone() {
            ImportedStdCurveUsedAssayCollection to = new ImportedStdCurveUsedAssayCollection();
            this.InternalClone(to);
            return to;
        }

        public bool AreEqual(ImportedStdCurveUsedAssayCollection other) {
            return this.InternalEquals(other);
        }
    }
}
