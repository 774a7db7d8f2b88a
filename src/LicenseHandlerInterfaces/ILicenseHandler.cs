using System;
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.LogicalLicenseInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Keysight.Ccl.Licensing.Api.Full;

namespace Agilent.SA.LicenseHandlerInterfaces
{
    /// <summary>
    /// Launches a handler of the given type and then hands out that same instance.
    /// </summary>
    public interface ILicenseHandlerHelperWrapper
    {
        void LaunchLicenseHandler(Type handlerType);
        ILicenseHandler GetLicenseHandler();
    }
    public interface ILicenseHandlerFactory
    {
        /// <summary>
        /// Return the LicenseHandler object.
        /// </summary>
        /// <returns></returns>
        ILicenseHandler GetInstance();
    }

    // ------------------------------------------------------------------
    //  The Interface
    // ------------------------------------------------------------------

    public interface ILicenseHandler : ILogicalLicenseHandler
    {
        // If connected to the license service, (ie, the new license), return true.
        // Also, if-and-only-if connected, license service callbacks are in force.
        bool ConnectedToLicenseService { get; }


        // These are the lower level physical interface, where the LogicalLicense requirements are turned
        // into one or more PhysicalLicense lookups and passed to this routine.
        PhysicalLicenseState GetPhysicalLicenseState(PhysicalLicenseKey key);
        IPhysicalLicenseInfo GetPhysicalLicenseInfo(PhysicalLicenseKey key);
        /// <summary>
        /// The secure variants also take a public key token.
        /// </summary>
        void SubscribeToPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler);
        void SubscribeSecurelyToPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler, string publicKeyToken);
        void UnSubscribeFromPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler);
        void UnSubscribeSecurelyFromPhysicalLicense(PhysicalLicenseKey key, PhysicalLicenseChangeEventDelegate handler, string publicKeyToken);
        void SubscribeToAllPhysicalLicenses(PhysicalLicenseChangeEventDelegate handler);
        void UnSubscribeFromAllPhysicalLicenses(PhysicalLicenseChangeEventDelegate handler);

        // Subscriptions to a special license groups that might not have been licensed during the LicenseHandler set-up.
        // These last 'forever'
        // 
        // byType, see GroupByEnum 
        void SubscribeToPhysicalLicenseGroup(string groupId, GroupByEnum groupType, PhysicalLicenseGroupChangedDelegate handler);
        /// <summary>
        /// Unsubscribes by group id and handler only; the group type given at subscribe time is not
        /// needed.
        /// </summary>
        void UnSubscribeToPhysicalLicenseGroup(string groupId, PhysicalLicenseGroupChangedDelegate handler);

        // This is for the case when the ROM based clock is discovered that it's not steady.
        // That is, it seems to have decreased, and therefore time-based PhysicalLicenses 
        // expiring between then and now (because we don't have a time record since the
        // bogus decrease happened), then those will need to be rechecked.
        void SubscribeToTimeRollbackedEvent(EventHandler handler);
        void UnSubscribeFromTimeRollbackedEvent(EventHandler handler);

        // Epirically, we need the HW options before anything else so assume that anything
        // will access a LicenseState via the hardware.
        void InitializeHardwareLicenses();
        /// <summary>
        /// Meant to follow InitializeHardwareLicenses, which the comment above requires to run
        /// first.
        /// </summary>
        void InitializeSourceWaveformLicense();

        // Prepare for the known licenses.
        void LoadPhysicalLicenses(string[] nameList);

        // Finish-up initialization of all the known Licenses, now we're ready to process Physical Licenses.
        void InitializeLogicalLicenses();

        // Get a list of all the physical licenses installed for this instrument.
        PhysicalLicenseKey[] GetPhysicalLicenseList();
        /// <summary>
        /// searchBy is a GroupByEnum flag set; the default All matches on every criterion.
        /// </summary>
        PhysicalLicenseKey[] GetPhysicalLicenseList(string groupId, GroupByEnum searchBy = GroupByEnum.All);
        string[] GetInstalledPhysicalLicenseList(bool includeModelBasedFeatures);

        // Given a model number, return a string list of the physical options that the instrument has BEFORE any license interaction.
        string GetHardwareOptionList(bool includeModelBasedOptions);
        string GetModelNumber();
        string GetDescription(string feature);
        bool IsHardwareOption(string feature);
        // Status of check model number sucess: true or false.
        bool ModelNumberIsValid { get;  }
        // Zz FwRevision.
        string FwVersion {  get;  }

        // Install a stand-alone license
        //  data: license file content or key code string; or full license file path;
        bool InstallLicenseFile(string data);

        // Install a childed license. option: child option feature name ; based option must be installed on instrument;
        // Properties: used for some special feature, or is set to string.empty;
        // true: install successfully; false: failed;
        bool InstallLicenseFile(string option, string properties);

        // Remove a license with the specified feature name
        bool RemoveLicenseFile(PhysicalLicenseKey key);
        bool RemoveLicenseFile(string option);

        // Get license file info as string
        string GetPhysicalLicenseInfo(string option);

        // DiagAppInfo: install a dynamic license file via EE
        void InstallDiagLicenseFile(string option);
        // remove a diag license file via EE
        void RemoveDiagLicenseFile(string option);
        // EE command to enable/disable one diag option
        void HandleDiagLicenseFile(string option, bool flag);
        // Get license file info via EE
        string GetDiagPhysicalLicenseInfo(string option);
        // get installed diag licenses info via EE
        string[] GetInstalledDiagPhysicalLicenseList();
        // get diag license feature list via EE
        string GetDiagLicenseFeatureList();

        // Returns true, if the options specified by searchBy exist in LicenseHandler
        // searchBy: by-keyCode or by-featureName or by-Id
        //
        bool IsLicenseInstalled(string groupId, GroupByEnum searchBy = GroupByEnum.All);

        // Returns true, if the License IPhysicalLicense exists in LicenseHandler.
        bool IsLicenseInstalled(IPhysicalLicense feature);

        // Returns true, if the License, (ie, the version and the feature name),  exists in LicenseHandler.
        bool IsLicenseInstalled(PhysicalLicenseKey key);

        // Provide a company hook for extended license types that can be enabled, calibrated in some fashion
        void InitializeSpecialLicenses();

        // Allow special license functions. 
        uint GetServiceChallengeCode();
        /// <summary>
        /// featureVersionText is parsed into a feature and a version, such as "FEAT:1.000".
        /// </summary>
        void EnableService(string featureVersionText, string passwd, string modifiers = null);
        void DisableService(string featureVersionText, string passwd);
        bool IsServiceEnabled(string featureVersionText);
        PhysicalLicenseKey[] GetServiceList();
        
        // LicenseHandler provides some sort of date synchroninization using licenses to
        // determine the current real date.
        DateTime GetAusDate();

        // These are the CCL license callbacks.
        void OnLicenseInstalled(AgilentLicense license);
        void OnLicenseRemoved(AgilentLicense license);
        void OnLicenseExpired(AgilentLicense license);
        void OnTimeRollbackDetected();

        // Remove and disable all licenses, for instance at shutdown.
        void Dispose();
    }

    //
    // The ILogicalLicenseHandler interface is the primary abstractly seen by any client that is requesting a LicenseProperty
    // from a license id.  The implementations are intentially hidden behind this interface so that the usage is exactly the same
    // as the opening Future Versions feature is developed into the LicenseHandler, without any changes to the client interface, 
    // including those pascal GUI windows. Here's the list of such clients:
    //      - popular front-panel GUI applications that demand upgrade/downgrade features for their specific instruments
    //      - Instrument applications that define new 'preset', 'mode', 'scpicmd' or 'version' behaviors.
    public interface ILogicalLicenseHandler
    {
        /// 
        /// Before using any Valid call, it's best once to set up all the Valid() calls, which will setup the LicenseFeature and 
        /// the subscriptions, etc. Once complete, the licenses valid requests will be very fast.
        /// 

        // Compare with the Physical Feature only. It's either enabled or not for the current Model Number.
        //
        // Returns true if the physical license that is associated to the PhysicalFeature
        // has been installed and it is relevant for the particular model number.
        //
        bool IsValid(string feature);

        // Same as above, but add an additional compare of the 'version', if valid.
        bool IsValid(string feature, string version);

        // Utility to return the ILogicalLicenseInfo for a given feature
        ILogicalLicenseInfo GetLicenseInfo(string feature);

        // Get the LogicalLicenseProperty for a given feature
        bool TryGetLicenseProperty<T>(string feature, out ILogicalLicenseProperty<T> property) where T : IComparable;

        /// ------------------------------------------------------------------------------------
        /// <summary>
        /// Subscribe to a PhysicalLicense change notifications. 
        /// Note, for instrument applications only.
        /// </summary>
        /// <param name="feature">string, the Feature name of the PhysicalLicense.</param>
        /// <param name="handler">EventHandler; The callback function to receive events.</param>
        /// 
        void Subscribe(string feature, EventHandler handler);

        void UnSubscribe(string feature, EventHandler handler);
        string[] GetLicenseList();
        void LoadLogicalLicenses(string[] filename);
    }

    /// <summary>
    /// Checkout applies only when AllowsCheckout is true; otherwise a license may report
    /// NotRequired.
    /// </summary>
    public interface IPhysicalLicenseProvider
    {
        bool AllowsCheckout { get; }
        bool IsActiveLicense(PhysicalLicenseKey licenseKey);
        bool TryCheckout(PhysicalLicenseKey licenseKey);
        /// <summary>
        /// Releases a checkout taken by TryCheckout for the same key.
        /// </summary>
        bool TryCheckin(PhysicalLicenseKey licenseKey);
        PhysLicCheckoutState GetCheckoutState(PhysicalLicenseKey licenseKey);

        string Name { get; }
    }

    /// <summary>
    /// <para>Enum describing hardware licenses checkout states.<para>
    /// Values are:
    /// NotRequired -> the license does not use hardware checkout feature<para>
    /// NotCheckedOut -> the license is not currently checked out by logical entity<para>
    /// CheckedOut  -> the license is currently checked out by a logical entity<para>
    /// </summary>
    public enum PhysLicCheckoutState
    {
        /// <summary>
        /// Feature is not implemented for this license.
        /// </summary>
        NotRequired = 0,    

        /// <summary>
        /// No logical entity checked out the license.
        /// </summary>
        NotCheckedOut,    

        /// <summary>
        /// One or more entities checked out the license.
        /// </summary>
        CheckedOut
    };

    // Define other LicenseGroups not covered by the LogicLicense list.
    public delegate void PhysicalLicenseGroupChangedDelegate(
        string groupId,
        PhysicalLicenseKey licKey,
        IPhysicalLicense license,
        PhysicalLicenseEventType eventType
    );
}
