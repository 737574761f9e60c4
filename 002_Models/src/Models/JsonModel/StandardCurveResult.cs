/*
 * Stores the fit of one assay's standard curve: slope, intercept, error, correlation and the count
 * of valid standards, keyed by detector, channel and assay name. Efficiency is derived from the
 * slope. Equality compares every stored value exactly. The class contains only value types and
 * strings, so a memberwise clone is a full copy.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class StandardCurveResult : ICesModel<StandardCurveResult>
    {
        private const int schema = 2;

        public byte ChannelIndex;

        public string AssayName;

        public short NumberOfValidStandard { get; set; }
        public double Slop { get; set; }
        public double Intercept { get; set; }
        public double Error { get; set; }
        public double Correlation { get; set; }

        public string DetectorName { get; set; }

        /// <summary>
        /// Takes the detector name, channel and assay name from the assay, which must not be null
        /// and must have a Detector. The fit values start at zero.
        /// </summary>
        public StandardCurveResult(Assay assay)
        {
            DetectorName = assay.Detector.Name;
            ChannelIndex = assay.ChannelIndex;
            AssayName = assay.Name;
        }

        #region ICesModel<StandardCurveResult> Members

        public bool AreEqual(StandardCurveResult other)
        {   if (DetectorName != other.DetectorName ||
                ChannelIndex != other.ChannelIndex ||
                AssayName != other.AssayName ||
                NumberOfValidStandard != other.NumberOfValidStandard ||
                Slop != other.Slop ||
                Intercept != other.Intercept ||
                Error != other.Error ||
                Correlation != other.Correlation)
                return false;

            return true;
        }

        public StandardCurveResult DeepClone()
        {
            return (StandardCurveResult)MemberwiseClone();
        }

        #endregion

        #region ISerializable 成员

        protected StandardCurveResult(SerializationInfo info, StreamingContext context)
        {
            DetectorName = info.GetString("detectorName");
            ChannelIndex = info.GetByte("channelIndex");
            NumberOfValidStandard = info.GetInt16("numberOfValidStandard");
            Slop = info.GetDouble("slop");
            Intercept = info.GetDouble("intercept");
            Error = info.GetDouble("error");
            Correlation = info.GetDouble("correlation");
            AssayName = info.GetString("assayName");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("detectorName", DetectorName);
            info.AddValue("channelIndex", ChannelIndex);
            info.AddValue("assayName", AssayName);
            info.AddValue("numberOfValidStandard", NumberOfValidStandard);
            info.AddValue("slop", Slop);
            info.AddValue("intercept", Intercept);
            info.AddValue("error", Error);
            info.AddValue("correlation", Correlation);
        }

        #endregion

        /// <summary>
        /// Derives the amplification efficiency as a percentage, (10^(-1/Slop) - 1) * 100. For
        /// example, a Slop of -3.32 gives 10^0.301, which is about 2.0, so the efficiency is about
        /// 100. A Slop of -3.0 gives about 115.4.
        /// </summary>
        public double Efficiency
        {
            get
            {
                // A slope of zero or above returns 0. This avoids dividing by zero and the
                // meaningless results that positive slopes would give.
                if (Slop >= 0)
                    return 0;

                return (Math.Pow(10, -1 / Slop) - 1) * 100;

            }
        }
    }
}
