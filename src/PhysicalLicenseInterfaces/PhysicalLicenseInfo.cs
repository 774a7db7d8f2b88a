using System;
using System.CodeDom;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;
using System.Xml.Serialization;

using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Describes one installed license: its key, state, expiry, UI rights and enhancement level.
    /// Merging duplicate definitions only ever raises the level and adds UI bits.
    /// </summary>
    [Serializable]
    public class PhysicalLicenseInfo : IPhysicalLicenseInfo
    {
        /// <summary>
        /// Hex form of the strong-name public key a lookup service's assembly must carry.
        /// IsAuthorizedAssembly compares against it exactly, so it must stay in uppercase two-digit
        /// hex.
        /// </summary>
        internal const string DemandedPublicKey = 
            "002400000480000094000000060200000024000052534131000400000100010009CC3AB8C381230F"+
            "123E1F483D3AC8483AB6755F7DA0B0567F88450FF10CB8BC9F77A7755C624CE3A0D7298CE6ABE2B63E"+
            "0F2A05B6FBEAA719850978599F0C3D9854E51DDD8D91C954DB1EAE2C3A172F8598E4F7C91AC36B55619"+
            "A0DABDD3C2615E93E98306634960D5FE11D09E0C7658A82F6C7423988896C6990B4E1CBDAA8";

        private string _licenseKey;

        #region Local Copies of data
        private string _feature;

        private string _identifier;

        /// <summary>
        /// Gets the option identifier information
        /// </summary>
        public IPhysLicFeatureTemplateData TemplateData
        {
            get
            {
                // The identifier is looked up once from the feature and cached, so later calls
                // index the table directly. This assumes the table is authorized; a rejected table
                // leaves FeatureToIdTable null and this getter throws.
                if (_identifier == null)
                {
                    // find the identifier based on the feature
                    _identifier = FeatureToIdTable.FindFeature(Feature).ID;
                }
                return FeatureToIdTable[_identifier];
            }
        }

        private IPhysLicFeatureResolvedData _featureData;

        /// <summary>
        /// Gets the option identifier information
        /// </summary>
        public IPhysLicFeatureResolvedData FeatureData
        {
            get
            {
                if (_featureData == null)
                {
                    // Resolved once and cached. A later Reset does not clear it, so this instance
                    // keeps data resolved from the earlier table.
                    _featureData = TemplateData.ResolveFields(Feature);
                }

                return _featureData;
            }
        }

        private static IFeatureToFeatureData _featureToIdTable = null;
        private static object _staticStateLock = new object();

        protected static IFeatureToFeatureData FeatureToIdTable
        {
            get
            {
                // The lock stops two threads from each fetching and checking the service at the
                // same time. It also keeps Reset from clearing the field halfway through that
                // check.
                lock(_staticStateLock)
                {
                    if (_featureToIdTable == null)
                    {
                        _featureToIdTable = InstrumentServiceProvider.GetService<IFeatureToFeatureData>();
                        // A service from an assembly without the demanded public key is discarded.
                        // The field goes back to null, so every later access fetches and checks
                        // the service again.
                        if (!IsAuthorizedAssembly(_featureToIdTable.GetType().Assembly))
                        {
                            _featureToIdTable = null;
                        }
                    }
                    return _featureToIdTable;
                }
            }
        }

        /// <summary>
        /// Returns true only when the assembly's full public key, in uppercase hex, equals
        /// DemandedPublicKey. Unsigned assemblies, other keys, a null assembly and any exception
        /// all give false with a trace line.
        /// </summary>
        protected static bool IsAuthorizedAssembly(Assembly assembly)
        {
            try
            {
                // First we get the bytes of the public key.
                byte[] publicKey = assembly.GetName().GetPublicKey();

                // Then we convert them to a string.
                StringBuilder sb = new StringBuilder();
                foreach (byte b in publicKey)
                {
                    // "X2" gives two uppercase digits per byte, matching the case and padding of
                    // DemandedPublicKey; byte 0x0A becomes "0A", never "a".
                    sb.Append(b.ToString("X2"));
                }

                string hex = sb.ToString();
                if (hex == DemandedPublicKey)
                    return true;

                Trace.WriteLine(
                    string.Format("{0} failed to authenticate assembly; {1} does not have the required public key",
                    typeof(PhysicalLicenseInfo).Name, assembly.FullName));
            }
            catch (Exception e)
            {
                string reason = (assembly == null) ? "Cannot authenticate a null assembly" :
                    string.Format("{0} does not have the required public key", assembly.FullName);

                Trace.WriteLine(
                    string.Format("{0} failed to authenticate assembly; {1}; {2} - {3}",
                    typeof(PhysicalLicenseInfo).Name, reason, e.GetType().Name, e.Message));
                return false;
            }

            return false;
        }

        #region Resetting the Statics

        /// <summary>
        /// Drops the cached lookup service, so the next FeatureToIdTable access fetches it again
        /// and re-checks its signature.
        /// </summary>
        public static void Reset()
        {
            lock (_staticStateLock)
            {
                _featureToIdTable = null;
            }
        }

        static PhysicalLicenseInfo()
        {
            // Registers Reset so shared static-reset handling can clear the cached service along
            // with other statics.
            StaticResetHandler.Register(typeof(PhysicalLicenseInfo), Reset);
        }

        #endregion

        #endregion Local Copies of data

        public string LicenseKey { get { return _licenseKey; } }
        public string Feature { get { return _feature; } }

        private string _version;

        /// <summary>
        /// Gets the version from the LicenseKey. If your option supports more than one version
        /// (see IPhysicalOptionFactory.SupportedVersions), then this should not be used to test
        /// for a purchased option. Instead, call IPhysicalOption.IsAvailableToDriver
        /// </summary>
        public string Version { get { return _version; } }

        private PhysicalLicenseKey _key;

        /// <summary>
        /// Gets the version of the LicenseKey as a PhysicalLicenseKey. If your option supports
        /// more than one version (see IPhysicalOptionFactory.SupportedVersions), then this should
        /// not be used to test for a purchased option. Instead, call
        /// IPhysicalOption.IsAvailableToDriver
        /// </summary>
        public PhysicalLicenseKey Key { get { return _key; } }

        private PhysicalLicenseState _state;
        public PhysicalLicenseState State { get { return _state; } }

        public bool IsActiveState { get { return IsAnActiveState(_state); } }

        public string ExpirationDate { get { return _expirationDate; } }

        public string Description { get { return _description; } }

        public bool Transportable { get { return _transportable; } }

        private string _expirationDate;
        private string _description;
        private bool _transportable;

        /// <summary>
        /// In factory environments, all licenses issued will contain rights to download and
        /// install the Not-For-Customer-Use set of firmware and drivers.  However, there may
        /// be situations where factory tests are locking away features that have not yet been
        /// issued to customers, and to discover if Demo mode is enabled, to switch to internal
        /// use software, requires only keying off the 'Transportable' right.  To find a license
        /// to prove this, we can filter them by public key token
        /// </summary>
        private string m_publicKeyToken;
        public string PublicKeyToken
        {
            get { return m_publicKeyToken; }
        }

        public HwAccessAllowedType EnablesHwAccess { get; private set; }

        private EnablesUiType _enablesUI;

        public EnablesUiType EnablesUI { get { return _enablesUI; } }

        public int EnhancementLevel
        {
            get
            {
                return _enhancementLevel;
            }
        }

        private int _enhancementLevel;

        #region merging

        /// <summary>
        /// Consider other for upgrading our capabilities
        /// </summary>
        public virtual bool MergeDefinition(IPhysicalLicenseInfo other)
        {
            // Returns true only if something was raised. Both fields only ever grow: the level
            // takes the larger value and EnablesUI gains the other's bits.
            bool rtn = false;

            if (!IsValidForMerge(other))
            {
                return false;
            }

            StringBuilder sb = new StringBuilder();
            if (other.EnhancementLevel > this.EnhancementLevel)
            {
                sb.Append(string.Format("EnhancementLevel from {0} to {1}", this.EnhancementLevel, other.EnhancementLevel));
                rtn = true;
                _enhancementLevel = other.EnhancementLevel;
            }

            // True only when other carries a UI bit we lack. For example, ours = A and theirs =
            // A|B gives A|B, which differs, so we take the union.
            if ((_enablesUI | other.EnablesUI) != _enablesUI)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(string.Format("EnablesUI from '{0}' to", _enablesUI));
                rtn = true;
                _enablesUI = _enablesUI | other.EnablesUI;
                sb.Append(string.Format("'{0}'", _enablesUI));
            }

            if (rtn && s_debugSwitch.TraceVerbose)
            {
                Trace.WriteLine(string.Format("[{0}] MergeDefinition() updated {1}", Feature, sb.ToString()), GetType().Name);
            }

            return rtn;
        }

        /// <summary>
        /// Note that we can only use this for Physical licenses - it's not proper when dealing with
        /// bundles because we can't really resolve the Bundle contents if it is a subscription
        /// license. The other problem is that the interface is limiting in that it's not linked with
        /// Bundle definitions
        /// </summary>
        public virtual bool MergeDefinition(IPhysicalLicenseCreationInfo other)
        {
            bool rtn = false;

            if (!IsValidForMerge(other))
            {
                return false;
            }

            StringBuilder sb = new StringBuilder();
            // use the string to decide whether or not we need to resolve the level
            int otherLevel = other.EnhancementLevel.GetLevel(Key.VersionAsDate);
            if (otherLevel > this.EnhancementLevel)
            {
                sb.Append(string.Format("EnhancementLevel from {0} to {1}", this.EnhancementLevel, otherLevel));
                rtn = true;
                _enhancementLevel = otherLevel;
            }

            if ((_enablesUI | other.EnablesUI) != _enablesUI)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(string.Format("EnablesUI from '{0}' to", _enablesUI));
                rtn = true;
                _enablesUI = _enablesUI | other.EnablesUI;
                sb.Append(string.Format("'{0}'", _enablesUI));
            }

            if (rtn && s_debugSwitch.TraceVerbose)
            {
                Trace.WriteLine(string.Format("[{0}] MergeDefinition() updated {1}", Feature, sb.ToString()), GetType().Name);
            }

            return rtn;
        }

        #endregion

        /// <summary>
        /// Generates a string corresponding to the option with version and whether or not
        /// the state signifies an enabled state (Valid or InstallMeOnly)
        /// </summary>
        public virtual string StateSummary
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0}:{1} - '{2}'", _feature, _version, _description);

                // Every state that IsAnActiveState counts as active prints Y.
                sb.AppendFormat(", Valid={0}", IsAnActiveState(_state) ? "Y" : "N");
                if (!string.IsNullOrEmpty(_expirationDate))
                    sb.AppendFormat(", exp={0}", _expirationDate);
                if (_enablesUI != 0)
                    sb.AppendFormat(", UI={0}", _enablesUI);
                if (_enhancementLevel > 0)
                {
                    sb.Append(", Enh=");
                    // int.MaxValue is used as an "unlimited" level and prints as Max, not as the
                    // number.
                    if (_enhancementLevel == int.MaxValue)
                        sb.Append("Max");
                    else
                        sb.Append(_enhancementLevel);
                }
                if (_transportable)
                    sb.Append(", Transportable");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Available and InstallMeOnly are the only states that count as active; every other state
        /// is inactive.
        /// </summary>
        public static bool IsAnActiveState(PhysicalLicenseState state)
        {
            switch (state)
            {
                case PhysicalLicenseState.Available:
                case PhysicalLicenseState.InstallMeOnly:
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            return Key.ToString();
        }

        public int CompareTo(IPhysicalLicenseId other)
        {
            return this.Key.CompareTo(other.Key);
        }

        #region constructors

        /// <summary>
        /// The key is built from the feature and version exactly as given, without the trimming and
        /// upper-casing that PhysicalLicenseBundleEntryInfo applies.
        /// </summary>
        public PhysicalLicenseInfo(string licenseKey, string feature, string identifier,
            string version, PhysicalLicenseState state, string expirationDate, string description,
            bool transportable, EnablesUiType enablesUi, int enhancementLevel)
        {
            _licenseKey = licenseKey;
            _feature = feature;
            _identifier = identifier;
            _version = version;
            _key = new PhysicalLicenseKey(_feature, _version);
            _state = state;
            _expirationDate = expirationDate;
            _description = description;
            _transportable = transportable;
            _enablesUI = enablesUi;
            _enhancementLevel = enhancementLevel;
        }

        #endregion

        #region ITraceable Members

        private static TraceSwitch s_debugSwitch =
            new TraceSwitch("PhysicalLicenseFactory", "Control debug output from PhysicalLicenseFactory instances");

        #endregion

        /// <summary>
        /// Merging needs the same feature, version and public key token, and other must be a
        /// PhysicalLicenseInfo. Comparisons are ordinal, so case or whitespace differences block a
        /// merge.
        /// </summary>
        protected virtual bool IsValidForMerge(IPhysicalLicBaseInfo other)
        {
            if (other.Feature != Feature)
                return false;
            if (other.Version != Version)
                return false;

            PhysicalLicenseInfo real = other as PhysicalLicenseInfo;
            if (real == null)
                return false;

            // licenses with different Public Key Tokens are not merged; this matches old behavior
            if (real.PublicKeyToken != PublicKeyToken)
                return false;

            return true;
        }
    }
}
