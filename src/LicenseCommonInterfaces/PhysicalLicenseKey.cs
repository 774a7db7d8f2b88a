using System;
using Agilent.SA.PhysicalLicenseInterfaces;

namespace Agilent.SA.LicenseCommonInterfaces
{
    // PhysicalLicense Key consists of two parts.
    //  1.  The Feature name (usually the option number) and,
    //  2.  The feature 'version'. 
    //          (This has no relation to any sw rev but is intended to be a feature or implementation revision, 
    //           ie, the version of the feature or implementation.)
    //
    // This class holds the 'key' in a variety of forms.
    //
    [Serializable]
    public sealed class PhysicalLicenseKey : IComparable<PhysicalLicenseKey>
    {
        // Public Version Date
        public static readonly DateTime DefaultVersionDate = FwRev.FindPriorRelease(FwRev.XA19_5, true, true).FeatureContentDate;

        #region Constructors
        public PhysicalLicenseKey(string feature, string version)
        {
            Initialize(feature, version);
        }

        /// <summary>
        /// Splits on ':' or ','. Empty pieces are dropped, so ":A" takes "A" as the feature. Pieces
        /// after the second are ignored. With no version part, the version is the wildcard when
        /// anyVersion is set and "1.000" otherwise.
        /// </summary>
        public PhysicalLicenseKey(string combinedFeatureVersion, bool anyVersion = false)
        {
            if (string.IsNullOrWhiteSpace(combinedFeatureVersion))
                combinedFeatureVersion = string.Empty;

            string feat = string.Empty;
            string ver = (anyVersion) ? PhysicalLicenseVersion.VersionWildcard : PhysicalLicenseVersion.DefaultVersionNumber;

            // Split them
            string[] featVer = combinedFeatureVersion.Split(FeatureVersionSeperators, StringSplitOptions.RemoveEmptyEntries);
            if (featVer.Length > 0)
                feat = featVer[0].Trim();

            if (featVer.Length > 1)
                ver = featVer[1].Trim();

            Initialize(feat, ver);
        }

        public PhysicalLicenseKey(PhysicalLicenseKey cloneFrom) :
            this(cloneFrom.Feature, cloneFrom.VersionText)
        {
        }
        #endregion Constructors

        public string Feature { get { return _feature; } }

        public PhysicalLicenseVersion Version { get { return _version; } }

        public string VersionText { get { return _version.VersionText; } }
        public DateTime VersionAsDate { get { return _version.VersionAsDate; } }
        public double VersionAsDouble { get { return _version.VersionAsDouble; } }
        public bool MatchAnyVersion { get { return _version.MatchAnyVersion; } }

        /// <summary>
        /// Helper to initialize the key.
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="version"></param>
        private void Initialize(string feature, string version)
        {
            if (string.IsNullOrWhiteSpace(feature))
                feature = string.Empty;
            
            if (string.IsNullOrWhiteSpace(version))
                version = PhysicalLicenseVersion.DefaultVersionNumber;

            _feature = feature.Trim();
            // The feature is compared without regard to case through this copy, while the version
            // text is still compared with case.
            _featureUpperCase = _feature.ToUpperInvariant();
            _version = new PhysicalLicenseVersion(version);
        }

        #region IComparable implementation

        public int CompareTo(PhysicalLicenseKey other)
        {
            int result = 0;

            result = _featureUpperCase.CompareTo(other._featureUpperCase);
            if (result != 0)
                return result;

            return _version.CompareTo(other._version);
        }

        #endregion IComparable implementation

        public override string ToString()
        {
            // The output always uses ':', so text built with ',' comes back in a different form.
            return Feature + FeatureVersionSeperator + VersionText;
        }

        #region Constants
        public const string FeatureVersionSeperator = ":";
        private static readonly char[] FeatureVersionSeperators = new char[] {FeatureVersionSeperator[0], ','};
        #endregion Constants

        #region Fields

        // Special note on Version.
        //      Version == "" or null or White Space are treated as default version string.
        // 

        // Main members that contain the results of the constructor input.
        private string _feature;
        private string _featureUpperCase;

        // Version of the license.
        //
        
        private PhysicalLicenseVersion _version;

        #endregion Fields
    }
}
