/*
 * Holds two band-lock numbers and four frequency limits that decide whether a start or stop
 * frequency is acceptable for a given band lock. A band inside the lock range is checked against
 * the lock limits, and any other band against the general preselector limits. UpdateBandInfo
 * merges in another instance's values, but only into fields still at their default, so per field
 * the first non-default value merged in wins. Instances order field by field and print default
 * bounds as Min or Max.
 */
using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    /// <summary>
    /// Both CompareTo overloads give the same order, so code that only knows the non-generic
    /// IComparable sorts these the same way.
    /// </summary>
    public class PreselectorBypassHelper : IComparable<PreselectorBypassHelper>, IComparable
    {
        #region Constructors

        /// <summary>
        /// Built from the default constants, so every field reads as unset and a later
        /// UpdateBandInfo call accepts each non-default value it is given.
        /// </summary>
        public PreselectorBypassHelper() :
            this(PreselectorBypassHelper.DefaultBandLockStart, PreselectorBypassHelper.DefaultBandLockStop,
                PreselectorBypassHelper.DefaultPreselBandStart, PreselectorBypassHelper.DefaultPreselBandStop,
                PreselectorBypassHelper.DefaultPreselBandLockStart, PreselectorBypassHelper.DefaultPreselBandLockStop)
        {
        }
        /// <summary>
        /// Copies the six fields from other; a null other throws NullReferenceException when its
        /// fields are read.
        /// </summary>
        public PreselectorBypassHelper(PreselectorBypassHelper other) :
            this(other.bandLockStart, other.bandLockStop, 
                other.preselectorBandStart, other.preselectorBandStop, 
                other.preselectorBandLockStart, other.preselectorBandLockStop)
        {
        }
        public PreselectorBypassHelper(
            int bandLockStart,      int bandLockStop,
            double preselectorBandStart,    double preselectorBandStop,
            double preselectorBandLockStart,    double preselectorBandLockStop)
        {
            this.bandLockStart = bandLockStart;
            this.bandLockStop = bandLockStop;
            this.preselectorBandStart = preselectorBandStart;
            this.preselectorBandStop = preselectorBandStop;
            this.preselectorBandLockStart = preselectorBandLockStart;
            this.preselectorBandLockStop = preselectorBandLockStop;
        }

        #endregion Constructors

        #region PublicMethods

        /// <summary>
        /// A band from bandLockStart up to bandLockStop is tested against the lock limits; every
        /// other band uses the general preselector band.
        /// </summary>
        public bool PreselectorStartGood(int bandLock, double startFreq)
        {
            // Falls back to the general limit only when the band differs from bandLockStart and
            // lies outside bandLockStart..bandLockStop. Example with defaults -1/-1: band 0 is
            // tested against preselectorBandStart, band -1 against preselectorBandLockStart. A
            // band equal to bandLockStart uses the lock limit even when bandLockStop is below it.
            if (bandLock != bandLockStart && (bandLock < bandLockStart || bandLock > bandLockStop))
                return startFreq >= preselectorBandStart;

            return startFreq >= preselectorBandLockStart;
        }
        public bool PreselectorStopGood(int bandLock, double stopFreq)
        {
            // Same band test as PreselectorStartGood, applied to the upper limit; with default
            // limits any stop up to double.MaxValue passes, while NaN and +Inf fail.
            if (bandLock != bandLockStart && (bandLock < bandLockStart || bandLock > bandLockStop))
                return stopFreq <= preselectorBandStop;

            return stopFreq <= preselectorBandLockStop;
        }

        public bool UpdateBandInfo(PreselectorBypassHelper other)
        {
            bool result = false;

            // Each field is merged on its own and the results ORed, so true means at least one
            // changed. Example: this bandLockStart -1, other 3 gives 3 and true; if this already
            // holds 5 it keeps 5.
            result = UpdateField("bandLockStart", ref bandLockStart, other.bandLockStart, PreselectorBypassHelper.DefaultBandLockStart);
            result |= UpdateField("bandLockStop", ref bandLockStop, other.bandLockStop, PreselectorBypassHelper.DefaultBandLockStop);
            result |= UpdateField("preselectorBandLockStart", ref preselectorBandLockStart, other.preselectorBandLockStart, PreselectorBypassHelper.DefaultPreselBandLockStart);
            result |= UpdateField("preselectorBandLockStop", ref preselectorBandLockStop, other.preselectorBandLockStop, PreselectorBypassHelper.DefaultPreselBandLockStop);
            result |= UpdateField("preselectorBandStart", ref preselectorBandStart, other.preselectorBandStart, PreselectorBypassHelper.DefaultPreselBandStart);
            result |= UpdateField("preselectorBandStop", ref preselectorBandStop, other.preselectorBandStop, PreselectorBypassHelper.DefaultPreselBandStop);

            return result;
        }

        public override string ToString()
        {
            // A default instance prints as BLock: -1/-1 PSBand: 0/Max PSLock: 0/Max.
            return string.Format("BLock: {0}/{1} PSBand: {2}/{3} PSLock: {4}/{5}", 
                bandLockStart, bandLockStop,
                ToDisplayText(preselectorBandStart), ToDisplayText(preselectorBandStop), 
                ToDisplayText(preselectorBandLockStart), ToDisplayText(preselectorBandLockStop));
        }

        #region IComparable<PreselectorBypassHelper> Members

        public int CompareTo(PreselectorBypassHelper other)
        {
            int result = 0;

            // Order is band lock bounds, then general band, then lock band, and the first
            // difference decides; a null other throws.
            result = bandLockStart.CompareTo(other.bandLockStart);
            if (result != 0)
                return result;

            result = bandLockStop.CompareTo(other.bandLockStop);
            if (result != 0)
                return result;

            result = preselectorBandStart.CompareTo(other.preselectorBandStart);
            if (result != 0)
                return result;

            result = preselectorBandStop.CompareTo(other.preselectorBandStop);
            if (result != 0)
                return result;

            result = preselectorBandLockStart.CompareTo(other.preselectorBandLockStart);
            if (result != 0)
                return result;

            result = preselectorBandLockStop.CompareTo(other.preselectorBandLockStop);

            return result;
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // A null or non-helper object sorts before this instance, returning 1 rather than
            // throwing.
            if (obj == null)
                return 1;

            PreselectorBypassHelper other = obj as PreselectorBypassHelper;
            if (other == null)
                return 1;

            return CompareTo(other);
        }

        #endregion
        #endregion PublicMethods

        #region PrivateMethods

        private bool UpdateField(string fieldName, ref int thisValue, int otherValue, int defaultValue)
        {
            bool result = false;

            // Only a field still at its default takes the incoming value, and only when that value
            // is non-default, so later UpdateBandInfo calls never overwrite it.
            if (thisValue == defaultValue && otherValue != defaultValue)
            {
                thisValue = otherValue;
                result = true;
            }
            return result;
        }

        private bool UpdateField(string fieldName, ref double thisValue, double otherValue, double defaultValue)
        {
            bool result = false;

            // Exact equality works for the defaults 0 and double.MaxValue, which are stored
            // exactly; a NaN field never equals its default and so is never replaced.
            if (thisValue == defaultValue && otherValue != defaultValue)
            {
                thisValue = otherValue;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// MinValue and MaxValue are tested before the infinity checks so the default bounds show
        /// as "Min" and "Max" rather than numbers.
        /// </summary>
        private string ToDisplayText(double value)
        {
            if (value == double.MinValue)
                return "Min";
            if (value == double.MaxValue)
                return "Max";
            if (double.IsPositiveInfinity(value))
                return "+Inf";
            if (double.IsNegativeInfinity(value))
                return "-Inf";
            if (double.IsNaN(value))
                return "NaN";
            // ToString uses the current culture, so the decimal separator can differ between
            // machines.
            return value.ToString();
        }

        #endregion PrivateMethods


        #region Constants
        /// <summary>
        /// These are the unset markers for UpdateBandInfo; with them any start of 0 or more and any
        /// stop up to double.MaxValue passes both checks.
        /// </summary>
        public const int DefaultBandLockStart = -1;
        public const int DefaultBandLockStop = -1;
        public const double DefaultPreselBandStart = 0;
        public const double DefaultPreselBandStop = double.MaxValue;
        public const double DefaultPreselBandLockStart = 0;
        public const double DefaultPreselBandLockStop = double.MaxValue;
        #endregion Constants

        #region Fields
        private double preselectorBandStart;
        private double preselectorBandStop;
        private double preselectorBandLockStart;
        private double preselectorBandLockStop;
        private int bandLockStart;
        private int bandLockStop;
        #endregion Fields

    }

}
