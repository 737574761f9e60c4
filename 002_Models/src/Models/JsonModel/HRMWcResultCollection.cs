/*
 * List of per-well HRM results stored under the key hrmWcResults; serialization, cloning and
 * equality are handed to the base collection and its helper extensions.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel {
    [Serializable]
    public class HRMWcResultCollection : CesCollection<HRMWcResult>, ICesModel<HRMWcResultCollection>, ISerializable {
        public HRMWcResultCollection()
            : base() {
        }

        protected HRMWcResultCollection(SerializationInfo info, StreamingContext context)
            : base() {
            info.ReadList("hrmWcResults", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddList("hrmWcResults", this);
        }

        /// <summary>
        /// Builds an empty collection and lets the base class fill it from this one.
        /// </summary>
        public HRMWcResultCollection DeepClone() {
            HRMWcResultCollection to = new HRMWcResultCollection();
            this.InternalClone(to);
            return to;
        }

        public bool AreEqual(HRMWcResultCollection other) {
            return this.InternalEquals(other);
        }
    }
}
