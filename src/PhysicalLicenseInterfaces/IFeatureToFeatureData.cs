/*
 * Declares lookups from feature names, template IDs and license groups to feature template data,
 * and back from template data to the feature names that use it.
 */
using Agilent.SA.LicenseCommonInterfaces;
using System.Collections.Generic;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    public interface IFeatureToFeatureData
    {
        bool ContainsFeature(string feature);
        bool ContainsID(string id);
		bool ContainsLicenseGroup(string licenseGroupId);
		/// <summary>
		/// This overload takes the group as a LicenseSpecialGroupEnum value instead of a string
		/// group ID.
		/// </summary>
		bool ContainsLicenseGroup(LicenseSpecialGroupEnum licenseGroup);
		IPhysLicFeatureTemplateData FindFeature(string feature);
        IPhysLicFeatureTemplateData this[string id] { get; }
		IEnumerable<IPhysLicFeatureTemplateData> GetIdsForLicenseGroup(string licenseGroupId);
		IEnumerable<IPhysLicFeatureTemplateData> GetIdsForLicenseGroup(LicenseSpecialGroupEnum licenseGroup);
		IEnumerable<string> GetFeaturesForFeatureData(IPhysLicFeatureTemplateData featData);

    }
}
