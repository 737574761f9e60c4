/*
 * Collection of per-channel HRM results on CesCollection that adds lookup by detector name and
 * channel index. Cloning and equality use the base class's internal helpers.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 存储HRM/分析结果的集合类
    /// </summary>
    [Serializable]
    public class HRMAssayResultCollection : CesCollection<HRMAssayResult>, ICesModel<HRMAssayResultCollection>, ISerializable
    {
        public HRMAssayResultCollection()
        { }

        public HRMAssayResult Find(string detectorName, int channelIndex)
        {
            // Returns the first result whose detector name and channel both match, or null.
            // channelIndex is an int compared with the byte ChannelIndex, so a value outside 0 to
            // 255, such as 300, never matches.
            return this.FirstOrDefault(
                (HRMAssayResult x) => x.DetectorName == detectorName
                    && x.ChannelIndex == channelIndex);
        }

        /// <summary>
        /// 初始化所有字段，通常在从磁盘中读取实例时调用.
        /// </summary>
        protected HRMAssayResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public HRMAssayResultCollection DeepClone()
        {
            HRMAssayResultCollection newInstance = new HRMAssayResultCollection();
            InternalClone(newInstance);
            return newInstance;
        }

        public bool AreEqual(HRMAssayResultCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
