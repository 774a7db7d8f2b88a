/*
 * Tests for the shared license helpers: flag checks on GroupByEnum, parsing and comparing
 * FEATURE:VERSION license keys, and turning version text into a number and a date. None of them
 * use process-wide services, so they need no shared collection.
 */
using System;
using Agilent.SA.LicenseCommonInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    public class GroupByUtilTests
    {
        [Fact]
        public void IsSetNeedsEveryBitAndAreAnySetOne()
        {
            var value = GroupByEnum.Key | GroupByEnum.Feature;

            // IsSet needs every bit of the mask, so an empty mask (None) always counts as set.
            // AreAnySet needs just one bit.
            Assert.True(GroupByUtil.IsSet(value, GroupByEnum.Key));
            Assert.False(GroupByUtil.IsSet(value, GroupByEnum.Key | GroupByEnum.StemId));
            Assert.True(GroupByUtil.IsSet(value, GroupByEnum.None));
            Assert.True(GroupByUtil.AreAnySet(value, GroupByEnum.Key | GroupByEnum.StemId));
            Assert.False(GroupByUtil.AreAnySet(value, GroupByEnum.StemId));
        }

        [Fact]
        public void CountValuesCountsTheSetBits()
        {
            Assert.Equal(2, GroupByUtil.CountValues(GroupByEnum.Key | GroupByEnum.Feature));
            Assert.Equal(0, GroupByUtil.CountValues(GroupByEnum.None));
            // The count is of set bits; All has 31 of them.
            Assert.Equal(31, GroupByUtil.CountValues(GroupByEnum.All));
        }
    }

    public class PhysicalLicenseKeyTests
    {
        [Fact]
        public void ParsesFeatureAndVersionWithEitherSeparator()
        {
            // Blanks around either part are trimmed, and ":" or "," may separate them. The
            // fraction digits 0815 give month 08 and day 15. ToString always writes ":".
            var colon = new PhysicalLicenseKey(" N9068EM0E : 2019.0815 ");
            var comma = new PhysicalLicenseKey("N9068EM0E,2019.0815");

            Assert.Equal("N9068EM0E", colon.Feature);
            Assert.Equal("2019.0815", colon.VersionText);
            Assert.Equal(new DateTime(2019, 8, 15), colon.VersionAsDate);
            Assert.Equal(0, colon.CompareTo(comma));
            Assert.Equal("N9068EM0E:2019.0815", comma.ToString());
        }

        [Fact]
        public void MissingVersionIsTheDefaultOrTheWildcard()
        {
            // With no version the key gets DefaultVersionNumber. Passing true instead makes the
            // key match any version, written as "*".
            var plain = new PhysicalLicenseKey("EMC");
            var any = new PhysicalLicenseKey("EMC", true);

            Assert.Equal(PhysicalLicenseVersion.DefaultVersionNumber, plain.VersionText);
            Assert.False(plain.MatchAnyVersion);
            Assert.True(any.MatchAnyVersion);
            Assert.Equal("EMC:*", any.ToString());
        }

        [Fact]
        public void FeatureComparesWithoutCaseButVersionTextWithCase()
        {
            // Features compare without case, but "a" and "A" as version text still differ.
            Assert.Equal(0, new PhysicalLicenseKey("emc", "1.000").CompareTo(new PhysicalLicenseKey("EMC", "1.000")));
            Assert.True(new PhysicalLicenseKey("ABC", "1.000").CompareTo(new PhysicalLicenseKey("abd", "1.000")) < 0);
            Assert.NotEqual(0, new PhysicalLicenseKey("EMC", "a").CompareTo(new PhysicalLicenseKey("EMC", "A")));
        }
    }

    public class PhysicalLicenseVersionTests
    {
        [Fact]
        public void TextBecomesNumberAndDate()
        {
            var version = new PhysicalLicenseVersion("2019.0815");

            Assert.Equal(2019.0815, version.VersionAsDouble);
            Assert.Equal(new DateTime(2019, 8, 15), version.VersionAsDate);
        }

        [Fact]
        public void DefaultVersionDateIsTheReleaseBeforeXA19_5()
        {
            // The default date equals the feature date of XA19.25, the release just before XA19.5,
            // and both classes expose the same value.
            Assert.Equal(new DateTime(2017, 5, 25), PhysicalLicenseVersion.DefaultVersionDate);
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionDate, PhysicalLicenseKey.DefaultVersionDate);
        }

        [Fact]
        public void NumbersOutsideTheDateRangeGetTheDefaultDate()
        {
            // Year 1 and month 13 cannot form a date, so both fall back to the default date.
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionDate, new PhysicalLicenseVersion("1.000").VersionAsDate);
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionDate, new PhysicalLicenseVersion("2019.1315").VersionAsDate);
        }

        [Fact]
        public void DayPastTheEndOfItsMonthFallsBackToTheDefaultDate()
        {
            // The month and day are checked against the year's calendar: day 31 of month 02 falls
            // back, while day 29 of month 02 in a leap year is kept.
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionDate, new PhysicalLicenseVersion("2019.0231").VersionAsDate);
            Assert.Equal(new DateTime(2020, 2, 29), new PhysicalLicenseVersion("2020.0229").VersionAsDate);
        }

        [Fact]
        public void WildcardAndTextAreNotNumbers()
        {
            // The wildcard and plain text give VersionNotANumber and the default date. Blank text
            // becomes the default version number.
            Assert.Equal(PhysicalLicenseVersion.VersionNotANumber, new PhysicalLicenseVersion("*").VersionAsDouble);
            Assert.Equal(PhysicalLicenseVersion.VersionNotANumber, PhysicalLicenseVersion.VersionStringToDouble("abc"));
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionDate, PhysicalLicenseVersion.VersionStringToDate("*"));
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionNumber, new PhysicalLicenseVersion("  ").VersionText);
        }

        [Fact]
        public void ComparesByDateThenNumberThenText()
        {
            // Dates are compared first, then numbers (1.025 below 1.1), then plain text ("abc"
            // below "abd"). Surrounding blanks do not matter.
            Assert.True(new PhysicalLicenseVersion("2018.0101").CompareTo(new PhysicalLicenseVersion("2019.0101")) < 0);
            Assert.True(new PhysicalLicenseVersion("1.025").CompareTo(new PhysicalLicenseVersion("1.1")) < 0);
            Assert.True(new PhysicalLicenseVersion("abc").CompareTo(new PhysicalLicenseVersion("abd")) < 0);
            Assert.Equal(0, new PhysicalLicenseVersion("1.5").CompareTo(new PhysicalLicenseVersion(" 1.5 ")));
        }
    }
}
