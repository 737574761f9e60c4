/*
 * Checks that concentrations are rounded to three significant figures and kept inside a fixed
 * range, both through ConcentrationHelper and through the assay properties that store them. It
 * also checks that the judgement target survives a round trip through the assay's string property
 * bag.
 */
using System.Globalization;
using System.Threading;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class ConcentrationTests
    {
        [Fact]
        public void M10_ConcentrationsAreFormattedAndNormalized()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Format output depends on the thread culture, so en-US fixes the decimal point and
            // exponent form; the finally block puts the caller's culture back.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal("1.23e+04", ConcentrationHelper.Format(12345));
                Assert.Equal("0", ConcentrationHelper.Format(0));
                // 12345 keeps three significant figures, 1.23e4, which matches the formatted
                // string; zero is raised to the 1E-12 floor and 2E13 is cut to the 9.99E12
                // ceiling.
                Assert.Equal(12300, ConcentrationHelper.NormalizeConcentration(12345));
                Assert.Equal(1E-12, ConcentrationHelper.NormalizeConcentration(0));
                Assert.Equal(9.99E12, ConcentrationHelper.NormalizeConcentration(2E13));

                var assay = TestExperiments.Relative96().Detector_Collection[0].Assays[0];
                assay.ReferenceConcentration = 12345;
                assay.ReferenceCt = 30.5;
                assay.Judgement = NegativeJudgementTargets.Ct;
                Assert.Equal(12300, assay.ReferenceConcentration);
                Assert.Equal(30.5, assay.ReferenceCt);
                Assert.Equal("2", assay.Properties.Get("Judgement"));
                Assert.Equal(NegativeJudgementTargets.Ct, assay.Judgement);

                // Unlike NormalizeConcentration(0), assigning zero to the assay clears the value
                // to null.
                assay.ReferenceConcentration = 0;
                assay.ReferenceCt = null;
                Assert.Null(assay.ReferenceConcentration);
                Assert.Null(assay.Properties.Get("ReferenceCt"));
                // A judgement code the enum does not recognise, written straight into the property
                // bag, reads back as None.
                assay.Properties.Set("Judgement", "7");
                Assert.Equal(NegativeJudgementTargets.None, assay.Judgement);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
