/*
 * Compares, copies and converts the one-, two- and three-level arrays the models hold. Each
 * overload for a deeper array works level by level and passes the inner arrays to the overload one
 * level down, so nulls, lengths and element comparison are treated the same way at every depth.
 * Convert1 and Convert2 switch between jagged and rectangular shapes, and the three-level Convert2
 * allocates through Initalize.
 */
using System;

namespace PellaRa.LineGene.Commons
{
    /// <summary>
    /// Comparing, cloning and converting the arrays held by the models.
    /// </summary>
    public static class ArrayHelper
    {
        public static bool AreEqual<T>(this T[] a, T[] b)
        {
            // Two nulls count as equal and a single null as unequal, so a null argument never
            // throws here.
            if (a == null || b == null) return a == b;
            if (a.Length != b.Length) return false;
            // Elements are compared with object.Equals, so null elements match each other; {1,2}
            // against {1,3} stops at index 1 and returns false.
            for (int i = 0; i < a.Length; i++)
                if (!Equals(a[i], b[i])) return false;
            return true;
        }

        public static bool AreEqual<T>(this T[][] a, T[][] b)
        {
            if (a == null || b == null) return a == b;
            if (a.Length != b.Length) return false;
            // Each row goes through the one-level overload, so null rows and rows of different
            // lengths follow its rules.
            for (int i = 0; i < a.Length; i++)
                if (!AreEqual(a[i], b[i])) return false;
            return true;
        }

        public static bool AreEqual<T>(this T[][][] a, T[][][] b)
        {
            if (a == null || b == null) return a == b;
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++)
                if (!AreEqual(a[i], b[i])) return false;
            return true;
        }

        public static T[] DeepClone<T>(this T[] source)
        {
            // Clone copies only the array itself, so reference-type elements are shared with the
            // source.
            return source == null ? null : (T[])source.Clone();
        }

        public static T[][] DeepClone<T>(this T[][] source)
        {
            if (source == null) return null;
            var copy = new T[source.Length][];
            // Each row is copied separately, so changing a row of the copy leaves the source
            // untouched.
            for (int i = 0; i < source.Length; i++)
                copy[i] = DeepClone(source[i]);
            return copy;
        }

        public static T[][][] DeepClone<T>(this T[][][] source)
        {
            if (source == null) return null;
            var copy = new T[source.Length][][];
            for (int i = 0; i < source.Length; i++)
                copy[i] = DeepClone(source[i]);
            return copy;
        }

        /// <summary>
        /// Jagged to rectangular; rows must have the same length.
        /// </summary>
        public static T[,] Convert1<T>(this T[][] source)
        {
            if (source == null) return null;
            // The width comes from the first row. A shorter later row throws
            // IndexOutOfRangeException and a longer one is cut short; {{1,2},{3,4}} becomes a 2 by
            // 2 array.
            int n1 = source.Length, n2 = n1 == 0 ? 0 : source[0].Length;
            var result = new T[n1, n2];
            for (int i = 0; i < n1; i++)
                for (int j = 0; j < n2; j++)
                    result[i, j] = source[i][j];
            return result;
        }

        public static T[,,] Convert1<T>(this T[][][] source)
        {
            if (source == null) return null;
            // Sizes come only from source[0] and source[0][0]; an empty outer array gives 0 by 0
            // by 0.
            int n1 = source.Length, n2 = n1 == 0 ? 0 : source[0].Length, n3 = n2 == 0 ? 0 : source[0][0].Length;
            var result = new T[n1, n2, n3];
            for (int i = 0; i < n1; i++)
                for (int j = 0; j < n2; j++)
                    for (int k = 0; k < n3; k++)
                        result[i, j, k] = source[i][j][k];
            return result;
        }

        /// <summary>
        /// Rectangular to jagged, the inverse of Convert1.
        /// </summary>
        public static T[][] Convert2<T>(this T[,] source)
        {
            if (source == null) return null;
            var result = new T[source.GetLength(0)][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new T[source.GetLength(1)];
                for (int j = 0; j < result[i].Length; j++)
                    result[i][j] = source[i, j];
            }
            return result;
        }

        public static T[][][] Convert2<T>(this T[,,] source)
        {
            if (source == null) return null;
            var result = Initalize<T>(source.GetLength(0), source.GetLength(1), source.GetLength(2));
            for (int i = 0; i < result.Length; i++)
                for (int j = 0; j < result[i].Length; j++)
                    for (int k = 0; k < result[i][j].Length; k++)
                        result[i][j][k] = source[i, j, k];
            return result;
        }

        /// <summary>
        /// Allocates every level, so each cell starts as default(T).
        /// </summary>
        public static T[][][] Initalize<T>(int n1, int n2, int n3)
        {
            var result = new T[n1][][];
            for (int i = 0; i < n1; i++)
            {
                result[i] = new T[n2][];
                for (int j = 0; j < n2; j++)
                    result[i][j] = new T[n3];
            }
            return result;
        }
    }
}
