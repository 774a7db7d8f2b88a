namespace Agilent.SA.LogicalLicenseInterfaces
{
    /// <summary>
    /// Helpers for testing EnhancedPhaseNoiseType flags.
    /// </summary>
    public static class EpnTypeUtil
    {
        /// <summary>
        /// Checks for an EnhancedPhaseNoiseType mask.
        /// </summary>
        /// <remarks>
        /// All bits in the provided mask have to be set.
        /// </remarks>
        /// <param name="value">value to check</param>
        /// <param name="mask">mask to compare against</param>
        /// <returns>true if appropriate</returns>
        public static bool IsSet(EnhancedPhaseNoiseType value, EnhancedPhaseNoiseType mask)
        {
            // require ALL masked bits to be set
            return ((value & mask) == mask);
        }

        /// <summary>
        /// Checks for currently enabled EnhancedPhaseNoiseType mask values.
        /// </summary>
        /// <remarks>
        /// Any bit from the provided mask must be set.
        /// </remarks>
        /// <param name="value">value to check</param>
        /// <param name="mask">mask to compare against</param>
        /// <returns>true if appropriate</returns>
        public static bool AreAnySet(EnhancedPhaseNoiseType value, EnhancedPhaseNoiseType mask)
        {
            // require ANY masked bits to be set
            return ((value & mask) != 0);
        }
    }
}
