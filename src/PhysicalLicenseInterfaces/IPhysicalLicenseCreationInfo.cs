using Agilent.SA.LicenseHandlerInterfaces;
using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Creation info for license, used to create an instance of the license, or merge with other license types.
    /// </summary>
    public interface IPhysicalLicenseCreationInfo: IPhysicalLicBaseInfo, IComparable
	{
        /// <summary>
        /// These describe the definition before an instance exists; CreateInstance turns it into a
        /// live license for a handler.
        /// </summary>
        bool IsLicenseBundle                    { get; }
        bool IsModelBasedBundle				    { get; }
        /// <summary>
        /// This license is available on this OS.
        /// </summary>
        bool AvailableOnThisOS                  { get; }
        IPhysicalLicense CreateInstance(ILicenseHandler licenseHandler, string installedLicenseVersion);
        /// <summary>
        /// The hardware and UI scopes are flag enums, so one license can enable several at once.
        /// </summary>
        HwAccessAllowedType EnablesHwAccess     { get; }
		EnablesUiType EnablesUI                 { get; }
        EnhancementVersionToLevelTable EnhancementLevel { get; }
        /// <summary>
        /// Merges another definition of the same license into this one; the bool reports the
        /// outcome.
        /// </summary>
        bool MergeDefinition(IPhysicalLicenseCreationInfo other);
	}
}
