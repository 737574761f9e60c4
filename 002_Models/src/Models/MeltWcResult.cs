/*
 * Stores the result for one melt well and channel: the raw intensities, their derivative curve,
 * the analysed temperature range, and an array of peaks with a count of the valid ones. Equality
 * and deep clone cover all of these fields. Serialization is versioned, so older files that lack
 * Peaks or ValidPeakCount still load.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 熔解分析井结果模型
    /// </summary>
    [Serializable]
    public class MeltWcResult : ICesModel<MeltWcResult>, ISerializable
    {
        /// <summary>
        /// 模型的序列化架构版本
        /// </summary>
        private const int schema = 3;

        /// <summary>
        /// 获取或设置 熔解井序号
        /// </summary>
        public short WellIndex { get; private set; }

        /// <summary>
        /// 获取或设置 通道索引号
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// 获取或设置 分析起始温度
        /// </summary>
        public double StartTemp { get; set; }

        /// <summary>
        /// 获取或设置 分析终止温度
        /// </summary>
        public double EndTemp { get; set; }

        /// <summary>
        /// 获取或设置 峰信息列表
        /// </summary>
        public MeltPeakInfo[] Peaks { get; set; }

        /// <summary>
        /// 获取或设置 有效峰数量
        /// </summary>
        public byte ValidPeakCount { get; set; }

        /// <summary>
        /// 获取或设置 原始荧光数据
        /// </summary>
        public double[] Intensities { get; set; }

        /// <summary>
        /// 获取或设置 熔解导数
        /// </summary>
        public double[] Derivatives { get; set; }


        /// <summary>
        /// 初始化类<see cref="MeltWcResult"/>的新实例. 
        /// </summary>
        public MeltWcResult(byte channelIndex, short wellIndex)
        {
            this.ChannelIndex = channelIndex;
            // WellIndex has a private setter, so only this constructor or deserialization sets it
            // and callers cannot reassign it.
            this.WellIndex = wellIndex;
        }



        #region IEquals and IDeepClone 成员

        /// <summary>
        /// Determines whether the specified obj is equals.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is equals; otherwise, <c>false</c>.
        /// </returns>
        public bool AreEqual(MeltWcResult other)
        {
            if (this.WellIndex != other.WellIndex ||
                   this.ChannelIndex != other.ChannelIndex ||
                   this.ValidPeakCount != other.ValidPeakCount ||
                   this.StartTemp != other.StartTemp ||
                   this.EndTemp != other.EndTemp)
                return false;
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities) ||
                !ArrayHelper.AreEqual(this.Derivatives, other.Derivatives)) return false;
            // Null and empty Peaks arrays both count as length 0, so they compare equal. This
            // matters because a null array is written as an empty list and reads back as an empty
            // array.
            if ((this.Peaks == null ? 0 : this.Peaks.Length) != (other.Peaks == null ? 0 : other.Peaks.Length)) return false;
            if (this.Peaks != null)
            {
                // The length check above guarantees that other.Peaks is non-null whenever this
                // loop runs at least once.
                for (int i = 0; i < this.Peaks.Length; i++)
                    if (!CesModelHelper.AreEqual(this.Peaks[i], other.Peaks[i])) return false;
            }

            return true;
        }



        /// <summary>
        /// Clones this instance by deep copy.
        /// </summary>
        /// <returns></returns>
        public MeltWcResult DeepClone()
        {
            // MemberwiseClone would share the arrays with the original, so each one is replaced
            // below with its own copy.
            MeltWcResult obj = (MeltWcResult)this.MemberwiseClone();

            if (this.Peaks != null)
                obj.Peaks = this.Peaks.Select(x => x.DeepClone()).ToArray();
            obj.Intensities = ArrayHelper.DeepClone(this.Intensities);
            obj.Derivatives = ArrayHelper.DeepClone(this.Derivatives);

            return obj;
        }

        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected MeltWcResult(SerializationInfo info, StreamingContext context)
        {
            int readerSchema = info.GetInt32("schema");
            this.WellIndex = info.GetInt16("WellIndex");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.Intensities = info.GetValue<double[]>("Intensities");
            this.Derivatives = info.GetValue<double[]>("Derivatives");

            this.StartTemp = info.GetDouble("StartTemp");
            this.EndTemp = info.GetDouble("EndTemp");
            // Schema 1 files carry no Peaks and leave the array null; schema 2 and later rebuild
            // it from the stored list.
            if (readerSchema > 1)
                this.Peaks = info.GetList<MeltPeakInfo>("Peaks").ToArray();
            // Before schema 3 the valid peak count was not stored, so it is set to 0.
            if (readerSchema > 2)
                this.ValidPeakCount = info.GetByte("ValidPeakCount");
            else
                ValidPeakCount = 0; 
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("WellIndex", this.WellIndex);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("StartTemp", this.StartTemp);
            info.AddValue("EndTemp", this.EndTemp);
            // A null Peaks array is written as an empty list, so the reader always finds a list to
            // convert.
            info.AddList("Peaks", this.Peaks ?? new MeltPeakInfo[] { });
            info.AddValue("ValidPeakCount", this.ValidPeakCount);
            info.AddValue("Intensities", this.Intensities);
            info.AddValue("Derivatives", this.Derivatives);
        }
        #endregion // ISerializable 成员
    }
}
