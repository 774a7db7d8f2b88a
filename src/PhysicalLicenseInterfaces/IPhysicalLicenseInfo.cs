namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Used by the Core UI to get information about the license.See IPhysicalLicense for explanations of the items listed here.
    /// </summary>
	public interface IPhysicalLicenseInfo : IPhysicalLicBaseInfo
	{
		/// <summary>
		/// Read-only view of IPhysicalLicense used by the UI.
		/// </summary>
		string              LicenseKey      { get; }
		PhysicalLicenseState State          { get; }
        /// <summary>
        /// True if the license is in an active state, false if not.
        /// </summary>
        bool IsActiveState                  { get; }
		string              ExpirationDate  { get; }
		bool                Transportable   { get; }
		string              PublicKeyToken  { get; }
		HwAccessAllowedType EnablesHwAccess { get; }
		EnablesUiType       EnablesUI       { get; }
		/// <summary>
		/// Here the enhancement level is a single int, while the creation info carries a
		/// version-to-level table.
		/// </summary>
		int                 EnhancementLevel { get; }
        /// <summary>
        /// Merge overloads accept either another info object or a creation definition.
        /// </summary>
        bool MergeDefinition(IPhysicalLicenseInfo other);
        bool MergeDefinition(IPhysicalLicenseCreationInfo other);
    }
}
