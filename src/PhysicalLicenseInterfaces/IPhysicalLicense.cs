/*
 * Extends the read-only license view with settable key, state and expiry fields, checkout and
 * checkin by context, a change event, validation and bundle contents.
 */
using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
	/// <summary>
	/// Interface to represent a physical license
	/// </summary>
	public interface IPhysicalLicense: IPhysicalLicenseInfo, IPhysicalLicBaseInfo
	{	    
		/// <summary>
		/// These setters redeclare read-only members of IPhysicalLicenseInfo; one property with a
		/// getter and setter satisfies both, and a caller can set it only through this interface.
		/// </summary>
		string              LicenseKey          { get; set; }
		PhysicalLicenseState State              { get; set; }
        PhysLicCheckoutState CheckoutState      { get; }
        /// <summary>
        /// Reports the context as PhysLicCheckoutContextState, which adds None at zero to the
        /// values TryCheckout accepts.
        /// </summary>
        PhysLicCheckoutContextState CheckoutContext {get;}
        bool IsCheckedOut                       { get;}
        bool TryCheckout(PhysLicCheckoutContext context);
        bool TryCheckin(PhysLicCheckinContext context);
        string              ProviderName        { get; }
		string              ExpirationDate      { get; set; }
		bool                Transportable       { get; set; }
		string              PublicKeyToken      { get; set; }
		event PhysicalLicenseChangeEventDelegate  Changed;
		void Notify(PhysicalLicenseEventType eventType);
		bool IsValid();
		void Validate();
		bool IsPasswordValid(string passwd);
		string GetEncryptedData();

		bool IsLicenseBundle                      { get; }
		bool IsModelBasedBundle				      { get; }
		PhysicalLicenseBundleEntryInfo[] BundledLicenses { get; }
		PhysicalLicenseBundleEntryInfo[] BundledHwLicenses { get; }
	}
}
