using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
	/// <summary>
	/// This is the feature data returned with the tables don't know the feature about which this data will be returned
	/// </summary>
	public interface IPhysLicFeatureTemplateData : IPhysLicFeatureBaseData, IComparable<IPhysLicFeatureTemplateData>
    {
        /// <summary>
        /// Template data is keyed by ID; ResolveFields binds it to a feature name to produce the
        /// resolved values.
        /// </summary>
        string  ID { get; }
        bool    HwAccessTypeIsDynamic { get; }
        bool    PrefixIsDynamic { get; }
        bool    UsesStandardOptions { get; }
        /// <summary>
        /// The *IsDynamic flags mark fields whose value depends on the feature passed here.
        /// </summary>
        IPhysLicFeatureResolvedData ResolveFields(string feature);
    }
}
