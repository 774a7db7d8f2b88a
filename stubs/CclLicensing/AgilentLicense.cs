// STAND-IN: this file replaces the license type of the maker's licensing library, which no
// package registry serves. ILicenseHandler only takes it as the parameter of its license
// callbacks, so it is an empty class here; the real one carries the installed license.

namespace Keysight.Ccl.Licensing.Api.Full
{
    /// <summary>
    /// Stand-in for the licensing library's license object handed to the license callbacks of
    /// ILicenseHandler (OnLicenseInstalled, OnLicenseRemoved and OnLicenseExpired).
    /// </summary>
    public class AgilentLicense
    {
    }
}
