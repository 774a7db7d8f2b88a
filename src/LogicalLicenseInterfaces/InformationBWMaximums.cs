/*
 * Holds four bandwidth ceilings (narrow RF, wide RF, real baseband IQ and complex baseband IQ) and
 * merges several sources into one by keeping the largest value of each. A caller starts from the
 * defaults or explicit values and folds other instances in with UpdateWithMaxBWs, whose return
 * value says whether anything grew; after construction the fields only ever increase. CompareTo
 * reports equality only when all four match; otherwise it returns 1 when this instance is larger
 * in any field and -1 when it is larger in none.
 */
using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    [Serializable]
    public class InformationBwMaximums : IComparable<InformationBwMaximums>, IComparable
    {
        #region Construction
        /// <summary>
        /// Uses the static defaults, where the complex IQ ceiling of 20.0e6 is twice each of the
        /// other three at 10.0e6.
        /// </summary>
        public InformationBwMaximums() : this(
            DEFAULT_NARROW_RF_BW,
            DEFAULT_WIDE_RF_BW,
            DEFAULT_BBIQ_REAL_BW,
            DEFAULT_BBIQ_COMPLEX_BW
        )
        { }

        public InformationBwMaximums
        (
            double  narrowBW,
            double  wideBW,
            double  bbiqRealBW,
            double  bbiqComplexBW
        )
        {
            m_narrowRf = narrowBW;
            m_wideRf = wideBW;
            m_bbiqReal = bbiqRealBW;
            m_bbiqComplex = bbiqComplexBW;
        }
        #endregion

        #region Public properties
        public double NarrowRF
        {
            get
            {
                return m_narrowRf;
            }
        }

        public double WideRF
        {
            get
            {
                return m_wideRf;
            }
        }

        public double BbiqReal
        {
            get
            {
                return m_bbiqReal;
            }
        }

        public double BbiqComplex
        {
            get
            {
                return m_bbiqComplex;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Raises each field to the larger of the two values independently and returns true if at
        /// least one was raised. Example: 10e6/10e6/10e6/20e6 merged with 40e6/10e6/5e6/20e6
        /// becomes 40e6/10e6/10e6/20e6 and returns true; merging the same values again returns
        /// false. other must not be null, since its fields are read directly.
        /// </summary>
        public bool UpdateWithMaxBWs(InformationBwMaximums other)
        {
            bool changeMade = false;

            if (other.m_narrowRf > m_narrowRf)
            {
                m_narrowRf = other.m_narrowRf;
                changeMade = true;
            }

            if (other.m_wideRf > m_wideRf)
            {
                m_wideRf = other.m_wideRf;
                changeMade = true;
            }

            if (other.m_bbiqReal > m_bbiqReal)
            {
                m_bbiqReal = other.m_bbiqReal;
                changeMade = true;
            }

            if (other.m_bbiqComplex > m_bbiqComplex)
            {
                m_bbiqComplex = other.m_bbiqComplex;
                changeMade = true;
            }

            return changeMade;
        }
        #endregion

        #region Object overrides
        /// <summary>
        /// Prints RF as narrow/wide and IQ as complex/real, so the defaults appear as
        /// RF:10000000/10000000 IQ:20000000/10000000.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "RF:{0}/{1} IQ:{2}/{3}",
                m_narrowRf,
                m_wideRf,
                m_bbiqComplex,
                m_bbiqReal
            );
        }
        #endregion

        #region IComparable Members
        public int CompareTo(InformationBwMaximums other)
        {
            // Returns 0 only for an exact match on all four doubles. Otherwise the first field in
            // which this instance is larger yields 1, and -1 means no field is larger. Example:
            // 10e6/40e6/10e6/20e6 against 20e6/10e6/10e6/20e6 fails the narrow RF check and
            // returns 1 at the wide RF check.
            if (
                (m_narrowRf == other.m_narrowRf) &&
                (m_wideRf == other.m_wideRf) &&
                (m_bbiqReal == other.m_bbiqReal) &&
                (m_bbiqComplex == other.m_bbiqComplex)
            )
            {
                return 0;
            }

            if (m_narrowRf > other.m_narrowRf)
            {
                return 1;
            }
            if (m_wideRf > other.m_wideRf)
            {
                return 1;
            }
            if (m_bbiqReal > other.m_bbiqReal)
            {
                return 1;
            }
            if (m_bbiqComplex > other.m_bbiqComplex)
            {
                return 1;
            }

            return -1;
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// A null argument, or one that is not an InformationBwMaximums, returns 1, placing this
        /// instance after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(obj == null)
            {
                return 1;
            }
            InformationBwMaximums other = obj as InformationBwMaximums;
            if (other == null)
            {
                return 1;
            }

            return CompareTo(other);
        }

        #endregion

        #region Member variables
        private double m_narrowRf;
        private double m_wideRf;
        private double m_bbiqReal;
        private double m_bbiqComplex;
        #endregion

        #region Static variables
        /// <summary>
        /// These are public static readonly rather than const, so other assemblies read the values
        /// at run time from this assembly.
        /// </summary>
        public static readonly double DEFAULT_NARROW_RF_BW = 10.0e6;
        public static readonly double DEFAULT_WIDE_RF_BW = 10.0e6;
        public static readonly double DEFAULT_BBIQ_REAL_BW = 10.0e6;
        public static readonly double DEFAULT_BBIQ_COMPLEX_BW = 20.0e6;
        #endregion
    }
}
