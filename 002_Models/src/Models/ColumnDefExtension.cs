/*
 * Extension methods that convert column values between text and typed values according to a
 * ColumnDef's DataType, and that read flags from its Properties. AsString turns values into text.
 * Parse turns text back into a bool, Color, DateTime, double or int, or returns it unchanged.
 * Format passes the parsed value into the column's localized format string. GetDataType names the
 * CLR type that matches each DataType. Date and DateTime columns are treated alike through
 * IsDateOrTime.
 */
using System;
using System.Text;

namespace PellaRa.LineGene.Models
{
    public static class ColumnDefExtension
    {
        public static bool IsDateOrTime(this ColumnDef clmnDef)
        {
            return clmnDef.DataType == ColumnDataType.DateTime || clmnDef.DataType == ColumnDataType.Date;
        }

        /// <summary>
        /// Dates are written as "yyyy-MM-dd HH:mm:ss", which DateTime.TryParse in Parse can read
        /// back. Colors go through ToColorString, so their alpha channel is lost.
        /// </summary>
        public static string AsString(this ColumnDef clmnDef, object value)
        {
            if(value == null) return null;
            else if(value is DateTime) return ((DateTime) value).ToString("yyyy-MM-dd HH:mm:ss");
            else if(value is System.Drawing.Color)
            {
                return ToColorString((System.Drawing.Color)value);
            }
            else return value.ToString();
        }

        public static object Parse(this ColumnDef clmnDef, string value)
        {
            // Empty text gives false. Otherwise, after lowercasing, only "是", "y", "yes" or "true"
            // give true, so values such as "1" or "on" give false.
            if (clmnDef.DataType == ColumnDataType.Boolean)
            {
                if (string.IsNullOrEmpty(value)) return false;
                else
                {
                    value = value.ToLower();
                    return value == "是" || value == "y" || value == "yes" || value == "true";
                }
            }
            else if (clmnDef.DataType == ColumnDataType.Color)
            {
                // Empty text gives Transparent rather than null.
                if (string.IsNullOrEmpty(value)) return System.Drawing.Color.Transparent;
                // A "#" value whose length is not 7, 4 or 9 drops out of this branch and reaches
                // the final return, which hands back the original string instead of a Color.
                if (value.StartsWith("#"))
                {
                    // "#RRGGBB" is read as opaque. In the short form each digit is doubled, so
                    // "#F80" gives R=0xFF, G=0x88, B=0x00.
                    if (value.Length == 7)
                    {
                        return System.Drawing.Color.FromArgb(255, Convert.ToInt32(value.Substring(1, 2), 16), Convert.ToInt32(value.Substring(3, 2), 16), Convert.ToInt32(value.Substring(5, 2), 16));
                    }
                    else if (value.Length == 4)
                    {
                        return System.Drawing.Color.FromArgb(255, Convert.ToInt32(value.Substring(1, 1) + value.Substring(1, 1), 16), Convert.ToInt32(value.Substring(2, 1) + value.Substring(2, 1), 16), Convert.ToInt32(value.Substring(3, 1) + value.Substring(3, 1), 16));
                    }
                    else if (value.Length == 9)
                    {
                        // Nine characters are read as one 32-bit hex value, so the first pair is
                        // alpha (#AARRGGBB).
                        return System.Drawing.Color.FromArgb(Convert.ToInt32(value.Substring(1), 16));
                    }
                }
                else
                {
                    int c;
                    // A plain integer is taken as a packed ARGB value, and any other text is
                    // looked up as a color name.
                    if (int.TryParse(value, out c)) return System.Drawing.Color.FromArgb(c);
                    return System.Drawing.Color.FromName(value);
                }
            }
            else if (clmnDef.IsDateOrTime())
            {
                // Empty or unparsable dates, doubles and integers give null instead of throwing,
                // so callers must handle a null result. Parsing follows the current culture.
                if (string.IsNullOrEmpty(value)) return null;
                DateTime dt;
                if (!DateTime.TryParse(value, out dt))
                {
                    return null;
                }

                return dt;
            }
            else if (clmnDef.DataType == ColumnDataType.Double)
            {
                if (string.IsNullOrEmpty(value)) return null;
                double d;
                if (!double.TryParse(value, out d))
                {
                    return null;
                }

                return d;
            }
            else if (clmnDef.DataType == ColumnDataType.Integer)
            {
                if (string.IsNullOrEmpty(value)) return null;
                int i;
                if (!int.TryParse(value, out i))
                {
                    return null;
                }

                return i;
            }

            // Text and all other data types are returned unchanged.
            return value;
        }

        /// <summary>
        /// 格式化列值字符串
        /// </summary>
        /// <param name="clmnDef">列值定义</param>
        /// <param name="value">要格式化的列值</param>
        /// <returns>格式化后的字符串，如果无格式则返回未格式化的值</returns>
        public static string Format(this ColumnDef clmnDef, string value)
        {
            // Empty values, and columns with no localized format, are returned as they are.
            // Otherwise the typed value fills slot {0}; for example, the format "{0:F2}" on a
            // Double column turns "3.14159" into "3.14".
            if (string.IsNullOrEmpty(value)) return value;

            string format = clmnDef.GetLocalizedFormat();
            if (string.IsNullOrEmpty(format)) return value;

            return string.Format(format, Parse(clmnDef, value));
        }

        /// <summary>
        /// Follows the same branch order as Parse, but Item maps to StringBuilder, which Parse has
        /// no branch for.
        /// </summary>
        public static Type GetDataType(this ColumnDef clmnDef)
        {
            if (clmnDef.DataType == ColumnDataType.Boolean)
            {
                return typeof(bool);
            }
            else if (clmnDef.DataType == ColumnDataType.Color)
            {
                return typeof(System.Drawing.Color);
            }
            else if (clmnDef.IsDateOrTime())
            {
                return typeof(DateTime);
            }
            else if (clmnDef.DataType == ColumnDataType.Double)
            {
                return typeof(double);
            }
            else if (clmnDef.DataType == ColumnDataType.Integer)
            {
                return typeof(int);
            }
            else if (clmnDef.DataType == ColumnDataType.Item)
            {
                return typeof(StringBuilder);
            }

            return typeof(string);
        }

        public static string ToColorString(this System.Drawing.Color c)
        {
            // Each component is padded to two hex digits, so R=10, G=255, B=0 gives "#0AFF00";
            // alpha is left out.
            return string.Format("#{0}{1}{2}", c.R.ToString("X").PadLeft(2, '0'), c.G.ToString("X").PadLeft(2, '0'), c.B.ToString("X").PadLeft(2, '0'));
        }

        public static bool IsCustom(this ColumnDef column)
        {
            // Any non-null value under "IsCustom" marks the column as custom, whatever its text.
            return column.Properties.Get("IsCustom") != null;
        }

        public static bool IsOptional(this ColumnDef column, string categoryName)
        {
            // A custom column counts as optional for every category. IsRequired has no such
            // shortcut and checks only the category's flag.
            return column.IsCustom() || column.Properties.Get(categoryName) == ColumnHelper.ColumnFlags.Optional;
        }
        public static bool IsRequired(this ColumnDef column, string categoryName)
        {
            return column.Properties.Get(categoryName) == ColumnHelper.ColumnFlags.Required;
        }
    }
}
