/*
 * Stores a fitted curve as a type code, a coefficient array and an efficiency, with exact value
 * equality, deep cloning and serialization of all three.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class FittedCurve : ICesModel<FittedCurve>
    {
        private const int schema = 1;

        public short CurveType { get; set; }

        public double[] Coefficients { get; set; }

        public double Efficiency { get; set; }

        #region Construction

        public FittedCurve()
        {
            CurveType = 0;
            Efficiency = 0;
            // Starts empty, so Baseline cannot be read until coefficients have been set.
            Coefficients = new double[0];
        }

        #endregion

        /// <summary>
        /// Taken from the third coefficient, so Coefficients must hold at least three values or the
        /// getter throws IndexOutOfRangeException.
        /// </summary>
        public double Baseline
        {
            get { return Coefficients[2]; }
        }

        #region ICesModel<FittedCurve> Members

        public bool AreEqual(FittedCurve other)
        {
            // Doubles are compared exactly, so values that differ only by rounding count as
            // different.
            if (CurveType != other.CurveType
                || Efficiency != other.Efficiency
                || !ArrayHelper.AreEqual(Coefficients, other.Coefficients))
                return false;

            return true;
        }

        public FittedCurve DeepClone()
        {
            // The coefficient array is copied so the clone and the original don't share it.
            return new FittedCurve
                       {
                           CurveType = CurveType,
                           Efficiency = Efficiency,
                           Coefficients = ArrayHelper.DeepClone(Coefficients)
                       };
        }

        #endregion

        #region ISerializable Members

        protected FittedCurve(SerializationInfo info, StreamingContext context)
        {
            CurveType = info.GetInt16("curveType");
            Efficiency = info.GetDouble("efficiency");
            Coefficients = info.GetValue<double[]>("coefficients");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("curveType", CurveType);
            info.AddValue("efficiency", Efficiency);
            info.AddValue("coefficients", Coefficients);
        }

        #endregion
    }
}
