/*
 * Groups the channel crosstalk calibration: a collection of dye coefficients and a collection of
 * channel gains. Copying, comparison and serialization each pass through to the two collections'
 * own DeepClone, AreEqual and serialization. Both the parameterless and copy constructors leave
 * both properties non-null, which AreEqual relies on.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 通道串扰校准
    /// </summary>
    [Serializable]
    public class CaliCrosstalk : ICesModel<CaliCrosstalk>, ISerializable
    {
        /// <summary>
        /// 获取或设置 DyeCoes
        /// </summary>
        public DyeCoeCollection DyeCoes { get; protected set; }
        /// <summary>
        /// 获取或设置 Gains
        /// </summary>
        public ChannelGainCollection Gains { get; protected set; }

        public CaliCrosstalk()
        {
            this.DyeCoes = new DyeCoeCollection();
            this.Gains = new ChannelGainCollection();
        }
        #region ICloneable 成员

        /// <summary>
        /// Calls DeepClone on both collections directly, so model must have both set.
        /// </summary>
        public CaliCrosstalk(CaliCrosstalk model)
        {
            this.DyeCoes = model.DyeCoes.DeepClone();
            this.Gains = model.Gains.DeepClone();
        }

        #endregion

        #region IComparable<CaliCrosstalk> 成员

        /// <summary>
        /// Dye coefficients are compared before gains, and the first mismatch returns false.
        /// </summary>
        public bool AreEqual(CaliCrosstalk other)
        {
            if (!this.DyeCoes.AreEqual(other.DyeCoes))
                return false;
            if (!this.Gains.AreEqual(other.Gains))
                return false;
            return true;
        }

        #endregion
        #region ICesModel<CaliCrosstalk> 成员

        public CaliCrosstalk DeepClone()
        {
            // The empty collections made by the parameterless constructor are replaced at once by
            // the copies.
            return new CaliCrosstalk()
            {
                DyeCoes = this.DyeCoes.DeepClone(),
                Gains = this.Gains.DeepClone(),
            };
        }

        #endregion

        #region 序列化
        private const int schema = 1;

        /// <summary>
        /// 序列化构造函数。
        /// </summary>
        /// <param name="info">要填充数据的 SerializationInfo</param>
        /// <param name="context">此序列化的目标。</param>
        protected CaliCrosstalk(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            // Keys must match those GetObjectData writes; the collections rebuild themselves
            // through their own serialization constructors.
            this.DyeCoes = info.GetValue<DyeCoeCollection>("DyeCoes");
            this.Gains = info.GetValue<ChannelGainCollection>("Gains");
        }

        /// <summary>
        /// 获取要序列化的数据。
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("DyeCoes", this.DyeCoes);
            info.AddValue("Gains", this.Gains);
        }
        #endregion
    }
}
