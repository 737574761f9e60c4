/*
 * Collection of per-well HRM results on CesCollection. It adds only the typed DeepClone and
 * AreEqual, both handled by the base class's internal helpers, and a deserializing constructor
 * that passes through to the base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 保存HRM/分析各孔结果数据集合类
    /// </summary>
    [Serializable]
    public class HRMWcResultCollection : CesCollection<HRMWcResult>, ICesModel<HRMWcResultCollection>, ISerializable
    {
        public HRMWcResultCollection()
        {
        }

        protected HRMWcResultCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public HRMWcResultCollection DeepClone()
        {
            // InternalClone fills this new empty collection, so the result is a separate instance
            // rather than this one.
            HRMWcResultCollection newInstance = new HRMWcResultCollection();
            InternalClone(newInstance);
            return newInstance;
        }

        public bool AreEqual(HRMWcResultCollection other)
        {
            return InternalEquals(other, null);
        }
    }
}
