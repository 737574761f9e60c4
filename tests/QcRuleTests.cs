/*
 * Checks the default quality-control rules from KnownQcRules: a rule's value appears in its
 * description in English, Chinese and Japanese, only editable rules accept a new value and only as
 * a number, and an unknown rule id throws. Descriptions are read through a helper that switches
 * the thread's UI culture and then restores it.
 */
using System;
using System.Globalization;
using System.Threading;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class QcRuleTests
    {
        /// <summary>
        /// The finally block puts back the previous UI culture even when the lookup throws, so
        /// later code on the thread keeps its culture.
        /// </summary>
        static string DescriptionIn(string culture, QcRule rule)
        {
            var old = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            try
            {
                return KnownQcRules.GetFullDescription(rule);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = old;
            }
        }

        [Fact]
        public void M12_DefaultRulesDescribeAndEditTheirValues()
        {
            // Pins the formatting culture so the decimal text "35.5" does not depend on the
            // machine's settings.
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var nc = KnownQcRules.GetDefaultRule(KnownQcRules.NcAmp);
                Assert.Equal(38, nc.Value);
                Assert.Equal("Negative control with a Ct less than 38", DescriptionIn("en-US", nc));
                Assert.Equal("阴性控制Ct小于 38", DescriptionIn("zh-CN", nc));
                Assert.Equal("基準値以下の陰性コントロール(N) 38", DescriptionIn("ja-JP", nc));
                Assert.True(KnownQcRules.CanEditValue(nc));
                Assert.True(KnownQcRules.SetRuleValue(nc, "35.5"));
                // Text that is not a number is rejected, and the next assertion shows that 35.5 is
                // kept.
                Assert.False(KnownQcRules.SetRuleValue(nc, "abc"));
                Assert.Equal("Negative control with a Ct less than 35.5", DescriptionIn("en-US", nc));

                // This rule displays N/A and is read-only: setting "30" fails and the stored value
                // stays 999.
                var unk = KnownQcRules.GetDefaultRule(KnownQcRules.UnkNoAmp);
                Assert.Equal("N/A", unk.DisplayValue);
                Assert.False(KnownQcRules.CanEditValue(unk));
                Assert.False(KnownQcRules.SetRuleValue(unk, "30"));
                Assert.Equal(999, unk.Value);
                Assert.Equal("Unknown without a Ct", DescriptionIn("en-US", unk));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }
        }

        [Fact]
        public void M12_UnknownRuleIdFails()
        {
            var e = Assert.Throws<ApplicationException>(() => KnownQcRules.GetDefaultRule("XYZ"));
            Assert.Equal("Unknown ruleId 'XYZ'", e.Message);
        }
    }
}
