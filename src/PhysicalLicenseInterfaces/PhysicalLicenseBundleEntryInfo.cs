/*
 * Describes one entry of a license bundle: a feature and version, trimmed and upper-cased and
 * combined into a PhysicalLicenseKey, plus the earliest firmware version, a hardware-feature flag
 * and the operating systems it needs. Ordering and ToString go only through the key. Template data
 * and resolved feature data are fetched lazily from the IFeatureToFeatureData service and cached.
 * Clone copies an entry and can fill in a concrete version where the current version is empty or
 * the wildcard.
 */
using System;
using System.Linq;

using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// NOTE: because this contains the ModelIdentifier, technically, it shouldn't need to be added
    /// to the model's framework assembly. Should probably deprecate this class and specialize on
    /// IPhysicalLicenseId, but I'm hesitant to do it right now
    /// </summary>
    public class PhysicalLicenseBundleEntryInfo : IPhysicalLicenseId
    {
        /// <summary>
        /// Feature and version are normalized before the key is built, so comparisons ignore case
        /// and surrounding spaces. A null feature or version throws here.
        /// </summary>
        public PhysicalLicenseBundleEntryInfo(string feature, string version, FirmwareVersionIdentifier fwVer,
            bool isHwFeature = false, PhysicalLicenseOS requiredOS = PhysicalLicenseOS.Any)
        {
            _feature = feature.Trim().ToUpper();
            _version = version.Trim().ToUpper();
            _key = new PhysicalLicenseKey(_feature, _version);
            _fwVersion = fwVer;
            _isHwFeature = isHwFeature;
            _requiredOS = requiredOS;
        }

        /// <summary>
        /// A string firmware version is wrapped in a FirmwareVersionIdentifier whose other two
        /// arguments are null.
        /// </summary>
        public PhysicalLicenseBundleEntryInfo(string feature, string version, string fwVer,
            bool isHwFeature = false, PhysicalLicenseOS requiredOS = PhysicalLicenseOS.Any) :
            this(feature, version, new FirmwareVersionIdentifier(fwVer, null, null), isHwFeature, requiredOS)
        { }

        public PhysicalLicenseBundleEntryInfo(string feature, string version, string fwVer,
            PhysicalLicenseOS requiredOS = PhysicalLicenseOS.Any) :
            this(feature, version, new FirmwareVersionIdentifier(fwVer, null, null), false, requiredOS)
        { }

        public PhysicalLicenseBundleEntryInfo(string feature, string version, FirmwareVersionIdentifier fwVer,
            PhysicalLicenseOS requiredOS) : this(feature, version, fwVer, false, requiredOS)
        { }

        /// <summary>
        /// The supplied version is used only when it is non-empty and this entry's version is empty
        /// or PhysicalLicenseVersion.VersionWildcard; otherwise the copy keeps the current version.
        /// The copy goes through the main constructor, so the new version is also trimmed and
        /// upper-cased, and cached template and feature data are not carried over.
        /// </summary>
        public PhysicalLicenseBundleEntryInfo Clone(string version = null)
        {
            var newVer = _version;
            if (!string.IsNullOrEmpty(version))
            {
                if (string.IsNullOrEmpty(_version) || _version == PhysicalLicenseVersion.VersionWildcard)
                {
                    newVer = version;
                }
            }
            return new PhysicalLicenseBundleEntryInfo(_feature, newVer, _fwVersion, _isHwFeature, _requiredOS);
        }

        private static readonly char[] FeatureVersionDelimiter = new char[] { ':' };

        private string _feature;

        public string Feature { get { return _feature; } }

        private string _version;

        /// <summary>
        /// Gets the version of the LicenseKey as a PhysicalLicenseKey. If your option supports
        /// more than one version (see IPhysicalOptionFactory.SupportedVersions), then this should
        /// not be used to test for a purchased option. Instead, call
        /// IPhysicalOption.IsAvailableToDriver
        /// </summary>
        public PhysicalLicenseKey Key { get { return _key; } }
        private PhysicalLicenseKey _key;
        private FirmwareVersionIdentifier _fwVersion;
        private bool _isHwFeature;
        private PhysicalLicenseOS _requiredOS;

        private IPhysLicFeatureTemplateData _templateData = null;

        /// <summary>
        /// Looked up by Feature through the service on first access. A null result is not cached,
        /// so the lookup repeats on the next access.
        /// </summary>
        public IPhysLicFeatureTemplateData TemplateData
        {
            get
            {
                if (_templateData == null)
                {
                    var service = InstrumentServiceProvider.GetService<IFeatureToFeatureData>();
                    _templateData = service.FindFeature(Feature);
                }
                return _templateData;
            }
        }

        private IPhysLicFeatureResolvedData _featureData = null;

        /// <summary>
        /// Resolved from TemplateData using this entry's current Feature, then cached for later
        /// reads.
        /// </summary>
        public IPhysLicFeatureResolvedData FeatureData
        {
            get
            {
                if (_featureData == null)
                {
                    _featureData = TemplateData.ResolveFields(Feature);
                }
                return _featureData;
            }
        }

        public string Version { get { return _version; } }
        public FirmwareVersionIdentifier EarliestFirmwareVersion { get { return _fwVersion; } }
        public bool IsHwFeature { get { return _isHwFeature; } }
        /// <summary>
        /// True when the required OS is Any, or when the required OS flags share at least one bit
        /// with the detected current OS.
        /// </summary>
        public bool AvailableOnThisOS { get { return _requiredOS == PhysicalLicenseOS.Any || PhysicalLicenseEnumUtil.AreAnySet(_requiredOS, PhysicalLicenseEnumUtil.CurrentOS); } }

        #region IComparable<PhysicalLicenseBundleEntryInfo> Members

        /// <summary>
        /// Every comparison uses only Key, so entries that differ only in firmware version, OS or
        /// hardware flag compare as equal.
        /// </summary>
        public int CompareTo(IPhysicalLicenseId other)
        {
            return this.Key.CompareTo(other.Key);
        }

        public int CompareTo(PhysicalLicenseBundleEntryInfo other)
        {
            return this.Key.CompareTo(other.Key);
        }

        public int CompareTo(string other)
        {
            var otherkey = new PhysicalLicenseKey(other, false);
            return this.Key.CompareTo(otherkey);
        }

        public int CompareTo(string feature, string version)
        {
            var otherkey = new PhysicalLicenseKey(feature, version);
            return this.Key.CompareTo(otherkey);
        }
        #endregion

        public override string ToString()
        {
            return this.Key.ToString();
        }

        /// <summary>
        /// Produces KEY[fw/OS] when both parts are included, KEY[OS] or KEY[fw] when only one is,
        /// and the plain ToString result when neither is.
        /// </summary>
        public string ToLongString(bool includeOS = true, bool includeFWVer = true)
        {
            if (includeOS && includeFWVer)
                return string.Format("{0}[{1}/{2}]", Key.ToString(), _fwVersion.ToString(), _requiredOS.ToString());
            else if (includeOS)
                return string.Format("{0}[{1}]", Key.ToString(), _requiredOS.ToString());
            else if (includeFWVer)
                return string.Format("{0}[{1}]", Key.ToString(), _fwVersion.ToString());

            return ToString();
        }

        /// <summary>
        /// Prefixes Feature only. Key was built at construction and keeps the unprefixed feature,
        /// and any TemplateData or FeatureData already cached stays as it was.
        /// </summary>
        public void AddModelIdentifier(string modelIdenfifier)
        {
            _feature = modelIdenfifier + _feature;
        }
    }
}
