using System;
using System.Collections.Generic;

namespace Agilent.SA.InstInterfaces
{
    /// <summary>
    /// Process-wide registry of the instrument's services, each registered under the interface
    /// type its callers ask for, and of named values such as "InstrumentPort".
    /// </summary>
    public static class InstrumentServiceProvider
    {
        private static readonly object s_stateLock = new object();
        private static readonly Dictionary<Type, object> s_services = new Dictionary<Type, object>();
        private static readonly Dictionary<string, object> s_keyValues = new Dictionary<string, object>();

        /// <summary>
        /// Registers the service for T, replacing any earlier one; registering null removes it.
        /// </summary>
        public static void AddService<T>(T service) where T : class
        {
            lock (s_stateLock)
            {
                s_services[typeof(T)] = service;
            }
        }

        /// <summary>
        /// Returns the service registered for T, or null when none is.
        /// </summary>
        public static T GetService<T>() where T : class
        {
            lock (s_stateLock)
            {
                object service;
                s_services.TryGetValue(typeof(T), out service);
                return service as T;
            }
        }

        /// <summary>
        /// Stores a value under the given key, replacing any earlier one.
        /// </summary>
        public static void SetKeyValue<T>(string key, T value)
        {
            lock (s_stateLock)
            {
                s_keyValues[key] = value;
            }
        }

        /// <summary>
        /// Returns the value stored under the given key, or default(T) when none is.
        /// </summary>
        public static T GetKeyValue<T>(string key)
        {
            lock (s_stateLock)
            {
                object value;
                if (s_keyValues.TryGetValue(key, out value) && value is T)
                {
                    return (T)value;
                }
                return default(T);
            }
        }
    }
}
