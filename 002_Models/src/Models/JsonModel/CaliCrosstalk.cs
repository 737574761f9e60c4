/*
 * Bundles dye coefficients and per-channel gains for crosstalk calibration. Both collections are
 * created by the constructor and are compared, cloned and serialized as a pair.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class CaliCrosstalk : ICesModel<CaliCrosstalk>, ISerializable
    {
        private const int schema = 1;

        public DyeCoeCollection DyeCoes { get; private set; }

        public ChannelGainCollection Gains { get; private set; }

        public CaliCrosstalk()
        {
            DyeCoes = new DyeCoeCollection();
            Gains = new ChannelGainCollection();
        }

        /// <summary>
        /// Returns false at the first collection that differs. other must not be null.
        /// </summary>
        public bool AreEqual(CaliCrosstalk other)
        {
            if (!DyeCoes.AreEqual(other.DyeCoes)) return false;
            if (!Gains.AreEqual(other.Gains)) return false;
            return true;
        }

        public CaliCrosstalk DeepClone()
        {
            // The initializer replaces the empty collections made by the constructor with
            // DeepClone results of this object's collections.
            return new CaliCrosstalk
            {
                DyeCoes = DyeCoes.DeepClone(),
                Gains = Gains.DeepClone(),
            };
        }

        #region Serializable Support
        protected CaliCrosstalk(SerializationInfo info, StreamingContext context)
        {
            DyeCoes = info.GetValue<DyeCoeCollection>("dyeCoes");
            Gains = info.GetValue<ChannelGainCollection>("gains");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("dyeCoes", DyeCoes);
            info.AddValue("gains", Gains);
        }
        #endregion
    }
}
