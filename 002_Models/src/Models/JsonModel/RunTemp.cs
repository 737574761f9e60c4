/*
 * Records one temperature sample of a run: target, cover and measured temperatures as 16-bit
 * integers, plus a seconds count. It supports equality, copying and serialization under fixed
 * keys.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RunTemp : ICesModel<RunTemp>, ISerializable
    {
        private const int schema = 1;

        public short TargetTemp { get; set; }
        public short CoverTemp { get; set; }
        public short RealTemp { get; set; }
        public int Seconds { get; set; }

        #region Constructors

        public RunTemp()
        {

        }

        #endregion Constructors

        #region ICesModel<RunTemp> Memebers

        public bool AreEqual(RunTemp other)
        {
            return this.TargetTemp == other.TargetTemp &&
                this.CoverTemp == other.CoverTemp &&
                this.RealTemp == other.RealTemp &&
                this.Seconds == other.Seconds;
        }
        /// <summary>
        /// All four properties are value types, so a member-wise copy is already fully independent
        /// of the source.
        /// </summary>
        public RunTemp DeepClone()
        {
            return this.MemberwiseClone() as RunTemp;
        }
        #endregion

        #region Serialize relative

        /// <summary>
        /// Reads all four keys with no fallback, so data missing any one of them fails to
        /// deserialize.
        /// </summary>
        protected RunTemp(SerializationInfo info, StreamingContext context)
        {
            this.TargetTemp = info.GetInt16("targetTemp");
            this.CoverTemp = info.GetInt16("coverTemp");
            this.RealTemp = info.GetInt16("realTemp");
            this.Seconds = info.GetInt32("seconds");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("targetTemp", this.TargetTemp);
            info.AddValue("coverTemp", this.CoverTemp);
            info.AddValue("realTemp", this.RealTemp);
            info.AddValue("seconds", this.Seconds);
        }

        #endregion
    }
}
