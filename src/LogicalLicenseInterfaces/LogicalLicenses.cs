using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    /// <summary>
    /// These are the values used in the logical license files. 
    /// These names have to match exactly.
    /// This enum is a set of flags that are used to set the values in XA19.6 forward.
    /// </summary>
    [Flags]
    public enum WLANType
    {
        /// <summary>
        /// No WLAN modes allowed.
        /// </summary>
        None         = 0,
        /// <summary>
        /// WLAN mediaflex mode 802.11a/b/g
        /// </summary>
        [InitialRelease("XA10")] WLAN_11ABG     = 1,
        /// <summary>
        /// WLAN mediaflex mode 802.11n
        /// </summary>
        [InitialRelease("XA10")] WLAN_11N       = 2,
        /// <summary>
        /// Vulcan 11 mediaflex mode 802.11ac
        /// </summary>
        [InitialRelease("XA11")] WLAN_11AC      = 4,
        /// <summary>
        /// W-LAN Signal mode.
        /// </summary>
        [InitialRelease("XA11")] WLAN_WLS       = 8,
        /// <summary>
        /// WLAN mediaflex mode 802.11ah
        /// </summary>
        [InitialRelease("XA16")] WLAN_11AH      = 16,
        /// <summary>
        /// WLAN mediaflex mode 802.11af
        /// </summary>
        [InitialRelease("XA18")] WLAN_11AF      = 32,
        /// <summary>
        /// WLAN mediaflex mode MMEVM
        /// </summary>
        [InitialRelease("Beagle1")] WLAN_MMEVM     = 64,
        /// <summary>
        /// WLAN mediaflex mode MIMO
        /// </summary>
        [InitialRelease("Beagle2.1")] WLAN_MIMO      = 128,
        /// <summary>
        /// Each mode is a single power-of-two bit, so a license can enable any combination by
        /// OR-ing values; a new mode must take the next unused bit.
        /// </summary>
        [InitialRelease("Beagle2.4")] WLAN_WAVE2     = 256,
        [InitialRelease("Beagle2.6")] WLAN_QAM1024   = 512,
        [InitialRelease("Beagle2.6")] WLAN_Enhanced_A   = 1024,
        [InitialRelease("Beagle2.6")] WLAN_EXM2_11AC_8080 = 2048,
        [InitialRelease("Cannon2.6")] WLAN_11AX         = 4096,
        [InitialRelease("Cannon2.6")] WLAN_11AX_MFP        = 8192,
        /// <summary>
        /// Written in hex but still the next free bit after 8192 (0x2000), so it does not overlap
        /// any earlier mode.
        /// </summary>
        [InitialRelease("XA19")] WLAN_McFilter      = 0x4000,
    }

    /// <summary>
    /// These are the values used in the ZigBee logical license files. 
    /// These names have to match exactly.
    /// This enum is a set of flags that are used to set the values in XA19.41 forward.
    /// </summary>
    [Flags]
    public enum ZigBeeType
    {
        /// <summary>
        /// No ZigBee modes allowed.
        /// </summary>
        None = 0,
        /// <summary>
        /// ZigBee mediaflex mode.
        /// </summary>
        [InitialRelease("XA18MR", "XA18")] ZigBee = 1,
        /// <summary>
        /// Z-Wave mediaflex mode.
        /// </summary>
        [InitialRelease("XA18MR", "XA18")] ZWave = 2,
        /// <summary>
        /// Gets all the allowed ZigBee modes.
        /// </summary>
        All = 3,
    }
}
