/*
 * Names the purposes an experiment can carry. Extension methods on Experiment test
 * Experiment_Property.Purpose against these names. HasMeasurementResult uses the same tests to
 * decide whether a measurement experiment has collected enough raw data.
 */
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    public static class ExperimentPurpose
    {
        public static readonly string Normal = string.Empty;
        public static readonly string BaselineMeasurement = "BaselineMeasurement";
        public static readonly string CrosstalkCorrectionParameterMeasurement = "CrosstalkCorrectionParameterMeasurement";
        public static readonly string CrosstalkGainParameterMeasurement = "CrosstalkGainParameterMeasurement";
        public static readonly string ReferenceGainMeasurement = "ReferenceGainMeasurement";
        public static readonly string WellCalMeasurement = "WellCalMeasurement";

        public static readonly string ProportionMeasurement = "ProportionMeasurement";

        public static bool IsNormalExperiment(this Experiment exper)
        {
            // A null or empty purpose counts as normal, as does one equal to Normal. Any other
            // purpose string, known or not, makes this false.
            return string.IsNullOrEmpty(exper.Experiment_Property.Purpose) || exper.Experiment_Property.Purpose == Normal;
        }

        public static bool IsBaselineMeasurement(this Experiment exper)
        {
            // Comparison uses ordinary string equality, so the purpose text must match exactly,
            // including case.
            return exper.Experiment_Property.Purpose == BaselineMeasurement;
        }

        public static bool IsCrosstalkCorrectionParameterMeasurement(this Experiment exper)
        {
            return exper.Experiment_Property.Purpose == CrosstalkCorrectionParameterMeasurement;
        }

        public static bool IsCrosstalkGainParameterMeasurement(this Experiment exper)
        {
            return exper.Experiment_Property.Purpose == CrosstalkGainParameterMeasurement;
        }

        public static bool IsCrosstalkMeasurement(this Experiment exper)
        {
            return IsCrosstalkCorrectionParameterMeasurement(exper) || IsCrosstalkGainParameterMeasurement(exper);
        }

        public static bool IsReferenceGainMeasurement(this Experiment exper)
        {
            return exper.Experiment_Property.Purpose == ReferenceGainMeasurement;
        }

        public static bool IsProportionMeasurement(this Experiment exper)
        {
            return exper.Experiment_Property.Purpose == ProportionMeasurement;
        }

        public static bool IsWellCalMeasurement(this Experiment exper)
        {
            return exper.Experiment_Property.Purpose == WellCalMeasurement;
        }

        /// <summary>
        /// Compares RawData.Count with a minimum for each purpose: reference gain 21, baseline 78,
        /// crosstalk correction 63 and crosstalk gain 60. For example, a baseline experiment with
        /// 77 records returns false, and with 78 it returns true. Proportion, well-cal and normal
        /// experiments match none of the branches and return false.
        /// </summary>
        public static bool HasMeasurementResult(this Experiment exper)
        {
            if (IsReferenceGainMeasurement(exper))
            {
                //这里泛光源探测试验图，根据STEP估算至少有21个数据点
                return exper.RawData.Count >= 21;
            }
            else if (IsBaselineMeasurement(exper))
            {
                //这里背景试验图，根据STEP估算至少有78个数据点
                return exper.RawData.Count >= 78;
            }
            else if (IsCrosstalkCorrectionParameterMeasurement(exper))
            {
                //这里反向激发试验图，根据STEP估算至少有63个数据点
                return exper.RawData.Count >= 63;
            }
            else if (IsCrosstalkGainParameterMeasurement(exper))
            {
                //这里反向激发试验图，根据STEP估算至少有60个数据点
                return exper.RawData.Count >= 60;
            }
            else
                return false;
        }
    }
}
