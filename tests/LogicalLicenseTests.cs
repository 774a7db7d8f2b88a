/*
 * Pins down how the logical-license value types merge, compare and print. Merge tests start from
 * one object, fold another into it and check both the returned changed flag and the resulting
 * fields. Compare tests check the sign against defaults, equal values, null and objects of another
 * type. The one test that reads Trace output sits in the shared service collection, so no parallel
 * test writes into the same process-wide listeners. The preselector, version-copy and
 * enhanced-phase-noise flag tests register no services and share no state.
 */
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    public class LicenseMaximumsTests
    {
        [Fact]
        public void InformationBwMaximumsMergeTakesEachLargerBandwidth()
        {
            // The merge keeps the larger of each pair. 25e6 beats 10e6 in the first field, and
            // 40e6 survives the incoming 10e6 in the second. The equal third and fourth fields
            // stay put. ToString prints them as RF first/second and IQ fourth/third.
            var ours = new InformationBwMaximums(10e6, 40e6, 10e6, 20e6);

            Assert.True(ours.UpdateWithMaxBWs(new InformationBwMaximums(25e6, 10e6, 10e6, 20e6)));
            Assert.Equal("RF:25000000/40000000 IQ:20000000/10000000", ours.ToString());
            // Folding in the defaults grows no field, so the merge reports false.
            Assert.False(ours.UpdateWithMaxBWs(new InformationBwMaximums()));
        }

        [Fact]
        public void InformationBwMaximumsCompareIsGreaterWhenAnyFieldIs()
        {
            // A default object compares equal to (10e6, 10e6, 10e6, 20e6), so those are its field
            // values as far as CompareTo sees.
            var defaults = new InformationBwMaximums();

            Assert.Equal(0, defaults.CompareTo(new InformationBwMaximums(10e6, 10e6, 10e6, 20e6)));
            // Only the fourth field differs. The default's 20e6 beats 10e6, giving 1, and loses to
            // 40e6, giving -1.
            Assert.Equal(1, defaults.CompareTo(new InformationBwMaximums(10e6, 10e6, 10e6, 10e6)));
            Assert.Equal(-1, defaults.CompareTo(new InformationBwMaximums(10e6, 10e6, 10e6, 40e6)));
            // A null, or an object of another type, ranks below, so CompareTo returns 1 rather
            // than throwing.
            Assert.Equal(1, defaults.CompareTo((object)null));
            Assert.Equal(1, defaults.CompareTo("other"));
        }

        [Fact]
        public void LicensedRegisterCountsAreRaisedToTheDefaults()
        {
            // The two-argument form sets the two counts and fills the highest values with the
            // defaults: 16/128 for State and 5/5 for Trace.
            var counts = new LicensedRegisterCountInfo(4, 2);

            Assert.Equal("State: 4/16/128, Trace: 2/5/5", counts.ToString());
            // Out-of-range inputs are lifted. Counts of -1 become 0, and a highest of -1 or 0 is
            // replaced by its default, giving the same highest values as the short form.
            Assert.Equal("State: 0/16/128, Trace: 0/5/5", new LicensedRegisterCountInfo(-1, -1, -1, 0, 0, 0).ToString());
        }

        [Fact]
        public void LicensedRegisterCountsMergeAndCompareTotalsFirst()
        {
            var counts = new LicensedRegisterCountInfo();

            // The first merge raises both counts from 0 and reports true. The identical second
            // merge changes nothing and reports false.
            Assert.True(counts.UpdateWithMaximums(new LicensedRegisterCountInfo(4, 2)));
            Assert.False(counts.UpdateWithMaximums(new LicensedRegisterCountInfo(4, 2)));
            Assert.Equal(0, counts.CompareTo(new LicensedRegisterCountInfo(4, 2)));
            // Totals decide first. 0+9 beats 8+0 even though the first count is lower, and a total
            // of 8 beats 0.
            Assert.True(new LicensedRegisterCountInfo(0, 9).CompareTo(new LicensedRegisterCountInfo(8, 0)) > 0);
            Assert.True(new LicensedRegisterCountInfo(8, 0).CompareTo(new LicensedRegisterCountInfo(0, 0)) > 0);
            Assert.Equal(1, counts.CompareTo((object)null));
        }

        [Fact]
        public void MpaPortBalanceMergeWidensTheRange()
        {
            var ours = new MpaPortBalanceInfo();

            // Merging widens the range. Imbalance 6 and maximum loss 15 lose to the defaults 8 and
            // 20, while the minimum loss -5 is lower than the default and replaces it.
            Assert.True(ours.UpdateWithMaxValues(new MpaPortBalanceInfo(6, 15, -5)));
            Assert.Equal(8.0, ours.MaxPortImbalance);
            Assert.Equal(20.0, ours.MaxExternalLoss);
            Assert.Equal(-5.0, ours.MinExternalLoss);
            Assert.False(ours.UpdateWithMaxValues(new MpaPortBalanceInfo()));
        }

        [Fact]
        public void MpaPortBalanceCompareRanksALowerMinimumHigher()
        {
            var defaults = new MpaPortBalanceInfo();

            // A lower minimum loss alone ranks the other side higher. (9, 0, 10) also ranks
            // higher, since its imbalance 9 exceeds 8 despite a smaller maximum and a larger
            // minimum.
            Assert.True(defaults.CompareTo(new MpaPortBalanceInfo(8, 20, -5)) < 0);
            Assert.True(defaults.CompareTo(new MpaPortBalanceInfo(9, 0, 10)) < 0);
            Assert.Equal(0, defaults.CompareTo((object)new MpaPortBalanceInfo()));
            Assert.Equal(1, defaults.CompareTo((object)null));
        }

        [Fact]
        public void TrueMimoMaximumsMergeAndCompareEachCount()
        {
            var ours = new TrueMimoMaximums(2, 1);

            // The compare is not antisymmetric: (2,1) and (1,2) each rank above the other, because
            // each has one larger count. (2,4) ranks above (2,1), since only its second count
            // differs and it is larger.
            Assert.Equal(1, ours.CompareTo(new TrueMimoMaximums(1, 2)));
            Assert.Equal(1, new TrueMimoMaximums(1, 2).CompareTo(ours));
            Assert.Equal(-1, ours.CompareTo(new TrueMimoMaximums(2, 4)));
            // The merge takes each larger count, 2 from ours and 4 from the other, printed as
            // first x second.
            Assert.True(ours.UpdateWithMaxInOut(new TrueMimoMaximums(1, 4)));
            Assert.Equal("2x4", ours.ToString());
            Assert.False(ours.UpdateWithMaxInOut(new TrueMimoMaximums()));
            // Even a string that matches ToString is another type, so it ranks below.
            Assert.Equal(1, ours.CompareTo((object)"2x4"));
        }
    }

    /// <summary>
    /// Trace.Listeners is process-wide, so this test runs in the non-parallel service collection to
    /// keep other tests' trace text out of the capture.
    /// </summary>
    [Collection(ServiceCollection.Name)]
    public class LicensedRegisterCountTraceTests
    {
        [Fact]
        public void CountsAboveTheirHighestAreKeptAndTraced()
        {
            LicensedRegisterCountInfo counts = null;
            // A trace count of 20 is above its highest of 16. The constructor keeps the value and
            // writes a Trace warning instead of clamping, and the State count of 4 raises no
            // warning.
            string trace = ServiceCollection.CaptureTrace(() => counts = new LicensedRegisterCountInfo(4, 20));

            Assert.Equal(20, counts.TraceNamedRegisterCount);
            Assert.Contains("Trace Named Register Count 20 should not exceed Highest 16.", trace);
            Assert.DoesNotContain("State", trace);
        }
    }

    public class PreselectorBypassHelperTests
    {
        private static PreselectorBypassHelper NewHelper()
        {
            // The arguments in order are the two band-lock numbers 2 and 3, the band start/stop
            // 3.6e9/50e9, and the lock start/stop 3.5e9/26.5e9. These match the BLock, PSBand and
            // PSLock groups of ToString.
            return new PreselectorBypassHelper(2, 3, 3.6e9, 50e9, 3.5e9, 26.5e9);
        }

        [Fact]
        public void StartAndStopUseTheLockLimitsForTheLockedBands()
        {
            PreselectorBypassHelper helper = NewHelper();

            // Bands 2 and 3 are checked against the lock start 3.5e9, so 3.55e9 passes. Band 4
            // falls back to the band start 3.6e9, and 3.55e9 fails.
            Assert.True(helper.PreselectorStartGood(2, 3.55e9));
            Assert.True(helper.PreselectorStartGood(3, 3.55e9));
            Assert.False(helper.PreselectorStartGood(4, 3.55e9));
            // Stops of locked bands use the lock stop 26.5e9, which 30e9 exceeds. Band 1 uses the
            // band stop 50e9 and passes.
            Assert.False(helper.PreselectorStopGood(2, 30e9));
            Assert.False(helper.PreselectorStopGood(3, 30e9));
            Assert.True(helper.PreselectorStopGood(1, 30e9));
        }

        [Fact]
        public void UpdateBandInfoFillsOnlyDefaultFields()
        {
            var helper = new PreselectorBypassHelper();

            // A default helper takes every field from the source and reports true; afterwards it
            // compares equal to it.
            Assert.True(helper.UpdateBandInfo(NewHelper()));
            Assert.Equal(0, helper.CompareTo(NewHelper()));
            // Fields already set are not overwritten, so a second source with different values
            // changes nothing. Merging two defaults also reports false.
            Assert.False(helper.UpdateBandInfo(new PreselectorBypassHelper(5, 6, 1, 2, 1, 2)));
            Assert.False(new PreselectorBypassHelper().UpdateBandInfo(new PreselectorBypassHelper()));
        }

        [Fact]
        public void CompareToGoesFieldByField()
        {
            PreselectorBypassHelper helper = NewHelper();

            // Only the last field differs, 26.5e9 against 27e9, so the helper ranks lower. In the
            // next line the first field, 2 against 1, decides before any larger later field.
            Assert.True(helper.CompareTo(new PreselectorBypassHelper(2, 3, 3.6e9, 50e9, 3.5e9, 27e9)) < 0);
            Assert.True(helper.CompareTo(new PreselectorBypassHelper(1, 9, 9e9, 90e9, 9e9, 90e9)) > 0);
            // The copy constructor yields a helper that compares equal through the object
            // overload.
            Assert.Equal(0, helper.CompareTo((object)new PreselectorBypassHelper(helper)));
            Assert.Equal(1, helper.CompareTo((object)null));
        }

        [Fact]
        public void ToStringNamesTheDefaultBounds()
        {
            // Default bounds print the band locks as -1 and each frequency range as 0/Max.
            Assert.Equal("BLock: -1/-1 PSBand: 0/Max PSLock: 0/Max", new PreselectorBypassHelper().ToString());
        }

        [Fact]
        public void ToStringSignsInfiniteBounds()
        {
            // Special doubles print as names: negative and positive infinity as -Inf and +Inf,
            // double.MinValue as Min, and NaN as NaN.
            var helper = new PreselectorBypassHelper(1, 1, double.NegativeInfinity, double.PositiveInfinity, double.MinValue, double.NaN);

            Assert.Equal("BLock: 1/1 PSBand: -Inf/+Inf PSLock: Min/NaN", helper.ToString());
        }
    }

    public class LogicalLicenseInfoTests
    {
        [Fact]
        public void KeepsItsOwnCopyOfTheVersion()
        {
            var version = new PhysicalLicenseVersion("2019.0815");
            var info = new LogicalLicenseInfo("WLAN", version, true, null, "W-LAN", "N9077");

            // The info holds a different PhysicalLicenseVersion object that compares equal and
            // prints the same text, so the caller's object is not shared.
            Assert.NotSame(version, info.Version);
            Assert.Equal("2019.0815", info.VersionText);
            Assert.Equal(0, version.CompareTo(info.Version));
            // A null version falls back to DefaultVersionNumber.
            Assert.Equal(PhysicalLicenseVersion.DefaultVersionNumber, new LogicalLicenseInfo("WLAN", null, false, null, "", "").VersionText);
        }
    }

    public class EpnTypeUtilTests
    {
        [Fact]
        public void IsSetNeedsEveryBitAndAreAnySetOne()
        {
            // IsSet needs every bit of the second argument in the first: All covers EP0|EP5, but
            // EP1 lacks EP2. AreAnySet needs one shared bit, which EP1 and EP2 do not have.
            Assert.True(EpnTypeUtil.IsSet(EnhancedPhaseNoiseType.All, EnhancedPhaseNoiseType.EP0 | EnhancedPhaseNoiseType.EP5));
            Assert.False(EpnTypeUtil.IsSet(EnhancedPhaseNoiseType.EP1, EnhancedPhaseNoiseType.EP1 | EnhancedPhaseNoiseType.EP2));
            Assert.True(EpnTypeUtil.AreAnySet(EnhancedPhaseNoiseType.EP1, EnhancedPhaseNoiseType.EP1 | EnhancedPhaseNoiseType.EP2));
            Assert.False(EpnTypeUtil.AreAnySet(EnhancedPhaseNoiseType.EP1, EnhancedPhaseNoiseType.EP2));
        }
    }
}
