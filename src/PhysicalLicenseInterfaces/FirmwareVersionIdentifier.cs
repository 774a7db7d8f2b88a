using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
  /// <summary>
  /// Identifies the installed instrument firmware version of physical licenses
  /// </summary>
  public class FirmwareVersionIdentifier : IComparable
  {
    string m_generation;
    int m_major;
    int m_minor;
    string m_devId;
    /// <summary>
    /// The out-of-order range is set only when both bounds are non-empty strings. Either field
    /// alone stays null, and CompareTo then ignores the range.
    /// </summary>
    FirmwareVersionIdentifier m_outOfOrderStart;
    FirmwareVersionIdentifier m_outOfOrderStop;

    /// <summary>
    /// Constructor takes a standard firmware version string, like 'A.01.23_anything'
    /// </summary>
    /// <param name="fwRev">Firmware version to convert to object</param>
    /// <param name="outOfOrderStart">Out-Of-Order revision start point</param>
    /// <param name="outOfOrderStop">Out-Of-Order revision end point</param>
    public FirmwareVersionIdentifier(string fwRev, string outOfOrderStart = null, string outOfOrderStop = null)
    {
      // Missing or unparseable parts take the current static defaults. This means the result
      // depends on any earlier SetDefaultRevision call.
      ParseRevision(fwRev, out m_generation, out m_major, out m_minor, out m_devId);
      if (!string.IsNullOrEmpty(outOfOrderStart) && !string.IsNullOrEmpty(outOfOrderStop))
      {
        m_outOfOrderStart = new FirmwareVersionIdentifier(outOfOrderStart);
        m_outOfOrderStop = new FirmwareVersionIdentifier(outOfOrderStop);
      }
    }

    /// <summary>
    /// Constructor takes split ver
    /// </summary>
    /// <param name="gen"></param>
    /// <param name="major"></param>
    /// <param name="minor"></param>
    /// <param name="devId"></param>
    public FirmwareVersionIdentifier(string gen, int major, int minor, string devId = "")
    {
      // Unlike ParseRevision, this constructor does not validate the generation. Any text, even
      // multiple characters, is stored upper-cased, and null throws.
      m_generation = gen.Trim().ToUpper();
      m_major = major;
      m_minor = minor;
      m_devId = devId;
    }

    /// <summary>
    /// Default Generation
    /// </summary>
    public string DefaultGeneration { get { return m_defaultGeneration; } }
    /// <summary>
    /// Default Major Number
    /// </summary>
    public int DefaultMajorNumber { get { return m_defaultMajor; } }
    /// <summary>
    /// Default Minor Number
    /// </summary>
    public int DefaultMinorNumber { get { return m_defaultMinor; } }
    /// <summary>
    /// Default Development ID
    /// </summary>
    public string DefaultDevelopmentReleaseId { get { return m_defaultDevId; } }
    /// <summary>
    /// Default revision
    /// </summary>
    public string DefaultRevision { get { return RevToString(m_defaultGeneration, m_defaultMajor, m_defaultMinor, m_defaultDevId); } }

    /// <summary>
    /// Get generation for this revision
    /// </summary>
    /// <returns>Generation 'character', like 'A'</returns>
    public string Generation { get { return m_generation; } }

    /// <summary>
    /// Get major value of revision
    /// </summary>
    /// <returns></returns>
    public int MajorNumber { get { return m_major; } }

    /// <summary>
    /// Get minor number for revision
    /// </summary>
    /// <returns></returns>
    public int MinorNumber { get { return m_minor; } }

    /// <summary>
    /// Gets any development release ID associated with this revision
    /// A standard, normal revision is assumed to have an ID of '' (or "Empty")
    /// </summary>
    /// <returns></returns>
    public string DevelopmentReleaseId { get { return m_devId; } }

    /// <summary>
    /// Gets the version in canonical form "X.YY.ZZ_DevId"
    /// </summary>
    /// <returns></returns>
    public string VersionText { get { return RevToString(m_generation, m_major, m_minor, m_devId); } }

    /// <summary>
    /// Determine relative version based on the versioning scheme "N.XX.YY_ddd",
    /// where N is the A...Z gen, XX is major release number, YY is minor release number, and ddd is any
    /// development tracking release ID string.
    /// A revision with a development release ID is greater than the same revision without one.
    /// </summary>
    /// <param name="obj">This revision to compare to other</param>
    /// <returns>-1 if this revision is less than other, 0 if the same, +1 if this is greater than other.
    /// If a string is specified, it will be converted to a FirmwareVersionIdentifier</returns>
    public int CompareTo(object obj)
    {
      int genCompare = -1;
      if (obj is FirmwareVersionIdentifier other)
      {
        // When obj falls in [start, stop), this identifier always compares as newer, whatever its
        // own version is. The check uses only this object's range, so a.CompareTo(b) and
        // b.CompareTo(a) can disagree.
        if (m_outOfOrderStart != null && m_outOfOrderStop != null &&
          m_outOfOrderStart.CompareTo(obj) <= 0 && m_outOfOrderStop.CompareTo(obj) > 0)
          return 1;
        // Aliased generations compare as their mapped value. For example, "W.02.00" compares like
        // "A.02.00" at this stage.
        string firstGen = GenerationOrderTable.ContainsKey(Generation) ? GenerationOrderTable[Generation] : Generation;
        string otherGen = GenerationOrderTable.ContainsKey(other.Generation) ? GenerationOrderTable[other.Generation] : other.Generation;
        //Using the GenerationOrderTable, compare generations by their ordering value
        genCompare = firstGen.CompareTo(otherGen);

        if (genCompare != 0)
          return genCompare;
        //Otherwise, the generations are the same
        if (this.MajorNumber != other.MajorNumber)
        {
          // Only the sign of the result is returned. For example, major 3 against major 12 gives
          // -1 because the comparison is numeric, not a text comparison of "03" and "12".
          if (this.MajorNumber >= other.MajorNumber)
            return 1;
          return -1;
        }
        if (this.MinorNumber != other.MinorNumber)
        {
          if (this.MinorNumber >= other.MinorNumber)
            return 1;
          return -1;
        }
        bool thisHasDevId = !String.IsNullOrEmpty(this.DevelopmentReleaseId);
        bool otherHasDevId = !String.IsNullOrEmpty(other.DevelopmentReleaseId);
        // If only one side has a development ID, that side compares as greater. For example,
        // "A.01.00_x" is greater than "A.01.00".
        if (thisHasDevId || otherHasDevId)
        {
          //If one has a development ID, and the other doesn't, then they're different...
          if (thisHasDevId && !otherHasDevId)
            return 1;
          if (!thisHasDevId && otherHasDevId)
            return -1;
        }
        //Check gen one last time in case they're filtered generations - if so, no need for string compare
        genCompare = Generation.CompareTo(other.Generation);
        if (genCompare != 0)
          return genCompare;
        // Development IDs are compared using the current culture.
        return String.Compare(this.DevelopmentReleaseId, other.DevelopmentReleaseId);
      }
      else if (obj is string)
      {
        // A string argument is parsed with the current defaults and without any out-of-order
        // range.
        return CompareTo(new FirmwareVersionIdentifier((string)obj));
      }
      // Null and any other type compare as greater than this identifier.
      return -1;
    }

    /// <summary>
    /// Parse a plain text version string; parts that are missing or invalid keep the default values.
    /// </summary>
    /// <param name="fwRev"></param>
    /// <param name="generation"></param>
    /// <param name="major"></param>
    /// <param name="minor"></param>
    /// <param name="devId"></param>
    /// <returns></returns>
    public static void ParseRevision(string fwRev, out string generation, out int major, out int minor, out string devId)
    {
      //Set up defaults
      generation = m_defaultGeneration;
      major = m_defaultMajor;
      minor = m_defaultMinor;
      devId = m_defaultDevId;
      if (fwRev == null)
        fwRev = String.Empty;
      // Dot, underscore and space are all separators. For example, "B.12.34_dev" splits into B,
      // 12, 34, dev, and any pieces after the fourth are dropped.
      string[] pieces = fwRev.Trim().Split(new char[] { '.', '_', ' ' });
      if (pieces.Length < 1)
        return;
      //Ensure the generation is at least valid
      pieces[0] = pieces[0].Trim().ToUpper();
      // A generation is accepted only if it is a single letter from A to Z. Otherwise the default
      // generation is kept, but the remaining pieces are still parsed.
      if (pieces[0].Length == 1 && pieces[0].CompareTo("A") >= 0 && pieces[0].CompareTo("Z") <= 0)
        generation = pieces[0];

      if (pieces.Length < 2)
        return;
      // A number that does not parse keeps the default, for major and minor alike.
      int value;
      if (int.TryParse(pieces[1], out value))
        major = value;
      if (pieces.Length < 3)
        return;
      if (int.TryParse(pieces[2], out value))
        minor = value;
      if (pieces.Length < 4)
        return;
      devId = pieces[3];
    }

    /// <summary>
    /// Determine if the supplied firmware revision is valid
    /// </summary>
    /// <param name="fwRev"></param>
    /// <returns></returns>
    public static bool IsValid(string fwRev)
    {
      // Unlike ParseRevision, this does not trim or handle null, so a null fwRev throws and
      // leading spaces make the string invalid. At least three pieces are required, for example
      // "A.01.02".
      string[] pieces = fwRev.Split(new char[] { '.', '_', ' ' });
      if (pieces.Length < 3)
        return false;
      //Ensure the generation is at least valid
      if (pieces[0].Length != 1)
        return false;
      pieces[0] = pieces[0].Trim().ToUpper();
      if (pieces[0].CompareTo("A") < 0)
        return false;
      if (pieces[0].CompareTo("Z") > 0)
        return false;
      int val = 0;
      if (!int.TryParse(pieces[1], out val))
        return false;
      if (!int.TryParse(pieces[2], out val))
        return false;
      return true;
    }

    string RevToString(string generation, int major, int minor, string devId)
    {
      // Major and minor are zero-padded to two digits. For example, B, 1, 5, "x" becomes
      // "B.01.05_x", while 123 stays "123".
      string ret = String.Format("{0}.{1}.{2}", generation, major.ToString("00"), minor.ToString("00"));
      if (String.IsNullOrEmpty(devId))
        return ret;
      return ret + "_" + devId;
    }

    /// <summary>
    /// Set the defaults for the next object created.  
    /// </summary>
    /// <param name="generation"></param>
    /// <param name="major"></param>
    /// <param name="minor"></param>
    /// <param name="devId"></param>
    public static void SetDefaultRevision(string generation, int major, int minor, string devId)
    {
      m_defaultGeneration = generation.Trim().ToUpper();
      m_defaultMajor = major;
      m_defaultMinor = minor;
      m_defaultDevId = devId;
    }

    /// <summary>
    /// Sets the defaults
    /// </summary>
    /// <param name="fwRev"></param>
    public static void SetDefaultRevision(string fwRev)
    {
      // Invalid strings leave the existing defaults unchanged instead of resetting them.
      if (!IsValid(fwRev))
        return;
      string generation;
      int major, minor;
      string devId;
      ParseRevision(fwRev, out generation, out major, out minor, out devId);
      SetDefaultRevision(generation, major, minor, devId);
    }

    public override string ToString()
    {
      return String.Format("{0}", VersionText);
    }
    //Initialize to version A.01.00
    private static string m_defaultGeneration = "A";
    /// <summary>
    /// Defaults are shared by every instance and thread. A change affects all later parsing,
    /// including string comparisons in CompareTo.
    /// </summary>
    private static int m_defaultMajor = 1;
    private static int m_defaultMinor = 0;
    private static string m_defaultDevId = string.Empty;

    /// <summary>
    /// Table of generation ordinal correction values - from the value of the generation alias in the identifier to the 
    /// value it should be compared as...so a value of "W" can be compared as "A".
    /// </summary>
    static readonly SortedDictionary<string, string> GenerationOrderTable = new SortedDictionary<string, string>
    {
      {"E","A"},{"T","A"},{"M","A"},{"W","A"}
    };
  }
}
