/*
 * Holds raw amplification intensity curves, one double array per channel-and-well pair, in a
 * dictionary keyed by a packed integer. CreateIntensityKey does the packing, and GetIntensities
 * and SetIntensities go through it so callers never build keys themselves. GetCycleCount takes the
 * cycle count from the length of one stored curve, which assumes all curves have the same length.
 * Equality, deep copy and versioned serialization cover the whole dictionary.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 扩增分析数据
    /// </summary>
    [Serializable]
    public class AnalysisData : ICesModel<AnalysisData>, ISerializable
    {
        /// <summary>
        /// 获取或设置 信号强度， Key为 通道号 +孔位
        /// </summary>
        public Dictionary<int, double[]> Intensities { get; private set; }

        public AnalysisData()
        {
            this.Intensities = new Dictionary<int, double[]>();
        }

        /// <summary>
        /// 根据通道号和孔位得到Key
        /// </summary>
        /// <param name="channelIndex">通道号</param>
        /// <param name="wellIndex">孔位</param>
        /// <returns></returns>
        public int CreateIntensityKey(int channelIndex, int wellIndex)
        {
            // The channel is shifted into bits 16 and up and the well fills the low 16 bits. For
            // example, channel 2 and well 5 give 131072 + 5 = 131077. Keys stay distinct only
            // while wells lie between 0 and 65535.
            return (channelIndex << 16) + wellIndex;
        }

        /// <summary>
        /// 根据通道号和孔位得到信号强度数据
        /// </summary>
        /// <param name="channelIndex">通道号</param>
        /// <param name="wellIndex">孔位</param>
        public double[] GetIntensities(int channelIndex, int wellIndex)
        {
            int key = CreateIntensityKey(channelIndex, wellIndex);
            // Returns null instead of throwing when the pair has no curve. A found array is
            // returned as stored, so a caller's edits change this object.
            return this.Intensities.ContainsKey(key) ? this.Intensities[key] : null;
        }

        public void SetIntensities(int channelIndex, int wellIndex, double[] intensities)
        {
            int key = CreateIntensityKey(channelIndex, wellIndex);
            // Assigning through the indexer replaces an existing curve for the same pair instead
            // of throwing, and the array is kept by reference.
            this.Intensities[key] = intensities;
        }

        /// <summary>
        /// 得到扩增步骤的数量
        /// </summary>
        public int GetCycleCount()
        {
            // Returns 0 when nothing is stored; otherwise it uses the length of whichever curve
            // the dictionary enumerates first.
            return this.Intensities.Count == 0 ? 0 : this.Intensities.Values.First().Length;
        }

        #region IComparable<AnalysisData> 成员

        public bool AreEqual(AnalysisData other)
        {
            // Matching counts let the loop below check keys in one direction only.
            if (this.Intensities.Count != other.Intensities.Count)
                return false;
            foreach (var key in this.Intensities.Keys)
            {
                if (!other.Intensities.ContainsKey(key))
                    return false;
                if (!ArrayHelper.AreEqual(this.Intensities[key], other.Intensities[key]))
                    return false;
            }
            return true;
        }

        #endregion

        #region ICesModel<AnalysisData> 成员

        public AnalysisData DeepClone()
        {
            AnalysisData clone = new AnalysisData();
            foreach (var key in this.Intensities.Keys)
                clone.Intensities.Add(key, this.Intensities[key].DeepClone());
            return clone;
        }

        #endregion
        #region 序列化

        private const int schema = 1;
        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected AnalysisData(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            this.Intensities = info.GetDictionary<int, double[]>("Intensities");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            // The key "Intensities" must match the one GetDictionary reads in the serialization
            // constructor.
            info.AddDictionary<int, double[]>("Intensities", this.Intensities);
        }
        #endregion
    }
}
