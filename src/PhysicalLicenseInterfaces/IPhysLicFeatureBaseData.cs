/*
 * Declares the read-only feature fields shared by template and resolved data, so code holding
 * either one can read them through this single type.
 */
namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Feature data fields shared by the template and the resolved feature data.
    /// </summary>
    public interface IPhysLicFeatureBaseData
    {
        /// <summary>
        /// Each Uses flag sits beside a string field with the same suffix, such as UsesTier and
        /// Tier.
        /// </summary>
        bool    UsesGeneration { get; }
        bool    UsesHwAccessType { get; }
        bool    UsesOption { get; }
        bool    UsesPrefix { get; }
        bool    UsesTier { get; }
        bool    IsSoftwareLicense { get; }
        bool    IsSupportContractCapable { get; }
        string  LicenseGroupId { get; }
        string  BaseId { get; }
        string  Generation { get; }
        string  HwAccessType { get; }
        string  Option { get; }
        LicenseSpecialGroupEnum LicenseSpecialGroup { get; }
        string  Prefix { get; }
        string  Tier { get; }
        string  Summary { get; }
    }
}
