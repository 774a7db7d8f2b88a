using System;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Types of items to filter on, used as flags.
    /// </summary>
    [Flags]
    public enum LicenseFilterType
    {
        /// <summary>
        /// Flags can be combined; None turns all filtering off.
        /// </summary>
        None = 0,
        /// <summary>
        /// Filter on OS.
        /// </summary>
        OS = 0x1,
        /// <summary>
        /// Filter on UI being used.
        /// </summary>
        UI = 0x2,
        /// <summary>
        /// Filter on NPI value.
        /// </summary>
        NPI = 0x4
    };
}
