/*
 * Stores one relative quantification result for a sample and detector pair: delta Ct mean and SD,
 * delta-delta Ct, normalized quantity mean and SD, max, min and average values, and a standard
 * comparison flag. Equality compares all eleven members exactly, cloning is a memberwise copy, and
 * serialization writes each member under its own key. HasRqResult treats an all-zero max, min and
 * average as no result.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RqSdResult : ICesModel<RqSdResult>, ISerializable
    {
        private const int schema = 3;

        /// <summary>
        /// Set only by the constructors, so a result keeps the sample it was created for.
        /// </summary>
        public string SampleId { get; private set; }

        public string DetectorName { get; set; }
        public double DeltaCtMean { get; set; }
        public double DeltaCtSD { get; set; }
        public double DeltaDeltaCt { get; set; }
        public double NormalizedQuantityMean { get; set; }
        public double NormalizedQuantityStdDev { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
        public double Avg { get; set; }
        public bool IsStandardComparison { get; set; }
        /// <summary>
        /// Numeric members start at 0, which HasRqResult reads as no result until max, min or
        /// average is set.
        /// </summary>
        public RqSdResult(string sampleId, string detectorName)
        {
            SampleId = sampleId;
            DetectorName = detectorName;
            IsStandardComparison = false;
        }

        public bool AreEqual(RqSdResult other)
        {
            // Doubles are compared with !=, so a NaN in any of them makes the result unequal even
            // to its own clone.
            if (
                SampleId != other.SampleId ||
                DetectorName != other.DetectorName ||
                IsStandardComparison != other.IsStandardComparison ||
                Max != other.Max ||
                Min != other.Min ||
                Avg != other.Avg
            )
            {
                return false;
            }
            if (
                DeltaCtMean != other.DeltaCtMean ||
                DeltaCtSD != other.DeltaCtSD ||
                DeltaDeltaCt != other.DeltaDeltaCt
            )
            {
                return false;
            }
            if (
                NormalizedQuantityMean != other.NormalizedQuantityMean ||
                NormalizedQuantityStdDev != other.NormalizedQuantityStdDev
            )
            {
                return false;
            }
            return true;
        }

        public RqSdResult DeepClone()
        {
            // All members are strings, doubles or a bool, so the memberwise copy shares nothing
            // mutable.
            return (RqSdResult)MemberwiseClone();
        }

        #region Serialization
        /// <summary>
        /// Every key is required; a missing one makes its Get call throw.
        /// </summary>
        protected RqSdResult(SerializationInfo info, StreamingContext context)
        {
            SampleId = info.GetString("sampleId");
            DetectorName = info.GetString("detectorName");
            Max = info.GetDouble("max");
            Min = info.GetDouble("min");
            Avg = info.GetDouble("avg");
            IsStandardComparison = info.GetBoolean("standardComparison");
            DeltaCtMean = info.GetDouble("deltaCtMean");
            DeltaCtSD = info.GetDouble("deltaCtSD");
            DeltaDeltaCt = info.GetDouble("deltaDeltaCt");
            NormalizedQuantityMean = info.GetDouble("normalizedQuantityMean");
            NormalizedQuantityStdDev = info.GetDouble("normalizedQuantityStdDev");
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("sampleId", SampleId);
            info.AddValue("detectorName", DetectorName);
            info.AddValue("max", Max);
            info.AddValue("min", Min);
            info.AddValue("avg", Avg);
            info.AddValue("standardComparison", IsStandardComparison);
            info.AddValue("deltaCtMean", DeltaCtMean);
            info.AddValue("deltaCtSD", DeltaCtSD);
            info.AddValue("deltaDeltaCt", DeltaDeltaCt);
            info.AddValue("normalizedQuantityMean", NormalizedQuantityMean);
            info.AddValue("normalizedQuantityStdDev", NormalizedQuantityStdDev);


        }
        #endregion

        public  bool HasRqResult()
        {
            // Returns false only when all three are exactly zero. For example, Avg 0, Min 0 and
            // Max 0.5 still count as a result; the other members are ignored.
            return !(this.Avg == 0 && this.Min == 0 && this.Max == 0);
        }

    }
}
