/*
 * Ordered list of per-channel HRM results stored under the key assayResults, with base-class
 * cloning and equality and a lookup by detector name and channel.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMAssayResultCollection : CesCollection<HRMAssayResult>, ICesModel<HRMAssayResultCollection>, ISerializable {
        public HRMAssayResultCollection()
            : base() {
        }

        /// <summary>
        /// channelIndex is an int compared against the byte key after widening, so values such as
        /// 256 or -1 never match; returns the first match or null.
        /// </summary>
        public HRMAssayResult Find(string detectorName, int channelIndex) {
            return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
        }

        protected HRMAssayResultCollection(SerializationInfo info, StreamingContext context)
            : base() {
            info.ReadList("assayResults", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddList("assayResults", this);
        }

        public HRMAssayResultCollection DeepClone() {
            HRMAssayResultCollection to = new HRMAssayResultCollection();
            this.InternalClone(to);
            return to;
        }

        public bool AreEqual(HRMAssayResultCollection other) {
            return this.InternalEquals(other);
        }
    }
}
