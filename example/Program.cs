/*
 * Looks up the firmware release for the version in the first argument, parses the second argument
 * as a license key, and prints both. It then prints the WLAN customer feature mask and the FDD
 * LTE-Advanced beta feature mask that this release holds. Any argument count other than two prints
 * the usage and exits with code 2.
 */
using System;
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;

namespace Agilent.SA.Example
{
    /// <summary>
    /// Finds the firmware release of a version, reads a license key, and prints which features
    /// of two logical licenses that release holds.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Example <firmware version> <FEATURE:VERSION>");
                return 2;
            }

            // The tests expect this to give the closest release at or below the version, so
            // "A.19.30" gives XA19.25, and an empty or unknown version gives the earliest release,
            // MXA1.
            FwRev release = FwRev.FindFwRelease(args[0]);
            Console.WriteLine("Release: {0}, version {1}, feature date {2:yyyy-MM-dd}",
                release.Name, release.VersionText, release.FeatureContentDate);

            var key = new PhysicalLicenseKey(args[1]);
            Console.WriteLine("Key: feature {0}, version {1}, version date {2:yyyy-MM-dd}",
                key.Feature, key.VersionText, key.VersionAsDate);

            Console.WriteLine("WLAN customer features: {0}",
                InitialReleaseAttribute.GetCustomerFeatureMask<WLANType>(release));
            Console.WriteLine("FDD LTE-Advanced beta features: {0}",
                InitialReleaseAttribute.GetBetaFeatureMask<FddLteAdvType>(release));
            return 0;
        }
    }
}
