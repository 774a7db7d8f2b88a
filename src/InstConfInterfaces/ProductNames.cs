using System;
using System.Collections.Generic;

namespace Keysight.SA.InstConfInterfaces
{
    /// <summary>
    /// Maps instrument model numbers to their product family.
    /// </summary>
    public static class ProductNames
    {
        private static readonly Dictionary<string, ProductFamilyEnum> s_familyByModelNumber =
            new Dictionary<string, ProductFamilyEnum>()
            {
                { "N9020A", ProductFamilyEnum.SA_MXA },
                { "N9020B", ProductFamilyEnum.SA_MXA },
                { "N9010A", ProductFamilyEnum.SA_EXA },
                { "N9010B", ProductFamilyEnum.SA_EXA },
                { "N9000A", ProductFamilyEnum.SA_CXA },
                { "N9000B", ProductFamilyEnum.SA_CXA },
                { "N9030A", ProductFamilyEnum.SA_PXA },
                { "N9030B", ProductFamilyEnum.SA_PXA },
                { "N9038A", ProductFamilyEnum.SA_EMXA },
                { "N9048B", ProductFamilyEnum.SA_PXE },
            };

        /// <summary>
        /// Returns the family of the given model number. A model number not in the table is
        /// reported to onUnknown and gives SA_X.
        /// </summary>
        public static ProductFamilyEnum GetProductFamilyFromModelNumber(string modelNumber, Action<string> onUnknown)
        {
            ProductFamilyEnum family;
            if (modelNumber != null && s_familyByModelNumber.TryGetValue(modelNumber, out family))
            {
                return family;
            }

            onUnknown(string.Format("Unknown model number '{0}', using product family {1}", modelNumber, ProductFamilyEnum.SA_X));
            return ProductFamilyEnum.SA_X;
        }
    }
}
