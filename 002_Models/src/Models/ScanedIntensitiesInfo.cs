/*
 * Holds the intensity matrices for one step as jagged double arrays, with value equality, deep
 * copying and serialization. For serialization, Convert1 turns each jagged array into a double[,],
 * and on reading Convert2 rebuilds the jagged form.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// «ÎΩˆ–¥ ««∞ÕÀ”√“«£¨≤ªƒ‹Õ®π˝ºı ÷ƒ°µÙ£ªµ±«∞≈Ã
    /// </summary>
    [Serializable]
    public class ScanedIntensitiesInfo : ICesModel<ScanedIntensitiesInfo>, ISerializable
    {
        public int StepIndex { get; set; }
        public double[][] Intensities { get; set; }
        public double[][] RawIntensities { get; set; }

        public ScanedIntensitiesInfo()
        { }

        #region ICesModel<ScanedIntensitiesInfo> ≥…‘±

        /// <summary>
        /// StepIndex is compared first, then the arrays go through ArrayHelper.AreEqual; the first
        /// difference returns false.
        /// </summary>
        public bool AreEqual(ScanedIntensitiesInfo other)
        {
            if (StepIndex != other.StepIndex) return false;
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities)) return false;
            if (!ArrayHelper.AreEqual(this.RawIntensities, other.RawIntensities)) return false;
            return true;
        }

        public ScanedIntensitiesInfo DeepClone()
        {
            return new ScanedIntensitiesInfo()
            {
                StepIndex = this.StepIndex,
                Intensities = this.Intensities.DeepClone(),
                RawIntensities = this.RawIntensities.DeepClone()
            };
        }
        #endregion

        #region ISerializable ≥…‘±
        /// <summary>
        /// GetObjectData writes this value under the "schema" key; the constructor reads the stored
        /// value into a local that hides it.
        /// </summary>
        private const int schema = 0x1;
        protected ScanedIntensitiesInfo(SerializationInfo info, StreamingContext context)
        {
            int schema = info.GetInt32("schema");
            this.StepIndex = info.GetInt32("StepIndex");
            this.Intensities = info.GetValue<double[,]>("Intensities").Convert2<double>();
            this.RawIntensities = info.GetValue<double[,]>("RawIntensities").Convert2<double>();
        }

        /// <summary>
        /// Writes the step index and both matrices in the two-dimensional form that the constructor
        /// reads back.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("StepIndex", StepIndex);
            info.AddValue("Intensities", Intensities.Convert1<double>());
            info.AddValue("RawIntensities", RawIntensities.Convert1<double>());
        }
        #endregion
    }
}
