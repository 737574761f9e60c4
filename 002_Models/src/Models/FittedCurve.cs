/*
 * Stores a fitted curve as a type code, a coefficient array and an efficiency value, and exposes
 * the third coefficient as the baseline. Equality compares all three values, with the array
 * checked by ArrayHelper. Cloning copies the scalars and gives the copy its own array through
 * ArrayHelper. Serialization writes a schema number before the fields.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 拟合曲线数据项
    /// </summary>
    [Serializable]
    public class FittedCurve : ICesModel<FittedCurve>, ISerializable
    {
        private const int schema = 1;

        /// <summary>
        /// fitted curve type
        /// </summary>
        public short CurveType { get; set; }

        /// <summary>
        /// fitted curve coefficients
        /// </summary>
        public double[] Coefficients { get; set; }

        /// <summary>
        /// fit curve efficiency
        /// </summary>
        public double Efficiency { get; set; }

        public FittedCurve()
        {
            CurveType = 0;
            Efficiency = 0.0;
            // Starts with an empty array rather than null, so a fresh instance has a Coefficients
            // array but no baseline value until at least three coefficients are assigned.
            Coefficients = new double[0];
        }

        /// <summary>
        /// 作为基线的值
        /// </summary>
        public double Baseline
        {
            get
            {
                // Requires at least three coefficients because index 2 is the baseline. With the
                // default empty array, or any array shorter than three, this throws
                // IndexOutOfRangeException.
                return Coefficients[2];
            }
        }

        /// <summary>
        /// 比较两个实例是否相等。
        /// </summary>
        /// <param name="other">要比较的另外一个实例。</param>
        public bool AreEqual(FittedCurve other)
        {
            // Efficiency uses exact floating-point equality, so two curves whose efficiencies
            // differ only by rounding count as different.
            if ((CurveType != other.CurveType || Efficiency != other.Efficiency
                || !ArrayHelper.AreEqual(Coefficients, other.Coefficients)))
                return false;

            return true;
        }

        /// <summary>
        /// 深度克隆。
        /// </summary>
        public FittedCurve DeepClone()
        {
            return new FittedCurve()
            {
                CurveType = CurveType,
                Efficiency = Efficiency,
                Coefficients = ArrayHelper.DeepClone(Coefficients)
            };
        }

        /// <summary>
        /// Internal class constructor use in deserialization process.
        /// </summary>
        protected FittedCurve(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            // Fields are read by key name, so their order here need not match GetObjectData.
            CurveType = info.GetInt16("CurveType");
            Efficiency = info.GetDouble("Efficiency");
            Coefficients = info.GetValue<double[]>("Coefficients");
        }

        /// <summary>
        /// Serialize data into the SerializationInfo passed
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("CurveType", CurveType);
            info.AddValue("Efficiency", Efficiency);
            info.AddValue("Coefficients", Coefficients);
        }
    }
}
