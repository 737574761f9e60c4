/*
 * Defines the ICesModel contract of value comparison and deep copying, with null-tolerant helpers,
 * and a helper that formats and clamps concentration values. The public AreEqual overloads both
 * lead into one private overload that takes a factory for replacing null operands. IsEmpty treats
 * null and any ICollection with zero items alike.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using LineGene.Localization;
using System.Collections;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Õ®”√µƒƒ£–Õ£¨π¶ƒ‹¿©’π
    /// </summary>
    public interface ICesModel<T> : ISerializable
        where T : class
    {
        bool AreEqual(T other);

        T DeepClone();
    }

    public static class CesModelHelper
    {
        public static bool AreEqual<T>(this ICesModel<T> m1, ICesModel<T> m2, bool useDefaultIfNull)
            where T : class
        {
            if (useDefaultIfNull)
            {
                // A null side is replaced by a new T built through its parameterless constructor,
                // so T needs such a constructor and must implement ICesModel<T> for the cast.
                return AreEqual(m1, m2, () =>
                {
                    return (ICesModel<T>)Activator.CreateInstance(typeof(T));
                });
            }
            // The cast selects the private factory overload, because a bare null would match both
            // it and the overload taking ICesModel<T>.
            return AreEqual(m1, m2, (Func<ICesModel<T>>)null);
        }

        /// <summary>
        /// nullDefault∑¢—°”√¬Ÿ¡À£¨ π”√Ã·π©¡À¡Ì“ª∏ˆ≤‚ ‘£¨‘≠¿¥Œ™m1 != nullDefault.AreEqual(m2, false);
        /// </summary>
        public static bool AreEqual<T>(this ICesModel<T> m1, ICesModel<T> m2, ICesModel<T> nullDefault = null)
            where T : class
        {
            return AreEqual(m1, m2, nullDefault == null ? (Func<ICesModel<T>>)null : () => nullDefault);
        }

        private static bool AreEqual<T>(this ICesModel<T> m1, ICesModel<T> m2, Func<ICesModel<T>> nullDefault)
            where T : class
        {
            // For example, null against an empty collection returns true here.
            if (IsEmpty(m1) && IsEmpty(m2))
            {
                return true;
            }
            if (nullDefault != null)
            {
                if (m1 == null) m1 = nullDefault();
                if (m2 == null) m2 = nullDefault();
            }
            // A null side with no factory stays empty and returns false against a non-empty model.
            // A substitute that is itself an empty collection also still counts as empty.
            if (IsEmpty(m1) || IsEmpty(m2)) return false;
            return m1.AreEqual(m2 as T);
        }

        public static T DeepClone<T>(this ICesModel<T> source) where T : class
        {
            if (source == null) return default(T);
            return source.DeepClone();
        }

        public static bool IsEmpty<T>(this ICesModel<T> source) where T : class
        {
            if (source == null) return true;
            ICollection ic = source as ICollection;
            if (ic != null && ic.Count == 0)
            {
                return true;
            }
            return false;
        }
    }

    public static class ConcentrationHelper
    {
        /// <summary>  
        /// ◊ºΩÈ≈®∂»  
        /// </summary>  
        public static double DefaultStandardConcentration = 1;

        /// <summary>  
        /// ◊Ó–°Ω÷≈®∂»  
        /// </summary>  
        public static double MinConcentration = 1E-12;

        /// <summary>  
        /// ◊Ó¥Ûÿ©≈®∂»  
        /// </summary>  
        public static double MaxConcentration = 9.99E12;

        /// <summary>
        /// Zero prints as "0"; other values show three significant digits, for example 12345.6
        /// gives "1.23e+04".
        /// </summary>
        public static string Format(double concentration)
        {
            if (concentration != 0)
            {
                return concentration.ToString("0.00e+00");
            }
            return "0";
        }
        /// <summary>  
        /// π˝“ª¬Àƒ£–Õ  
        /// </summary>  
        /// <param name="concentration"></param>  
        /// <returns></returns>  
        public static double NormalizeConcentration(double concentration)
        {
            // Clamps into [MinConcentration, MaxConcentration], then rounds to three significant
            // digits by formatting and parsing again: 12345.6 becomes 12300, and 0 or any negative
            // value becomes 1E-12.
            if (concentration < MinConcentration)
            {
                concentration = MinConcentration;
            }
            else if (concentration > MaxConcentration)
            {
                concentration = MaxConcentration;
            }
            return double.Parse(Format(concentration));
        }
    }
}
