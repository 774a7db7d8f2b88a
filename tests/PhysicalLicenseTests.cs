/*
 * Covers the physical-license records: merging one definition into another, state summaries and
 * active states, feature-data lookup through the registered IFeatureToFeatureData table, bundle
 * entries, and the OS and hardware-access flag helpers. Merge tests build two PhysicalLicenseInfo
 * objects that differ in one field and check the returned changed flag, so a false result also
 * pins which differences block a merge. The lookup tests share the service collection and clear
 * the services first. The table is found through the process-wide InstrumentServiceProvider, and
 * the test table counts how often it is asked.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    public class PhysicalLicenseInfoTests
    {
        /// <summary>
        /// Builds an info for feature EMC under key KEY with description EMI, not transportable and
        /// with no expiration. The version, state, UI flags and enhancement level vary per test.
        /// </summary>
        private static PhysicalLicenseInfo NewInfo(string version = "1.000", PhysicalLicenseState state = PhysicalLicenseState.Available,
            EnablesUiType enablesUi = EnablesUiType.Winforms, int level = 1)
        {
            return new PhysicalLicenseInfo("KEY", "EMC", "ID1", version, state, null, "EMI", false, enablesUi, level);
        }

        /// <summary>
        /// A license definition that is also a PhysicalLicenseInfo, as merging requires.
        /// </summary>
        private class CreationInfo : PhysicalLicenseInfo, IPhysicalLicenseCreationInfo
        {
            /// <summary>
            /// Version 2019.0815 and level 0 are fixed, so any other level the merge ends with must
            /// come from the table handed in.
            /// </summary>
            public CreationInfo(EnablesUiType enablesUi, EnhancementVersionToLevelTable levels)
                : base("KEY", "EMC", "ID1", "2019.0815", PhysicalLicenseState.NotValidated, null, "EMI", false, enablesUi, 0)
            {
                m_levels = levels;
            }

            private readonly EnhancementVersionToLevelTable m_levels;
            /// <summary>
            /// The explicit implementation exposes the table only through the interface. The base
            /// object keeps its own EnhancementLevel of 0.
            /// </summary>
            EnhancementVersionToLevelTable IPhysicalLicenseCreationInfo.EnhancementLevel { get { return m_levels; } }
            public bool IsLicenseBundle { get { return false; } }
            public bool IsModelBasedBundle { get { return false; } }
            public bool AvailableOnThisOS { get { return true; } }
            /// <summary>
            /// CreateInstance and CompareTo throw, so the passing merge test also shows that the
            /// merge path calls neither.
            /// </summary>
            public IPhysicalLicense CreateInstance(ILicenseHandler licenseHandler, string installedLicenseVersion) { throw new NotSupportedException(); }
            public int CompareTo(object obj) { throw new NotSupportedException(); }
        }

        [Fact]
        public void MergeDefinitionRaisesTheLevelAndAddsUiBits()
        {
            PhysicalLicenseInfo info = NewInfo();

            // Merging raises the level from 1 to 3 and ORs Wpf into Winforms, giving WfmWpf. A
            // later level 2 is lower, so nothing changes and false comes back.
            Assert.True(info.MergeDefinition(NewInfo(enablesUi: EnablesUiType.Wpf, level: 3)));
            Assert.Equal(3, info.EnhancementLevel);
            Assert.Equal(EnablesUiType.WfmWpf, info.EnablesUI);
            Assert.False(info.MergeDefinition(NewInfo(level: 2)));
            Assert.Equal(3, info.EnhancementLevel);
        }

        [Fact]
        public void MergeDefinitionNeedsTheSameFeatureAndVersion()
        {
            PhysicalLicenseInfo info = NewInfo();

            // A different version blocks the merge even with a higher level, as does the feature
            // name emc against EMC, so the level stays 1.
            Assert.False(info.MergeDefinition(NewInfo(version: "2.000", level: 5)));
            Assert.False(info.MergeDefinition(new PhysicalLicenseInfo("KEY", "emc", "ID1", "1.000", PhysicalLicenseState.Available, null, "", false, EnablesUiType.All, 5)));
            Assert.Equal(1, info.EnhancementLevel);
        }

        [Fact]
        public void MergeDefinitionOfACreationInfoTakesTheLevelAtTheKeysDate()
        {
            var info = new PhysicalLicenseInfo("KEY", "EMC", "ID1", "2019.0815", PhysicalLicenseState.Available, null, "EMI", false, EnablesUiType.None, 0);
            // The merge takes level 4 from this table rather than the creation info's own level 0,
            // and adds its Wpf flag to the empty UI set.
            var levels = new EnhancementVersionToLevelTable("EMC", 1);
            levels.Add(4, null, null);

            Assert.True(info.MergeDefinition((IPhysicalLicenseCreationInfo)new CreationInfo(EnablesUiType.Wpf, levels)));
            Assert.Equal(4, info.EnhancementLevel);
            Assert.Equal(EnablesUiType.Wpf, info.EnablesUI);
            // The creation info's version 2019.0815 differs from the 1.000 of NewInfo, so that
            // merge is refused.
            Assert.False(NewInfo().MergeDefinition((IPhysicalLicenseCreationInfo)new CreationInfo(EnablesUiType.Wpf, levels)));
        }

        [Fact]
        public void StateSummaryListsTheLicense()
        {
            var info = new PhysicalLicenseInfo("KEY", "EMC", "ID1", "1.000", PhysicalLicenseState.Expired, "2020-01-01", "EMI", true, EnablesUiType.Wpf, int.MaxValue);

            // int.MaxValue prints as Enh=Max and an Expired state as Valid=N. The exp and
            // Transportable parts appear when set and are left out for a null expiration or a
            // false flag. ToString is just feature:version.
            Assert.Equal("EMC:1.000 - 'EMI', Valid=N, exp=2020-01-01, UI=Wpf, Enh=Max, Transportable", info.StateSummary);
            Assert.Equal("EMC:1.000 - 'EMI', Valid=Y, UI=Winforms, Enh=2", NewInfo(level: 2).StateSummary);
            Assert.Equal("EMC:1.000", info.ToString());
        }

        [Fact]
        public void StateSummaryCountsInstallMeOnlyAsValid()
        {
            // InstallMeOnly counts as valid in the summary, matching IsAnActiveState.
            Assert.Contains("Valid=Y", NewInfo(state: PhysicalLicenseState.InstallMeOnly).StateSummary);
        }

        [Fact]
        public void OnlyAvailableAndInstallMeOnlyAreActive()
        {
            Assert.True(PhysicalLicenseInfo.IsAnActiveState(PhysicalLicenseState.Available));
            Assert.True(NewInfo(state: PhysicalLicenseState.InstallMeOnly).IsActiveState);
            Assert.False(PhysicalLicenseInfo.IsAnActiveState(PhysicalLicenseState.CheckoutRequired));
            Assert.False(PhysicalLicenseInfo.IsAnActiveState(PhysicalLicenseState.Expired));
        }
    }

    [Collection(ServiceCollection.Name)]
    public class PhysicalLicenseLookupTableTests
    {
        /// <summary>
        /// Clears the registered services first, so the table of an earlier test cannot answer
        /// lookups.
        /// </summary>
        public PhysicalLicenseLookupTableTests()
        {
            ServiceCollection.Clean();
        }

        private static TestFeatureTable UseTable()
        {
            var table = new TestFeatureTable();
            // The key is upper case and the dictionary compares exactly, so the lookup succeeds
            // only for the name N9068EM0E.
            table.ByFeature["N9068EM0E"] = new TestFeatureData { ID = "EM0", Option = "EM0", HwAccessAllowed = HwAccessAllowedType.LocalHw };
            InstrumentServiceProvider.AddService<IFeatureToFeatureData>(table);
            return table;
        }

        [Fact]
        public void TemplateDataRefusesATableFromAnUnsignedAssembly()
        {
            TestFeatureTable table = UseTable();
            var info = new PhysicalLicenseInfo("KEY", "N9068EM0E", null, "1.000", PhysicalLicenseState.Available, null, "", false, EnablesUiType.None, 0);

            // A PhysicalLicenseInfo does not get its data from this test table: both properties
            // throw NullReferenceException, and the table records no lookup.
            Assert.Throws<NullReferenceException>(() => info.TemplateData);
            Assert.Throws<NullReferenceException>(() => info.FeatureData);
            Assert.Equal(0, table.Lookups);
        }

        [Fact]
        public void BundleEntryFeatureDataComesFromTheRegisteredTable()
        {
            TestFeatureTable table = UseTable();
            // The entry upper-cases the lower-case name, so it matches the table's key.
            var entry = new PhysicalLicenseBundleEntryInfo("n9068em0e", "1.000", "A.19.00", PhysicalLicenseOS.Any);

            Assert.Equal("EM0", entry.TemplateData.ID);
            Assert.Equal("N9068EM0E", entry.FeatureData.Feature);
            Assert.Equal(HwAccessAllowedType.LocalHw, entry.FeatureData.HwAccessAllowed);
            // Repeated reads return the same resolved object, and reading both TemplateData and
            // FeatureData costs a single lookup, so the entry keeps its first result.
            Assert.Same(entry.FeatureData, entry.FeatureData);
            Assert.Equal(1, table.Lookups);
        }
    }

    public class PhysicalLicenseBundleEntryInfoTests
    {
        [Fact]
        public void KeyIsTrimmedAndUpperCased()
        {
            // Feature and version are trimmed and upper-cased, so 1.0a prints as 1.0A.
            var entry = new PhysicalLicenseBundleEntryInfo(" emc ", " 1.0a ", "A.19.00", PhysicalLicenseOS.Any);

            Assert.Equal("EMC", entry.Feature);
            Assert.Equal("EMC:1.0A", entry.ToString());
        }

        [Fact]
        public void CloneFillsOnlyAWildcardVersion()
        {
            var wildcard = new PhysicalLicenseBundleEntryInfo("EMC", "*", "A.19.00", PhysicalLicenseOS.Win7);
            var fixedVersion = new PhysicalLicenseBundleEntryInfo("EMC", "1.000", "A.19.00", PhysicalLicenseOS.Any);

            // Clone replaces only the * wildcard with the given version and keeps the firmware
            // version and OS. A fixed version stays, and Clone without an argument keeps the
            // wildcard.
            PhysicalLicenseBundleEntryInfo clone = wildcard.Clone("2.000");
            Assert.Equal("EMC:2.000[A.19.00/Win7]", clone.ToLongString());
            Assert.Equal("1.000", fixedVersion.Clone("2.000").Version);
            Assert.Equal("*", wildcard.Clone().Version);
        }

        [Fact]
        public void CompareToTakesEntriesKeysAndText()
        {
            var entry = new PhysicalLicenseBundleEntryInfo("EMC", "1.000", "A.19.00", PhysicalLicenseOS.Any);

            // Comparison ignores case and the firmware version, accepts any IPhysicalLicenseId
            // with the same feature and version, and parses feature:version text.
            Assert.Equal(0, entry.CompareTo(new PhysicalLicenseBundleEntryInfo("emc", "1.000", "A.01.00", PhysicalLicenseOS.Any)));
            Assert.Equal(0, entry.CompareTo((IPhysicalLicenseId)new PhysicalLicenseInfo("", "EMC", "", "1.000", PhysicalLicenseState.Available, null, "", false, EnablesUiType.None, 0)));
            Assert.Equal(0, entry.CompareTo("emc:1.000"));
            // Versions compare after the feature, so 1.000 ranks below 2019.0815. With only a
            // feature name, EMC ranks above EMA.
            Assert.True(entry.CompareTo("EMC", "2019.0815") < 0);
            Assert.True(entry.CompareTo("EMA") > 0);
        }

        [Fact]
        public void ToLongStringNamesTheRequestedParts()
        {
            var entry = new PhysicalLicenseBundleEntryInfo("EMC", "1.000", "A.19.00", PhysicalLicenseOS.Any);

            // Bracketed parts follow the flags: firmware version, then OS, with a slash when both
            // appear and no brackets when neither does.
            Assert.Equal("EMC:1.000[A.19.00/Any]", entry.ToLongString());
            Assert.Equal("EMC:1.000[Any]", entry.ToLongString(includeFWVer: false));
            Assert.Equal("EMC:1.000[A.19.00]", entry.ToLongString(includeOS: false));
            Assert.Equal("EMC:1.000", entry.ToLongString(false, false));
        }

        [Fact]
        public void AvailableOnThisOSNeedsAnyOrTheCurrentOS()
        {
            // Any matches every OS, and None matches none.
            Assert.True(new PhysicalLicenseBundleEntryInfo("EMC", "1.000", "A.19.00", PhysicalLicenseOS.Any).AvailableOnThisOS);
            Assert.True(new PhysicalLicenseBundleEntryInfo("EMC", "1.000", "A.19.00", PhysicalLicenseEnumUtil.CurrentOS).AvailableOnThisOS);
            Assert.False(new PhysicalLicenseBundleEntryInfo("EMC", "1.000", "A.19.00", PhysicalLicenseOS.None).AvailableOnThisOS);
        }

        [Fact]
        public void AddModelIdentifierPrefixesTheFeatureButNotTheKey()
        {
            var entry = new PhysicalLicenseBundleEntryInfo("EM0", "1.000", "A.19.00", PhysicalLicenseOS.Any);
            // The model prefix goes onto Feature only; ToString still uses the unprefixed key.
            entry.AddModelIdentifier("N9068");

            Assert.Equal("N9068EM0", entry.Feature);
            Assert.Equal("EM0:1.000", entry.ToString());
        }
    }

    public class PhysicalLicenseEnumUtilTests
    {
        [Fact]
        public void IsSetAndAreAnySetOfOSFlags()
        {
            // IsSet needs every bit of the second argument: Any includes Win7, but XP alone lacks
            // Win7. AreAnySet needs one shared bit, and None shares none.
            Assert.True(PhysicalLicenseEnumUtil.IsSet(PhysicalLicenseOS.Any, PhysicalLicenseOS.Win7));
            Assert.False(PhysicalLicenseEnumUtil.IsSet(PhysicalLicenseOS.XP, PhysicalLicenseOS.XP | PhysicalLicenseOS.Win7));
            Assert.True(PhysicalLicenseEnumUtil.AreAnySet(PhysicalLicenseOS.XP, PhysicalLicenseOS.XP | PhysicalLicenseOS.Win7));
            Assert.False(PhysicalLicenseEnumUtil.AreAnySet(PhysicalLicenseOS.XP, PhysicalLicenseOS.None));
        }

        [Fact]
        public void IsSetAndAreAnySetOfHwAccessFlags()
        {
            var both = HwAccessAllowedType.LocalHw | HwAccessAllowedType.HandheldAsHw;

            // The same all-bits and any-bit rules hold for HwAccessAllowedType flags.
            Assert.True(PhysicalLicenseEnumUtil.IsSet(both, HwAccessAllowedType.HandheldAsHw));
            Assert.False(PhysicalLicenseEnumUtil.IsSet(HwAccessAllowedType.LocalHw, both));
            Assert.True(PhysicalLicenseEnumUtil.AreAnySet(HwAccessAllowedType.LocalHw, both));
            Assert.False(PhysicalLicenseEnumUtil.AreAnySet(HwAccessAllowedType.None, both));
        }

        [Fact]
        public void CurrentOSIsDetectedOnce()
        {
            // Major version 6 and up counts as Win7, and anything lower as XP. Reading twice
            // checks that the detected value stays the same.
            PhysicalLicenseOS expected = (Environment.OSVersion.Version.Major >= 6) ? PhysicalLicenseOS.Win7 : PhysicalLicenseOS.XP;

            Assert.Equal(expected, PhysicalLicenseEnumUtil.CurrentOS);
            Assert.Equal(expected, PhysicalLicenseEnumUtil.CurrentOS);
        }

        [Fact]
        public void EnumToOrStringJoinsTheFlagNames()
        {
            // The names of the set flags are joined with |.
            Assert.Equal("LocalHw|HandheldAsHw", PhysicalLicenseEnumUtil.EnumToOrString(HwAccessAllowedType.LocalHw | HwAccessAllowedType.HandheldAsHw));
        }
    }
}
