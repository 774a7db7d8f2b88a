using Agilent.SA.LicenseCommonInterfaces;
using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
	/// <summary>
	/// Ideally this would be IComparible, but the license is reference counts leading to erroneous results.
	/// </summary>
	public interface IPhysicalLicenseId :  IComparable<IPhysicalLicenseId>
	{
		/// <summary>
		/// Identity of a license; comparisons are made through this interface.
		/// </summary>
		PhysicalLicenseKey  Key             { get; }
        /// <summary>
        /// Gets the feature name (i.e. SA_FFT).
        /// </summary>
        string              Feature         { get; }
        /// <summary>
        /// Gets the feature template information from the data tables for the
        /// particular license.
        /// </summary>
        IPhysLicFeatureTemplateData TemplateData { get;}
		/// <summary>
		/// Gets the feature resolved information from the data tables.
		/// </summary>
		IPhysLicFeatureResolvedData FeatureData { get; }
		/// <summary>
		/// License version string.
		/// </summary>
		string Version      { get; }
    }
}
