/*
 * Holds the largest supported DUT input and output counts, printed as inputs x outputs, and merges
 * sources by keeping the higher of each count. UpdateWithMaxInOut raises each count independently
 * and returns whether either grew. CompareTo returns 0 on an exact match and otherwise returns 1
 * if this instance has more inputs or more outputs, else -1.
 */
using System;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    [Serializable]
    public class TrueMimoMaximums : IComparable<TrueMimoMaximums>, IComparable
    {
        #region Member variables
        private int m_maxDutInputs;
        private int m_maxDutOutputs;
        #endregion

        #region Construction
        /// <summary>
        /// The defaults give a 1x1 configuration.
        /// </summary>
        public TrueMimoMaximums() : this(
            DEFAULT_MAX_DUT_INPUTS,
            DEFAULT_MAX_DUT_OUTPUTS
        )
        { }

        public TrueMimoMaximums(int max_dut_inputs, int max_dut_outputs)
        {
            m_maxDutInputs = max_dut_inputs;
            m_maxDutOutputs = max_dut_outputs;
        }
        #endregion

        #region Public properties
        public int MaxDutInputs
        {
            get
            {
                return m_maxDutInputs;
            }
        }

        public int MaxDutOutputs
        {
            get
            {
                return m_maxDutOutputs;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Example: 1x1 merged with 4x2 becomes 4x2 and returns true; merging 2x2 afterwards
        /// changes nothing and returns false. other must not be null, since its fields are read
        /// directly.
        /// </summary>
        public bool UpdateWithMaxInOut(TrueMimoMaximums other)
        {
            bool changeMade = false;
            if (other.m_maxDutInputs > m_maxDutInputs)
            {
                m_maxDutInputs = other.m_maxDutInputs;
                changeMade = true;
            }
            if (other.m_maxDutOutputs > m_maxDutOutputs)
            {
                m_maxDutOutputs = other.m_maxDutOutputs;
                changeMade = true;
            }

            return changeMade;
        }
        #endregion

        #region Object Overrides
        public override string ToString()
        {
            return string.Format("{0}x{1}", m_maxDutInputs, m_maxDutOutputs);
        }
        #endregion

        #region IComparable Members
        public int CompareTo(TrueMimoMaximums other)
        {
            // Inputs are checked before outputs: 4x2 against 2x4 returns 1 at the input check, and
            // 2x2 against 4x4 reaches -1 because neither count is larger.
            if ((m_maxDutInputs == other.m_maxDutInputs) && (m_maxDutOutputs == other.m_maxDutOutputs))
            {
                return 0;
            }

            // if input #s differ
            if (m_maxDutInputs > other.m_maxDutInputs)
            {
                return 1;
            }
            // if output #s differ
            if (m_maxDutOutputs > other.m_maxDutOutputs)
            {
                return 1;
            }

            return -1;
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// A null argument, or one of another type, returns 1, placing this instance after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(obj == null)
            {
                return 1;
            }

            TrueMimoMaximums other = obj as TrueMimoMaximums;
            if (other == null)
            {
                return 1;
            }

            return CompareTo(other);
        }

        #endregion

        #region Static variables
        public static readonly int DEFAULT_MAX_DUT_INPUTS = 1;
        public static readonly int DEFAULT_MAX_DUT_OUTPUTS = 1;
        #endregion
    }
}
