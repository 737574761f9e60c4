/*
 * Maintains the custom columns inside one static ColumnSetting and keeps each category's column
 * list consistent with them. A caller must assign ColumnSetting before using AllColumns or either
 * SetCustomColumns variant, because both use it directly. Each replacement first rejects duplicate
 * localized names. It then removes every existing custom column and adds new ones named Item00,
 * Item01 and so on. Finally it prunes every category in AllCategoryNames so that each lists only
 * names still present in Columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineGene.Localization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    public static class ColumnHelper
    {
        /// <summary>
        /// These are the category keys under which ColumnSetting stores its comma-joined column
        /// name lists, and AllCategoryNames returns all eight of them.
        /// </summary>
        public struct Categoies
        {
            public static readonly String Sample = "Sample";
            public static readonly String AbsoluteReport = "Report";
            public static readonly String HRMReport = "HRMReport";
            public static readonly String SnpReport = "SnpReport";
            public static readonly String Query = "Query";
            public static readonly String QueryCond = "QueryCond";
            public static readonly String AbsoluteReportSetting = "ReportSetting";
            public static readonly String SnpReportSetting = "SnpReportSetting";
        }

        public struct ColumnFlags
        {
            public static readonly String Required = "1";
            public static readonly String Optional = "2";
        }

        private static ColumnSetting _columnSetting;

        public static string[] AllCategoryNames
        {
            get
            {
                // A fresh array is built on each call, so a caller may change the returned array
                // without affecting later calls.
                return new string[]{
                    Categoies.Sample,
                    Categoies.AbsoluteReport,
                    Categoies.HRMReport,
                    Categoies.SnpReport,
                    Categoies.Query,
                    Categoies.QueryCond,
                    Categoies.AbsoluteReportSetting,
                    Categoies.SnpReportSetting,
                };
            }
        }

        public static IEnumerable<ColumnDef> AllColumns
        {
            get { return ColumnSetting.Columns; }
        }

        public static ColumnSetting ColumnSetting
        {
            get { return _columnSetting; }
            set { _columnSetting = value; }
        }

        /// <summary>
        /// Replaces all custom columns with one per entry of localizedNames, in order, and leaves
        /// non-custom columns in place; every exception here is thrown before Columns is changed.
        /// </summary>
        public static void SetCustomColumns(string[] localizedNames)
        {
            // The pairwise check is quadratic in the number of names: {"A","B","A"} throws for "A"
            // when i = 0 and j = 2.
            for (int i = 0; i < localizedNames.Length; i++)
            {
                for (int j = i + 1; j < localizedNames.Length; j++)
                    if (localizedNames[i] == localizedNames[j])
                        throw new ApplicationException(I18nHelper.GetMessage(I18nKeys.ColumnLocalizedNameDuplicateA, localizedNames[i]));
            }

            // Custom columns are skipped because they are about to be removed, so reusing a
            // current custom name is allowed, but clashing with a built-in column's localized name
            // is not.
            foreach (ColumnDef column in ColumnSetting.Columns)
            {
                if (column.IsCustom()) continue;
                if (localizedNames.Any(x => column.GetLocalizedName() == x))
                    throw new ApplicationException(I18nHelper.GetMessage(I18nKeys.ColumnLocalizedNameDuplicateA, column.GetLocalizedName()));
            }

            // The list is materialized with ToArray so that removal does not happen while Columns
            // is still being enumerated.
            var customColumns = ColumnSetting.Columns.Where(x => x.IsCustom()).ToArray();
            foreach (var col in customColumns)
                ColumnSetting.Columns.Remove(col);

            if (localizedNames != null && localizedNames.Length > 0)
            {
                for (int i = 0; i < localizedNames.Length; i++)
                {
                    ColumnDef col = new ColumnDef();
                    col.Properties.Set("IsCustom", true.ToString());
                    // The name depends only on position: index 3 gives "Item03" and index 100
                    // gives "Item100". A category entry "ItemNN" therefore points at whichever new
                    // column now has that index.
                    col.Name = string.Format("Item{0:00}", i);
                    col.SetLocalizedName(localizedNames[i]);
                    col.DataType = ColumnDataType.String;
                    ColumnSetting.Columns.Add(col);
                }
            }
            // Drops names that no longer match any column; for example, a category listing
            // "Item04" loses that entry after only three names are supplied.
            foreach (var categoryName in AllCategoryNames)
            {
                string[] columnNames = ColumnSetting.GetColumnNames(categoryName);
                columnNames = columnNames.Where(x => ColumnSetting.Columns.Any(y => y.Name == x)).ToArray();
                ColumnSetting.SetColumnNames(categoryName, columnNames);
            }
        }

        /// <summary>
        /// Follows the same flow as SetCustomColumns, but each new column takes its type from
        /// dataType[i] and its localized name under both "zh" and "en". Existing non-custom columns
        /// can also have their DataType overwritten. dataType must be at least as long as
        /// localizedNames, and requiredDataType at least as long as requiredDataName, because each
        /// pair is indexed in parallel.
        /// </summary>
        public static void SetCustomColumnsNew(string[] localizedNames, int[] dataType, int[] requiredDataType, string[] requiredDataName)
        {
            for (int i = 0; i < localizedNames.Length; i++)
            {
                for (int j = i + 1; j < localizedNames.Length; j++)
                    if (localizedNames[i] == localizedNames[j])
                        throw new ApplicationException(I18nHelper.GetMessage(I18nKeys.ColumnLocalizedNameDuplicateA, localizedNames[i]));
            }

            foreach (ColumnDef column in ColumnSetting.Columns)
            {
                if (column.IsCustom()) continue;
                if (localizedNames.Any(x => column.GetLocalizedName() == x))
                    throw new ApplicationException(I18nHelper.GetMessage(I18nKeys.ColumnLocalizedNameDuplicateA, column.GetLocalizedName()));
            }

            var customColumns = ColumnSetting.Columns.Where(x => x.IsCustom()).ToArray();
            foreach (var col in customColumns)
                ColumnSetting.Columns.Remove(col);

            // For each remaining column whose Name equals requiredDataName[i], the int
            // requiredDataType[i] is cast to ColumnDataType; if a name appears twice, the later
            // index wins.
            foreach(ColumnDef columnDef in ColumnSetting.Columns)
            {
                for(int i=0;i<requiredDataName.Length;i++)
                {
                    if(requiredDataName[i].Equals(columnDef.Name))
                    {
                        columnDef.DataType = (ColumnDataType)requiredDataType[i];
                    }
                }
            }

            if (localizedNames != null && localizedNames.Length > 0)
            {
                for (int i = 0; i < localizedNames.Length; i++)
                {
                    ColumnDef col = new ColumnDef();
                    col.Properties.Set("IsCustom", true.ToString());
                    col.Name = string.Format("Item{0:00}", i);
                    col.SetLocalizedName(localizedNames[i],"zh");
                    col.SetLocalizedName(localizedNames[i], "en");
                    col.DataType = (ColumnDataType)dataType[i];
                    ColumnSetting.Columns.Add(col);
                }
            }
            foreach (var categoryName in AllCategoryNames)
            {
                string[] columnNames = ColumnSetting.GetColumnNames(categoryName);
                columnNames = columnNames.Where(x => ColumnSetting.Columns.Any(y => y.Name == x)).ToArray();
                ColumnSetting.SetColumnNames(categoryName, columnNames);
            }
        }
    }
}
