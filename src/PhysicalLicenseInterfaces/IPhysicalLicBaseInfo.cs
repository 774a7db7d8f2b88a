using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
	/// Base class for the License creation info and for the actual license.
	/// </summary>
	public interface IPhysicalLicBaseInfo: IPhysicalLicenseId, IComparable<IPhysicalLicenseId>
	{
		/// <summary>
		/// Text shown for the license and for its current state.
		/// </summary>
		string Description      { get; }
		string StateSummary     { get; }     
	}
}
