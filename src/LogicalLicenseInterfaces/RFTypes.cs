/*
 * Flag enums, each listing the licensed capabilities of one signal standard or measurement as
 * separate power-of-two bits, with None as zero. Most single-bit members carry an InitialRelease
 * attribute whose first argument names a release and whose second is null for most; a few name a
 * second release. Composite members OR existing bits together so one value stands for several
 * capabilities, and capabilities combine with bitwise OR and are tested with AND.
 */
namespace Agilent.SA.LogicalLicenseInterfaces
{


    #region WCDMA/HSPA
    /// <summary>
    /// Nine single-bit members from 0x001 to 0x100, each with its own release, and no composite
    /// member.
    /// </summary>
    [System.Flags]
    public enum WCDMAType
    {
        /// <summary>
        /// Because None is zero, a test such as (value &amp; None) == None passes for every value,
        /// so check specific bits instead.
        /// </summary>
        None = 0,

        [InitialRelease("MXA1",  null)]
        WCDMA = 0x00000001,

        [InitialRelease("MXA1",  null)]
        HSDPA = 0x00000002,

        [InitialRelease("MXA6", null)]
        FCMA = 0x00000004,

        [InitialRelease("MXA6.6", null)]
        HSPAPlus = 0x00000008,

        [InitialRelease("XA10", null)]
        Enhanced_A = 0x00000010,

        [InitialRelease("XA11", null)]
        Enhanced_B = 0x00000020,

        [InitialRelease("XA13", null)]
        Enhanced_C = 0x00000040,

        [InitialRelease("XA14", null)]
        Enhanced_D = 0x00000080,

        /// <summary>
        /// Release names with suffixes such as .5 or MR2 are passed as plain string literals.
        /// </summary>
        [InitialRelease("XA14.5MR2", null)]
        Enhanced_E = 0x00000100
    }
    #endregion

    #region TD-SCDMA
    [System.Flags]
    public enum TDSCDMAType
    {
        None = 0,

        [InitialRelease("MXA4.5",  null)]
        TDSCDMA = 0x00000001,

        [InitialRelease("MXA4.5",  null)]
        HSDPA8PSK = 0x00000002,

        [InitialRelease("XA14",  null)]
        Enhanced_A = 0x00000004,

        [InitialRelease("XA14.5", null)]
        Enhanced_B = 0x00000008,

        [InitialRelease("XA16MR", null)]
        Enhanced_C = 0x00000010
    }
    #endregion

    #region CDMA2K
    [System.Flags]
    public enum CDMA2KType
    {
        None = 0,

        [InitialRelease("MXA4.5",  null)]
        CDMA2K = 0x00000001
    }
    #endregion

    #region LTE

    /// <summary>
    /// A single Standard bit 0x01 with release MXA6, the same value and release as
    /// FddLteAdvType.Lte.
    /// </summary>
    [System.Flags]
    public enum LteFddType
    {
        None = 0,

        [InitialRelease("MXA6",  null)]
        Standard = 0x00000001,
    }

    /// <summary>
    /// Single bits run from 0x01 to 0x40; the composite members that follow reuse those names.
    /// </summary>
    [System.Flags]
    public enum FddLteAdvType
    {
        None = 0,

        [InitialRelease("MXA6",  null)]
        Lte = 0x00000001,

        [InitialRelease("XA14",  null)]
        LteAdv = 0x00000002,

        [InitialRelease("XA14.5",  null)]
        Enhanced_A = 0x00000004,

        [InitialRelease("XA7",  null)]
        UncodedBer = 0x00000008,

        [InitialRelease("XA7",  null)]
        CodedBer = 0x00000010,

        [InitialRelease("Beagle2.6", null)]
        Enhanced_B = 0x00000020,

        /// <summary>
        /// One of the few members whose attribute has a non-null second argument, here XA18.5.
        /// </summary>
        [InitialRelease("XA19", "XA18.5")]
        NBIoT_eMTC = 0x00000040,

        /// <summary>
        /// All_Enhancements is 0x24, All_BER 0x18, All_LteNoAdv 0x01|0x24|0x18 = 0x3D, and
        /// All_LteAdv adds LteAdv for 0x3F. None of them includes NBIoT_eMTC (0x40), which only
        /// All_NbIoT_eMTC covers.
        /// </summary>
        All_Enhancements = Enhanced_A | Enhanced_B,
        All_BER = UncodedBer | CodedBer,
        All_LteNoAdv = Lte | All_Enhancements | All_BER,
        All_LteAdv = Lte | LteAdv | All_Enhancements | All_BER,

        All_NbIoT_eMTC = NBIoT_eMTC,
    }

    /// <summary>
    /// LTE license enums.
    /// </summary>
    [System.Flags]
    public enum LteTddType
    {
        /// <summary>
        /// LTE none, for no licenses
        /// </summary>
        None = 0,

        /// <summary>
        /// LTE TDD
        /// </summary>
        [InitialRelease("MXA6.6", null)]
        Standard = 0x00000001,

    }

    [System.Flags]
    public enum TddLteAdvType
    {
        /// <summary>
        /// LTE TDD, for no licenses
        /// </summary>
        None = 0,

        /// <summary>
        /// Standard license. Measured at 6Ghz, automation supported.
        /// </summary>
        [InitialRelease("MXA6.6",  null)]
        Lte = 0x00000001,

        /// <summary>
        /// LTE Advanced license.
        /// </summary>
        [InitialRelease("XA14",  null)]
        LteAdv = 0x00000002,

        /// <summary>
        /// LTE Enhanced_A license have dynamic property: FrequencyRangeProperty.
        /// </summary>
        [InitialRelease("XA14.5",  null)]
        Enhanced_A = 0x00000004,

        /// <summary>
        /// LTE Uncoded BER license.
        /// </summary>
        [InitialRelease("XA16MR",  null)]
        UncodedBer = 0x00000008,

        /// <summary>
        /// LTE Coded BER license.
        /// </summary>
        [InitialRelease("XA16MR",  null)]
        CodedBer = 0x00000010,

        [InitialRelease("Beagle2.6", null)]
        Enhanced_B = 0x00000020,

        /// <summary>
        /// Same composites as FddLteAdvType, giving 0x24, 0x18, 0x3D and 0x3F; this enum has no
        /// NB-IoT bit.
        /// </summary>
        All_Enhancements = Enhanced_A | Enhanced_B,
        All_BER = UncodedBer | CodedBer,
        All_LteNoAdv = Lte | All_Enhancements | All_BER,
        All_LteAdv = Lte | LteAdv | All_Enhancements | All_BER,
    }
    #endregion

    #region NR5G
    [System.Flags]
    public enum NR5GType
    {
        None = 0,

        /// <summary>
        /// The attribute names two releases, XA21 and XA19.5, as NBIoT_eMTC does.
        /// </summary>
        [InitialRelease("XA21",  "XA19.5")]
        Standard = 0x00000001,
    }
    #endregion

    #region Cdma1xev

    [System.Flags]
    public enum Cdma1xevType
    {
        None = 0,

        [InitialRelease("MXA5",  null)]
        Cdma1xev = 0x00000001,
    }
    #endregion

    #region DVBt

    [System.Flags]
    public enum DVBTType
    {
        None = 0x00000000,

        [InitialRelease("MXA6.5",  null)]
        DVBTH = 0x00000001,

        [InitialRelease("XA8",  null)]
        DVBT2 = 0x00000002,

        [InitialRelease("XA16",  null)]
        DVBT2_Enhanced = 0x00000004,

        /// <summary>
        /// DVBT2Lite is 0x07, the OR of every other bit, and carries no release attribute.
        /// </summary>
        DVBT2Lite = DVBTH | DVBT2 | DVBT2_Enhanced


    }
    #endregion

    #region Digital CATV

    [System.Flags]
    public enum DigitalCATVType
    {
        None = 0x00000000,

        [InitialRelease("XA8",  null)]
        J83AC = 0x00000001,

        [InitialRelease("XA8",  null)]
        J83B = 0x00000002,

        [InitialRelease("XA14",  null)]
        J83ACEnhanced = 0x00000004,

        /// <summary>
        /// J83ABC is 0x03, the two base bits; All is 0x07 and adds J83ACEnhanced.
        /// </summary>
        J83ABC = J83AC | J83B,
        All = J83AC | J83B | J83ACEnhanced
    }

    #endregion

    #region ISDBT

    [System.Flags]
    public enum ISDBType
    {
        None = 0x00000000,

        [InitialRelease("XA7",  null)]
        ISDBT_Tsb = 0x00000001,

        [InitialRelease("XA9",  null)]
        ISDBTmm = 0x00000002,
    }

    #endregion

    #region GSM


    /// <summary>
    /// Six single bits from 0x01 to 0x20, with no composite member.
    /// </summary>
    [System.Flags]
    public enum GSMType
    {
        None = 0,

        [InitialRelease("MXA3.5",  null)]
        GSM = 0x00000001,

        [InitialRelease("MXA6",  null)]
        FCMA = 0x00000002,

        [InitialRelease("MXA6.5",  null)]
        EdgeEvo = 0x00000004,

        [InitialRelease("XA11",  null)]
        Enhanced_A = 0x00000008,

        [InitialRelease("XA14",  null)]
        Enhanced_B = 0x00000010,

        [InitialRelease("XA18",  null)]
        Enhanced_C = 0x00000020
    }

    #endregion

    #region MSR

    [System.Flags]
    public enum MsrType
    {
        None = 0,

        [InitialRelease("XA10",  null)]
        Standard = 0x01,
    }

    #endregion

    #region Noise Figure

    [System.Flags]
    public enum NoiseFigureType
    {
        None = 0,

        [InitialRelease("MXA3",  null)]
        Standard = 0x01,

        [InitialRelease("XA10",  null)]
        StripChartView = 0x02,

        [InitialRelease("XA13",  null)]
        ManualModeAndMultiStage = 0x04,
    }

    /// <summary>
    /// Unlike the neighbouring enums, these members carry no InitialRelease attribute.
    /// </summary>
    [System.Flags]
    public enum NoiseFloorExtensionType
    {
        None = 0,
        Standard = 0x01,
        Characterized = 0x02,
    }

    #endregion

    #region Phase Noise

    [System.Flags]
    public enum PhaseNoiseType
    {
        None = 0,

        [InitialRelease("MXA3",  null)]
        Standard = 0x01,

        [InitialRelease("XA10",  null)]
        Enhanced = 0x02,

        [InitialRelease("XA16",  null)]
        Enhanced_B = 0x04,

        [InitialRelease("XA18",  null)]
        Enhanced_C = 0x08,
    }

    #endregion

    #region Pulse

    [System.Flags]
    public enum PulseType
    {
        None = 0,

        [InitialRelease("XA17",  null)]
        Standard = 0x01,

        [InitialRelease("XA18MR2",  null)]
        VariableGatedAcquisition = 0x02,
    }

    #endregion

    #region Bluetooth
    [System.Flags]
    public enum BluetoothType
    {
        None = 0,

        [InitialRelease("XA7",  null)]
        Bluetooth = 0x01,

        [InitialRelease("XA14",  null)]
        Enhanced_A = 0x02,

        [InitialRelease("XA16",  null)]
        Enhanced_B = 0x04,

        [InitialRelease("XA19",  null)]
        Bluetooth5 = 0x08
    }
    #endregion

    #region Analog Demod
    [System.Flags]
    public enum AnalogDemodType
    {
        None = 0x00,

        [InitialRelease("MXA4.5", null)]
        AmFmPhim = 0x01,

        [InitialRelease("XA10", null)]
        FMStereo = 0x02,

        [InitialRelease("XA14", null)]
        AmFmPhimEnhanced = 0x04,

        /// <summary>
        /// All is 0x07, covering the three defined bits.
        /// </summary>
        All = AmFmPhim | FMStereo | AmFmPhimEnhanced
    }

    #endregion

    #region RFIDTags
    [System.Flags]
    public enum RadioTestType

    {
        None = 0,

        /// <summary>
        /// The attribute also names a second release, XA19.25.
        /// </summary>
        [InitialRelease("XA20", "XA19.25")]
        Standard = 0x01,
    }

    #endregion

    #region Sequence Analyzer

    [System.Flags]
    public enum SequenceAnalyzerType

    {
        None = 0,

        /// <summary>
        /// BTS and MS are separate bits, so a value of 0x03 grants both.
        /// </summary>
        [InitialRelease("Beagle2.6",  null)]
        BTS = 0x01,

        [InitialRelease("Beagle2",  null)]
        MS = 0x02,
    }
    #endregion

    #region VMA

    //
    // availability and software options are defined as separate interfaces that the ApplicationBase
    // will verify using intentionally external logical license interface for explicit isolation
    //

    [System.Flags]
    public enum VmaType
    {
        None = 0,

        [InitialRelease("XA19",  null)]
        DDemod = 0x01,

        /// <summary>
        /// Written in eight-digit hex but equal to 0x02; its attribute also names a second release,
        /// XA19.5.
        /// </summary>
        [InitialRelease("XA20",  "XA19.5")]
        CustomOfdm = 0x00000002,

        /// <summary>
        /// Each All_ alias equals a single bit, so testing against it behaves exactly like testing
        /// DDemod or CustomOfdm.
        /// </summary>
        All_DDemod = DDemod,
        All_CustomOfdm = CustomOfdm,

    }

    #endregion
}
