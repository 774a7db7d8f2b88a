using Agilent.SA.LicenseCommonInterfaces;

// PLEASE DO NOT USE '[DataContract]/[DataMember]' attributes on ANY definitions here anymore.

namespace Agilent.SA.LogicalLicenseInterfaces
{
    #region FSP/RLBC
    /// <summary>
    /// ILicenseState interface is needed for FSP/RLBC limit-line model/service support determination.
    /// So change logic here must be handled with care.
    /// </summary>
    public interface ILicenseState<T> : IBaseLicenseState
    {
        /// <summary>
        /// T is expected to be a flag enum such as RLBCType, where several values can be licensed
        /// at once.
        /// </summary>
        bool IsLicensed(T type);
        void SetLicense(T type);
        void ClearLicense(T type);
    }

    public interface IBaseLicenseState
    {
        void Initialize();
        bool IsNoneType();
    }
    public interface IFrequencyRangeFeatureFinder
    {
        string FindDefinedFeature(double freqInHz);
        string TranslateToModelFeature(string opt);
    }

    public enum FSPRLCType
    {
        None = 0,
        FSE,
        FSP,
        FSU,
        ESU,
        FSL,
    }

    [System.Flags]
    public enum RLBCType
    {
        None = 0,

        /// <summary>
        /// The second argument is null where no earlier release applies; types elsewhere in these
        /// files give one, as in "XA19", "XA18.5".
        /// </summary>
        [InitialRelease("MXA6", null)]
        Agilent8560 = 0x01,

        [InitialRelease("TBD", null)]
        Agilent8590 = 0x02,

        [InitialRelease("PXA1", null)]
        Agilent8566 = 0x04,

        [InitialRelease("PXA1", null)]
        Agilent8568 = 0x08,
    }
    #endregion

    #region EMI
    [System.Flags]
    public enum FpgaLicensedFeatures
    {
        None = 0,
        EmcApplication = 0x01,
        FpgaEnhancedSweep = 0x02,
        TimeDomainScan = 0x04,
        /// <summary>
        /// A combination rather than a single license; testing for it needs every bit of the mask
        /// set.
        /// </summary>
        EmcTds = (EmcApplication | TimeDomainScan),
        /// <summary>
        /// Holds all three feature bits together.
        /// </summary>
        FpgaTdsFs2Conflict = (EmcApplication | FpgaEnhancedSweep | TimeDomainScan),
    }

    #endregion EMI

    #region Output

    [System.Flags]
    public enum ExternalDigitizerControlLicensedFeatures
    {
        None = 0,
        SecondIFOutLicensed = 0x01,
        ArbIFOutLicensed = 0x02,
        ExtIFOutLicensed = 0x04,
        EdcLicensed = 0x08,
        IF2OutLicensed = 0x10,

        /// <summary>
        /// Includes every output bit except EdcLicensed.
        /// </summary>
        ExtDigitizerInputs = (IF2OutLicensed | ExtIFOutLicensed | ArbIFOutLicensed | SecondIFOutLicensed),
    }
    #endregion Output

    #region Enhanced Phase Noise

    /// <summary>
    /// Definition of valid Phase Noise licenses, currently:
    ///     EP1
    ///     EP2
    ///     EP3
    ///     EP4
    ///     EP0
    ///     EP5
    ///     All
    /// </summary>
    [System.Flags]
    [System.Serializable()]
    public enum EnhancedPhaseNoiseType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x00,

        /// <summary>
        /// MZ127xxA
        /// </summary>
        EP1 = 0x01,

        /// <summary>
        /// MZ128xxA
        /// </summary>
        EP2 = 0x02,

        /// <summary>
        /// MZ129xxA
        /// </summary>
        EP3 = 0x04,

        /// <summary>
        /// MZ130xxA
        /// </summary>
        EP4 = 0x08,

        /// <summary>
        /// MZ126xxA
        /// </summary>
        EP0 = 0x10,

        /// <summary>
        /// MZ131xxA
        /// </summary>
        EP5 = 0x20,

        /// <summary>
        /// EP1 | EP2 | EP3 | EP4 | EP0 | EP5
        /// </summary>
        All = EP1 | EP2 | EP3 | EP4 | EP0 | EP5
    }

    #endregion


    /// <summary>
    /// EMI receiver
    /// </summary>
    [System.Flags]
    [System.Serializable()]
    public enum EmiRecieverType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x00,

        /// <summary>
        /// MX300xxA EMI Receiver device license
        /// </summary>
        [InitialRelease("XA8", null)]
        EmiReceiver = 0x01,

        /// <summary>
        /// EMI Scanning Receiver enhanced option
        /// </summary>
        [InitialRelease("XA18", null)]
        Enhanced_A = 0x02,
    }

    /// <summary>
    /// GPS 
    /// </summary>
    public enum GPSAType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0x00,

        /// <summary>
        /// GPS Lite
        /// </summary>
        Lite,

        /// <summary>
        /// GPS Standard
        /// </summary>
        Standard,

        /// <summary>
        /// GPS Enhanced_A
        /// </summary>
        Enhanced_A_3FP,
        Enhanced_A_4FP,
        Enhanced_A_5FP,
        Enhanced_A_6FP,
        Enhanced_A_7FP,
        Enhanced_A_8FP,
        /// <summary>
        /// Set to 12 explicitly, leaving 9 to 11 unused after Enhanced_A_8FP, which is 8. This is
        /// not a flag enum, so these values are ordinals.
        /// </summary>
        Enhanced_B_2FP = 12
    }
}
