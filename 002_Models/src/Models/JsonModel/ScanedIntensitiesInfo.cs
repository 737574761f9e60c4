/*
 * Stores the light intensities scanned during one run step as jagged arrays, in both processed and
 * raw form. Both arrays are written as double[,] values and converted back to jagged arrays on
 * reading. Equality and cloning work on the array contents through ArrayHelper.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class ScanedIntensitiesInfo : ICesModel<ScanedIntensitiesInfo>, ISerializable
    {
        private const int schema = 1;

        public int StepIndex { get; set; }

        public double[][] Intensities { get; set; }

        public double[][] RawIntensities { set; get; }

        public ScanedIntensitiesInfo()
        {

        }

        #region ICesModel<ScanedIntensitiesInfo> Members

        /// <summary>
        /// The cheap StepIndex check comes first; the two arrays are compared only when the indexes
        /// match.
        /// </summary>
        public bool AreEqual(ScanedIntensitiesInfo other)
        {
            if (StepIndex != other.StepIndex) return false;
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities)) return false;
            if (!ArrayHelper.AreEqual(RawIntensities, other.RawIntensities)) return false;

            return true;
        }

        public ScanedIntensitiesInfo DeepClone()
        {
            // Both arrays are copied through ArrayHelper.DeepClone, so the clone does not share
            // them with the source.
            return new ScanedIntensitiesInfo
            {
                StepIndex = this.StepIndex,
                Intensities = ArrayHelper.DeepClone(this.Intensities),
                RawIntensities = ArrayHelper.DeepClone(this.RawIntensities)
            };
        }

        #endregion

        #region Serialize relative

        protected ScanedIntensitiesInfo(SerializationInfo info, StreamingContext context)
        {
            StepIndex = info.GetInt32("stepIndex");
            // The stored value is read as a double[,], so data holding any other array shape under
            // this key fails to deserialize.
            Intensities = ArrayHelper.Convert2(info.GetValue<double[,]>("intensities"));
            RawIntensities = ArrayHelper.Convert2(info.GetValue<double[,]>("rawIntensities"));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("stepIndex", StepIndex);
            info.AddValue("intensities", ArrayHelper.Convert1(Intensities));
            info.AddValue("rawIntensities", ArrayHelper.Convert1(RawIntensities));
        }

        #endregion
    }
}
