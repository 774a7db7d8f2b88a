/*
 * Tests for InitialReleaseAttribute, which gives logical-license enum members an initial release
 * and a beta release and builds feature masks from them. The first class passes releases
 * explicitly. The second class depends on the system release of the registered license handler, so
 * it cleans the shared services before each test and runs in the shared collection. Masks are
 * cached until StaticResetHandler.ResetAll runs.
 */
using System.Threading;
using System.Threading.Tasks;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    public class InitialReleaseAttributeTests
    {
        [Fact]
        public void AvailabilityInAGivenReleaseFollowsTheInitialAndBetaReleases()
        {
            // NR5G Standard is beta in XA20 and available from XA21, and is not yet beta in XA19.
            // A None member counts as available even in the earliest release, MXA1.
            Assert.False(InitialReleaseAttribute.IsAvailableInRelease(NR5GType.Standard, FwRev.XA20));
            Assert.True(InitialReleaseAttribute.IsBetaInRelease(NR5GType.Standard, FwRev.XA20));
            Assert.True(InitialReleaseAttribute.IsAvailableInRelease(NR5GType.Standard, FwRev.XA21));
            Assert.False(InitialReleaseAttribute.IsBetaInRelease(NR5GType.Standard, FwRev.XA19));
            Assert.True(InitialReleaseAttribute.IsAvailableInRelease(NR5GType.None, FwRev.MXA1));
        }

        [Fact]
        public void FeatureMasksHoldTheMembersOfTheRelease()
        {
            Assert.Equal(WLANType.WLAN_11ABG | WLANType.WLAN_11N | WLANType.WLAN_11AC | WLANType.WLAN_WLS,
                InitialReleaseAttribute.GetCustomerFeatureMask<WLANType>(FwRev.XA11));
            Assert.Equal(FddLteAdvType.All_LteAdv, InitialReleaseAttribute.GetCustomerFeatureMask<FddLteAdvType>(FwRev.XA18_5));
            // The beta mask adds NBIoT_eMTC. Its beta release is XA18.5, while its initial release
            // is XA19.
            Assert.Equal(FddLteAdvType.All_LteAdv | FddLteAdvType.NBIoT_eMTC, InitialReleaseAttribute.GetBetaFeatureMask<FddLteAdvType>(FwRev.XA18_5));
        }

        [Fact]
        public void MaskOfANonEnumOrNonFlagsTypeIsItsDefault()
        {
            // A type that is not an enum gives 0, and GPSAType gives its None value.
            Assert.Equal(0, InitialReleaseAttribute.GetCustomerFeatureMask<int>(FwRev.XA21));
            Assert.Equal(GPSAType.None, InitialReleaseAttribute.GetBetaFeatureMask<GPSAType>(FwRev.XA21));
        }

        [Fact]
        public void InvalidReleaseNameFallsBackToMXA1()
        {
            // Unknown release names fall back to MXA1 rather than throwing.
            var attribute = new InitialReleaseAttribute("NoSuchRelease", "NoSuchBeta");

            Assert.Same(FwRev.MXA1, attribute.InitialRelease);
            Assert.Same(FwRev.MXA1, attribute.BetaRelease);
        }

        [Fact]
        public void ReleasesComeFromNamesOrVersionsAndBetaIsNeverLater()
        {
            // A version string resolves to the nearest release at or below it. A None member has
            // no initial release.
            Assert.Same(FwRev.XA19_25, new InitialReleaseAttribute("A.19.30").InitialRelease);
            Assert.Same(FwRev.XA18_5, InitialReleaseAttribute.GetBetaRelease(FddLteAdvType.NBIoT_eMTC));
            Assert.Same(FwRev.XA19, InitialReleaseAttribute.GetInitialRelease(FddLteAdvType.NBIoT_eMTC));
            Assert.Null(InitialReleaseAttribute.GetInitialRelease(FddLteAdvType.None));

            // A beta release later than the initial release is replaced by the initial one.
            // ToString shows the beta version in parentheses only when it is earlier.
            var attribute = new InitialReleaseAttribute("XA18", "XA19");
            Assert.Same(FwRev.XA18, attribute.BetaRelease);
            Assert.Equal("A.18.00", attribute.ToString());
            Assert.Equal("A.19.00(A.18.50)", new InitialReleaseAttribute("XA19", "XA18.5").ToString());
        }
    }

    [Collection(ServiceCollection.Name)]
    public class InitialReleaseSystemReleaseTests
    {
        public InitialReleaseSystemReleaseTests()
        {
            ServiceCollection.Clean();
        }

        [Fact]
        public void AvailabilityWithoutAReleaseUsesTheSystemRelease()
        {
            // With no handler registered, only None counts as available.
            Assert.False(InitialReleaseAttribute.IsAvailableInRelease(WLANType.WLAN_11N));
            Assert.True(InitialReleaseAttribute.IsAvailableInRelease(WLANType.None));

            ServiceCollection.UseFirmware("A.11.00");
            Assert.True(InitialReleaseAttribute.IsAvailableInRelease(WLANType.WLAN_11AC));
            Assert.False(InitialReleaseAttribute.IsBetaInRelease(WLANType.WLAN_11AH));
        }

        [Fact]
        public void ClearCachedDataRebuildsTheMasksForANewSystemRelease()
        {
            TestLicenseHandler handler = ServiceCollection.UseFirmware("A.10.00");
            Assert.Equal(TDSCDMAType.TDSCDMA | TDSCDMAType.HSDPA8PSK, InitialReleaseAttribute.GetCustomerFeatureMask<TDSCDMAType>());

            // Without the reset the cached TD-SCDMA masks would still show A.10.00. After it,
            // A.14.00 adds Enhanced_A, and the beta mask holds the same members.
            handler.FwVersion = "A.14.00";
            StaticResetHandler.ResetAll();
            Assert.Equal(TDSCDMAType.TDSCDMA | TDSCDMAType.HSDPA8PSK | TDSCDMAType.Enhanced_A, InitialReleaseAttribute.GetCustomerFeatureMask<TDSCDMAType>());
            Assert.Equal(TDSCDMAType.TDSCDMA | TDSCDMAType.HSDPA8PSK | TDSCDMAType.Enhanced_A, InitialReleaseAttribute.GetBetaFeatureMask<TDSCDMAType>());
        }

        /// <summary>
        /// PulseType is touched by no other test, so the preload is the first to cache it. Primed
        /// before any system release is known, its mask stays the default until the next reset.
        /// The preload starts its task on the current scheduler, so running it on a scheduler of
        /// the test's own lets the test wait for that task to end.
        /// </summary>
        [Fact]
        public async Task PreloadLogicalLicenseEnumsPrimesTheMasksOfTheSystemRelease()
        {
            var schedulers = new ConcurrentExclusiveSchedulerPair();
            await Task.Factory.StartNew(InitialReleaseAttribute.PreloadLogicalLicenseEnums,
                CancellationToken.None, TaskCreationOptions.None, schedulers.ExclusiveScheduler);
            // Complete stops the pair from accepting new work. Completion then ends only after the
            // tasks already queued on the exclusive scheduler have run, including the preload's
            // task.
            schedulers.Complete();
            await schedulers.Completion;

            ServiceCollection.UseFirmware("A.19.00");
            // Registering a release does not clear the primed mask; only the reset does.
            Assert.Equal(PulseType.None, InitialReleaseAttribute.GetCustomerFeatureMask<PulseType>());
            StaticResetHandler.ResetAll();
            Assert.Equal(PulseType.Standard | PulseType.VariableGatedAcquisition, InitialReleaseAttribute.GetCustomerFeatureMask<PulseType>());
        }
    }
}
