/*
 * Records the gain calibration: a gain mode plus one gain byte per channel, and in automatic mode
 * also the target intensities and well indexes that were used. The two auto-only arrays are
 * compared, cloned and serialized only when GainType is Auto, so in other modes they are ignored
 * and not saved. Schema 2 adds these arrays, and the reader skips them for schema-1 streams.
 * GainType is stored as a byte, so its values must fit in a byte.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 增益校准
    /// </summary>
    [Serializable]
    public class CaliGain : ICesModel<CaliGain>, ISerializable
    {
        /// <summary>
        /// 增益类型
        /// </summary>
        public GainType GainType { get; set; }

        /// <summary>
        /// 增益值
        /// 当自动增益时， 数组下标为通道号， 值为0-255， 0-77为单次增益， 255代表 4个增益都不符合要求， 可以选择手动调整。 78-255预留
        /// 当手动增益或无增益时，数组下标为通道号，值为0-3， 4个档位。 
        /// </summary>
        public byte[] Gains { get; set; }

        /// <summary>
        /// 自动增益目标信号强度
        /// </summary>
        public double[] AutoGainTargetIntensities { get; set; }

        /// <summary>
        /// 自动增益孔位数
        /// </summary>
        public short[] AutoGainWellIndexes { get; set; }

        public CaliGain()
        {
            // Starts in automatic mode with one zeroed gain per channel, sized by
            // AppConsts.ChannelCount; the auto-only arrays stay null.
            this.GainType = GainType.Auto;
            this.Gains = new byte[AppConsts.ChannelCount];
        }
        #region IComparable<CaliGain> 成员

        public bool AreEqual(CaliGain other)
        {
            if (this.GainType != other.GainType)
                return false;
            if (!ArrayHelper.AreEqual(this.Gains, other.Gains))
                return false;
            // Outside Auto mode the auto-only arrays play no part, so two manual calibrations that
            // differ only there compare equal.
            if (this.GainType == GainType.Auto)
            {
                if (!ArrayHelper.AreEqual(this.AutoGainTargetIntensities, other.AutoGainTargetIntensities))
                    return false;
                if (!ArrayHelper.AreEqual(this.AutoGainWellIndexes, other.AutoGainWellIndexes))
                    return false;
            }
            return true;
        }

        #endregion

        #region ICesModel<CaliGain> 成员

        public CaliGain DeepClone()
        {
            return new CaliGain()
            {
                GainType = this.GainType,
                Gains = this.Gains.DeepClone(),
                AutoGainTargetIntensities = this.GainType == GainType.Auto ? this.AutoGainTargetIntensities.DeepClone() : null,
                AutoGainWellIndexes = this.GainType == GainType.Auto ? this.AutoGainWellIndexes.DeepClone() : null,
            };
        }

        #endregion

        #region 序列化
        private const int schema = 2;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected CaliGain(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            this.Gains = info.GetValue<byte[]>("Gains");
            // The mode is stored as a byte and cast back to GainType here.
            this.GainType = (GainType)info.GetByte("GainType");
            // Schema-1 streams have no auto-only entries, so in that case both arrays stay null.
            if (version > 1)
            {
                if (this.GainType == GainType.Auto)
                {
                    this.AutoGainTargetIntensities = info.GetValue<double[]>("AutoGainTargetIntensities");
                    this.AutoGainWellIndexes = info.GetValue<short[]>("AutoGainWellIndexes");
                }
            }
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Gains", this.Gains);
            info.AddValue("GainType", (byte)this.GainType);
            // Written under the same condition the reader uses, so writer and reader agree on when
            // these entries exist.
            if (this.GainType == GainType.Auto)
            {
                info.AddValue("AutoGainTargetIntensities", this.AutoGainTargetIntensities);
                info.AddValue("AutoGainWellIndexes", this.AutoGainWellIndexes);
            }
        }
        #endregion
    }
}
