/*
 * Exercises the validation of percentage and amount text and the downline sums directly on the
 * model, a level and a person, with no form or driver.
 */
using System;
using AldeZo;
using Xunit;

namespace VELVEFEN.Tests
{
    // the rules that the dialogs and the downline rest on
    public class FRNMLMModelTests
    {
        [Fact]
        public void percentagesAreAtMostTwoDigitsBeforeThePointOrOneHundred()
        {
            TALLALORModel mdl = new TALLALORModel();
            // 10. with a trailing point passes, while 101 and three digits before the point fail.
            foreach (string ok in new string[] { "100", "99", "2.5", "0.25", "10." })
                Assert.True(mdl.isValidPercentage(ok), ok);
            foreach (string bad in new string[] { "", "101", "123.4", "1.2.3", "5%", "-5", "abc" })
                Assert.False(mdl.isValidPercentage(bad), bad);
        }

        [Fact]
        public void amountsAreDigitsWithOnePointAtMost()
        {
            TALLALORModel mdl = new TALLALORModel();
            Assert.True(mdl.isValidAmount("1234.56"));
            Assert.False(mdl.isValidAmount(""));
            Assert.False(mdl.isValidAmount("12.3.4"));
            Assert.False(mdl.isValidAmount("1,000"));

            FRNMLMPerson per = new FRNMLMPerson((FRNMLMLevel)null);
            // Sales text is kept to two decimals, so 1234.567 reads as 1234.57, and invalid text
            // such as 12a leaves the last value.
            per.salesStr = "1234.567";
            Assert.Equal(1234.57, per.sales);
            per.salesStr = "12a";
            Assert.Equal(1234.57, per.sales);
        }

        [Fact]
        public void levelPercentageTextIsReadAndAnInvalidOneIsIgnored()
        {
            FRNMLMLevel lvl = new FRNMLMLevel();
            lvl.percentageStr = "2.5";
            Assert.Equal(2.5f, lvl.percentage);
            // 250 is over 100, so the level keeps 2.5.
            lvl.percentageStr = "250";
            Assert.Equal(2.5f, lvl.percentage);
        }

        [Fact]
        public void aLevelWithoutAPercentageGivesNothingGrossOrNet()
        {
            TALLALORModel mdl = new TALLALORModel();
            FRNMLMLevel first = new FRNMLMLevel();
            first.percentageStr = "10";
            mdl.addLevel(first, null);
            // The root is taken from the model's getPersonAt(1) after the first level is added;
            // per joins it with 1000 at 10%, giving 100.
            FRNMLMPerson root = (FRNMLMPerson)mdl.getPersonAt(1)[0];
            FRNMLMPerson per = new FRNMLMPerson(first);
            per.salesStr = "1000";
            mdl.addPerson(per, root);
            Assert.Equal(100, root.downLine);

            // A percentage of 0 drops the downline to 0.
            first.percentageStr = "0";
            Assert.Equal(0, root.downLine);

            // Net with a net percentage of 0 keeps the downline at 0 even after 10% is set back,
            // and per follows the level to net.
            first.isGross = false;
            first.netPercentageStr = "0";
            first.percentageStr = "10";
            Assert.False(per.isGross);
            Assert.Equal(0, root.downLine);
        }
    }
}
