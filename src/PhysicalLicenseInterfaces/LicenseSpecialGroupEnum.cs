/*
 * Numbers special license groups with explicit values from 0 to 13; feature data and group lookups
 * take it alongside string group IDs.
 */
namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// Values to use license group values.
    /// </summary>
    public enum LicenseSpecialGroupEnum
    {
		None =0,
		Frequency = 1,
		Bandwidth = 2,
		Preamplifier = 3,
		TrackingGenerator = 4,
		FrequencyMask = 5,
		RealTimeSA = 6,
		ChirpSweep = 7,
		EnhancedPhaseNoise = 8,
        ModularUpgrade = 9,
        DemoAllApplications = 10,
        HwOptionTrial = 11,
        Vsa89601X = 12,
        Localization = 13,
    }
}
