/*
 * Holds the relative quantification settings: an algorithm choice, a reference sample, endogenous
 * control detector names, a confidence level and a standard deviation count. Deep cloning and
 * equality hand the detector array to ArrayHelper, while the other members are copied or compared
 * by value. IsEndogenousControl checks whether a detector name is in the configured list.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RqAnalysisSetting : ICesModel<RqAnalysisSetting>, ISerializable
    {
        private const int schema = 3;
        public int Algorithm { get; set; }
        public string ReferenceSampleId { get; set; }
        public string[] EndogenousControlDetectors { get; set; }
        public double ConfidenceLevel { get; set; }
        public byte StandardDeviations { get; set; }
        /// <summary>
        /// New settings start with algorithm 0 and one standard deviation. ConfidenceLevel stays 0,
        /// and the reference sample and detector list stay null.
        /// </summary>
        public RqAnalysisSetting()
        {
            Algorithm = 0;
            StandardDeviations = 1;
        }

        public bool AreEqual(RqAnalysisSetting other)
        {
            if (!(Algorithm == other.Algorithm))
            {
                return false;
            }
            if (ReferenceSampleId != other.ReferenceSampleId)
            {
                return false;
            }

            if (!ArrayHelper.AreEqual(EndogenousControlDetectors, other.EndogenousControlDetectors))
            {
                return false;
            }

            // The double comparison is exact, so a NaN confidence level never equals anything, not
            // even its own clone.
            if (ConfidenceLevel != other.ConfidenceLevel ||
                !(StandardDeviations == other.StandardDeviations))
            {
                return false;
            }
            return true;
        }
        public RqAnalysisSetting DeepClone()
        {
            return new RqAnalysisSetting
            {
                Algorithm = Algorithm,
                ReferenceSampleId = ReferenceSampleId,
                EndogenousControlDetectors = ArrayHelper.DeepClone(EndogenousControlDetectors),
                ConfidenceLevel = ConfidenceLevel,
                StandardDeviations = StandardDeviations
            };
        }
        #region Serialization
        protected RqAnalysisSetting(SerializationInfo info, StreamingContext context)
        {
            // Algorithm is stored as one byte, so only values from 0 to 255 round-trip. A value of
            // 256 is written as 0 by the unchecked cast in GetObjectData.
            Algorithm = info.GetByte("algorithm");
            // Data without either of these keys still loads; the reference sample and detector
            // list then stay null.
            try
            {
                ReferenceSampleId = info.GetString("referenceSampleId");
                EndogenousControlDetectors =
                    info.GetValue<string[]>("endogenousControlDetectors");
            }
            catch (Exception) { }

            ConfidenceLevel = info.GetDouble("confidenceLevel");
            StandardDeviations = info.GetByte("standardDeviations");
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("algorithm", (byte)Algorithm);
            info.AddValue("referenceSampleId", ReferenceSampleId);
            info.AddValue("endogenousControlDetectors", EndogenousControlDetectors);
            info.AddValue("confidenceLevel", ConfidenceLevel);
            info.AddValue("standardDeviations", StandardDeviations);
        }
        #endregion

        public bool IsEndogenousControl(string detectorName)
        {
            // Membership uses default string equality, which is case sensitive. A null list means
            // no detector is a control.
            if (EndogenousControlDetectors != null && EndogenousControlDetectors.Contains(detectorName))
                return true;
            return false;
        }
    }
}
