using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// this is the feature data returned when we've resolved all the fields into actual values
    /// </summary>
    public interface IPhysLicFeatureResolvedData : IPhysLicFeatureBaseData, IComparable<IPhysLicFeatureResolvedData>
    {
        /// <summary>
        /// Unlike the template data, the resolved data is bound to one concrete feature name.
        /// </summary>
        string Feature { get; }
        /// <summary>
        /// Describes the Hardware Access offered by this particular license.
        /// </summary>
        HwAccessAllowedType HwAccessAllowed { get; }
    }
}
