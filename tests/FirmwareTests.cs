/*
 * Unit tests for firmware revision parsing and ordering, for the release catalog lookups, for the
 * system release taken from the registered license handler, and for the table that maps feature
 * dates to enhancement levels. Classes in the ServiceCollection collection change process-wide
 * state: the default revision, registered services and cached static values. xUnit runs such
 * classes one at a time. Each of them either cleans that state first or restores it afterwards.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    public class FirmwareVersionIdentifierTests
    {
        [Fact]
        public void ParseRevisionSplitsOnDotUnderscoreAndSpace()
        {
            string generation, devId;
            int major, minor;
            // The leading blank and the word after the space have no effect on the result.
            // Lowercase "b" becomes generation "B", 12 and 34 become major and minor, and "dev" is
            // taken from after the underscore.
            FirmwareVersionIdentifier.ParseRevision(" b.12.34_dev extra", out generation, out major, out minor, out devId);

            Assert.Equal("B", generation);
            Assert.Equal(12, major);
            Assert.Equal(34, minor);
            Assert.Equal("dev", devId);
            Assert.Equal("B.12.34_dev", new FirmwareVersionIdentifier("b.12.34_dev").VersionText);
        }

        [Fact]
        public void ParseRevisionKeepsTheDefaultsForMissingOrInvalidParts()
        {
            // A part that is missing or fails to parse keeps its value from the default A.01.00.
            // "AB" is not one letter, so A stays while 07 is taken. "x" leaves major 01, and "y"
            // leaves minor 00.
            Assert.Equal("A.01.00", new FirmwareVersionIdentifier(null).VersionText);
            Assert.Equal("A.07.00", new FirmwareVersionIdentifier("AB.07").VersionText);
            Assert.Equal("B.01.05", new FirmwareVersionIdentifier("B.x.05").VersionText);
            Assert.Equal("B.03.00", new FirmwareVersionIdentifier("B.03.y").VersionText);
        }

        [Fact]
        public void IsValidNeedsALetterAndTwoNumbers()
        {
            // IsValid is stricter than the constructor: it rejects a leading blank, which parsing
            // tolerates. It accepts a lowercase letter and a development id.
            Assert.True(FirmwareVersionIdentifier.IsValid("a.01.02_x"));
            Assert.False(FirmwareVersionIdentifier.IsValid("A.01"));
            Assert.False(FirmwareVersionIdentifier.IsValid("AB.01.02"));
            Assert.False(FirmwareVersionIdentifier.IsValid("1.01.02"));
            Assert.False(FirmwareVersionIdentifier.IsValid("A.x.02"));
            Assert.False(FirmwareVersionIdentifier.IsValid(" A.01.02"));
        }

        [Fact]
        public void CompareToOrdersByNumbersThenDevelopmentIdThenGeneration()
        {
            var a0300 = new FirmwareVersionIdentifier("A.03.00");

            // A string argument is parsed before comparing. Major is weighed before minor, so
            // A.02.99 is older than A.03.00.
            Assert.True(a0300.CompareTo(new FirmwareVersionIdentifier("A.12.00")) < 0);
            Assert.True(a0300.CompareTo("A.02.99") > 0);
            Assert.Equal(0, a0300.CompareTo("A.03.00"));
            // With equal numbers, a development id makes the version newer, in both directions.
            Assert.True(new FirmwareVersionIdentifier("A.03.00_x").CompareTo(a0300) > 0);
            Assert.True(a0300.CompareTo(new FirmwareVersionIdentifier("A.03.00_x")) < 0);
            // B.01.00 ranks above A.03.00, so a higher generation outweighs lower numbers.
            Assert.True(new FirmwareVersionIdentifier("B.01.00").CompareTo(a0300) > 0);
            // A null argument gives exactly -1, not just a negative value.
            Assert.Equal(-1, a0300.CompareTo(null));
        }

        [Fact]
        public void AliasedGenerationsCompareAsGenerationA()
        {
            // W compares as generation A, so W.02.00 sits between A.02.00 and A.03.00 and below
            // every B version.
            var w0200 = new FirmwareVersionIdentifier("W.02.00");

            Assert.True(w0200.CompareTo(new FirmwareVersionIdentifier("A.03.00")) < 0);
            Assert.True(w0200.CompareTo(new FirmwareVersionIdentifier("A.02.00")) > 0);
            Assert.True(w0200.CompareTo(new FirmwareVersionIdentifier("B.01.00")) < 0);
        }

        [Fact]
        public void OutOfOrderRangeComparesAsNewer()
        {
            // The second and third arguments give a range. A version inside it, such as A.05.50,
            // compares as older than this A.01.00, so the result is 1. At the upper end, A.06.00,
            // the plain order returns and gives -1. With no upper end the range has no effect.
            var withRange = new FirmwareVersionIdentifier("A.01.00", "A.05.00", "A.06.00");

            Assert.Equal(1, withRange.CompareTo(new FirmwareVersionIdentifier("A.05.50")));
            Assert.Equal(-1, withRange.CompareTo(new FirmwareVersionIdentifier("A.06.00")));
            Assert.Equal(-1, new FirmwareVersionIdentifier("A.01.00", "A.05.00", null).CompareTo(new FirmwareVersionIdentifier("A.05.50")));
        }
    }

    [Collection(ServiceCollection.Name)]
    public class FirmwareDefaultRevisionTests
    {
        [Fact]
        public void SetDefaultRevisionChangesTheDefaultsOfLaterParses()
        {
            try
            {
                // The default supplies every part that fails to parse, so an empty string yields
                // the whole default, including its development id.
                FirmwareVersionIdentifier.SetDefaultRevision("C.02.03_d");
                Assert.Equal("C.02.03_d", new FirmwareVersionIdentifier("").VersionText);

                // Text that is not a revision leaves the previous default in place. "Q.05"
                // therefore takes minor 03 and id "d" from C.02.03_d.
                FirmwareVersionIdentifier.SetDefaultRevision("not a revision");
                Assert.Equal("Q.05.03_d", new FirmwareVersionIdentifier("Q.05").VersionText);
            }
            finally
            {
                // The default is process-wide, so the finally restores A.01.00 with an empty id
                // even when an assertion fails. The last assertion relies on this.
                FirmwareVersionIdentifier.SetDefaultRevision("A", 1, 0, string.Empty);
            }
            Assert.Equal("A.01.00", new FirmwareVersionIdentifier("").VersionText);
        }
    }

    public class FwRevTests
    {
        [Fact]
        public void FindFwReleaseGivesTheClosestReleaseAtOrBelow()
        {
            // A.19.30 is not itself a release, so the lookup returns the nearest catalog entry at
            // or below it. Assert.Same shows that this is the shared static instance, not a copy.
            FwRev release = FwRev.FindFwRelease("A.19.30");

            Assert.Same(FwRev.XA19_25, release);
            Assert.Equal("XA19.25", release.Name);
            Assert.Equal("A.19.25", release.VersionText);
            Assert.Equal(new DateTime(2017, 5, 25), release.FeatureContentDate);
        }

        [Fact]
        public void FindFwReleaseMatchesExactlyAndByGeneration()
        {
            Assert.Same(FwRev.XA14, FwRev.FindFwRelease("A.14.00"));
            // The E-generation version finds its own E release, and A.99.00 resolves to PXE1 as
            // the nearest release at or below it.
            Assert.Same(FwRev.XM_Beagle2_4FD, FwRev.FindFwRelease("E.14.25"));
            Assert.Same(FwRev.PXE1, FwRev.FindFwRelease("A.99.00"));
        }

        [Fact]
        public void FindFwReleaseGivesTheEarliestForUnknownVersions()
        {
            Assert.Same(FwRev.MXA1, FwRev.FindFwRelease(""));
            // The cast chooses the FirmwareVersionIdentifier overload. A null version, an empty
            // string and a version below every release all give MXA1.
            Assert.Same(FwRev.MXA1, FwRev.FindFwRelease((FirmwareVersionIdentifier)null));
            Assert.Same(FwRev.MXA1, FwRev.FindFwRelease("A.00.50"));
        }

        [Fact]
        public void FindPriorReleaseGivesTheReleaseStrictlyBefore()
        {
            // The prior release is strictly earlier than the given one. XA19.25 comes just before
            // XA19.5, and a null release gives MXA1.
            Assert.Same(FwRev.XA19_25, FwRev.FindPriorRelease(FwRev.XA19_5));
            Assert.Same(FwRev.MXA1, FwRev.FindPriorRelease(FwRev.MXA3));
            Assert.Same(FwRev.MXA1, FwRev.FindPriorRelease(null));
        }

        [Fact]
        public void ReleasesAreFoundByNameWithoutCase()
        {
            FwRev release;

            // Names match without regard to case. A failed lookup sets the out value to null, and
            // a blank or null name returns false rather than throwing.
            Assert.True(FwRev.TryFindFwReleaseByName("xa19.25", out release));
            Assert.Same(FwRev.XA19_25, release);
            Assert.False(FwRev.TryFindFwReleaseByName("XA99", out release));
            Assert.Null(release);
            Assert.False(FwRev.TryFindFwReleaseByName(" ", out release));
            Assert.True(FwRev.FwReleaseNameExists("beagle2.1"));
            Assert.False(FwRev.FwReleaseNameExists(null));
        }

        [Fact]
        public void ToStringAddsTheFeatureDate()
        {
            // The text is the version, a comma and a space, then the feature date in the current
            // culture's short date format.
            Assert.Equal("A.19.25, " + new DateTime(2017, 5, 25).ToShortDateString(), FwRev.XA19_25.ToString());
        }
    }

    [Collection(ServiceCollection.Name)]
    public class SystemFwRevTests
    {
        [Fact]
        public void SystemReleaseFollowsTheRegisteredHandlerAfterAReset()
        {
            // After the clean, no license handler is registered, so there is no system release.
            ServiceCollection.Clean();
            Assert.Null(FwRev.GetSystemFwRev());

            TestLicenseHandler handler = ServiceCollection.UseFirmware("A.19.30");
            Assert.Same(FwRev.XA19_25, FwRev.GetSystemFwRev());

            // The system release is cached, so changing the handler's version alone has no effect.
            // Only ResetAll, which runs the registered reset callbacks, lets A.22.00 be read and
            // map to PXE1.
            handler.FwVersion = "A.22.00";
            Assert.Same(FwRev.XA19_25, FwRev.GetSystemFwRev());
            StaticResetHandler.ResetAll();
            Assert.Same(FwRev.PXE1, FwRev.GetSystemFwRev());
        }
    }

    [Collection(ServiceCollection.Name)]
    public class EnhancementVersionToLevelTableTests
    {
        public EnhancementVersionToLevelTableTests()
        {
            // Every test gets fresh state and a system release of XA19.25. Add compares releases
            // against it.
            ServiceCollection.Clean();
            ServiceCollection.UseFirmware("A.19.30");
        }

        [Fact]
        public void AddIgnoresAReleaseNewerThanTheSystemOne()
        {
            // XA21 is newer than the system release, so only the XA14 entry is kept. Dates before
            // XA14's feature date get the default 0, and dates from it up to DateTime.MaxValue get
            // 2.
            var table = new EnhancementVersionToLevelTable("EMC");
            table.Add(2, FwRev.XA14, null);
            table.Add(5, FwRev.XA21, null);

            Assert.Equal(1, table.Count);
            Assert.Equal(0, table.GetLevel(FwRev.XA13.FeatureContentDate));
            Assert.Equal(2, table.GetLevel(FwRev.XA14.FeatureContentDate));
            Assert.Equal(2, table.GetLevel(DateTime.MaxValue));
        }

        [Fact]
        public void AddOfABetaLicenseIsGatedByTheBetaRelease()
        {
            var table = new EnhancementVersionToLevelTable("NR5G");
            // For a beta license the third argument gates the entry. XA19.10 is not newer than the
            // system release, so level 1 is stored at XA21's date. XA19.5 and XA21 are newer, so
            // levels 2 and 3 are dropped.
            table.Add(1, FwRev.XA21, FwRev.XA19_10, isBetaLicense: true);
            table.Add(2, FwRev.XA21, FwRev.XA19_5, isBetaLicense: true);
            table.Add(3, null, FwRev.XA21, doDebugOutput: true, isBetaLicense: true);

            Assert.Equal(1, table.GetLevel(FwRev.XA21.FeatureContentDate));
            Assert.Equal(0, table.GetLevel(FwRev.XA20.FeatureContentDate));
        }

        [Fact]
        public void AddWithoutAReleaseRaisesTheDefaultLevel()
        {
            // Add with no release raises the default to 4. The -3 entry at XA14 then reads as 4,
            // so no date gives a level below the default.
            var table = new EnhancementVersionToLevelTable("BW", 1);
            table.Add(-3, FwRev.XA14, null);
            table.Add(4, null, null);

            Assert.Equal(4, table.DefaultLevel);
            Assert.Equal(4, table.GetLevel(DateTime.MinValue));
            Assert.Equal(4, table.GetLevel(FwRev.XA14.FeatureContentDate));
        }

        [Fact]
        public void MergeRaisesLevelsAndReportsAChange()
        {
            var ours = new EnhancementVersionToLevelTable("EMC");
            ours.Add(2, FwRev.XA12, null);
            var theirs = new EnhancementVersionToLevelTable("EMC", 1);
            theirs.Add(3, FwRev.XA12, null);
            theirs.Add(4, FwRev.XA16, null);

            // Merge keeps the larger value in each place: the default goes from 0 to 1, XA12 from
            // 2 to 3, and XA16 is added at 4. It returns true only on a change, and the other
            // table is left as it was.
            Assert.True(ours.Merge(theirs));
            Assert.Equal(1, ours.DefaultLevel);
            Assert.Equal(3, ours.GetLevel(FwRev.XA12.FeatureContentDate));
            Assert.Equal(4, ours.GetLevel(FwRev.XA16.FeatureContentDate));
            Assert.False(ours.Merge(theirs));
            Assert.Equal(1, theirs.DefaultLevel);
        }

        [Fact]
        public void LevelsAreCorrectedToAlwaysIncreaseAndSummarized()
        {
            // The XA14 entry of 1 is raised to the 2 of the earlier XA12 entry, so levels never
            // fall over time. int.MaxValue prints as "Max", and ToString puts the table name in
            // front of the summary.
            var table = new EnhancementVersionToLevelTable("PN");
            table.Add(2, FwRev.XA12, null);
            table.Add(1, FwRev.XA14, null);
            table.Add(int.MaxValue, FwRev.XA16, null);

            string expected = string.Format("Default=0, {0} = 2, {1} = 2, {2} = Max",
                FwRev.XA12.FeatureContentDate.ToShortDateString(),
                FwRev.XA14.FeatureContentDate.ToShortDateString(),
                FwRev.XA16.FeatureContentDate.ToShortDateString());
            Assert.Equal(expected, table.GetLevelSummary());
            Assert.Equal("PN, " + expected, table.ToString());
        }
    }
}
