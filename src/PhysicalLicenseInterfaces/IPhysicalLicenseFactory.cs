/*
 * Lists the license creation infos a factory offers and builds a physical license from one of
 * them.
 */
using Agilent.SA.LicenseHandlerInterfaces;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// The interface for the object factory.
    /// </summary>
    public interface IPhysicalLicenseFactory
    {
        IPhysicalLicenseCreationInfo[] LicenseList { get; }

        /// <summary>
        /// Takes the running firmware version and the installed license version as two separate
        /// strings.
        /// </summary>
        IPhysicalLicense CreatePhysicalLicense(ILicenseHandler licenseHandler, 
                        IPhysicalLicenseCreationInfo createInfo, 
                        IModelPhysicalLicenseFactory modelFactory, 
                        string fwVersion, string installedLicenseVersion);
    }
}
