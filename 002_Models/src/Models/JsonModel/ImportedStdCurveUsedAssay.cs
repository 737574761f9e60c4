/*
 * Records which imported assay is used for one detector channel and assay name, linking to it
 * through ImportedAssayId. It holds only value-type and string fields, so a memberwise copy is a
 * full clone.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class ImportedStdCurveUsedAssay : ICesModel<ImportedStdCurveUsedAssay>, ISerializable {
        // Schema 1
        // detectorName, channelIndex, importedAssayId, assayName
        private const int schema = 1;

        public string DetectorName { get; set; }
        public byte ChannelIndex { get; set; }

        public string AssayName { get; set; }

        public short ImportedAssayId { get; set; }

        /// <summary>
        /// A new entry starts at -1 instead of the default 0, so it does not match an imported
        /// assay whose AssayId is 0.
        /// </summary>
        public ImportedStdCurveUsedAssay() {
            this.ImportedAssayId = -1;
        }

        public bool AreEqual(ImportedStdCurveUsedAssay other) {
            if (this.DetectorName != other.DetectorName || this.ChannelIndex != other.ChannelIndex || this.AssayName != other.AssayName) return false;
            if (this.ImportedAssayId != other.ImportedAssayId) return false;
            return true;
        }

        public ImportedStdCurveUsedAssay DeepClone() {
            return (ImportedStdCurveUsedAssay)this.MemberwiseClone();
        }

        protected ImportedStdCurveUsedAssay(SerializationInfo info, StreamingContext context)
            : base() {
            this.DetectorName = info.GetString("detectorName");
            this.ChannelIndex = info.GetByte("channelIndex");
            // Reading order differs from writing order, but SerializationInfo looks values up by
            // name, so order does not matter.
            this.ImportedAssayId = info.GetInt16("importedAssayId");
            this.AssayName = info.GetString("assayName");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("detectorName", this.DetectorName);
            info.AddValue("channelIndex", this.ChannelIndex);
            info.AddValue("importedAssayId", this.ImportedAssayId);
            info.AddValue("assayName", this.AssayName);
        }
    }
}
