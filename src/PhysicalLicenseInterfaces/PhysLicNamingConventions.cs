using System;
using System.Collections.Generic;
using System.Linq;

using Keysight.SA.InstConfInterfaces;

using Agilent.SA.InstInterfaces;


namespace Agilent.SA.PhysicalLicenseInterfaces
{
  /// <summary>
  /// All of the normative encoding for the unique ways hardware-locked licenses are named and derived from the
  /// Host ID
  /// </summary>
  public static class PhysLicNamingConventions
  {
    /// <summary>
    /// Value to display for ModelNumber if it cannot be read from instrument
    /// </summary>
    public const string InvalidModelNumber = "<invalid>";

    /// <summary>
    /// List of standard base generations
    /// </summary>
    public static readonly SortedSet<string> StandardBaseGenerationList = new SortedSet<string> { "A", "B", "C", "D", "E" };

    /// <summary>
    /// List of generations to which End-Of-Support does not apply
    /// </summary>
    public static readonly SortedSet<string> PreEndOfSupportGenerationList = new SortedSet<string> { "A", "B", "C" };
    /// <summary>
    /// List of generations which use End-Of-Support logic
    /// </summary>
    public static readonly SortedSet<string> UsesEndOfSupportGenerationList = new SortedSet<string> { "D", "E" };

    /// <summary>
    /// Information about each generation with hardware-locked licensing
    /// </summary>
    public static readonly GenerationEntry GenerationAStd = new GenerationEntry("A", EnablesUiType.Winforms, PhysicalLicenseOS.Any);
    /// <summary>
    /// Generation B has two entries that differ only in RequiredOS: the standard one requires Win7
    /// and this one accepts any OS.
    /// </summary>
    public static readonly GenerationEntry GenerationBStd = new GenerationEntry("B", EnablesUiType.Winforms, PhysicalLicenseOS.Win7);
    public static readonly GenerationEntry GenerationBAnyOS = new GenerationEntry("B", EnablesUiType.Winforms, PhysicalLicenseOS.Any);
    public static readonly GenerationEntry GenerationCStd = new GenerationEntry("C", EnablesUiType.Wpf, PhysicalLicenseOS.Win7);
    public static readonly GenerationEntry GenerationDStd = new GenerationEntry("D", EnablesUiType.Winforms, PhysicalLicenseOS.Win7);
    public static readonly GenerationEntry GenerationEStd = new GenerationEntry("E", EnablesUiType.Wpf, PhysicalLicenseOS.Win7);

    /// <summary>
    /// Groupings of generation entries
    /// </summary>
    public static readonly GenerationEntry[] GenerationABOnlySet = { GenerationAStd, GenerationBStd };
    /// <summary>
    /// These arrays are distinct instances that share the same GenerationEntry objects, so identity
    /// comparisons between sets see the same entry.
    /// </summary>
    public static readonly GenerationEntry[] GenerationACSet = { GenerationAStd, GenerationCStd };
    public static readonly GenerationEntry[] GenerationABCSet = { GenerationAStd, GenerationBStd, GenerationCStd };
    public static readonly GenerationEntry[] GenerationStdBCSet = { GenerationBStd, GenerationCStd };
    public static readonly GenerationEntry[] GenerationStdJustCSet = { GenerationCStd };
    public static readonly GenerationEntry[] GenerationStdJustDSet = { GenerationDStd };
    public static readonly GenerationEntry[] GenerationStdJustESet = { GenerationEStd };
    public static readonly GenerationEntry[] GenerationStdDESet = { GenerationDStd, GenerationEStd };

    /// <summary>
    /// Entries sort by generation letter only, so two entries for the same letter (such as B
    /// standard and B any-OS) compare as equal.
    /// </summary>
    public class GenerationEntry : IComparable<GenerationEntry>
    {
      private string _generation = string.Empty;
      private EnablesUiType _enablesUI;
      private PhysicalLicenseOS _requiredOS;

      /// <summary>
      /// Generation character, like 'A', 'B', 'C'
      /// </summary>
      public string Generation { get { return _generation; } }

      /// <summary>
      /// User Interface type enabled and supported by this version
      /// </summary>
      public EnablesUiType EnablesUI { get { return _enablesUI; } }

      /// <summary>
      /// Requirements of this version in terms of operating system.
      /// </summary>
      public PhysicalLicenseOS RequiredOS { get { return _requiredOS; } }

      /// <summary>
      /// Constructor, all parameters required
      /// </summary>
      /// <param name="suffix"></param>
      /// <param name="enablesUI"></param>
      /// <param name="requiredOS"></param>
      public GenerationEntry(string suffix, EnablesUiType enablesUI, PhysicalLicenseOS requiredOS)
      {
        // The constructor upper-cases the letter, so "a" and "A" produce the same Generation. A
        // null suffix throws here.
        this._generation = suffix.ToUpperInvariant();
        this._enablesUI = enablesUI;
        this._requiredOS = requiredOS;
      }

      /// <summary>
      /// Comparable interface, allowing list sorting
      /// </summary>
      /// <param name="other"></param>
      /// <returns></returns>
      public int CompareTo(GenerationEntry other)
      {
        // This is an ordinal-culture string comparison of the letters. A null other throws
        // NullReferenceException.
        return this.Generation.CompareTo(other.Generation);
      }

      public override string ToString()
      {
        return String.Format("{0}: {1}, {2}", Generation, EnablesUI, RequiredOS);
      }
    }

    /// <summary>
    /// Hardware access codes used in hardware-locked licenses
    /// </summary>
    private static readonly HwAccessAllowedEntry HwAccessBlank = new HwAccessAllowedEntry("", HwAccessAllowedType.LocalHw);
    /// <summary>
    /// The blank code "" is a real key in the master table, and it maps to local hardware just as
    /// "EM" does.
    /// </summary>
    private static readonly HwAccessAllowedEntry HwAccessEm = new HwAccessAllowedEntry("EM", HwAccessAllowedType.LocalHw);
    private static readonly HwAccessAllowedEntry HwAccessPc = new HwAccessAllowedEntry("PC", HwAccessAllowedType.HandheldAsHw);

    /// <summary>
    /// Map each HwAccessAllowed type to its corresponding letter code
    /// </summary>
    private static readonly SortedDictionary<string, HwAccessAllowedEntry> HwAccessMasterTypeList =
        new SortedDictionary<string, HwAccessAllowedEntry>()
        {
            { HwAccessBlank.Key, HwAccessBlank },
            { HwAccessEm.Key, HwAccessEm },
            { HwAccessPc.Key, HwAccessPc },
        };

    /// <summary>
    /// Lists of hardware access codes allowed for embedded instruments and for PC-hosted instruments
    /// </summary>
    private static readonly HwAccessAllowedEntry[] EmbeddedAccessList = { HwAccessEm, HwAccessBlank };
    /// <summary>
    /// PC-hosted models get only "PC", so their default access code is "PC". Embedded models
    /// default to "EM" because it is listed first.
    /// </summary>
    private static readonly HwAccessAllowedEntry[] PcAccessList = { HwAccessPc };

    /// <summary>
    /// Cache the current model number HwAccessList where necessary for performance
    /// </summary>
    static HwAccessAllowedEntry[] _hwAccessAllowedList = null;
    /// <summary>
    /// List of allowed hardware access for this instrument model, like ["PC"] or ["EM", ""]
    /// </summary>
    public static IEnumerable<HwAccessAllowedEntry> ModelHwAccessAllowedList
    {
      get
      {
        // The cached list is filled on first use and cleared only by Reset. Callers that run after
        // a model change therefore need Reset to have run first.
        if (_hwAccessAllowedList != null)
          return _hwAccessAllowedList;
        // If no configuration service is available, ModelNumber returns "<invalid>". That value
        // falls to the embedded list and is cached, unlike in the prefix lookup.
        var modelNumber = ModelNumber;
        switch (modelNumber)
        {
          case "H90XA":
            _hwAccessAllowedList = PcAccessList;
            break;
          default:
            _hwAccessAllowedList = EmbeddedAccessList;
            break;
          }
        return _hwAccessAllowedList;
      }
    }

    /// <summary>
    /// Determine if the model supports a given hardware access code
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static bool ModelUsesHwAccessCode(string code)
    {
      foreach (var hwAccess in ModelHwAccessAllowedList)
      {
        // Matching ignores case, so "em" and "EM" both match. An empty code matches the blank
        // entry for embedded models.
        if (hwAccess.Key.Equals(code, StringComparison.InvariantCultureIgnoreCase))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Return the default model HW access code (this is the first one in the list)
    /// </summary>
    public static string DefaultModelHwAccessCode
    {
      get
      {
        // This relies on the list never being empty. Both candidate lists have at least one entry,
        // so ElementAt(0) does not throw.
        return ModelHwAccessAllowedList.ElementAt(0).Key;
      }
    }

    /// <summary>
    /// Get the hardware access allowed for a hardware access code, or None if the code is unknown
    /// </summary>
    /// <param name="hwAccessType"></param>
    /// <returns></returns>
    public static HwAccessAllowedType GetHwAccessAllowed(string hwAccessType)
    {
      // The code is upper-cased before lookup because the master table keys are upper case. A null
      // argument throws.
      hwAccessType = hwAccessType.ToUpperInvariant();
      if (HwAccessMasterTypeList.ContainsKey(hwAccessType))
        return HwAccessMasterTypeList[hwAccessType].HwAccessAllowed;
      return HwAccessAllowedType.None;
    }

    /// <summary>
    /// Lists of Application Prefix values for instrument models
    /// </summary>
    static readonly string[] NApplicationPrefixList = new string[] { "N" };
    /// <summary>
    /// The order within each list matters: the first entry becomes ModelDefaultPrefix. For example,
    /// the Y lists default to "Y" and all the others default to "N".
    /// </summary>
    static readonly string[] UApplicationPrefixList = new string[] { "N", "U" };
    static readonly string[] VApplicationPrefixList = new string[] { "N", "V" };
    static readonly string[] WApplicationPrefixList = new string[] { "N", "W" };
    static readonly string[] MApplicationPrefixList = new string[] { "N", "M" };
    static readonly string[] TApplicationPrefixList = new string[] { "N", "T" };
    static readonly string[] YApplicationPrefixList = new string[] { "Y", "N" };
    static readonly string[] YVApplicationPrefixList = new string[] { "Y", "N", "V" };

    /// <summary>
    /// Cached list of allowed prefixes for this instrument model
    /// </summary>
    static string[] _modelPrefixList;

    /// <summary>
    /// Get the list of application prefixes permitted on the current model, selected by model number.
    /// </summary>
    public static IEnumerable<string> ModelApplicationPrefixList
    {
      get
      {
        // The first non-absent result is cached until Reset. The absent case below is deliberately
        // not cached, so the lookup is retried once an instrument responds.
        if (_modelPrefixList != null)
          return _modelPrefixList;
        // ModelNumber is read here, and on a successful read it also sets ProductFamily as a side
        // effect. StdSuffixList reads it the same way.
        switch (ModelNumber)
        {
          case "M9290A":
          case "N9000A":
            _modelPrefixList = WApplicationPrefixList;
            break;
          case "N9000B":
          case "N9020N":
          case "N9010B":
          case "N9010N":
          case "N9010A":
          case "N90X0A":
          case "N9020B":
          case "N9020A":
          case "N9038B":
          case "N9038A":
          case "N9048B":
          case "N8975B":
          case "N8973B":
          case "N8976B":
          case "N8974B":
          case "N9030A":
          case "N9030B":
          case "SPN9026A":
          case "SPN9003A":
          case "N9040B":
          case "N9041B":
          case "N90XXB":
          case "H90XA":
            _modelPrefixList = NApplicationPrefixList;
            break;
          case "M9420A":
          case "M9421A":
            _modelPrefixList = YApplicationPrefixList;
            break;
          case "K8920A":
          case "M8920A":
            _modelPrefixList = YApplicationPrefixList;
            break;
          case "E7760A":
          case "E7760B":
            _modelPrefixList = YVApplicationPrefixList;
            break;
          case "E6630A":
            _modelPrefixList = VApplicationPrefixList;
            break;
          case "E6650A":
          case "E6640A":
            _modelPrefixList = YVApplicationPrefixList;
            break;
          case "E6607A":
          case "E6607B":
          case "E6607C":
          case "E66XXA":
            _modelPrefixList = UApplicationPrefixList;
            break;
          case "M90XA":
          case "M9XXXA":
          case "PCSERNO":
            _modelPrefixList = MApplicationPrefixList;
            break;
          case "E7515A":
          case "E7515B":
            _modelPrefixList = TApplicationPrefixList;
            break;
          // Returning without assigning _modelPrefixList keeps the "N" fallback out of the cache.
          case InvalidModelNumber: // Default if the instrument is 'absent'
            return NApplicationPrefixList;
          // Any model not listed, including new ones, gets the "N" prefix only.
          default:
            _modelPrefixList = NApplicationPrefixList;
            break;
        }
        return _modelPrefixList;
      }
    }

    /// <summary>
    /// Determine if the model supports a given application prefix like "N"
    /// </summary>
    /// <param name="prefix"></param>
    /// <returns></returns>
    public static bool ModelUsesPrefix(string prefix)
    {
      foreach (var appPrefix in ModelApplicationPrefixList)
      {
        if (appPrefix.Equals(prefix, StringComparison.InvariantCultureIgnoreCase))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Return the Default application prefix for this model.
    /// This is the first entry in the ModelApplicationPrefixList
    /// </summary>
    public static string ModelDefaultPrefix
    {
      get
      {
        // The first entry is used as the default, so reordering a prefix list changes the default
        // prefix for every model that uses it.
        return ModelApplicationPrefixList.ElementAt(0);
      }
    }

    /// <summary>
    /// Standard option suffix with its description; the set of suffixes used depends on the product family.
    /// </summary>
    public struct StdOptionSuffixEntry
    {
      public string Suffix;
      public string Description;

      public StdOptionSuffixEntry(string suffix, string desc)
      {
        this.Suffix = suffix;
        this.Description = desc;
      }
    }

    /// <summary>
    /// This list has no blank suffix but does include "F1", a one-month validity suffix. The
    /// with-blank list has "" instead of "F1".
    /// </summary>
    static readonly StdOptionSuffixEntry[] m_stdSuffixListNoBlank = 
    {
      new StdOptionSuffixEntry("FP", ""),
      new StdOptionSuffixEntry("F1", " (1 Month Validity)"),
      new StdOptionSuffixEntry("FY", " (1 Year)"),
      new StdOptionSuffixEntry("TP", " (Transportable)"),
      new StdOptionSuffixEntry("TY", " (Transportable, 1 Year)"),
    };

    static readonly StdOptionSuffixEntry[] m_stdSuffixListWithBlank = 
    {
      new StdOptionSuffixEntry("", ""),
      new StdOptionSuffixEntry("FP", ""),
      new StdOptionSuffixEntry("FY", " (1 Year)"),
      new StdOptionSuffixEntry("TP", " (Transportable)"),
      new StdOptionSuffixEntry("TY", " (Transportable, 1 Year)"),
    };

    /// <summary>
    /// Get the suffix/descriptor list currently used by this instrument's product family
    /// </summary>
    public static StdOptionSuffixEntry[] StdSuffixList
    {
      get
      {
        // ProductFamily is set only as a side effect of the ModelNumber getter, so the model
        // number is read first and the family is that of the registered instrument.
        var modelNumber = ModelNumber;
        switch (ProductFamily)
        {
          case ProductFamilyEnum.SA_X:
          case ProductFamilyEnum.SA_MXA:
          case ProductFamilyEnum.SA_MAXA:
          case ProductFamilyEnum.SA_EXA:
          case ProductFamilyEnum.SA_CXA:
          case ProductFamilyEnum.SA_PXA:
          case ProductFamilyEnum.SA_EPM:
          case ProductFamilyEnum.SA_Field:
          case ProductFamilyEnum.SA_NFE:
            return m_stdSuffixListNoBlank;
          case ProductFamilyEnum.SA_EMXA:
          case ProductFamilyEnum.SA_PXE:
          case ProductFamilyEnum.SA_Legacy:
          case ProductFamilyEnum.SA_X_EOS:
            return m_stdSuffixListWithBlank;
          default:
            return m_stdSuffixListNoBlank;
        }
      }
    }

    /// <summary>
    /// ProductFamily is static state that Reset restores to SA_X. It is not refreshed on its own
    /// when the model changes.
    /// </summary>
    static ProductFamilyEnum ProductFamily { get; set; }

    /// <summary>
    /// Model number as a string...eg "N9010A"
    /// </summary>
    private static string ModelNumber
    {
      get
      {
        // Null and empty values both trigger a reload. A failed lookup leaves _modelNumber empty,
        // so each later access queries the service again.
        if (String.IsNullOrEmpty(_modelNumber))
        {
          var iConf = InstrumentServiceProvider.GetService<IxSAConfiguration>();
          if (iConf == null)
            // Clean instrument, absent or not responding
            return InvalidModelNumber;
          _modelNumber = iConf.ModelNumber;
          // The callback is a no-op, so unknown model numbers are silently ignored when mapping to
          // a product family.
          ProductFamily = ProductNames.GetProductFamilyFromModelNumber(_modelNumber, OnUnknownProductNameValue);
        }
        return _modelNumber;
      }
    }

    static string _modelNumber = null;

    static private void OnUnknownProductNameValue(string unknownMsg) { }

    /// <summary>
    /// The static constructor registers Reset once per AppDomain. After that, the registered
    /// handler decides when the cached values are cleared.
    /// </summary>
    static PhysLicNamingConventions()
    {
      // This ensures the caches are cleared before the next user
      StaticResetHandler.Register(typeof(PhysLicNamingConventions), Reset);
    }

    /// <summary>
    /// Clear the current model number, because it could have changed
    /// </summary>
    private static void Reset()
    {
      // All four cached values are cleared together. Clearing only some of them would leave prefix
      // or access lists for a previous model.
      _modelNumber = null;
      ProductFamily = ProductFamilyEnum.SA_X;
      _modelPrefixList = null;
      _hwAccessAllowedList = null;
    }

    #region HardwareAccess naming constants

    /// <summary>
    /// Entry containing information about each hardware access type
    /// </summary>
    public class HwAccessAllowedEntry : IComparable<HwAccessAllowedEntry>
    {
      public HwAccessAllowedEntry(string code, HwAccessAllowedType access)
      {
        Key = code;
        HwAccessAllowed = access;
      }

      /// <summary>
      /// Key for this entry
      /// </summary>
      public string Key { get; private set; }

      /// <summary>
      /// Hardware access allowed
      /// </summary>
      public HwAccessAllowedType HwAccessAllowed { get; private set; }

      /// <summary>
      /// IComparable interface, for sorting
      /// </summary>
      /// <param name="other"></param>
      /// <returns></returns>
      public int CompareTo(HwAccessAllowedEntry other)
      {
        // Ordinal comparison on Key places the blank code "" before "EM" and "PC".
        return Key.CompareTo(other.Key);
      }

      public override string ToString()
      {
        return String.Format("{0}={1}", Key, HwAccessAllowed);
      }

    }

    #endregion

    #region License Version constants

    /// <summary>
    /// The indication that the license is valid for the current trial only.  This is a constant because it is used by both
    /// LicenseSystem and Installed Options View to indicate the trial is valid
    /// </summary>
    public const string TrialOptionCode = @"TRL";

    /// <summary>
    /// The suffix to be appended to the trial license and the trial is enabled (so they can tell it's enabled)
    /// </summary>
    public const string TrialOptionSuffix = "-" + TrialOptionCode;

    /// <summary>
    /// The description to be appended to the trial license and the  trial is enabled (so they can tell it's enabled)
    /// </summary>
    public const string TrialOptionDesc = " (Trial)";

    /// <summary>
    /// The indication that the license is valid for the current beta only.  This is a constant because it is used by both
    /// LicenseSystem and Installed Options View to indicate the beta is valid
    /// </summary>
    public const string BetaOptionCode = @"BETA";

    /// <summary>
    /// The suffix to be appended to the beta license and the beta is enabled (so they can tell it's enabled)
    /// </summary>
    public const string BetaOptionSuffix = "-" + BetaOptionCode;

    /// <summary>
    /// The description to be appended to the beta license and the beta is enabled (so they can tell it's enabled)
    /// </summary>
    public const string BetaOptionDesc = " (Pre-Release Test)";

    #endregion //License Version constants

  }
}
