/*
 * Checks how PhysLicNamingConventions derives prefixes, hardware access codes and standard
 * suffixes from the model number of the registered IxSAConfiguration. The model is read from the
 * service on first use and cached until StaticResetHandler.ResetAll. When no configuration is
 * registered, nothing is cached, so a later registration still takes effect. The constructor
 * clears services and resets statics before each test, and the shared collection keeps other tests
 * from touching these static caches at the same time.
 */
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Keysight.SA.InstConfInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    [Collection(ServiceCollection.Name)]
    public class PhysLicNamingConventionsTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so Clean runs before every test and no cached
        /// model leaks from the previous one.
        /// </summary>
        public PhysLicNamingConventionsTests()
        {
            ServiceCollection.Clean();
        }

        private static void UseModel(string modelNumber)
        {
            // Registering replaces any earlier configuration; the conventions read it only while
            // nothing is cached.
            InstrumentServiceProvider.AddService<IxSAConfiguration>(new TestConfiguration { ModelNumber = modelNumber });
        }

        [Fact]
        public void PrefixesFollowTheRegisteredModel()
        {
            UseModel("E7760B");

            Assert.Equal(new[] { "Y", "N", "V" }, PhysLicNamingConventions.ModelApplicationPrefixList);
            Assert.Equal("Y", PhysLicNamingConventions.ModelDefaultPrefix);
            // Prefix checks ignore case, so v matches V.
            Assert.True(PhysLicNamingConventions.ModelUsesPrefix("v"));
            Assert.False(PhysLicNamingConventions.ModelUsesPrefix("W"));
        }

        [Fact]
        public void WithoutAnInstrumentThePrefixIsNAndNotCached()
        {
            // With no configuration registered, the list is just N. Because that fallback is not
            // cached, registering N9000A afterwards yields N and W.
            Assert.Equal(new[] { "N" }, PhysLicNamingConventions.ModelApplicationPrefixList);

            UseModel("N9000A");
            Assert.Equal(new[] { "N", "W" }, PhysLicNamingConventions.ModelApplicationPrefixList);
        }

        [Fact]
        public void ModelIsCachedUntilTheReset()
        {
            var configuration = new TestConfiguration { ModelNumber = "E6607A" };
            InstrumentServiceProvider.AddService<IxSAConfiguration>(configuration);
            Assert.Equal("N", PhysLicNamingConventions.ModelDefaultPrefix);

            // Changing the registered object's model has no effect while E6607A is cached, so U is
            // checked against the cached model. Only after ResetAll does the default become that
            // of M9420A.
            configuration.ModelNumber = "M9420A";
            Assert.True(PhysLicNamingConventions.ModelUsesPrefix("U"));
            StaticResetHandler.ResetAll();
            Assert.Equal("Y", PhysLicNamingConventions.ModelDefaultPrefix);
        }

        [Fact]
        public void PcHostedModelsUseThePcAccessCode()
        {
            UseModel("H90XA");

            // A PC-hosted model allows only the PC access code, which is also its default. Codes
            // match without case, and the blank code is not allowed.
            Assert.Equal(new[] { "PC" }, PhysLicNamingConventions.ModelHwAccessAllowedList.Select(entry => entry.Key));
            Assert.Equal("PC", PhysLicNamingConventions.DefaultModelHwAccessCode);
            Assert.True(PhysLicNamingConventions.ModelUsesHwAccessCode("pc"));
            Assert.False(PhysLicNamingConventions.ModelUsesHwAccessCode(""));
        }

        [Fact]
        public void EmbeddedModelsUseTheEmAndBlankAccessCodes()
        {
            UseModel("N9020B");

            Assert.Equal("EM", PhysLicNamingConventions.DefaultModelHwAccessCode);
            // Embedded models default to EM, accept the blank code as well, and reject PC.
            Assert.True(PhysLicNamingConventions.ModelUsesHwAccessCode(""));
            Assert.False(PhysLicNamingConventions.ModelUsesHwAccessCode("PC"));
        }

        [Fact]
        public void GetHwAccessAllowedReadsTheCodeWithoutCase()
        {
            // GetHwAccessAllowed needs no registered model. em and the blank code map to LocalHw,
            // PC in any case maps to HandheldAsHw, and an unknown code maps to None.
            Assert.Equal(HwAccessAllowedType.LocalHw, PhysLicNamingConventions.GetHwAccessAllowed("em"));
            Assert.Equal(HwAccessAllowedType.LocalHw, PhysLicNamingConventions.GetHwAccessAllowed(""));
            Assert.Equal(HwAccessAllowedType.HandheldAsHw, PhysLicNamingConventions.GetHwAccessAllowed("Pc"));
            Assert.Equal(HwAccessAllowedType.None, PhysLicNamingConventions.GetHwAccessAllowed("XX"));
        }

        [Fact]
        public void StdSuffixListOfTheRegisteredFamilyOnFirstRead()
        {
            UseModel("N9048B");
            Assert.Contains(PhysLicNamingConventions.StdSuffixList, entry => entry.Suffix == "");

            // The suffix list is built once for the family seen on first read, so ResetAll is
            // needed before the second model takes effect.
            StaticResetHandler.ResetAll();
            UseModel("N9020A");
            Assert.DoesNotContain(PhysLicNamingConventions.StdSuffixList, entry => entry.Suffix == "");
            Assert.Equal(" (1 Month Validity)", PhysLicNamingConventions.StdSuffixList.Single(entry => entry.Suffix == "F1").Description);
        }

        [Fact]
        public void UnknownModelsAreOfTheGenericFamily()
        {
            // An unknown model falls into the generic family, with default prefix N and no blank
            // suffix.
            UseModel("X1234Z");

            Assert.Equal("N", PhysLicNamingConventions.ModelDefaultPrefix);
            Assert.DoesNotContain(PhysLicNamingConventions.StdSuffixList, entry => entry.Suffix == "");
        }
    }
}
