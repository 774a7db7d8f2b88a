using System;
using System.Security.Cryptography;
using System.Text;
using System.Security;
using Agilent.SA.PhysicalLicenseInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.LicenseHandlerInterfaces;
using Keysight.Ccl.Licensing.Api;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Agilent.SA.PhysicalLicenseInterfaces
{
    /// <summary>
    /// A class designed to map features to enhancement levels. Features increase (never decrease) as
    /// firmware versions increase (and presumably the Instr product ids increase with calendar date).
    /// </summary>
    public class EnhancementVersionToLevelTable
    {
        private object _stateLock = new object();
        /// <summary>
        /// Keyed by feature date and sorted in ascending order. GetLevel and VerifyAlwaysIncreases
        /// rely on walking the entries in date order, and only one level can exist per date.
        /// </summary>
        private SortedList<DateTime, int> _versionToLevelTable = new SortedList<DateTime, int>();
        public EnhancementVersionToLevelTable(string name, int defaultLevel = 0)
        {
            Name = name;
            DefaultLevel = defaultLevel;
        }

        public string Name { get; private set; }
        public int Count { get { return _versionToLevelTable.Count; } }
        public int DefaultLevel { get; private set; }

        /// <summary>
        /// For DEVELOPMENT VERSIONS ONLY: Version the feature BECOMES AVAILABLE AT using the specified INITIAL NPI.
        /// When the FW version is less than what we specify for the NPI, the specified level won't be reachable
        /// using this function (but can be using the merge function below).
        /// </summary>
        public void Add(int level, FwRev initialNpi, FwRev betaNpi, bool doDebugOutput = false, bool forceInitialNpiCheck = false, bool isBetaLicense = false)
        {
            // Negative levels are clamped to 0, so the table never holds a level below zero.
            if (level < 0)
            {
                level = 0;
            }

            // @HACK START - remove this when we feel confidant that we can make the Dev builds behave in a regular way and let the
            //               entitlement firmware revision comparison control availability like the instrument does. This hack makes
            //               the dev builds behave like a real instrument without "Dev Mode" on.
            bool skipFwVersionCheck = false;

            // With skipFwVersionCheck false this condition is always true, so the firmware check
            // below always runs.
            if (forceInitialNpiCheck || !skipFwVersionCheck)
            {
                // With no beta release given, a beta license uses the initial release as its gate.
                if (initialNpi != null && betaNpi == null)
                {
                    betaNpi = initialNpi;
                }
                FwRev licenseRelease = (isBetaLicense) ? betaNpi : initialNpi;

                if (licenseRelease != null)
                {
                    //currentNpi is release
                    FwRev currentNpi = FwRev.GetSystemFwRev();
                    // A release newer than the running firmware contributes nothing. The level is
                    // dropped, and only Merge can add it later.
                    if (licenseRelease.CompareTo(currentNpi) > 0)
                    {
                        if (doDebugOutput)
                        {
                            string whichNpi = (isBetaLicense) ? "Beta" : "initial";
                            // A beta license may come with no initial release, so initialNpi
                            // can be null here; betaNpi is not.
                            string dbgMsg = string.Format("Add(level={0}, initial NPI={1}, beta={2}) FW version {3} is not yet the {4} NPI, ignoring this level", level, (initialNpi == null) ? "none" : initialNpi.VersionText, betaNpi.VersionText, currentNpi.ToString(), whichNpi);
                            Trace.WriteLine(dbgMsg, String.Format("{0}[{1}]", this.GetType().Name, Name));
                        }
                        return;
                    }
                }
            }

            //Add the level to the table
            lock (_stateLock)
            {
                DateTime dateFromInitialNpi = DateTime.MinValue;
                if (initialNpi != null)
                {
                    dateFromInitialNpi = initialNpi.FeatureContentDate;
                }

                // With no initial release the date is MinValue, and such a level raises
                // DefaultLevel instead of adding an entry. A lower or equal level falls through
                // and is stored under MinValue.
                if (dateFromInitialNpi == DateTime.MinValue && level > this.DefaultLevel)
                {
                    //If no table is provided, this is the base one. Set the base level to this value.
                    this.DefaultLevel = level;
                }
                else
                {
                    // The first level added for a date wins. Later Adds with the same date are
                    // ignored, even when their level is higher.
                    if (!_versionToLevelTable.ContainsKey(dateFromInitialNpi))
                    {
                        _versionToLevelTable.Add(dateFromInitialNpi, level);
                    }
                }
            }

            VerifyAlwaysIncreases(doDebugOutput);
        }

        /// <summary>
        /// Incorporate the specified "other" table into this one. The other table is not modified.
        /// </summary>
        /// <param name="other">Other table to merge into ours. Assumes other account for potential FW downrev given its NPIs</param>
        /// <param name="doDebugOutput"></param>
        /// <returns>True if anything changed. False otherwise.</returns>
        public bool Merge(EnhancementVersionToLevelTable other, bool doDebugOutput = false)
        {
            bool changeOccured = false;
            StringBuilder changeMsg = new StringBuilder();
            lock (_stateLock)
            {
                // DefaultLevel only ever rises in a merge. A lower level from the other table
                // never lowers ours.
                if (other.DefaultLevel > this.DefaultLevel)
                {
                    changeMsg.Append(String.Format("DefaultLevel from {0} to {1}", this.DefaultLevel, other.DefaultLevel));
                    this.DefaultLevel = other.DefaultLevel;
                    changeOccured = true;
                }

                foreach (var entry in other._versionToLevelTable)
                {
                    // Dates missing here are copied. Dates already present keep the higher of the
                    // two levels.
                    if (!_versionToLevelTable.ContainsKey(entry.Key))
                    {
                        if (changeMsg.Length > 0)
                        {
                            changeMsg.Append(", ");
                        }
                        changeMsg.Append(String.Format("Adding entry {{{0}, {1}}}", entry.Key.ToShortDateString(), entry.Value));
                        _versionToLevelTable.Add(entry.Key, entry.Value);
                        changeOccured = true;
                    }
                    else
                    {
                        int currentLevel = _versionToLevelTable[entry.Key];
                        if (entry.Value > currentLevel)
                        {
                            if (changeMsg.Length > 0)
                            {
                                changeMsg.Append(", ");
                            }
                            changeMsg.Append(String.Format("Updating entry {0} from {1} to {2}", entry.Key.ToShortDateString(), currentLevel, entry.Value));
                            _versionToLevelTable[entry.Key] = entry.Value;
                            changeOccured = true;
                        }
                    }
                }
            }

            // Runs after the lock is released and takes it again, so merged entries that go down
            // in level are raised to match earlier ones.
            VerifyAlwaysIncreases(doDebugOutput);

            if (changeOccured && doDebugOutput)
            {
                Trace.WriteLine(String.Format("[{0}] updated {1}", Name, changeMsg.ToString()), this.GetType().Name);
            }

            return changeOccured;
        }

        /// <summary>
        /// Return the level reachable at the specific FW version (or the best possible
        /// level if the FW version is greater than any we have defined).
        /// </summary>
        /// <param name="licVersionDate">Enhancement version (understood as a date)</param>
        /// <returns>Provided level, or the default level if the provided FW version is less than any known versions</returns>
        public int GetLevel(DateTime licVersionDate)
        {
            // Starts from DefaultLevel, so a date before every entry, or an empty table, yields
            // the default.
            int levelOut = this.DefaultLevel;
            lock (_stateLock)
            {
                foreach (var e in this._versionToLevelTable)
                {
                    // Entries are in ascending date order, so the first key after the requested
                    // date ends the scan. For example, with entries {2010:1, 2015:3} and default
                    // 0, a date in 2012 gives 1.
                    if (licVersionDate < e.Key)
                    {
                        break;
                    }
                    // Takes the maximum rather than the last entry seen, so the default still wins
                    // when it is higher than the table's levels.
                    if (e.Value > levelOut)
                    {
                        levelOut = e.Value;
                    }
                }
            }
            return levelOut;
        }

        public override string ToString()
        {
            return String.Format("{0}, ", Name) + GetLevelSummary();
        }

        public string GetLevelSummary()
        {
            StringBuilder sb = new StringBuilder();
            // int.MaxValue is shown as "Max".
            string levelStr = (DefaultLevel == int.MaxValue) ? "Max" : DefaultLevel.ToString();
            sb.Append(String.Format("Default={0}", levelStr));

            // The entries are copied to an array under the lock, so Add and Merge cannot change
            // them meanwhile.
            KeyValuePair<DateTime, int>[] entries;
            lock (_stateLock)
            {
                entries = _versionToLevelTable.ToArray();
            }
            foreach (KeyValuePair<DateTime, int> entry in entries)
            {
                string lv = (entry.Value == int.MaxValue) ? "Max" : entry.Value.ToString();
                sb.Append(String.Format(", {0} = {1}", entry.Key.ToShortDateString(), lv));
            }
            return sb.ToString();
        }

        #region Private and Internal Methods
        /// <summary>
        /// This function must verify the downlevel dates from NPIs do not prevent the feature level from always increasing.
        /// Since our enhancement levels and FW versions are effectively "dates" int his case, we can validate just the division.
        /// The levels must always go in the same direction as dates (and FW version calendar progression). Any that don't are overwritten.
        /// </summary>
        private void VerifyAlwaysIncreases(bool doDebugOutput)
        {
            lock (_stateLock)
            {
                SortedList<DateTime, int> badEntries = new SortedList<DateTime, int>();
                // Starts at 0, which is the lowest value Add allows.
                int highestFeatureLevelSeen = 0;
                foreach (var e in _versionToLevelTable)
                {
                    if (e.Value >= highestFeatureLevelSeen)
                    {
                        //We have never seen anything higher and so far this definition seems "increasing" (or all definitions missing),
                        //which is how we want it.
                        highestFeatureLevelSeen = e.Value;
                    }
                    else
                    {
                        //Downlevel and so not acceptable. Mark it so we can remove it from the list or overwrite it later.
                        //No need to also remove this or these from the initial NPI or such as well since the default implementation uses
                        //the feature levels as profiles added FALSE given a up-level FW that has somehow down-leveled.
                        badEntries.Add(e.Key, highestFeatureLevelSeen);
                    }
                }
                //Now that we know which ones we can cleanup, remove or update as we need to.
                if (badEntries.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Correcting entries:");

                    //Remove existing entry and put in a forceful one so we don't allow the feature levels to down-level with increasing FW
                    foreach (var e in badEntries)
                    {
                        sb.AppendLine();
                        sb.Append(String.Format("    {0} from {1} to {2}", e.Key.ToShortDateString(), this._versionToLevelTable[e.Key], e.Value));
                        // Remove-then-Add replaces the level in place. For example, {d1:2, d2:1,
                        // d3:3} becomes {d1:2, d2:2, d3:3}.
                        _versionToLevelTable.Remove(e.Key); //Only one allowed per instance of a date key
                        _versionToLevelTable.Add(e.Key, e.Value);
                    }
                    if (doDebugOutput)
                    {
                        Trace.WriteLine(sb.ToString(), String.Format("{0}[{1}]", this.GetType().Name, Name));
                    }
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Class that represents the firmware version for a known release of the Spa/Analyzer product.
    /// All constants are defined in this class, so this file needs to be updated each time we make
    /// a new SA release to tie licensing being added for the next release to a specific entitlement.
    /// </summary>
    public sealed class FwRev : FirmwareVersionIdentifier
    {
        #region Public Static Finite list definition of firmware constants
        public static readonly FwRev MXA1;
        public static readonly FwRev MXA3;
        public static readonly FwRev EXA1;
        public static readonly FwRev MXA3_5;
        public static readonly FwRev MXA4_5;
        public static readonly FwRev MXA5;
        public static readonly FwRev MXA6;
        public static readonly FwRev MXA6MR;
        public static readonly FwRev MXA6_5;
        public static readonly FwRev MXA6_6;
        public static readonly FwRev CXA1;
        public static readonly FwRev PXA1;
        public static readonly FwRev PXA1MR;
        public static readonly FwRev XOBT;
        public static readonly FwRev XA7;
        public static readonly FwRev XA8;
        public static readonly FwRev CXA2;
        public static readonly FwRev XA9;
        public static readonly FwRev PXA3;
        public static readonly FwRev XA9_5;
        public static readonly FwRev EXT_Mastiff;
        public static readonly FwRev EXT1;
        public static readonly FwRev EXT_Snoopy;
        public static readonly FwRev XA10;
        public static readonly FwRev XA10_5;
        public static readonly FwRev XA11;
        public static readonly FwRev EXT_Rosberg;
        public static readonly FwRev XA12;
        public static readonly FwRev CXA3;
        public static readonly FwRev EXT_Makinen;
        public static readonly FwRev PC1;
        public static readonly FwRev XA13;
        public static readonly FwRev XA13_EMC;
        public static readonly FwRev XA13_5;
        public static readonly FwRev MAPP_Baker;
        public static readonly FwRev XM_Beagle1;
        public static readonly FwRev XA14;
        public static readonly FwRev MAPP_Stuart;
        public static readonly FwRev XM_T1;
        public static readonly FwRev XM_Beagle2;
        public static readonly FwRev XM_Beagle2_FM;
        public static readonly FwRev XM_Beagle2_4FD;
        public static readonly FwRev XM_Beagle2_1;
        public static readonly FwRev XA14_5;
        public static readonly FwRev XA14_5MR;
        public static readonly FwRev XA14_5MXE;
        public static readonly FwRev XA14_5MR2;
        public static readonly FwRev XM_Beagle2_2;
        public static readonly FwRev XM_T1_5;
        public static readonly FwRev XM_T2;
        public static readonly FwRev XM_T2_1;
        public static readonly FwRev MAPP_Stuart2;
        public static readonly FwRev CXI1;
        public static readonly FwRev XA15;
        public static readonly FwRev UXA1;
        public static readonly FwRev XM_Beagle2_4;
        public static readonly FwRev XM_Beagle2_5;
        public static readonly FwRev XA16;
        public static readonly FwRev XA16MR;
        public static readonly FwRev Cannon2;
        public static readonly FwRev Cannon2_5;
        public static readonly FwRev Cannon2_6;
        public static readonly FwRev NFA_B;
        public static readonly FwRev XA17;
        public static readonly FwRev M90XA_17;
        public static readonly FwRev XM_Beagle2_6;
        public static readonly FwRev XM_Beagle2_7;
        public static readonly FwRev XA17MR;
        public static readonly FwRev XM_T3;
        public static readonly FwRev XM_T3_Opt3;
        public static readonly FwRev XA18;
        public static readonly FwRev XA18MR;
        public static readonly FwRev XA18MR2;
        public static readonly FwRev PXA2;
        public static readonly FwRev XA18_5;
        public static readonly FwRev XA19;
        public static readonly FwRev XM_T3_Opt3_2;
        public static readonly FwRev EXM_19;
        public static readonly FwRev XA19_10;
        public static readonly FwRev XA19_25;
        public static readonly FwRev XA19_5;
        public static readonly FwRev XA_VESD;
        public static readonly FwRev XA20;
        public static readonly FwRev Bugatti28;
        public static readonly FwRev XA21;
        public static readonly FwRev Casper1;
        public static readonly FwRev Casper1_1;
        public static readonly FwRev PXE1;

        public static readonly FwRev BetaTBD;
        public static readonly FwRev TBD;
        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Accessor to the firmware enhancement version date
        /// </summary>
        public DateTime FeatureContentDate { get; private set; }  //Firmware version as a date, used for "date" comparisons since FW version parts must increase over time

        public string Name { get; private set; }

        #endregion

        #region Private and Internal Methods

        /// <summary>
        /// The date parts are clamped into range rather than rejected. For example, month 13
        /// becomes 12, and day 31 in February 2015 becomes 28.
        /// </summary>
        private FwRev(string name, string fwRev, int featYear, int featMonth, int featDay, string outOfOrderStart = null, string outOfOrderStop = null)
            : base(fwRev, outOfOrderStart, outOfOrderStop)
        {
            DateTime legacyNpiDate = DateTime.MinValue;
            try
            {
                // Year is clamped first because DaysInMonth below needs a valid year and month.
                if (featYear < DateTime.MinValue.Year)
                {
                    featYear = DateTime.MinValue.Year;
                }
                if (featYear > DateTime.MaxValue.Year)
                {
                    featYear = DateTime.MaxValue.Year;
                }

                if (featMonth < 1)
                {
                    featMonth = 1;  //use the earliest month of the year
                }
                if (featMonth > 12)
                {
                    featMonth = 12;  //use the latest month of the year
                }
                // DaysInMonth accounts for leap years, so February 29 is kept in a leap year.
                int daysInMonth = DateTime.DaysInMonth(featYear, featMonth);
                if (featDay < 1)
                {
                    featDay = 1;  //use the earliest day of the month
                }
                if (featDay > daysInMonth)
                {
                    featDay = daysInMonth;  //use the latest day of the current month
                }

                //This is just a particular comparison debug trick, define a name for the FwRev objects that differs from the FW version in string format
                Name = name;

                //Version date
                legacyNpiDate = new DateTime(featYear, featMonth, featDay);
            }
            catch (Exception)
            {
            }
            // If construction throws, FeatureContentDate stays MinValue. Add treats that date as
            // "no release date".
            FeatureContentDate = legacyNpiDate;
        }

        public override string ToString()
        {
            return base.ToString() + ", " + FeatureContentDate.ToShortDateString();
        }

        static FwRev()
        {
            // Declaration order here does not matter. The list is sorted after reflection collects
            // the fields, and the sort uses FirmwareVersionIdentifier ordering, not these dates.
            MXA1 = new FwRev("MXA1", "A.01.00", 2006, 12, 06);
            MXA3 = new FwRev("MXA3", "A.01.10", 2007, 07, 13);
            EXA1 = new FwRev("EXA1", "A.01.20", 2007, 09, 07);
            MXA3_5 = new FwRev("MXA3.5", "A.01.30", 2007, 11, 15);
            MXA4_5 = new FwRev("MXA4.5", "A.01.50", 2008, 02, 20);
            MXA5 = new FwRev("MXA5", "A.01.57", 2008, 07, 08);
            MXA6 = new FwRev("MXA6", "A.01.70", 2008, 09, 30);
            MXA6MR = new FwRev("MXA6MR", "A.01.74", 2008, 12, 02);
            MXA6_5 = new FwRev("MXA6.5", "A.02.00", 2009, 03, 06);
            MXA6_6 = new FwRev("MXA6.6", "A.03.00", 2009, 08, 31);
            CXA1 = new FwRev("CXA1", "A.03.00", 2009, 09, 17);
            PXA1 = new FwRev("PXA1", "A.04.00", 2009, 12, 11);
            PXA1MR = new FwRev("PXA1MR", "A.04.20", 2010, 12, 04);
            XOBT = new FwRev("XOBT", "A.05.00", 2010, 10, 15);
            XA7 = new FwRev("XA7", "A.06.00", 2010, 09, 05);
            XA8 = new FwRev("XA8", "A.07.00", 2010, 11, 12);
            CXA2 = new FwRev("CXA2", "A.07.00", 2010, 11, 12);
            XA9 = new FwRev("XA9", "A.08.00", 2010, 05, 26);
            PXA3 = new FwRev("PXA3", "A.08.00", 2010, 05, 26);
            XA9_5 = new FwRev("XA9.5", "A.08.50", 2011, 08, 26);
            EXT_Mastiff = new FwRev("Mastiff", "A.09.00", 2011, 08, 01);
            EXT1 = new FwRev("EXT1", "A.09.20", 2012, 03, 15);
            EXT_Snoopy = new FwRev("Snoopy", "A.09.40", 2012, 04, 19);
            XA10 = new FwRev("XA10", "A.10.00", 2012, 02, 16);
            XA10_5 = new FwRev("XA10.5", "A.10.50", 2012, 04, 10);
            XA11 = new FwRev("XA11", "A.11.00", 2012, 10, 19);   //Moved from enhancements list
            EXT_Rosberg = new FwRev("Rosberg", "A.11.50", 2012, 09, 14); //Moved from enhancements list
            XA12 = new FwRev("XA12", "A.12.00", 2013, 03, 28);
            CXA3 = new FwRev("CXA3", "A.12.00", 2013, 03, 28);
            EXT_Makinen = new FwRev("Makinen", "A.12.50", 2013, 03, 28);
            PC1 = new FwRev("PC1", "A.12.00", 2013, 03, 28);
            XA13 = new FwRev("XA13", "A.13.00", 2013, 06, 27);
            XA13_EMC = new FwRev("XA13_EMC", "A.13.00", 2013, 09, 26);
            XA13_5 = new FwRev("XA13.5", "A.13.40", 2013, 10, 24);  //A.13.20/25/30 canceled
            MAPP_Baker = new FwRev("Baker", "A.13.00", 2013, 08, 08);
            XM_Beagle1 = new FwRev("Beagle1", "A.13.00", 2013, 09, 11);
            XA14 = new FwRev("XA14", "A.14.00", 2014, 03, 27);
            MAPP_Stuart = new FwRev("Stuart", "M.14.00", 2014, 03, 27);
            XM_T1 = new FwRev("Terminator1", "T.14.00", 2014, 02, 06);
            XM_Beagle2 = new FwRev("Beagle2", "E.14.00", 2014, 02, 20);
            XM_Beagle2_FM = new FwRev("Beagle2_FM", "E.14.10", 2014, 04, 04);
            XM_Beagle2_4FD = new FwRev("Beagle2_4FD", "E.14.20", 2014, 04, 30);
            XM_Beagle2_1 = new FwRev("Beagle2.1", "E.14.30", 2014, 06, 30);
            XA14_5 = new FwRev("XA14.5", "A.14.50", 2014, 08, 14);
            XA14_5MR = new FwRev("XA14.5MR", "A.14.55", 2014, 09, 26);
            XA14_5MXE = new FwRev("XA14.5MXE", "A.14.57", 2014, 10, 31);
            XA14_5MR2 = new FwRev("XA14.5MR2", "A.14.61", 2015, 03, 13);
            XM_Beagle2_2 = new FwRev("Beagle2.2", "E.14.50", 2014, 08, 31);
            XM_T1_5 = new FwRev("Terminator1.5", "T.14.10", 2014, 09, 29);
            XM_T2 = new FwRev("Terminator2", "T.14.60", 2015, 05, 06);
            XM_T2_1 = new FwRev("Terminator2.1", "T.14.70", 2015, 08, 05);
            MAPP_Stuart2 = new FwRev("Stuart2", "M.14.50", 2014, 09, 30);
            CXI1 = new FwRev("CXI1", "M.14.75", 2014, 11, 21);
            XA15 = new FwRev("XA15", "A.15.00", 2015, 01, 15);
            UXA1 = new FwRev("UXA1", "A.15.00", 2015, 01, 15);
            XM_Beagle2_4 = new FwRev("Beagle2.4", "E.15.00", 2015, 03, 20);
            XM_Beagle2_5 = new FwRev("Beagle2.5", "E.16.00", 2015, 05, 30);
            XA16 = new FwRev("XA16", "A.16.00", 2015, 06, 18);
            XA16MR = new FwRev("XA16MR", "A.16.10", 2015, 09, 01);
            Cannon2 = new FwRev("Cannon2", "M.16.00", 2015, 9, 18);
            Cannon2_5 = new FwRev("Cannon2.5", "A.18.00", 2016, 07, 28);
            Cannon2_6 = new FwRev("Cannon2.6", "A.18.25", 2016, 09, 16);
            NFA_B = new FwRev("NFA-B", "A.17.00", 2015, 10, 15);
            XA17 = new FwRev("XA17", "A.17.00", 2015, 12, 10);
            M90XA_17 = new FwRev("M90XA_17", "M.17.00", 2016, 1, 15);
            XM_Beagle2_6 = new FwRev("Beagle2.6", "E.17.00", 2015, 09, 30);
            XM_Beagle2_7 = new FwRev("Beagle2.7", "E.17.10", 2016, 01, 15);
            XA17MR = new FwRev("XA17MR", "A.17.50", 2016, 04, 28);
            XM_T3 = new FwRev("Terminator3", "T.17.00", 2016, 04, 15);
            XM_T3_Opt3 = new FwRev("Terminator3_Opt3", "T.18.00", 2016, 07, 20);  //Opt3 mapped here is historical reasons but should be done via option files
            XA18 = new FwRev("XA18", "A.18.00", 2016, 07, 28);
            XA18MR = new FwRev("XA18MR", "A.18.10", 2016, 09, 16);
            XA18MR2 = new FwRev("XA18MR2", "A.18.20", 2016, 12, 01);
            PXA2 = new FwRev("PXA2", "A.18.00", 2016, 06, 30);
            XA18_5 = new FwRev("XA18.5", "A.18.50", 2016, 12, 01);
            XA19 = new FwRev("XA19", "A.19.00", 2017, 02, 23);
            XM_T3_Opt3_2 = new FwRev("Terminator3_Opt2.3", "T.19.00", 2017, 03, 31);  //Opt3 mapped here is historical reasons but should be done via option files
            EXM_19 = new FwRev("EXM_19", "E.19.00", 2017, 04, 27);
            XA19_10 = new FwRev("XA19.10", "A.19.10", 2017, 04, 27);
            XA19_25 = new FwRev("XA19.25", "A.19.25", 2017, 05, 25);
            XA19_5 = new FwRev("XA19.5", "A.19.50", 2017, 08, 31);
            XA_VESD = new FwRev("XA_VESD", "A.20.00", 2017, 12, 21);
            XA20 = new FwRev("XA20", "A.20.00", 2017, 12, 21);
            Bugatti28 = new FwRev("Bugatti28", "W.20.00", 2018, 01, 31);
            XA21 = new FwRev("XA21", "A.21.00", 2018, 04, 30);
            Casper1 = new FwRev("Casper1", "A.21.00", 2018, 04, 30);
            Casper1_1 = new FwRev("Casper1_1", "A.21.10", 2018, 05, 31);
            PXE1 = new FwRev("PXE1", "A.22.00", 2018, 11, 30);

            BetaTBD = new FwRev("BetaTBD", "Z.99.00", 2099, 12, 01);                             //==Disable FW revision checking support for now  
            TBD = new FwRev("TBD", "Z.99.99", 2099, 12, 31);

            // The static field initializers for _sortedFwRevList and _fwRevByName run before this
            // constructor body, so both collections exist by the time they are used here.
            Type t = typeof(FwRev);

            //Use reflection to get the statically initialized instance variables for this type (which is really the definition list of FW version components)
            try
            {
                MemberInfo[] members = t.GetMembers(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField);

                //Each token MUST be of members type "Field", we'll filter out errors once we get to the Field List
                foreach (MemberInfo member in members)
                {
                    if (member.MemberType == MemberTypes.Field)
                    {
                        FieldInfo fieldInfo = member as FieldInfo;
                        if (fieldInfo != null)
                        {
                            if (fieldInfo.IsPublic && fieldInfo.IsStatic && fieldInfo.IsInitOnly)
                            {
                                // Only FwRev-typed static readonly fields are collected. Every new
                                // release constant must be declared that way to become searchable.
                                if (fieldInfo.FieldType != t)
                                {
                                    continue;
                                }
                                FwRev fwc = fieldInfo.GetValue(null) as FwRev;
                                if (fwc != null)
                                {
                                    _sortedFwRevList.Add(fwc);
                                    string fwName = fwc.Name.ToUpperInvariant();
                                    // Names are stored upper-cased. If a name is duplicated, the
                                    // first field found keeps the name lookup, but both entries
                                    // stay in the sorted list.
                                    if (!_fwRevByName.ContainsKey(fwName))
                                    {
                                        _fwRevByName.Add(fwName, fwc);
                                    }
                                }
                            }
                        }
                    }
                }
                // The sort must finish before any Find method runs, because those methods stop
                // scanning at the first release greater than the target.
                _sortedFwRevList.Sort();
            }
            catch (Exception)
            {
            }

            // On a static reset only the cached system release is cleared. The release catalogue
            // itself is kept.
            StaticResetHandler.Register(typeof(FwRev), OnStaticReset);
        }

        public static FwRev FindFwRelease(string version, bool matchGeneration = true, bool allowGenA = true)
        {
            return FindFwRelease(new FirmwareVersionIdentifier(version), matchGeneration, allowGenA);
        }

        /// <summary>
        /// Search the available component releases given the FW version identifier provided and return the FwRev instance
        /// </summary>
        /// <param name="version"></param>
        /// <param name="matchGeneration">Set TRUE to force generation letter in the FW revision that is provided to match the one in the NPI</param>
        /// <returns>Closest matching NPI. Returns earliest NPI if there are no matches for the FW provided</returns>
        public static FwRev FindFwRelease(FirmwareVersionIdentifier version, bool matchGeneration = true, bool allowGenA = true)
        {
            // Requires a non-empty list. The earliest release is also the answer when the version
            // is null or sorts below every release.
            FwRev closestMatch = _sortedFwRevList[0]; //Set to earliest NPI to start with. Useful to overwrite in MFG situations.
            //Invalidate the match if the version is unknown. Return earliest NPI if requested.
            if (version == null)
            {
                return closestMatch; //Not a great return value choice here
            }

            bool genMatchFound = false;  //Tells us whether to expect generation letter matches or not
            foreach (FwRev npi in _sortedFwRevList)
            {
                // A negative result means this release is newer than the target. The list is
                // ascending, so nothing later can match either.
                int comparisonResult = version.CompareTo(npi);
                if (comparisonResult < 0)
                {
                    //Sorted, so break if we see any greater than the search target. We didn't match.
                    break;
                }

                // genMatchFound carries over from earlier iterations, so a generation match found
                // earlier changes which later releases qualify.
                if (matchGeneration == false || MatchesGeneration(version, npi, allowGenA, ref genMatchFound))
                {
                    closestMatch = PickClosest(version, closestMatch, npi); //Assumes first one off will be used (if no generation match)

                    //BIG ASSUMPTION: We want to match the generation letter exactly and the FwRev list remains in result order for each generation
                    //So, we we match the target exactly, we need to bail with that value in viewing of other releases
                    if (comparisonResult == 0)
                    {
                        // An exact version match ends the search, even when later releases with
                        // the same version follow it.
                        break;
                    }
                }
            }
            return closestMatch;
        }

        /// <summary>
        /// Search the available component releases given the FW version identifier provided and return the FwRev instance
        /// </summary>
        /// <param name="version"></param>
        /// <param name="matchGeneration">Set TRUE to force generation letter in the FW revision that is provided to match the one in the NPI</param>
        /// <returns>Closest matching NPI. Returns earliest NPI if there are no matches for the FW provided</returns>
        public static FwRev FindPriorRelease(FwRev release, bool matchGeneration = true, bool allowGenA = true)
        {
            FwRev closestMatch = _sortedFwRevList[0]; //Set to earliest NPI to start with. Useful to overwrite in MFG situations.

            //Invalidate the match if the version is unknown. Return earliest NPI (caller has a choice) if requested.
            if (release == null)
            {
                return closestMatch;
            }

            bool genMatchFound = false;  //Tells us whether to expect generation letter matches or not
            foreach (FwRev npi in _sortedFwRevList)
            {
                int comparisonResult = release.CompareTo(npi);
                // Unlike FindFwRelease, equality also stops the scan, so only releases strictly
                // earlier than the given one are considered.
                if (comparisonResult <= 0)
                {
                    //Sorted, so break if we see any greater than the search target. We didn't match.
                    break;
                }
                if (matchGeneration == false || MatchesGeneration(release, npi, allowGenA, ref genMatchFound))
                {
                    closestMatch = PickClosest(release, closestMatch, npi); //Assumes first one off will be used (if no generation match)
                }
            }
            return closestMatch;
        }

        private static FwRev PickClosest(FirmwareVersionIdentifier version, FwRev closestMatch, FwRev npi)
        {
            //If we haven't set up the NPIs yet, just return the next one we see (which we hope is the closest match)
            if (object.ReferenceEquals(closestMatch, npi))
            {
                return npi;
            }
            //Don't return a version with major version mismatched if they are anything but identical
            if (closestMatch.MajorNumber != npi.MajorNumber)
            {
                return npi;
            }
            //Don't return version with minor number different if the major ones match and are not identical
            if (closestMatch.MinorNumber != npi.MinorNumber)
            {
                return npi;
            }
            //Don't return version with minor number different if the major ones match and are not identical
            if (closestMatch.DevelopmentReleaseId != npi.DevelopmentReleaseId)
            {
                return npi;
            }

            //Prefer an exact generation match, if one exists (this probably never happens because it's caught by the return statement 5 lines from the end)
            if (closestMatch.Generation == npi.Generation)
            {
                if (version is FwRev)
                {
                    FwRev vr = version as FwRev;
                    if (npi.Name == vr.Name)
                    {
                        return npi;
                    }
                }
                return closestMatch;
            }
            //Prefer an exact generation match, if one exists
            if (closestMatch.Generation == version.Generation)
            {
                return closestMatch;
            }
            if (npi.Generation == version.Generation)
            {
                return npi;
            }
            // When neither generation matches the target, the one that sorts lower in ordinal
            // comparison is kept.
            if (closestMatch.Generation.CompareTo(npi.Generation) < 0)
            {
                return closestMatch;
            }
            //Just return the next value if the generations are different, but not better generation matching is available
            return npi;
        }

        public static bool TryFindFwReleaseByName(string name, out FwRev fwRelease)
        {
            fwRelease = null;
            // Blank names are rejected before upper-casing. Lookups are case-insensitive because
            // names are stored upper-cased.
            if (string.IsNullOrWhiteSpace(name)) return false;
            name = name.ToUpperInvariant();
            if (_fwRevByName.ContainsKey(name) == true)
            {
                fwRelease = _fwRevByName[name];
            }
            return (fwRelease == null) ? false : true;
        }

        public static bool FwReleaseNameExists(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return false;
            return _fwRevByName.ContainsKey(name.ToUpperInvariant());
        }

        public static FwRev GetSystemFwRev()
        {
            // Cached after the first successful lookup. While no license handler is registered
            // this returns null, and the lookup is retried on the next call.
            if (_systemFwRev == null)
            {
                ILicenseHandler theLicenseHandler = InstrumentServiceProvider.GetService<ILicenseHandler>();
                if (theLicenseHandler != null)
                {
                    // Runs with the default arguments, so the result matches the generation of the
                    // handler's firmware version.
                    _systemFwRev = FwRev.FindFwRelease(theLicenseHandler.FwVersion);
                }
            }
            return _systemFwRev;
        }

        static private void OnStaticReset()
        {
            _systemFwRev = null;
        }

        #region Private Data Members and Methods

        private static List<FwRev> _sortedFwRevList = new List<FwRev>();

        //Map to know what we have already defined by name
        static SortedList<string, FwRev> _fwRevByName = new SortedList<string, FwRev>();

        //Stores the FwRev for the currently running system FW
        static FwRev _systemFwRev = null;

        private static bool MatchesGeneration(FirmwareVersionIdentifier version, FwRev npi, bool allowGenA, ref bool genMatchFound)
        {
            //During development, there can be both a GenA.X and a GenB.X for the same X. We may not
            //discover GenA is in use until later in the day. This early return is so we don't return FcsFwRevs until all have
            //been searched to make sure Gen is not matched first.

            if (version.Generation == npi.Generation)
            {
                genMatchFound = true;
            }
            // Generation "A" releases qualify until the target's own generation has been matched.
            // After that they qualify only when allowGenA is true.
            if ((genMatchFound == false || allowGenA) && npi.Generation == "A")
            {
                return true;
            }

            return (version.Generation == npi.Generation);
        }
        #endregion

        #endregion
    }
}
