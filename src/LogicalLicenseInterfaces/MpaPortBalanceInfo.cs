/*
 * Holds port balance limits in dB: a maximum port imbalance and a range of allowed external loss.
 * UpdateWithMaxValues widens that range by taking the lower minimum loss and the higher maximum
 * loss and imbalance, and reports whether anything changed. CompareTo ranks an instance higher
 * when it allows more imbalance, then more maximum loss, then a lower minimum loss, so a higher
 * rank means looser limits.
 */
using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    [Serializable]
    public class MpaPortBalanceInfo : IComparable<MpaPortBalanceInfo>, IComparable
    {
        #region Public constants
        public const double DEFAULT_MAX_PORT_IMBALANCE = 8.0;
        public const double DEFAULT_MAX_EXTERNAL_LOSS = 20.0;
        public const double DEFAULT_MIN_EXTERNAL_LOSS = 0.0;
        #endregion

        #region Member variables
        private double _maxPortImbalance;
        private double _maxExternalLoss;
        private double _minExternalLoss;
        #endregion

        #region Construction
        public MpaPortBalanceInfo() : this(
            DEFAULT_MAX_PORT_IMBALANCE,
            DEFAULT_MAX_EXTERNAL_LOSS,
            DEFAULT_MIN_EXTERNAL_LOSS
        )
        { }

        public MpaPortBalanceInfo(
            double  maxPortImbalance,
            double  maxExtLoss,
            double  minExtLoss
        )
        {
            _maxPortImbalance = maxPortImbalance;
            _maxExternalLoss = maxExtLoss;
            _minExternalLoss = minExtLoss;
        }
        #endregion

        #region Public properties
        public double MaxPortImbalance
        {
            get { return _maxPortImbalance; }
        }

        public double MaxExternalLoss
        {
            get { return _maxExternalLoss; }
        }

        public double MinExternalLoss
        {
            get { return _minExternalLoss; }
        }
        #endregion

        #region Public methods
        public bool UpdateWithMaxValues(MpaPortBalanceInfo other)
        {
            bool          changeMade = false;

            // The minimum moves down rather than up, so merging keeps the widest loss window. For
            // example, 0..20 merged with 2..30 becomes 0..30 and returns true.
            if (other._minExternalLoss < _minExternalLoss)
            {
                _minExternalLoss = other._minExternalLoss;
                changeMade = true;
            }

            if (other._maxExternalLoss > _maxExternalLoss)
            {
                _maxExternalLoss = other._maxExternalLoss;
                changeMade = true;
            }

            if (other._maxPortImbalance > _maxPortImbalance)
            {
                _maxPortImbalance = other._maxPortImbalance;
                changeMade = true;
            }
            return changeMade;
        }
        #endregion

        #region IComparable Members
        public int CompareTo(MpaPortBalanceInfo other)
        {
            int result = 0;

            result = _maxPortImbalance.CompareTo(other._maxPortImbalance);
            if (result != 0)
            {
                return result;
            }

            result = _maxExternalLoss.CompareTo(other._maxExternalLoss);
            if (result != 0)
            {
                return result;
            }

            // Negating inverts the minimum-loss order. With the other fields equal, a minimum of
            // 0.0 against 1.0 gives -1, which is returned as 1, so the lower minimum ranks higher.
            result = _minExternalLoss.CompareTo(other._minExternalLoss);
            if (result != 0)
            {
                return (-(result));
            }

            return result;
        }
        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if(obj == null)
            {
                return 1;
            }

            MpaPortBalanceInfo other = obj as MpaPortBalanceInfo;
            if (other == null)
            {
                return 1;
            }

            return CompareTo(other);

        }
        #endregion

        #region Object overrides
        public override string ToString()
        {
            // The #,##0.0# format shows one or two decimals with group separators taken from the
            // current culture, so the defaults print PB=8.0 dB; Max=20.0 dB; Min=0.0 dB.
            return string.Format (
                "PB={0} dB; Max={1} dB; Min={2} dB",
                _maxPortImbalance.ToString("#,##0.0#"),
                _maxExternalLoss.ToString("#,##0.0#"),
                _minExternalLoss.ToString("#,##0.0#")
            );
        }
        #endregion
    }
}
