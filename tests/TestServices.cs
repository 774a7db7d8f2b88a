/*
 * Supplies the shared xUnit collection and the test doubles that the license tests register with
 * InstrumentServiceProvider. Tests in the collection call Clean first, which replaces three
 * services with null and runs StaticResetHandler.ResetAll. They then register only what they need:
 * a TestConfiguration for the model number, a TestFeatureTable for feature lookups, or a
 * TestLicenseHandler for the firmware version. The doubles implement just the members the tests
 * use; every other interface member throws NotSupportedException, so an unexpected call fails the
 * test instead of returning a made-up value. CaptureTrace hooks the process-wide Trace listeners
 * only while its action runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Keysight.Ccl.Licensing.Api.Full;
using Keysight.SA.InstConfInterfaces;
using Xunit;

namespace Agilent.SA.Tests
{
    /// <summary>
    /// Tests that register services or run the static resets share this collection, which runs
    /// alone.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ServiceCollection
    {
        /// <summary>
        /// Collection attributes refer to this name. xUnit groups every class that carries it into
        /// this one collection, and DisableParallelization keeps that collection from running
        /// beside other tests.
        /// </summary>
        public const string Name = "Services";

        /// <summary>
        /// Clears every registered service and runs the resets, so a test starts clean.
        /// </summary>
        public static void Clean()
        {
            // Registering null for each service drops the doubles of an earlier test. After Clean,
            // the naming conventions fall back to the N prefix, as if no instrument were present.
            InstrumentServiceProvider.AddService<ILicenseHandler>(null);
            InstrumentServiceProvider.AddService<IxSAConfiguration>(null);
            InstrumentServiceProvider.AddService<IFeatureToFeatureData>(null);
            // ResetAll runs after the services are cleared, so each cache refills from the
            // now-empty provider on its next read.
            StaticResetHandler.ResetAll();
        }

        /// <summary>
        /// Returns what the action writes with Trace.
        /// </summary>
        public static string CaptureTrace(Action action)
        {
            // The StringWriter collects everything the listener receives while it is attached.
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            // Trace.Listeners is shared by the whole process, which is why the callers run in the
            // non-parallel collection.
            Trace.Listeners.Add(listener);
            try
            {
                action();
            }
            finally
            {
                // Removing the listener in finally stops it from staying attached when the action
                // throws. The exception still reaches the caller, and no text is returned.
                Trace.Listeners.Remove(listener);
            }
            // Flushing after removal pushes any text the listener still buffers into the writer
            // before the writer is read.
            listener.Flush();
            return writer.ToString();
        }

        /// <summary>
        /// Registers a license handler running the given firmware version.
        /// </summary>
        public static TestLicenseHandler UseFirmware(string fwVersion)
        {
            // Registering replaces any earlier handler. The handler is returned so the test can
            // still change FwVersion after registering.
            var handler = new TestLicenseHandler { FwVersion = fwVersion };
            InstrumentServiceProvider.AddService<ILicenseHandler>(handler);
            return handler;
        }
    }

    /// <summary>
    /// The instrument's configuration service, with the model number set by the test.
    /// </summary>
    public class TestConfiguration : IxSAConfiguration
    {
        /// <summary>
        /// The naming conventions cache the model after their first read, so changing this property
        /// later has no effect until StaticResetHandler.ResetAll.
        /// </summary>
        public string ModelNumber { get; set; }
    }

    /// <summary>
    /// A license handler whose firmware version the test sets; nothing else is supported.
    /// </summary>
    public class TestLicenseHandler : ILicenseHandler
    {
        /// <summary>
        /// The only working member of the handler.
        /// </summary>
        public string FwVersion { get; set; }

        /// <summary>
        /// Implementing every interface member as a throw lets the class stand in as an
        /// ILicenseHandler, while any call beyond FwVersion shows up as a NotSupportedException in
        /// the test.
        /// </summary>
        public bool ConnectedToLicenseService { get { throw new NotSupportedException(); } }
        public bool ModelNumberIsValid { get { throw new NotSupportedException(); } }
        public PhysicalLicenseState GetPhysicalLicenseState(PhysicalLicenseKey key) { throw new NotSupportedException(); }
        public IPhysicalLicenseInfo GetPhysicalLicenseInfo(PhysicalLicenseKey key) { throw new NotSupportedException(); }
        public void SubscribeToPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler) { throw new NotSupportedException(); }
        public void SubscribeSecurelyToPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler, string publicKeyToken) { throw new NotSupportedException(); }
        public void UnSubscribeFromPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler) { throw new NotSupportedException(); }
        public void UnSubscribeSecurelyFromPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler, string publicKeyToken) { throw new NotSupportedException(); }
        public void SubscribeToAllPhysicalLicenses(PhysicalLicenseChangeEventDelegate handler) { throw new NotSupportedException(); }
        public void UnSubscribeFromAllPhysicalLicenses(PhysicalLicenseChangeEventDelegate handler) { throw new NotSupportedException(); }
        public void SubscribeToPhysicalLicenseGroup(string groupId, GroupByEnum groupType, PhysicalLicenseGroupChangedDelegate handler) { throw new NotSupportedException(); }
        public void UnSubscribeToPhysicalLicenseGroup(string groupId, PhysicalLicenseGroupChangedDelegate handler) { throw new NotSupportedException(); }
        public void SubscribeToTimeRollbackedEvent(EventHandler handler) { throw new NotSupportedException(); }
        public void UnSubscribeFromTimeRollbackedEvent(EventHandler handler) { throw new NotSupportedException(); }
        public void InitializeHardwareLicenses() { throw new NotSupportedException(); }
        public void InitializeSourceWaveformLicense() { throw new NotSupportedException(); }
        public void LoadPhysicalLicenses(string[] nameList) { throw new NotSupportedException(); }
        public void InitializeLogicalLicenses() { throw new NotSupportedException(); }
        public PhysicalLicenseKey[] GetPhysicalLicenseList() { throw new NotSupportedException(); }
        public PhysicalLicenseKey[] GetPhysicalLicenseList(string groupId, GroupByEnum searchBy = GroupByEnum.All) { throw new NotSupportedException(); }
        public string[] GetInstalledPhysicalLicenseList(bool includeModelBasedFeatures) { throw new NotSupportedException(); }
        public string GetHardwareOptionList(bool includeModelBasedOptions) { throw new NotSupportedException(); }
        public string GetModelNumber() { throw new NotSupportedException(); }
        public string GetDescription(string feature) { throw new NotSupportedException(); }
        public bool IsHardwareOption(string feature) { throw new NotSupportedException(); }
        public bool InstallLicenseFile(string data) { throw new NotSupportedException(); }
        public bool InstallLicenseFile(string option, string properties) { throw new NotSupportedException(); }
        public bool RemoveLicenseFile(PhysicalLicenseKey key) { throw new NotSupportedException(); }
        public bool RemoveLicenseFile(string option) { throw new NotSupportedException(); }
        public string GetPhysicalLicenseInfo(string option) { throw new NotSupportedException(); }
        public void InstallDiagLicenseFile(string option) { throw new NotSupportedException(); }
        public void RemoveDiagLicenseFile(string option) { throw new NotSupportedException(); }
        public void HandleDiagLicenseFile(string option, bool flag) { throw new NotSupportedException(); }
        public string GetDiagPhysicalLicenseInfo(string option) { throw new NotSupportedException(); }
        public string[] GetInstalledDiagPhysicalLicenseList() { throw new NotSupportedException(); }
        public string GetDiagLicenseFeatureList() { throw new NotSupportedException(); }
        public bool IsLicenseInstalled(string groupId, GroupByEnum searchBy = GroupByEnum.All) { throw new NotSupportedException(); }
        public bool IsLicenseInstalled(IPhysicalLicense feature) { throw new NotSupportedException(); }
        public bool IsLicenseInstalled(PhysicalLicenseKey key) { throw new NotSupportedException(); }
        public void InitializeSpecialLicenses() { throw new NotSupportedException(); }
        public uint GetServiceChallengeCode() { throw new NotSupportedException(); }
        public void EnableService(string featureVersionText, string passwd, string modifiers = null) { throw new NotSupportedException(); }
        public void DisableService(string featureVersionText, string passwd) { throw new NotSupportedException(); }
        public bool IsServiceEnabled(string featureVersionText) { throw new NotSupportedException(); }
        public PhysicalLicenseKey[] GetServiceList() { throw new NotSupportedException(); }
        public DateTime GetAusDate() { throw new NotSupportedException(); }
        public void OnLicenseInstalled(AgilentLicense license) { throw new NotSupportedException(); }
        public void OnLicenseRemoved(AgilentLicense license) { throw new NotSupportedException(); }
        public void OnLicenseExpired(AgilentLicense license) { throw new NotSupportedException(); }
        public void OnTimeRollbackDetected() { throw new NotSupportedException(); }
        public void Dispose() { throw new NotSupportedException(); }
        public bool IsValid(string feature) { throw new NotSupportedException(); }
        public bool IsValid(string feature, string version) { throw new NotSupportedException(); }
        public ILogicalLicenseInfo GetLicenseInfo(string feature) { throw new NotSupportedException(); }
        public bool TryGetLicenseProperty<T>(string feature, out ILogicalLicenseProperty<T> property) where T : IComparable { throw new NotSupportedException(); }
        public void Subscribe(string feature, EventHandler handler) { throw new NotSupportedException(); }
        public void UnSubscribe(string feature, EventHandler handler) { throw new NotSupportedException(); }
        public string[] GetLicenseList() { throw new NotSupportedException(); }
        public void LoadLogicalLicenses(string[] filename) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Feature data of one lookup-table entry; resolving it binds it to a feature name.
    /// </summary>
    public class TestFeatureData : IPhysLicFeatureTemplateData, IPhysLicFeatureResolvedData
    {
        /// <summary>
        /// ID answers template lookups and the template CompareTo. Feature stays null on table
        /// entries until ResolveFields sets it on a new object.
        /// </summary>
        public string ID { get; set; }
        public string Feature { get; set; }
        public string Option { get; set; }
        public HwAccessAllowedType HwAccessAllowed { get; set; }

        /// <summary>
        /// Copies ID, Option and HwAccessAllowed into a new object bound to the given feature name.
        /// The table entry itself is left unchanged, so one entry can resolve to several feature
        /// names.
        /// </summary>
        public IPhysLicFeatureResolvedData ResolveFields(string feature)
        {
            return new TestFeatureData { ID = ID, Feature = feature, Option = Option, HwAccessAllowed = HwAccessAllowed };
        }

        /// <summary>
        /// These members only satisfy the interfaces and keep their default values unless a test
        /// sets them.
        /// </summary>
        public bool HwAccessTypeIsDynamic { get; set; }
        public bool PrefixIsDynamic { get; set; }
        public bool UsesStandardOptions { get; set; }
        public bool UsesGeneration { get; set; }
        public bool UsesHwAccessType { get; set; }
        public bool UsesOption { get; set; }
        public bool UsesPrefix { get; set; }
        public bool UsesTier { get; set; }
        public bool IsSoftwareLicense { get; set; }
        public bool IsSupportContractCapable { get; set; }
        public string LicenseGroupId { get; set; }
        public string BaseId { get; set; }
        public string Generation { get; set; }
        public string HwAccessType { get; set; }
        public LicenseSpecialGroupEnum LicenseSpecialGroup { get; set; }
        public string Prefix { get; set; }
        public string Tier { get; set; }
        public string Summary { get; set; }
        /// <summary>
        /// Templates order by ID and resolved data by Feature, both with ordinal, case-sensitive
        /// comparison.
        /// </summary>
        public int CompareTo(IPhysLicFeatureTemplateData other) { return string.CompareOrdinal(ID, other.ID); }
        public int CompareTo(IPhysLicFeatureResolvedData other) { return string.CompareOrdinal(Feature, other.Feature); }
    }

    /// <summary>
    /// A lookup table from feature names to their feature data, counting its lookups.
    /// </summary>
    public class TestFeatureTable : IFeatureToFeatureData
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer, so a lookup must match the stored feature
        /// name exactly.
        /// </summary>
        public readonly Dictionary<string, TestFeatureData> ByFeature = new Dictionary<string, TestFeatureData>();
        /// <summary>
        /// Counts FindFeature calls, so tests can show that a lookup was skipped or that a result
        /// was reused.
        /// </summary>
        public int Lookups;

        public IPhysLicFeatureTemplateData FindFeature(string feature)
        {
            // The count rises before the lookup, so a missing name still counts once and then
            // throws KeyNotFoundException from the dictionary indexer.
            ++Lookups;
            return ByFeature[feature];
        }

        /// <summary>
        /// Only FindFeature is backed by the dictionary. The indexer and the other members throw
        /// NotSupportedException, so code that reaches them fails the test.
        /// </summary>
        public IPhysLicFeatureTemplateData this[string id] { get { throw new NotSupportedException(); } }
        public bool ContainsFeature(string feature) { throw new NotSupportedException(); }
        public bool ContainsID(string id) { throw new NotSupportedException(); }
        public bool ContainsLicenseGroup(string licenseGroupId) { throw new NotSupportedException(); }
        public bool ContainsLicenseGroup(LicenseSpecialGroupEnum licenseGroup) { throw new NotSupportedException(); }
        public IEnumerable<IPhysLicFeatureTemplateData> GetIdsForLicenseGroup(string licenseGroupId) { throw new NotSupportedException(); }
        public IEnumerable<IPhysLicFeatureTemplateData> GetIdsForLicenseGroup(LicenseSpecialGroupEnum licenseGroup) { throw new NotSupportedException(); }
        public IEnumerable<string> GetFeaturesForFeatureData(IPhysLicFeatureTemplateData featData) { throw new NotSupportedException(); }
    }
}
