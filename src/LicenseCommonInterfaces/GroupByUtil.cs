/*
 * Flag values choose which license attributes a group lookup matches on, and the static helpers
 * test masks against a value and count how many flags it has set.
 */
using System;

namespace Agilent.SA.LicenseCommonInterfaces
{
    [Flags]
    public enum GroupByEnum
    {
        None = 0,
        Key = 0x0001,
        BaseId = 0x0002,
        Feature = 0x0004,
        LicenseGroup = 0x0008,
        StemId = 0x0010,
        StartsWith = 0x0020,
        All = 0x7FFFFFFF
    }

    public static class GroupByUtil
    {
        /// <summary>
        /// Needs every bit of mask present in value, so with mask None it returns true, whereas
        /// AreAnySet returns false for None.
        /// </summary>
        public static bool IsSet(GroupByEnum value, GroupByEnum mask)
        {
            return (value & mask) == mask;
        }

        public static bool AreAnySet(GroupByEnum value, GroupByEnum mask)
        {
            return (value & mask) != 0;
        }

        public static int CountValues(GroupByEnum value)
        {
            int result = 0;
            int bits = (int)value;
            int bit = 1;

            // Walks all 32 bits, so All (0x7FFFFFFF) counts 31.
            for (int ii = 0; ii < sizeof(int) * 8; ++ii)
            {
                if ((bit & bits) == bit)
                    ++result;
                bit <<= 1;
            }
            return result;
        }
    }
}
