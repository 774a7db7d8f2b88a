using System;
using System.Globalization;
using Agilent.SA.PhysicalLicenseInterfaces;

namespace Agilent.SA.LicenseCommonInterfaces
{
    // PhysicalLicense Key consists of two parts.
    //  1.  The Feature name (usually the option number) and,
    //  2.  The feature 'version'. 
    //          (This has no relation to any sw rev but is intended to be a feature or implementation revision, 
    //           ie, the version of the feature or implementation.)
    //
    // This class holds the 'version' in a variety of forms.
    //
    [Serializable]
    public sealed class PhysicalLicenseVersion : IComparable<PhysicalLicenseVersion>
    {
        #region Constructors
        public PhysicalLicenseVersion(PhysicalLicenseVersion version) :
            this( (version == null) ? DefaultVersionNumber : version.VersionText)
        {
        }
        public PhysicalLicenseVersion(string version = null)
        {
            if (string.IsNullOrWhiteSpace(version))
                version = DefaultVersionNumber;
            // Remove unwanted white space.
            _version = version.Trim();

            // Parses the untrimmed argument. Double.TryParse with NumberStyles.Any accepts
            // surrounding white space, so the result matches the trimmed text.
            _versionAsDouble = VersionStringToDouble(version);
            // The date is taken from the number, so a version such as "1.000" falls below the
            // default year and gets DefaultVersionDate.
            _versionAsDate = VersionDoubleToDate(_versionAsDouble);
        }
        #endregion Constructors

        #region Properties

        // The raw version information, (useful for debugging displays)
        public string VersionText { get { return _version; } }

        // An approximate date for the 'Version'
        public DateTime VersionAsDate { get { return _versionAsDate; } }

        // The version as a double, useful to allow for comparisons of different versions where
        // the versions are near each other. ie., 1.025 < 1.1 , whereas 1.1 < 2.0 as well.
        public double VersionAsDouble { get { return _versionAsDouble; } }

        // Handy method whether the key will match any versions.
        public bool MatchAnyVersion { get { return _version == VersionWildcard; } }

        #endregion Properties

        #region Utility methods

        public static DateTime VersionStringToDate(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
                version = PhysicalLicenseVersion.DefaultVersionNumber;
            

            var result = PhysicalLicenseVersion.DefaultVersionDate;
            
            if (version == VersionWildcard)
                return result;

            double versionNumber = VersionStringToDouble(version);
            return VersionDoubleToDate(versionNumber);
        }

        /// <summary>
        /// Reads the number as yyyy.mmdd. For example 2019.0815 gives year 2019, then 08.15 gives
        /// month 8, then 15 gives day 15. Any part out of range, such as a day past the end of its
        /// month, falls back to DefaultVersionDate.
        /// </summary>
        public static DateTime VersionDoubleToDate(double version)
        {
            if (version < PhysicalLicenseVersion.DefaultVersionDate.Year)
                return PhysicalLicenseVersion.DefaultVersionDate;
            var result = PhysicalLicenseVersion.DefaultVersionDate;

            double v0 = version;
            int yyyy = (int)Math.Floor(v0);
            v0 = (v0 - yyyy)*100;
            int mm = (int)Math.Floor(v0);
            v0 = (v0 - mm)*100;
            // The day is rounded rather than floored to absorb binary fraction error, for example
            // 14.9999 becomes day 15.
            int dd = (int)Math.Round(v0);

            
            if ((yyyy >= PhysicalLicenseVersion.DefaultVersionDate.Year) && 
                (yyyy <= DateTime.MaxValue.Year) &&
                (mm >= 1) && (mm <= 12) && 
                (dd >= 1) && (dd <= DateTime.DaysInMonth(yyyy, mm)))
            {
                result = new DateTime(yyyy, mm, dd);
            }
            return result;
        }
        
        /// <summary>
        /// Empty text, the wildcard and unparsable text all map to VersionNotANumber (-1), so they
        /// compare equal as numbers and are told apart only by the text comparison.
        /// </summary>
        public static double VersionStringToDouble(string version)
        { 
            if (string.IsNullOrWhiteSpace(version))
                return PhysicalLicenseVersion.VersionNotANumber;

            if (version == VersionWildcard)
                return PhysicalLicenseVersion.VersionNotANumber;

            double result = PhysicalLicenseVersion.VersionNotANumber;

            if (!Double.TryParse(version, NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
                return PhysicalLicenseVersion.VersionNotANumber;
            
            return result; 
        }

        #endregion Utility methods

        #region IComparable implementation

        /// <summary>
        /// A null other is not handled here.
        /// </summary>
        public int CompareTo(PhysicalLicenseVersion other)
        {
            int result = 0;

            // Simply by date first
            result = this.VersionAsDate.CompareTo(other.VersionAsDate);
            if (result != 0)
                return result;

            // Then by version as a double
            result = this.VersionAsDouble.CompareTo(other.VersionAsDouble);
            if (result != 0)
                return result;

            // Then by Version as a string.
            result = this.VersionText.CompareTo(other.VersionText);
            return result;
        }

        #endregion IComparable implementation

        #region Overrides

        public override string ToString()
        {
            return VersionText;
        }

        #endregion Overrides


        #region Constants

        /// <summary>
        /// Computed once when the type loads, from the release before XA19_5; both this class and
        /// PhysicalLicenseKey compute it the same way.
        /// </summary>
        public static readonly DateTime DefaultVersionDate = FwRev.FindPriorRelease(FwRev.XA19_5, true, true).FeatureContentDate;

        public const string DefaultVersionNumber = "1.000";
        public const double DefaultVersionAsDouble = 1.000;    // The double equiv to the DefaultVersionNumber.
        public const double VersionNotANumber = -1;     // The double equiv to a non-number or a Wildcard.
        public const string VersionWildcard = "*";

        #endregion Constants

        #region Fields

        // This is really the heart of the class. Everything else is just processing from this string.
        //
        // Notes:
        //      - String Compare will be Case Sensitive. Caller must maintain version strings consistently.
        //
        private string _version;        // Version as a string, (case sensitive).
        private DateTime _versionAsDate;
        private double _versionAsDouble;

        #endregion Fields
    }
}
