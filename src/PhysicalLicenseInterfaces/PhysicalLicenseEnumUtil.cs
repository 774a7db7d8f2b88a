using System;
using System.Diagnostics;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Utilities for Flags enums used by PhysicalOptions
    /// </summary>
    public static class PhysicalLicenseEnumUtil
    {
        /// <summary>
        /// Determine if the specified bit is set
        /// </summary>
        /// <param name="value"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public static bool IsSet(PhysicalLicenseOS value, PhysicalLicenseOS mask)
        {
            // True only if every bit in mask is set. A zero mask always gives true.
            return (value & mask) == mask;
        }

        /// <summary>
        /// Returns whether value has any bit set that is in mask
        /// </summary>
        public static bool AreAnySet(PhysicalLicenseOS value, PhysicalLicenseOS mask)
        {
            // True if at least one bit is shared. A zero mask always gives false.
            return (value & mask) != 0;
        }

        /// <summary>
        /// Determine if the specified bit is set
        /// </summary>
        /// <param name="value"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        public static bool IsSet(HwAccessAllowedType value, HwAccessAllowedType mask)
        {
            return (value & mask) == mask;
        }

        /// <summary>
        /// Returns whether value has any bit set that is in mask
        /// </summary>
        public static bool AreAnySet(HwAccessAllowedType value, HwAccessAllowedType mask)
        {
            return (value & mask) != 0;
        }

        private static PhysicalLicenseOS m_currentOS;

        public static PhysicalLicenseOS CurrentOS
        {
            get
            {
                // Unspecified works as "not yet detected". Major version 6 or above maps to Win7,
                // anything lower to XP, and the result is cached for later calls.
                if (m_currentOS == PhysicalLicenseOS.Unspecified)
                {
                    if (Environment.OSVersion.Version.Major >= 6)
                    {
                        m_currentOS = PhysicalLicenseOS.Win7;
                    }
                    else
                    {
                        m_currentOS = PhysicalLicenseOS.XP;
                    }
                }
                return m_currentOS;
            }
        }

        /// <summary>
        /// The flags names come from Enum.ToString's ", " separator and are joined with "|"
        /// instead; for example, "A, B" becomes "A|B".
        /// </summary>
        public static string EnumToOrString(Enum value)
        {
            var split = value.ToString().Split(", ".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            return string.Join("|", split);
        }

        /// <summary>
        /// For UnitTesting purposes
        /// </summary>
        [Conditional("DEBUG")]
        public static void SetCurrentOs(PhysicalLicenseOS os)
        {
            m_currentOS = os;
        }
    }
}
