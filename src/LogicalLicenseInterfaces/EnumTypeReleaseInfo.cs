/*
 * Builds, by reflection, a table from each value of one enum type to the InitialReleaseAttribute
 * on its field, and turns that table into bit masks of the values a firmware release may use. The
 * constructor fills the sorted table once, and the indexer reads single entries from it.
 * GetCustomerFeatureMask uses InitialRelease dates and GetBetaFeatureMask uses BetaRelease dates;
 * both route through GetFeatureMask, which dispatches on the enum's underlying integer type to a
 * mask builder. Each builder ORs every value together and then clears the bits of values
 * introduced after the release. Masks for the running firmware are cached in two fields until
 * ClearMasks drops them, while masks for an explicit release are computed on every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

using Agilent.SA.LicenseCommonInterfaces;
using Agilent.SA.PhysicalLicenseInterfaces;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.LogicalLicenseInterfaces
{
    /// <summary>
    /// Information about an enum type that has values with InitialRevisions.
    /// </summary>
    internal class EnumTypeReleaseInfo
    {
        /// <summary>
        /// First member returned by Enum.GetNames that parsed; GetNames orders names by unsigned
        /// value, so this is the lowest-valued member. It is returned for non-flags enums and when
        /// no system firmware revision is known, and the mask builders convert it as their fallback
        /// when they throw. It stays null for an enum with no members.
        /// </summary>
        private Enum _defaultValue;
        /// <summary>
        /// Masks for the running firmware, filled on the first parameterless call to
        /// GetCustomerFeatureMask or GetBetaFeatureMask; null means not yet computed. ClearMasks
        /// resets both, and ToString prints them only when set.
        /// </summary>
        private Enum _currentVersionCustomerMask = null;
        private Enum _currentVersionBetaMask = null;
        /// <summary>
        /// Keyed by enum value, so aliases (several names with one value) share one entry. The
        /// attribute may be null when no name of that value carries one. SortedDictionary orders
        /// entries by value, which fixes the order seen by ToString and the mask builders.
        /// </summary>
        private SortedDictionary<Enum, InitialReleaseAttribute> _enumAttributes = new SortedDictionary<Enum, InitialReleaseAttribute>();

        /// <summary>
        /// Reads every name of enumType once. enumType must be an enum type, because Enum.GetNames
        /// and Enum.Parse throw for any other type.
        /// </summary>
        public EnumTypeReleaseInfo(Type enumType)
        {
            EnumType = enumType;

            // Only enums marked [Flags] produce real masks; for any other enum both mask methods
            // return _defaultValue.
            IsFlags = EnumType.GetCustomAttribute<FlagsAttribute>() != null;

            foreach (string member in Enum.GetNames(EnumType))
            {
                Enum val;
                try
                {
                    // If a name fails to parse, the failure is traced and only that member is
                    // skipped, so construction still completes.
                    val = (Enum)Enum.Parse(EnumType, member);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format("{0} constructing {1} for {2}: {3}", e.GetType().Name, GetType().Name, EnumType.Name, e.Message));
                    continue;
                }
                if (_defaultValue == null)
                {
                    _defaultValue = val;
                }
                FieldInfo info = EnumType.GetField(member);
                // The false argument means inherited attributes are not searched; only the
                // attribute declared on this enum field is read.
                var attr = info.GetCustomAttribute<InitialReleaseAttribute>(false);
                // The first name seen for a value stores its attribute, even when that attribute
                // is null.
                if (!_enumAttributes.ContainsKey(val))
                {
                    _enumAttributes.Add(val, attr);
                }
                else
                {
                    var existingAttr = _enumAttributes[val];    // might be null
                    // Alias handling: a non-null attribute replaces a null one. Between two
                    // non-null attributes, the earlier InitialRelease wins, and the earlier
                    // BetaRelease breaks a tie, so the entry holds the earliest release that any
                    // alias of the value declares.
                    if (existingAttr == null)
                    {
                        if (attr != null)
                        {
                            // only set this if it's better data (non-null)
                            _enumAttributes[val] = attr;
                        }
                    }
                    else if (attr != null)
                    {
                        // compare the releases and use the first
                        int compare = existingAttr.InitialRelease.CompareTo(attr.InitialRelease);
                        if (compare > 0)
                        {
                            _enumAttributes[val] = attr;
                        }
                        else if ((compare == 0) && (existingAttr.BetaRelease.CompareTo(attr.BetaRelease) > 0))
                        {
                            _enumAttributes[val] = attr;
                        }
                    }
                }
            }
        }

        public Type EnumType { get; private set; }
        public bool IsFlags { get; private set; }

        /// <summary>
        /// Returns the stored attribute for a value. It returns null when the value belongs to
        /// another enum type, has no entry, or none of its names carries the attribute. The type
        /// check comes first because Enum.CompareTo throws ArgumentException when the sorted
        /// dictionary compares enums of different types.
        /// </summary>
        public InitialReleaseAttribute this[Enum feature]
        {
            get
            {
                if (feature.GetType() != EnumType) { return null; }

                if (!_enumAttributes.ContainsKey(feature)) return null;

                return _enumAttributes[feature];
            }
        }

        /// <summary>
        /// Mask of the values released to customers by the given release. With no release, it uses
        /// the running firmware and caches the result. An explicit release is never cached, so it
        /// cannot overwrite the running-firmware mask.
        /// </summary>
        public Enum GetCustomerFeatureMask(FwRev release = null)
        {
            if (!IsFlags)
            {
                // if we're not flags, then the mask notion is incorrect,
                // but we'll return the default value to indicate you should
                // not be using the features
                return _defaultValue;
            }

            if (release != null)
            {
                return GetFeatureMask(release);
            }

            // default to the mask you could actually have for the firmware running
            if (_currentVersionCustomerMask == null)
            {
                // release is null here, so GetFeatureMask looks up the system firmware revision
                // itself; if none is found, _defaultValue is what gets cached.
                _currentVersionCustomerMask = GetFeatureMask(release);
            }

            return _currentVersionCustomerMask;
        }

        /// <summary>
        /// Same steps as GetCustomerFeatureMask, but it tests each value's BetaRelease and keeps
        /// its own cache field.
        /// </summary>
        public Enum GetBetaFeatureMask(FwRev release = null)
        {
            if (!IsFlags)
            {
                // if we're not flags, then the mask notion is incorrect,
                // but we'll return the default value to indicate you should
                // not be using the features
                return _defaultValue;
            }

            if (release != null)
            {
                return GetFeatureMask(release, true);
            }

            // default to the mask you could actually have for the firmware running
            if (_currentVersionBetaMask == null)
            {
                _currentVersionBetaMask = GetFeatureMask(release, true);
            }

            return _currentVersionBetaMask;
        }

        /// <summary>
        /// Resolves a null release to FwRev.GetSystemFwRev first. It then picks the builder
        /// matching the enum's underlying type so the bit operations stay in the enum's own width
        /// and sign, and Enum.ToObject turns the number back into a value of EnumType.
        /// </summary>
        private Enum GetFeatureMask(FwRev release, bool asBeta = false)
        {
            if (release == null)
            {
                release = FwRev.GetSystemFwRev();
                if (release == null)
                {
                    return _defaultValue;
                }
            }
            Enum mask;
            var baseType = Enum.GetUnderlyingType(EnumType);
            // Any underlying type not listed below falls through to the ulong builder in the final
            // else.
            if (baseType == typeof(ulong))
                mask = (Enum)Enum.ToObject(EnumType, GetUlongFeatureMask(release, asBeta));
            else if (baseType == typeof(long))
                mask = (Enum)Enum.ToObject(EnumType, GetLongFeatureMask(release, asBeta));
            else if (baseType == typeof(uint))
                mask = (Enum)Enum.ToObject(EnumType, GetUintFeatureMask(release, asBeta));
            else if (baseType == typeof(int))
                mask = (Enum)Enum.ToObject(EnumType, GetIntFeatureMask(release, asBeta));
            else if (baseType == typeof(ushort))
                mask = (Enum)Enum.ToObject(EnumType, GetUshortFeatureMask(release, asBeta));
            else if (baseType == typeof(short))
                mask = (Enum)Enum.ToObject(EnumType, GetShortFeatureMask(release, asBeta));
            else if (baseType == typeof(byte))
                mask = (Enum)Enum.ToObject(EnumType, GetByteFeatureMask(release, asBeta));
            else if (baseType == typeof(sbyte))
                mask = (Enum)Enum.ToObject(EnumType, GetSbyteFeatureMask(release, asBeta));
            else
                mask = (Enum)Enum.ToObject(EnumType, GetUlongFeatureMask(release, asBeta));

            return mask;
        }

        /// <summary>
        /// Worked example: A=1 has no attribute, B=2 was introduced in r2, C=4 was introduced in
        /// r5, and the release is r3. The loop gives mask=7 and unauthorizedValues=4, because only
        /// C's release compares later than r3, so the result is 3. Values without an attribute are
        /// always allowed, and a value of 0 adds no bits. A bit shared by a later-released combined
        /// value and an earlier single value is cleared, because the unauthorized bits are removed
        /// only after all values are ORed.
        /// </summary>
        private ulong GetUlongFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                ulong mask = 0;
                ulong unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    // Any conversion or comparison exception ends the whole loop, and the catch
                    // returns the default value instead of a partial mask.
                    var thisVal = Convert.ToUInt64(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        // A result greater than zero means the value's required release is later
                        // than the one asked for. A required release equal to the given one still
                        // allows the value.
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                ulong allowedMask = mask & ~unauthorizedValues;
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                // _defaultValue is converted to this builder's width; GetFeatureMask then turns it
                // back into an enum value.
                return Convert.ToUInt64(_defaultValue);
            }
        }

        /// <summary>
        /// Signed 64-bit version of GetUlongFeatureMask. The uint, int, ushort, short, byte and
        /// sbyte builders below follow the same steps in their own integer type.
        /// </summary>
        private long GetLongFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                long mask = 0;
                long unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    long thisVal = Convert.ToInt64(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                long allowedMask = mask & ~unauthorizedValues;
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToInt64(_defaultValue);
            }
        }

        private uint GetUintFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                uint mask = 0;
                uint unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    var thisVal = Convert.ToUInt32(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                uint allowedMask = mask & ~unauthorizedValues;
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToUInt32(_defaultValue);
            }
        }

        private int GetIntFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                int mask = 0;
                int unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    int thisVal = Convert.ToInt32(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                int allowedMask = mask & ~unauthorizedValues;
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToInt32(_defaultValue);
            }
        }

        private ushort GetUshortFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                ushort mask = 0;
                ushort unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    var thisVal = Convert.ToUInt16(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                // Applying ~ to a ushort yields an int, so the result must be cast back. Both
                // operands are non-negative here, so the cast keeps exactly the low 16 bits.
                ushort allowedMask = (ushort)(mask & ~unauthorizedValues);
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToUInt16(_defaultValue);
            }
        }

        private short GetShortFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                short mask = 0;
                short unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    short thisVal = Convert.ToInt16(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                // The ~ operator promotes to int. For mask -1 and unauthorized 4, -1 & ~4 = -5,
                // which fits in a short, so the cast loses nothing.
                short allowedMask = (short)(mask & ~unauthorizedValues);
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToInt16(_defaultValue);
            }
        }

        private byte GetByteFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                byte mask = 0;
                byte unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    byte thisVal = Convert.ToByte(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                // The byte operands promote to int for ~ and &; the cast keeps the low 8 bits,
                // which are the only bits either operand can have.
                byte allowedMask = (byte)(mask & ~unauthorizedValues);
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToByte(_defaultValue);
            }
        }

        private sbyte GetSbyteFeatureMask(FwRev release, bool asBeta)
        {
            try
            {
                sbyte mask = 0;
                sbyte unauthorizedValues = 0;
                foreach (var kvp in _enumAttributes)
                {
                    sbyte thisVal = Convert.ToSByte(kvp.Key);
                    mask |= thisVal;
                    if (kvp.Value != null)
                    {
                        var reqRelease = (asBeta ? kvp.Value.BetaRelease : kvp.Value.InitialRelease);
                        if (reqRelease.CompareTo(release) > 0)
                        {
                            // mask is removing anything that was introduced _after_ the displayed firmware
                            unauthorizedValues |= thisVal;
                        }
                    }
                }
                // The sign-extended int result of & always lies within the sbyte range, because
                // both operands came from sbytes, so the cast is exact.
                sbyte allowedMask = (sbyte)(mask & ~unauthorizedValues);
                return allowedMask;
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("{0} while trying to construct allowed mask for {1}: {2}", e.GetType().Name, EnumType.Name, e.Message));
                return Convert.ToSByte(_defaultValue);
            }
        }

        /// <summary>
        /// Lists every stored value, appending @ and the attribute's text when one exists, and then
        /// any cached masks. A flags enum prints like "[Flags]Name: A, B@&lt;attribute text&gt;;
        /// Cust Mask=A, B".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (IsFlags)
            {
                sb.Append("[Flags]");
            }
            sb.Append(EnumType.Name);
            sb.Append(": ");
            bool first = true;
            foreach (var kvp in _enumAttributes)
            {
                if (first) { first = false; }
                else { sb.Append(", "); }
                sb.Append(kvp.Key.ToString());
                if (kvp.Value != null)
                {
                    sb.Append("@");
                    sb.Append(kvp.Value.ToString());
                }
            }

            if (_currentVersionCustomerMask != null)
            {
                sb.Append(string.Format("; Cust Mask={0}", _currentVersionCustomerMask));
            }
            if (_currentVersionBetaMask != null)
            {
                sb.Append(string.Format("; Beta Mask={0}", _currentVersionBetaMask));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Drops both cached masks, so the next parameterless GetCustomerFeatureMask or
        /// GetBetaFeatureMask call recomputes against whatever FwRev.GetSystemFwRev returns then.
        /// Calls with an explicit release are unaffected, since they never cache.
        /// </summary>
        internal void ClearMasks()
        {
            _currentVersionCustomerMask = null;
            _currentVersionBetaMask = null;
        }
    }
}
