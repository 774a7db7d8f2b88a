/*
 * Holds licensed counts of state and trace registers, each as a total count, a count shown in the
 * GUI and a count of named registers. The constructors never let a count fall below its Default
 * constant, and each GUI count is raised to at least its named count. Values above the Highest
 * limits are kept but reported through Trace. UpdateWithMaximums merges instances field by field,
 * and CompareTo orders them by totals first, then named counts, then GUI counts.
 */
using System;
using System.Diagnostics;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    public class LicensedRegisterCountInfo : IComparable<LicensedRegisterCountInfo>, IComparable
    {
         /// <summary>
         /// The Default values act as floors: the main constructor applies Math.Max against them,
         /// so no count can end up lower than these values.
         /// </summary>
         public const int DefaultStateRegisterCount = 128;
         public const int DefaultStateRegisterGuiCount = 16;
         public const int DefaultStateNamedRegisterCount = 0;

         public const int DefaultTraceRegisterCount = 5;
         public const int DefaultTraceRegisterGuiCount = 5;
         public const int DefaultTraceNamedRegisterCount = 0;

         /// <summary>
         /// The Highest values are only checked by AssertValid, which traces and keeps the value;
         /// they cap nothing. The state total floor of 128 equals its highest value of 128, so any
         /// requested state total above 128 produces a trace message.
         /// </summary>
         public const int HighestStateRegisterCount = 128;
         public const int HighestStateNamedRegisterCount = 16;

         public const int HighestTraceRegisterCount = 16;
         public const int HighestTraceNamedRegisterCount = 16;

        #region Construction
        public LicensedRegisterCountInfo()
            : this(
                  DefaultStateRegisterCount,
                  DefaultStateRegisterGuiCount,
                  DefaultStateNamedRegisterCount,
                  DefaultTraceRegisterCount,
                  DefaultTraceRegisterGuiCount,
                  DefaultTraceNamedRegisterCount
                  )
        { }

        /// <summary>
        /// Passes each named count into all three state or all three trace slots, and the totals
        /// and GUI counts are then raised to their floors. Example: (4, 2) yields state 128/16/4
        /// and trace 5/5/2, as total/GUI/named.
        /// </summary>
        public LicensedRegisterCountInfo(
            int  stateNamedRegCount,
            int  traceNamedRegCount)
            : this(
                stateNamedRegCount, stateNamedRegCount, stateNamedRegCount,
                traceNamedRegCount, traceNamedRegCount, traceNamedRegCount
                  )
        { }

        public LicensedRegisterCountInfo (
            int  stateRegCount,
            int  stateGuiCount,
            int  stateNamedRegCount,
            int  traceRegCount,
            int  traceGuiCount,
            int  traceNamedRegCount
        )
        {
            // Zero or negative requests fall back to the floor here; for example, a stateRegCount
            // of 0 becomes 128.
            _stateRegisterCount = Math.Max(DefaultStateRegisterCount,  stateRegCount);
            AssertValid(_stateRegisterCount, HighestStateRegisterCount, "State");

            // The GUI count takes the largest of its floor, the requested GUI count and the named
            // count, so the named registers always fit within the GUI count; for example, GUI 10
            // with named 20 gives 20. Its limit is the larger of the named highest value and the
            // GUI default, which is 16 for both state and trace.
            _stateRegisterGuiCount = Math.Max(DefaultStateRegisterGuiCount, Math.Max(stateGuiCount, stateNamedRegCount));
            AssertValid(_stateRegisterGuiCount, Math.Max(HighestStateNamedRegisterCount, DefaultStateRegisterGuiCount), "State GUI");

            // With a floor of 0, a negative named count becomes 0 rather than being kept.
            _stateNamedRegisterCount = Math.Max(DefaultStateNamedRegisterCount, stateNamedRegCount);
            AssertValid(_stateNamedRegisterCount, HighestStateNamedRegisterCount, "State Named");

            _traceRegisterCount = Math.Max(DefaultTraceRegisterCount, traceRegCount);
            AssertValid(_traceRegisterCount, HighestTraceRegisterCount, "Trace");

            _traceRegisterGuiCount = Math.Max(DefaultTraceRegisterGuiCount, Math.Max(traceGuiCount, traceNamedRegCount));
            AssertValid(_traceRegisterGuiCount, Math.Max(HighestTraceNamedRegisterCount, DefaultTraceRegisterGuiCount), "Trace GUI");

            _traceNamedRegisterCount = Math.Max(DefaultTraceNamedRegisterCount, traceNamedRegCount);
            AssertValid(_traceNamedRegisterCount, HighestTraceNamedRegisterCount, "Trace Named");
        }

        /// <summary>
        /// Traces a message for a value above its highest limit but never throws, so values over
        /// the limit are kept as they are.
        /// </summary>
        private void AssertValid(int value, int highest, string name)
        {
            if (value > highest)
            {
                string message = string.Format("LicensedRegisterCountInfo() {0} Register Count {1} should not exceed Highest {2}.", name, value, highest) +
                                 Environment.NewLine + Environment.NewLine +
                                 "Did you forget to adjust Highest?";
                Trace.WriteLine(message);
            }
        }
        #endregion

        #region Public properties
        public int StateRegisterCount
        {
            get { return _stateRegisterCount; }
        }
        public int StateRegisterGuiCount
        {
            get { return _stateRegisterGuiCount; }
        }
        public int StateNamedRegisterCount
        {
            get { return _stateNamedRegisterCount; }
        }
        public int TraceRegisterCount
        {
            get { return _traceRegisterCount; }
        }
        public int TraceRegisterGuiCount
        {
            get { return _traceRegisterGuiCount; }
        }
        public int TraceNamedRegisterCount
        {
            get { return _traceNamedRegisterCount; }
        }

        /// <summary>
        /// Both support flags are constant true and do not depend on any instance.
        /// </summary>
        public static bool TraceNamedRegistersSupported
        {
            get { return true; }
        }

        public static bool StateNamedRegistersSupported
        {
            get { return true; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Raises each of the six counts to the larger value. A merge cannot leave a GUI count
        /// below its named count, since each input already meets that rule and maximums keep it.
        /// </summary>
        public bool UpdateWithMaximums(LicensedRegisterCountInfo other)
        {
            // Fields are raised independently, so the merged result can mix values from both
            // sources, and the method returns true if any one field was raised. other must be
            // non-null, because its fields are read directly.
            bool changeMade = false;
            if (other._stateRegisterCount > _stateRegisterCount)
            {
                changeMade = true;
                _stateRegisterCount = other._stateRegisterCount;
            }
            if (other._stateRegisterGuiCount > _stateRegisterGuiCount)
            {
                changeMade = true;
                _stateRegisterGuiCount = other._stateRegisterGuiCount;
            }
            if (other._stateNamedRegisterCount > _stateNamedRegisterCount)
            {
                changeMade = true;
                _stateNamedRegisterCount = other._stateNamedRegisterCount;
            }
            if (other._traceRegisterCount > _traceRegisterCount)
            {
                changeMade = true;
                _traceRegisterCount = other._traceRegisterCount;
            }
            if (other._traceRegisterGuiCount > _traceRegisterGuiCount)
            {
                changeMade = true;
                _traceRegisterGuiCount = other._traceRegisterGuiCount;
            }
            if (other._traceNamedRegisterCount > _traceNamedRegisterCount)
            {
                changeMade = true;
                _traceNamedRegisterCount = other._traceNamedRegisterCount;
            }

            return changeMade;
        }

        #endregion

        #region IComparable Members
        /// <summary>
        /// The order of priority is state total, trace total, state named, trace named, state GUI,
        /// then trace GUI. Example: two instances with equal totals but state named counts of 4 and
        /// 8 are decided by the third field, giving a negative result for the 4.
        /// </summary>
        public int CompareTo(LicensedRegisterCountInfo other)
        {
            // Compare the actual values, State first, Trace second
            int results = _stateRegisterCount.CompareTo(other._stateRegisterCount);
            if (results != 0)
                return results;

            results = _traceRegisterCount.CompareTo(other._traceRegisterCount);
            if (results != 0)
                return results;

            results = _stateNamedRegisterCount.CompareTo(other._stateNamedRegisterCount);
            if (results != 0)
                return results;

            results = _traceNamedRegisterCount.CompareTo(other._traceNamedRegisterCount);
            if (results != 0)
                return results;

            results = _stateRegisterGuiCount.CompareTo(other._stateRegisterGuiCount);
            if (results != 0)
                return results;

            results = _traceRegisterGuiCount.CompareTo(other._traceRegisterGuiCount);

            return results;
        }

        #endregion

        #region Object Override
        /// <summary>
        /// Each group prints named/GUI/total, the reverse of the constructor's argument order, so
        /// the default instance prints State: 0/16/128, Trace: 0/5/5.
        /// </summary>
        public override string ToString()
        {
            return string.Format("State: {0}/{1}/{2}, Trace: {3}/{4}/{5}", StateNamedRegisterCount, StateRegisterGuiCount, StateRegisterCount, TraceNamedRegisterCount, TraceRegisterGuiCount, TraceRegisterCount);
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
            LicensedRegisterCountInfo other = obj as LicensedRegisterCountInfo;
            if (other == null)
            {
                return 1;
            }

            return CompareTo(other);

        }

        #endregion

        #region Private variables
        int _stateRegisterCount;
        int _stateRegisterGuiCount;
        int _stateNamedRegisterCount;
        int _traceRegisterCount;
        int _traceRegisterGuiCount;
        int _traceNamedRegisterCount;
        #endregion
    }
}
