/*
 * Holds the absolute-quantification report rows and lets callers look one up by channel. The whole
 * list is serialized under a single key through the ReadList/AddList helpers.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 绝对定量报告列表
	/// </summary>
	[Serializable]
    public class AqReportAssayCollection : CesCollection<AqReportAssayItem>, ICesModel<AqReportAssayCollection>, ISerializable
    {
        public AqReportAssayCollection()
        {

        }

        /// <summary>
        /// Returns the first item whose ChannelIndex matches, or null when none does. An argument
        /// outside 0–255 never matches, because ChannelIndex is a byte.
        /// </summary>
        public AqReportAssayItem Find(int channelIndex)
        {
            return (from x in this where x.ChannelIndex == channelIndex select x).FirstOrDefault();
        }

        #region Serializable Support
        protected AqReportAssayCollection(SerializationInfo info, StreamingContext context)
        {
            info.ReadList<AqReportAssayItem>("aqAssays", this);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddList<AqReportAssayItem>("aqAssays", this);
        }
        #endregion

        #region ICesModel<AqReportAssayCollection> Members
        public AqReportAssayCollection DeepClone()
        {
            AqReportAssayCollection newInstance = new AqReportAssayCollection();
            InternalClone(newInstance);
            return newInstance;
        }

        public bool AreEqual(AqReportAssayCollection other)
        {
            // No per-item lookup is passed to InternalEquals here, unlike AssayCollection, which
            // supplies one.
            return InternalEquals(other, null);
        }

        #endregion
    }
}
