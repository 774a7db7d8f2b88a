using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.SA.InstInterfaces
{
    /// <summary>
    /// Collects the reset callbacks that classes register from their static constructors, so
    /// that one global reset clears every cached static value (system release, feature masks,
    /// model number, lookup table) before the next user.
    /// </summary>
    public static class StaticResetHandler
    {
        private static readonly object s_stateLock = new object();
        private static readonly Dictionary<Type, Action> s_resetActions = new Dictionary<Type, Action>();

        /// <summary>
        /// Registers the reset callback of the given type; a later registration for the same type
        /// replaces the earlier one.
        /// </summary>
        public static void Register(Type owner, Action resetAction)
        {
            lock (s_stateLock)
            {
                s_resetActions[owner] = resetAction;
            }
        }

        /// <summary>
        /// Runs every registered reset callback. The callbacks run outside the lock, because a
        /// callback may start a static constructor that registers another one.
        /// </summary>
        public static void ResetAll()
        {
            Action[] resetActions;
            lock (s_stateLock)
            {
                resetActions = s_resetActions.Values.ToArray();
            }

            foreach (Action resetAction in resetActions)
            {
                resetAction();
            }
        }
    }
}
