/*
 * Extension methods that give each column category of a ColumnSetting its own named shortcut.
 * Every method forwards the setting to GetColumns, GetMeltColumns or GetColumnNames with one fixed
 * ColumnHelper.Categoies value and returns the result unchanged. The ColumnDef variants return
 * sequences, and the name variants return string arrays.
 */
using System.Collections.Generic;
using PellaRa.LineGene.Models;

namespace PellaRa.LineGene.Models
{
    public static class ColumnSettingExtension
    {
        /// <summary>
        /// Results are whatever GetColumns yields for the category; this layer adds no filtering
        /// and no check on setting.
        /// </summary>
        public static IEnumerable<ColumnDef> GetSampleColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.Sample);
        }

        public static IEnumerable<ColumnDef> GetAbsoluteReportColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.AbsoluteReport);
        }

        public static IEnumerable<ColumnDef> GetHRMReportColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.HRMReport);
        }

        public static IEnumerable<ColumnDef> GetSnpReportColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.SnpReport);
        }

        
        public static IEnumerable<ColumnDef> GetQueryColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.Query);
        }
        
        public static IEnumerable<ColumnDef> GetQueryCondColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.QueryCond);
        }

        public static IEnumerable<ColumnDef> GetAbsoluteReportSettingColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.AbsoluteReportSetting);
        }

        /// <summary>
        /// Unlike its neighbours, this calls GetMeltColumns, and it passes the
        /// AbsoluteReportSetting category rather than a separate melt category.
        /// </summary>
        public static IEnumerable<ColumnDef> GetMeltReportSettingColumns(this ColumnSetting setting)
        {
            return setting.GetMeltColumns(ColumnHelper.Categoies.AbsoluteReportSetting);
        }

        public static IEnumerable<ColumnDef> GetSnpReportSettingColumns(this ColumnSetting setting)
        {
            return setting.GetColumns(ColumnHelper.Categoies.SnpReportSetting);
        }

        /// <summary>
        /// Name arrays exist only for Sample, AbsoluteReport, Query, QueryCond and
        /// AbsoluteReportSetting; the HRM and SNP categories have ColumnDef shortcuts but no name
        /// shortcut.
        /// </summary>
        public static string[] SampleColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.Sample);
        }

        /// <summary>
        /// The report and report-setting name shortcuts map to the absolute categories, so they
        /// return names for AbsoluteReport and AbsoluteReportSetting, not for the HRM or SNP
        /// reports.
        /// </summary>
        public static string[] ReportColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.AbsoluteReport);
        }

        public static string[] QueryColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.Query);
        }
        
        public static string[] QueryCondColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.QueryCond);
        }

        public static string[] ReportSettingColumnNames(this ColumnSetting setting)
        {
            return setting.GetColumnNames(ColumnHelper.Categoies.AbsoluteReportSetting);
        }
    }
}
