/*
 * Names the licensed features tied to hardware keys as string constants, giving callers one shared
 * spelling for each feature key. Every value is the exact text of its field name. The compiler
 * requires member names to be unique, so the values are distinct as well, and a new entry that
 * follows the same pattern keeps that true. The class holds only constants and has no state or
 * behavior; it can be instantiated, but an instance carries nothing.
 */
namespace Agilent.SA.LogicalLicenseInterfaces
{
	/// <summary>
	/// This class holds names to identify licensed features associated with hardware keys
	/// </summary>
	public class HardwareLogicalLicenseFeature
	{
        /// <summary>
        /// These are const fields, so C# copies each value into every assembly that reads it at
        /// compile time. Changing a value's text takes effect in those assemblies only once they
        /// are rebuilt, while adding a new constant affects no existing caller.
        /// </summary>
        public const string ArbitraryIfOut = "ArbitraryIfOut";

        public const string ApdAndMonitorSpectrum = "ApdAndMonitorSpectrum";

        public const string Atten2dBStep = "Atten2dBStep";

        public const string AudioInput = "AudioInput";

        public const string BaseBandIQInputs = "BaseBandIQInputs";

        public const string BaseBandIQAnalysisBW = "BaseBandIQAnalysisBW";

        public const string CalibrationForOF = "CalibrationForOF";

        public const string DoublyCalibratedFlatness = "DoublyCalibratedFlatness";

        public const string DigitalProcessingHw = "DigitalProcessingHw";

        public const string DisableDiskAccess = "DisableDiskAccess";

        public const string DualDifDisplay = "DualDifDisplay";

        public const string ElectronicAtten = "ElectronicAtten";

        public const string EMC = "EMC";

        public const string EnhancedDisplayPackage = "EnhancedDisplayPackage";

        /// <summary>
        /// EnhancedPhaseNoise is a single string key; the EnhancedPhaseNoiseType mask checks in
        /// EpnTypeUtil work on enum flag values, not on this string.
        /// </summary>
        public const string EnhancedPhaseNoise = "EnhancedPhaseNoise";
        
        public const string ExcludeLaunchingPrograms = "ExcludeLaunchingPrograms";

        public const string ExternalDigitizerControl = "ExternalDigitizerControl";

        public const string ExternalMixing = "ExternalMixing";

        public const string ExternalRefCoupling = "ExternalRefCoupling";

        public const string ExternalReference = "ExternalReference";

        public const string ExternalSourceControl = "ExternalSourceControl";

        /// <summary>
        /// ExtIfOut, ArbitraryIfOut, IF2Out and SecondIFOutput are four distinct strings, so a
        /// check written against one of them does not match the others.
        /// </summary>
        public const string ExtIfOut = "ExtIfOut";

        public const string FastPower = "FastPower";

        public const string FpgaCapabilities = "FpgaCapabilities";

        public const string FastLogVideoOutput = "FastLogVideoOutput";

        public const string FrequencyMaskTrigger = "FrequencyMaskTrigger";

        public const string FrequencyRange = "FrequencyRange";

        public const string FullDuplexPort = "FullDuplexPort";
        /// <summary>
        /// HwAcceleratedFastPower is its own key with text different from FastPower above, even
        /// though it sits on the next line without the usual blank separator.
        /// </summary>
        public const string HwAcceleratedFastPower = "HwAcceleratedFastPower";

        public const string HalfDuplexPort = "HalfDuplexPort";

        public const string IF2Out = "IF2Out";

        public const string ImNulling = "ImNulling";

        public const string ImprovedACPR = "ImprovedACPR";

        public const string ImprovedCloseInPhaseNoise = "ImprovedCloseInPhaseNoise";

        public const string InformationBW = "InformationBW";

        public const string LoNulling = "LoNulling";

        public const string LowBandSwitchBypass = "LowBandSwitchBypass";

        public const string NoiseFloorExtension = "NoiseFloorExtension";

        public const string PhaseNoiseCompensation = "PhaseNoiseCompensation";

        public const string Preamplifier = "Preamplifier";

        public const string PrecisionFreqRef = "PrecisionFreqRef";

        public const string PreSelectorBypass = "PreSelectorBypass";

        public const string RealTimeAnalysisHW = "RealTimeAnalysisHW";

        public const string RealTimeLink = "RealTimeLink";

        public const string RealTimeStreaming = "RealTimeStreaming";

        /// <summary>
        /// From here the list is no longer alphabetical, and later keys are appended at the end;
        /// field order has no effect on any value, so placement is free.
        /// </summary>
        public const string SecondIFOutput = "SecondIFOutput";

        public const string ResolutionBwExtension = "ResolutionBwExtension";

        public const string TrackingGenerator = "TrackingGenerator";

        public const string TrxSynchronization = "TrxSynchronization";

        public const string TvTrigger = "TvTrigger";

        public const string UILocalization = "UILocalization";

        public const string PreselectorFreqRange = "PreselectorFreqRange";

        public const string YAxisVideoOut = "YAxisVideoOut";

        public const string YAxisScreenVideo = "YAxisScreenVideo";

        public const string SignalSource = "SignalSource";

        /// <summary>
        /// SignalSourceCW is a separate key from SignalSource even though one name begins with the
        /// other; an exact string comparison keeps them apart, while a prefix or contains test
        /// would not.
        /// </summary>
        public const string SignalSourceCW = "SignalSourceCW";

        public const string DigitalIF40 = "DigitalIF40";

        public const string RFIO = "RFIO";

        public const string Rf75Ohm = "Rf75Ohm";

        public const string WaveformMultiPackLicenses = "WaveformMultiPackLicenses";

        public const string ExtSoftwareLicenseUtility = "ExtSoftwareLicenseUtility";

        public const string MultiportAdapter = "MultiportAdapter";

        public const string MpaPortBalance = "MpaPortBalance";

        public const string TrueMimo = "TrueMimo";

        public const string PrecisionAmplitudeAccuracy = "PrecisionAmplitudeAccuracy";

        public const string RealTimeAWGN = "RealTimeAWGN";

        public const string DirectTestMode = "DirectTestMode";

        public const string Capture4GBMemory = "Capture4GBMemory";

        public const string RF4 = "RF4";

        public const string RFB = "RFB";
	};
}
