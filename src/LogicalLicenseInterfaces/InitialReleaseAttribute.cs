using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    /// <summary>
    /// Use this attribute to mark enum members with the firmware release in which
    /// they first became available, and optionally the release in which they became beta.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class InitialReleaseAttribute : Attribute
    {
        private static object              _cacheLock;
        private static SortedDictionary<string, EnumTypeReleaseInfo> _attributeCache;
        static InitialReleaseAttribute()
        {
            _cacheLock = new object();
            _attributeCache = new SortedDictionary<string, EnumTypeReleaseInfo>();

            // Registering with the static reset handler lets a global reset clear the cached masks
            // without dropping the per-type attribute lookups.
            StaticResetHandler.Register(typeof(InitialReleaseAttribute), OnStaticReset);
        }

        private static void OnStaticReset()
        {
            ClearCachedData();
        }

        /// <summary>
        /// This method can be called after an implicit call to FwRev.Initialize() to
        /// force a re-check on all values.
        /// </summary>
        public static void ClearCachedData()
        {
            // Only the masks are cleared; the cached EnumTypeReleaseInfo objects stay in the
            // dictionary, so later queries rebuild masks against the current firmware release.
            lock (_cacheLock)
            {
                foreach (var typeInfo in _attributeCache.Values)
                {
                    typeInfo.ClearMasks();
                }
            }
        }

        #region Construction

        public InitialReleaseAttribute(string initialFwVersion, string betaVersion = null)
        {
            // A blank name, or one that is neither a valid version identifier nor a known release
            // name, falls back to the default release and is only traced, never thrown, because
            // attribute construction runs during reflection.
            if (string.IsNullOrWhiteSpace(initialFwVersion)
                || (!FirmwareVersionIdentifier.IsValid(initialFwVersion)
                        && !FwRev.FwReleaseNameExists(initialFwVersion)))
            {

                string defaultFwVersion = NpiNames.MXA1;
                string message = string.Format(
                    "Invalid initialFwVersion '{0}', using '{1}' instead!",
                    initialFwVersion,
                    defaultFwVersion
                );

                Trace.WriteLine(message, GetType().Name);

                initialFwVersion = defaultFwVersion;
            }

            FwRev releaseMatch = null;
            // A known release name is used as is; otherwise FindFwRelease is asked for a release
            // so InitialRelease is never left null.
            if (FwRev.TryFindFwReleaseByName(initialFwVersion, out releaseMatch))
            {
                InitialRelease = releaseMatch;
            }
            else
            {
                // don't return null, this can crash the application in a
                // whole lot more places. 
                InitialRelease = FwRev.FindFwRelease(initialFwVersion, true, true);
            }

            // With no beta version given, BetaRelease equals InitialRelease, so the beta and
            // customer checks give the same answer.
            if (!string.IsNullOrWhiteSpace(betaVersion))
            {
                releaseMatch = null;
                if (FwRev.TryFindFwReleaseByName(betaVersion, out releaseMatch))
                {
                    BetaRelease = releaseMatch;
                }
                else if (FirmwareVersionIdentifier.IsValid(betaVersion))
                {
                    // don't return null, this can crash the application in a
                    // whole lot more places.
                    BetaRelease = FwRev.FindFwRelease(betaVersion, true, true);
                }
                else
                {
                    // An unknown, invalid beta name is ignored and treated as no beta period.
                    BetaRelease = InitialRelease;
                }

                // Clamps the beta release so that it is never later than the initial release. For
                // example, initial R2 with beta R3 becomes beta R2.
                if (BetaRelease.CompareTo(InitialRelease) > 0)
                {
                    // the beta release cannot appear after the initial release
                    BetaRelease = InitialRelease;
                }
            }
            else
            {
                BetaRelease = InitialRelease;
            }
        }
        #endregion

        #region Properties

        public FwRev InitialRelease { get; private set; }

        public FwRev BetaRelease { get; private set; }
        #endregion

        #region Public methods
        /// <summary>
        /// A null fwVersion means the running system's firmware release. Members without the
        /// attribute always count as available.
        /// </summary>
        public static bool IsAvailableInRelease(Enum feature, FwRev fwVersion = null)
        {
            return IsAvailable(feature, fwVersion, false);
        }

        public static bool IsBetaInRelease(Enum feature, FwRev fwVersion = null)
        {
            return IsAvailable(feature, fwVersion, true);
        }

        /// <summary>
        /// Returns default(TEnum), i.e. zero, when TEnum is not an enum, because the constraint
        /// cannot require an enum on this framework.
        /// </summary>
        public static TEnum GetCustomerFeatureMask<TEnum>(FwRev release = null)
            where TEnum : struct, IComparable, IFormattable
        {
            Type enumType = typeof(TEnum);
            if (!enumType.IsEnum)
            {
                return default(TEnum);
            }

            EnumTypeReleaseInfo typeInfo = GetEnumTypeReleaseInfo(enumType);
            Enum mask = typeInfo.GetCustomerFeatureMask(release);
            return (TEnum)Enum.ToObject(typeof(TEnum), mask);
        }

        public static TEnum GetBetaFeatureMask<TEnum>(FwRev release = null)
            where TEnum : struct, IComparable, IFormattable
        {
            Type enumType = typeof(TEnum);
            if (!enumType.IsEnum)
            {
                return default(TEnum);
            }

            EnumTypeReleaseInfo typeInfo = GetEnumTypeReleaseInfo(enumType);
            Enum mask = typeInfo.GetBetaFeatureMask(release);
            return (TEnum)Enum.ToObject(typeof(TEnum), mask);
        }

        /// <summary>
        /// Many logical license queries need to iterate all the
        /// logical keys.  Iterating and querying the release info
        /// for each member of each enum is a bit slow.  This method
        /// allows a call to be made at program initialization to 
        /// preload everything required.
        /// </summary>
        public static void PreloadLogicalLicenseEnums()
        {
            // Don't block the caller, give this operation a thread of its own
            Task.Factory.StartNew(() =>
                {
                    // collect all logical license enum types
                    //
                    List<Type> enumTypes = new List<Type>();
                    string     nameSpace = typeof(InitialReleaseAttribute).Namespace;
                    // Only public enums declared in this assembly and in this exact namespace are
                    // preloaded. Enums in sub-namespaces are skipped.
                    foreach (TypeInfo type in Assembly.GetExecutingAssembly().DefinedTypes)
                    {
                        if (type.IsPublic && type.IsEnum)
                        {
                            if (type.Namespace == nameSpace)
                            {
                                enumTypes.Add(type.AsType());
                            }
                        }
                    }

                    // Cache each enum type we find 
                    //
                    foreach (Type enumType in enumTypes)
                    {
                        CacheEnumType(enumType);
                    }
                }
            );
        }

        /// <summary>
        /// This is a helper for the UI layer.
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public static FwRev GetInitialRelease(Enum feature)
        {
            InitialReleaseAttribute releaseInfo = FindInitialReleaseAttribute(feature);
            if (releaseInfo == null)
            {
                return null;
            }

            return releaseInfo.InitialRelease;
        }

        /// <summary>
        /// This is a helper for the UI layer.
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public static FwRev GetBetaRelease(Enum feature)
        {
            InitialReleaseAttribute releaseInfo = FindInitialReleaseAttribute(feature);
            if (releaseInfo == null)
            {
                return null;
            }

            return releaseInfo.BetaRelease;
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Prints only the initial version when there is no separate beta release, otherwise
        /// "initial(beta)".
        /// </summary>
        public override string ToString()
        {
            if (InitialRelease.CompareTo(BetaRelease) == 0)
            {
                return InitialRelease.VersionText;
            }
            else
            {
                return string.Format(
                    "{0}({1})",
                    InitialRelease.VersionText,
                    BetaRelease.VersionText
                );
            }
        }
        #endregion

        #region Private methods
        private static bool IsAvailable(Enum feature, FwRev fwVersion, bool includeBetaPeriod)
        {
            if (fwVersion == null)
            {
                fwVersion = FwRev.GetSystemFwRev();
            }

            InitialReleaseAttribute releaseInfo = FindInitialReleaseAttribute(feature);

            // An enum member without an InitialReleaseAttribute is treated as always available.
            if (releaseInfo == null)
            {
                return true;
            }

            // If the system release cannot be determined, attributed features are reported
            // unavailable.
            if (fwVersion == null)
            {
                return false;
            }

            bool available = false;
            if (includeBetaPeriod)
            {
                // A feature is available when its release is the same as or earlier than
                // fwVersion.
                available = releaseInfo.BetaRelease.CompareTo(fwVersion) <= 0;
            }
            else
            {
                available = releaseInfo.InitialRelease.CompareTo(fwVersion) <= 0;
            }

            return available;
        }

        private static InitialReleaseAttribute FindInitialReleaseAttribute(Enum feature)
        {
            Type enumType = feature.GetType();

            EnumTypeReleaseInfo typeInfo = GetEnumTypeReleaseInfo(enumType);
            return typeInfo[feature];
        }

        /// <summary>
        /// The cache is keyed by the type's full name. Creation happens inside the lock so each
        /// type gets only one EnumTypeReleaseInfo.
        /// </summary>
        private static EnumTypeReleaseInfo GetEnumTypeReleaseInfo(Type enumType)
        {
            EnumTypeReleaseInfo releaseInfo = null;
            lock (_cacheLock)
            {
                if (_attributeCache.ContainsKey(enumType.FullName))
                {
                    releaseInfo = _attributeCache[enumType.FullName];
                }
                else
                {
                    releaseInfo = new EnumTypeReleaseInfo(enumType);
                    _attributeCache.Add(enumType.FullName, releaseInfo);
                }
            }

            return releaseInfo;
        }

        /// <summary>
        /// Builds and primes the masks outside the lock so that slow reflection does not block
        /// other lookups. The lock is taken only to read and publish the cache.
        /// </summary>
        private static void CacheEnumType(Type enumType)
        {
            //  don't do any work if this type has already been eaten
            lock (_cacheLock)
            {
                if (_attributeCache.ContainsKey(enumType.FullName))
                {
                    return;
                }
            }

            //  Create the attributes info 
            //
            EnumTypeReleaseInfo releaseInfo = new EnumTypeReleaseInfo(enumType);
            // Only flags enums have masks worth priming. Passing null uses the system release.
            if (releaseInfo.IsFlags)
            {
                // we don't need the answers here, this will force the masks to be primed
                releaseInfo.GetBetaFeatureMask(null);
                releaseInfo.GetCustomerFeatureMask(null);
            }

            //  Safely cache it
            //
            lock (_cacheLock)
            {
                // check again now that lock is acquired
                if (_attributeCache.ContainsKey(enumType.FullName))
                {
                    return;
                }

                _attributeCache.Add(enumType.FullName, releaseInfo);
            }
        }
        #endregion
    }
}
