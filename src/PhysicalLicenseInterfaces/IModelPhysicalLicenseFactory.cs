namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Per-product-family factory that decides which licenses pass the OS, UI and NPI filters for
    /// the running firmware.
    /// </summary>
    public interface IModelPhysicalLicenseFactory
    {
        /// <summary>
        /// Names of the licenses this factory uses for validation.
        /// </summary>
        string[] ValidatingLicenses { get;  }
        /// <summary>
        /// Determine what is the recommined set of filters for this factory (product family).
        /// </summary>
        /// <param name="isDebug">If true returns the valid set of filters for Debug (where some license types do not have validators).</param>
        /// <returns>The default set of filters that are valid for this instrument model (and possibly debug)</returns>
        LicenseFilterType GetDefaultFilters(bool isDebug = false);
        /// <summary>
        /// Used to set the filters back to default. This needs to happen after the other licenses have been loaded.
        /// </summary>
        /// <param name="isDebug">true if this is a debug run, that effects whats filtered.</param>
        void SetLicenseFiltersToDefault(bool isDebug = false);

        /// <summary>
        /// Gets and sets the current License filtering information.
        /// </summary>
        LicenseFilterType LicenseFilters { get; set; }
        /// <summary>
        /// Are the requirements to use a product validated?
        /// </summary>
        /// <param name="currentFwVersion">The FW version that is currently running</param>
        /// <param name="feature">The feature that is keyed off of, we need this to get generation information.</param>
        /// <param name="disableDebugOutput">true disables the debug output on this call (helps with traffic)</param>
        /// <returns>true, if the validators pass</returns>
        bool PassesLicenseFilter(string currentFwVersion, string feature, bool disableDebugOutput = false);

    }
}
