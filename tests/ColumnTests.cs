/*
 * Checks how column definitions are built from custom names, how names are validated, and how
 * columns parse, format and read values. ColumnHelper works on one shared static ColumnSetting.
 * WithColumns saves that setting along with both thread cultures, and installs a setting holding
 * only the SampleName column, localized as "Sample Name". It then runs the test and restores
 * everything in finally. The sample-value and cleared-names tests build their own objects instead.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using LineGene.Localization;
using PellaRa.LineGene.Commons;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    /// <summary>
    /// ColumnHelper.ColumnSetting is static: every test touching it stays in this class.
    /// </summary>
    public class ColumnTests
    {
        static void WithColumns(Action<ColumnSetting> test)
        {
            var oldSetting = ColumnHelper.ColumnSetting;
            var oldUi = Thread.CurrentThread.CurrentUICulture;
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            // Setting both cultures to en-US keeps localized names, number formats and parse
            // results fixed.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var setting = new ColumnSetting();
                var name = new ColumnDef { Name = KnownColumns.SampleName, DataType = ColumnDataType.String };
                name.SetLocalizedName("Sample Name");
                setting.Columns.Add(name);
                ColumnHelper.ColumnSetting = setting;
                test(setting);
            }
            finally
            {
                ColumnHelper.ColumnSetting = oldSetting;
                Thread.CurrentThread.CurrentUICulture = oldUi;
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        }

        [Fact]
        public void M11_CustomColumnsBecomeItemColumns()
        {
            WithColumns(setting =>
            {
                // Item02 is named while only SampleName exists. SetCustomColumns then creates
                // Item00 and Item01 for Ward and Bed, so the sample list keeps only SampleName and
                // Item01.
                setting.SetColumnNames(ColumnHelper.Categoies.Sample, new[] { "SampleName", "Item01", "Item02" });

                ColumnHelper.SetCustomColumns(new[] { "Ward", "Bed" });

                var custom = setting.Columns.Where(x => x.IsCustom()).ToArray();
                Assert.Equal(new[] { "Item00", "Item01" }, custom.Select(x => x.Name));
                Assert.Equal(new[] { "Ward", "Bed" }, custom.Select(x => x.GetLocalizedName()));
                Assert.Equal(new[] { "SampleName", "Item01" }, setting.SampleColumnNames());
                Assert.Equal(new[] { "Sample Name", "Bed" }, setting.GetSampleColumns().Select(x => x.GetLocalizedName()));

                // SetCustomColumnsNew replaces the custom columns and the sample list. Afterwards
                // SampleName has the Date type, Ward is Integer with the same name in Chinese, and
                // the Query category has no columns.
                ColumnHelper.SetCustomColumnsNew(new[] { "Ward" }, new[] { (int)ColumnDataType.Integer },
                    new[] { (int)ColumnDataType.Date }, new[] { "SampleName" });
                Assert.Equal(new[] { "SampleName" }, setting.SampleColumnNames());
                Assert.Equal(ColumnDataType.Date, setting.Columns[0].DataType);
                Assert.Equal("Ward", setting.Columns[1].GetLocalizedName(I18nHelper.ZH));
                Assert.Equal(ColumnDataType.Integer, setting.Columns[1].DataType);
                Assert.Null(setting.GetColumns(ColumnHelper.Categoies.Query));
            });
        }

        [Fact]
        public void M11_IllegalOrDuplicateColumnNamesFail()
        {
            WithColumns(setting =>
            {
                // A duplicate inside the names, or a clash with a built-in localized name such as
                // "Sample Name", throws ApplicationException with the localized duplicate message.
                // The failed calls leave Ward as the only custom column.
                ColumnHelper.SetCustomColumns(new[] { "Ward" });
                var e = Assert.Throws<ApplicationException>(() => ColumnHelper.SetCustomColumns(new[] { "Ward", "Bed", "Ward" }));
                Assert.Equal(I18nHelper.GetMessage(I18nKeys.ColumnLocalizedNameDuplicateA, "Ward"), e.Message);
                e = Assert.Throws<ApplicationException>(() => ColumnHelper.SetCustomColumns(new[] { "Sample Name" }));
                Assert.Equal(I18nHelper.GetMessage(I18nKeys.ColumnLocalizedNameDuplicateA, "Sample Name"), e.Message);
                Assert.Equal(new[] { "Ward" }, setting.Columns.Where(x => x.IsCustom()).Select(x => x.GetLocalizedName()));

                // A comma in a column name is rejected with ArgumentException.
                var a = Assert.Throws<ArgumentException>(() => setting.SetColumnNames(ColumnHelper.Categoies.Sample, new[] { "Ward,Bed" }));
                Assert.Equal("Column contains illegal characters", a.Message);
            });
        }

        [Fact]
        public void M11_CellValuesParseFormatAndPrint()
        {
            WithColumns(setting =>
            {
                var flag = new ColumnDef { DataType = ColumnDataType.Boolean };
                // Boolean parsing ignores case, and empty text reads as false.
                Assert.Equal(true, flag.Parse("YES"));
                Assert.Equal(false, flag.Parse("no"));
                Assert.Equal(false, flag.Parse(""));

                var color = new ColumnDef { DataType = ColumnDataType.Color };
                var orange = (Color)color.Parse("#FF8000");
                Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), orange.ToArgb());
                Assert.Equal("#FF8000", color.AsString(orange));
                // Three-digit colour codes double each digit, so #F80 reads as 255, 136, 0.
                Assert.Equal(Color.FromArgb(255, 136, 0).ToArgb(), ((Color)color.Parse("#F80")).ToArgb());

                var number = new ColumnDef { DataType = ColumnDataType.Double };
                number.SetLocalizedFormat("{0:0.00}");
                // Double values format through the localized format string, and text that does not
                // parse gives null. Dates print with the time, as yyyy-MM-dd HH:mm:ss.
                Assert.Equal("3.14", number.Format("3.14159"));
                Assert.Null(number.Parse("x"));
                var date = new ColumnDef { DataType = ColumnDataType.Date };
                Assert.Equal("2024-03-05 00:00:00", date.AsString(date.Parse("2024-03-05")));
            });
        }

        [Fact]
        public void M11_SampleValuesByColumnName()
        {
            var sample = new Sample("S1");
            sample.RenderSetting.BackColor = Color.FromArgb(255, 128, 0);
            // Get reads custom Item columns and built-in ones alike, with Color returned as the
            // hex of the render back colour. SampleId and Color cannot be written through Set.
            sample.Set("Item00", "Ward 3");
            sample.SampleName = "Patient";

            Assert.Equal("Ward 3", sample.Get("Item00"));
            Assert.Equal("Patient", sample.Get(KnownColumns.SampleName));
            Assert.Equal("S1", sample.Get(KnownColumns.SampleId));
            Assert.Equal("#FF8000", sample.Get(KnownColumns.Color));
            Assert.Throws<ArgumentException>(() => sample.Set(KnownColumns.SampleId, "S2"));
            Assert.Throws<ArgumentException>(() => sample.Set(KnownColumns.Color, "#000000"));
            Assert.Equal("S1", sample.SampleId);
        }

        [Fact]
        public void M11_ClearedColumnNamesGiveNoColumns()
        {
            var setting = new ColumnSetting();

            // Clearing a category's names with null makes GetColumns return null.
            setting.SetColumnNames(ColumnHelper.Categoies.Query, null);

            Assert.Null(setting.GetColumns(ColumnHelper.Categoies.Query));
        }
    }
}
