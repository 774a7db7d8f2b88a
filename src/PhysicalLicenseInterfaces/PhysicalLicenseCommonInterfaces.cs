using System;

using Agilent.SA.LicenseCommonInterfaces;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
	/// <summary>
	/// Describes the state of the physical license.
	/// </summary>
    public enum PhysicalLicenseState
    {
		/// <summary>
		/// This license has not been validated yet.
		/// </summary>
		NotValidated	= 0,
		/// <summary>
		/// This license is not installed.
		/// </summary>
		NotInstalled,	
		/// <summary>
        /// License is available, but needs to be checked out to get it.
        /// </summary>
        CheckoutRequired,
        /// <summary>
		/// This license is installed and meets, Version, OS, transport, expiration and MAC requirements, ready to go.
		/// </summary>
		Available,
		/// <summary>
		/// This license is expired as of the current time.
		/// </summary>	
		Expired,
		/// <summary>
		/// This license has not been validated properly.
		/// </summary>
		FailedValidation,
		/// <summary>
		/// This license only allows its own installation; it still counts as an active state.
		/// </summary>
		InstallMeOnly
    }

    /// <summary>
    /// What actions resulted in the change notification.
    /// </summary>
    public enum PhysicalLicenseEventType
    {
        /// <summary>
        /// License was installed.
        /// </summary>
        Installed = 0,
        /// <summary>
        /// License was removed.
        /// </summary>
        Removed, 
        /// <summary>
        /// License transitioned to expired state.
        /// </summary>
        Expired
    }

	/// <summary>
	/// Who does this license enable the Hardware Access for.
	/// </summary>
	[Flags]
	public enum HwAccessAllowedType
	{
		/// <summary>
		/// Flags; a license may enable both local hardware and handheld use.
		/// </summary>
		None		= 0,
		LocalHw		= 0x1,
		/// <summary>
		/// Only works used to describe handheld. Others if they are enabled as HW they are useable by the handheld.
		/// </summary>
		HandheldAsHw = 0x2,
	}

	/// <summary>
	/// OS levels to allow for this license to be authorized.
	/// </summary>
	[Flags]
	public enum PhysicalLicenseOS
	{
		/// <summary>
		/// Bit flags per OS, so one license can allow several of them.
		/// </summary>
		None			= 0,
		/// <summary>
		/// The OS has not been detected yet; shares the zero value with None.
		/// </summary>
		Unspecified		= 0,
		XP				= 0x1,
		Win7			= 0x2,
		/// <summary>
		/// Any is 0xFFFF, which sets every OS bit that fits in 16 bits, including bits not defined
		/// yet.
		/// </summary>
		Any				= UInt16.MaxValue,
	}
	
	/// <summary>
	/// Enables which UI support this license should active on.
	/// </summary>
	[Flags]
	public enum EnablesUiType
	{
		/// <summary>
		/// Bit flags per UI framework, combined the same way as the OS flags.
		/// </summary>
		None		    = 0,
		Winforms		= 0x1,
		Wpf				= 0x2,
		/// <summary>
		/// Both frameworks together: 0x1 | 0x2 = 0x3.
		/// </summary>
		WfmWpf			= Winforms | Wpf, 
		/// <summary>
		/// All is 0xFFFF and covers future UI bits as well as WfmWpf.
		/// </summary>
		All				= UInt16.MaxValue
	}

	/// <summary>
	/// Simple delegate for physical license events. This may not be used in the first 
	/// UI version of licensing.
	/// </summary>
	public delegate void PhysicalLicenseChangeEventDelegate (PhysicalLicenseKey key, PhysicalLicenseChangedEventArgs args);
}
