using System;
using System.Collections.Generic;

namespace TalveVo
{
    /// <summary>
    /// Utility class that helps manage lists of enumerated values (c# does not provide built-in extensions to
    /// enumerated values for user-facing strings).
    /// </summary>
    public class EnumeratedValues<E>
    {
        /// <summary>
        /// Add the given Enum value to the list of Enum values
        /// </summary>
        /// <param name="enumValue">The Enum value to add</param>
        internal void AddEnum(E enumValue)
        {
            // Duplicates are not rejected, so the same value can appear twice in this list.
            this.EnumValues.Add(enumValue);
        }

        /// <summary>
        /// Add a user-facing string for the Enum value
        /// </summary>
        /// <param name="enumValue">The Enum value for which to add a display name</param>
        /// <param name="displayName">The user-facing string to add</param>
        internal void AddDisplayName(E enumValue, string displayName)
        {
            // Dictionary.Add throws on a duplicate enum value, so each value can have only one
            // display name.
            this.DisplayNames.Add(enumValue, displayName);
        }

        /// <summary>
        /// Add the external (technical) name used to refer to the enum value
        /// </summary>
        /// <param name="externalName">The external name to add</param>
        /// <param name="enumValue">The Enum value for which to add an external name</param>
        internal void AddExternalName(E enumValue, string externalName)
        {
            // No uniqueness check is made. On duplicates, the lookups below return the first
            // matching pair.
            this.ExternalNames.Add(new KeyValuePair<string, E>(externalName, enumValue));
        }

        /// <summary>
        /// Return the values in the collection as a C# Array
        /// </summary>
        /// <returns></returns>
        internal E[] GetEnumValues()
        {
            return this.EnumValues.ToArray();
        }

        /// <summary>
        /// Return the display names as a string array
        /// </summary>
        /// <returns></returns>
        internal string[] GetDisplayNames()
        {
            List<string> names = new List<string>();
            // The order follows dictionary enumeration, which is not guaranteed to match insertion
            // or GetEnumValues order.
            names.AddRange(this.DisplayNames.Values);
            return names.ToArray();
        }

        /// <summary>
        /// Return the external names as a string array
        /// </summary>
        /// <returns></returns>
        internal string[] GetExternalNames()
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, E> xv in this.ExternalNames)
            {
                names.Add(xv.Key);
            }
            return names.ToArray();
        }

        /// <summary>
        /// Clear out the values from the instance, dropping the memory used by the cleared values
        /// </summary>
        internal void Clear()
        {
            this.EnumValues.Clear();
            this.DisplayNames.Clear();
            this.ExternalNames.Clear();
        }

        /// <summary>
        /// The unknown Enum value to be returned when the it fails to be set or a set value is cleared.
        /// </summary>
        internal E UnknownValue { get { return this.unknownValue; } set { this.unknownValue = value; } } 

        /// <summary>
        /// Report the external name for the given enumerated value
        /// </summary>
        /// <param name="enumValue">The enumerated value for which to obtain the external name</param>
        /// <param name="externalName">The output parameter for the value.  Will be null if not found.</param>
        /// <returns>True if the corresponding extenal name was found, false otherwise</returns>
        internal bool TryGetExternalName(E enumValue, out string externalName)
        {
            foreach (KeyValuePair<string, E> xv in this.ExternalNames)
            {
                // Returns the first external name added for this value.
                if (xv.Value.Equals(enumValue))
                {
                    externalName = xv.Key;
                    return true;
                }
            }
            externalName = null;
            return false;
        }

        /// <summary>
        /// Report whether the given string is a display name stored in the instance
        /// </summary>
        /// <param name="displayName">The string to test</param>
        /// <returns>True if the argument is found as a display name in the instance, false otherwise</returns>
        internal bool IsDisplayName(String displayName)
        {
            return this.TryGetEnumValueForDisplayName(displayName, out _);
        }

        /// <summary>
        /// Report whether the given string is a external name stored in the instance
        /// </summary>
        /// <param name="externalName">The string to test</param>
        /// <returns>True if the argument is found as an external name in the instance, false otherwise</returns>
        internal bool IsExternalName(String externalName)
        {
            return this.TryGetEnumValueForExternalName(externalName, out _);
        }
        /// <summary>
        /// Attempt to locate the enumerated value corresponding to the given external name
        /// </summary>
        /// <param name="externalName">The external name</param>
        /// <param name="enumValue">The enumerated value, or this.UnknownValue if not found or empty string</param>
        /// <returns>True if the external name was located, false otherwise</returns>
        internal bool TryGetEnumValueForExternalName(string externalName, out E enumValue)
        {
            if (!String.IsNullOrEmpty(externalName))
            {
                foreach (KeyValuePair<string, E> xv in this.ExternalNames)
                {
                    // The comparison is ordinal and case-sensitive, unlike ToProfileType. Null or
                    // empty input returns UnknownValue without searching.
                    if (xv.Key.Equals(externalName))
                    {
                        enumValue = xv.Value;
                        return true;
                    }
                }
            }

            enumValue = this.UnknownValue;
            return false;
        }

        /// <summary>
        /// Attempt to locate the enumerated value corresponding to the given display name
        /// </summary>
        /// <param name="displayName">The display name</param>
        /// <param name="enumValue">The enumerated value, or this.UnknownValue if not found or empty string</param>
        /// <returns>True if the display name was located and the enumValue was set to a real value, false
        /// if not found or empty string.</returns>
        internal bool TryGetEnumValueForDisplayName(string displayName, out E enumValue)
        {
            if (!String.IsNullOrEmpty(displayName))
            {
                foreach (KeyValuePair<E, String> kv in this.DisplayNames)
                {
                    // The first dictionary entry whose display name matches exactly wins.
                    // Duplicate display names resolve arbitrarily.
                    if (kv.Value.Equals(displayName))
                    {
                        enumValue = kv.Key;
                        return true;
                    }
                }
            }
            enumValue = this.UnknownValue;
            return false;
        }


        /// <summary>
        /// Get the display string for the given enumerated value
        /// </summary>
        /// <param name="enumValue">The enumerated value</param>
        /// <param name="displayName">The user-facing string that corresponds to that value</param>
        /// <returns>True if the display name was located, false otherwise.</returns>
        internal bool TryGetDisplayName(E enumValue, out String displayName)
        {
            // Just return false if the enum value is not found.
            return this.DisplayNames.TryGetValue(enumValue, out displayName);
        }

        /// <summary>
        /// Get the display string field for the given external name
        /// </summary>
        /// <param name="externalName">The external name to be retrieved</param>
        /// <param name="displayName">The display string retrieved</param>
        /// <returns>True if found, false if not</returns>
        internal bool TryGetDisplayNameFromExternalName(string externalName, out string displayName)
        {
            E te;
            if (this.TryGetEnumValueForExternalName(externalName, out te))
            {
                // Can fail even when the external name exists, if that enum value was never given
                // a display name.
                return this.DisplayNames.TryGetValue(te, out displayName);
            }
            displayName = null;
            return false;
        }

        /// <summary>
        /// Get the external name corresponding to the given display name
        /// </summary>
        /// <param name="displayName">The display name used for lookup</param>
        /// <param name="externalName">The external name if found, otherwise null</param>
        /// <returns>True if found, false if not</returns>
        internal bool TryGetExternalNameFromDisplayName(string displayName, out string externalName)
        {
            E te;
            if (this.TryGetEnumValueForDisplayName(displayName, out te))
            {
                return this.TryGetExternalName(te, out externalName);
            }
            externalName = null;
            return false;
        }

        /// <summary>
        /// To distinguish from IsDisplayName(String), use the word Enum to indicate an Enum value vs. a String
        /// </summary>
        /// <param name="enumValue">The Enum value to test</param>
        /// <returns>True if the value is in the list of Enum values</returns>
        internal bool IsEnum(E enumValue)
        {
            return this.EnumValues.Contains(enumValue);
        }

        /// <summary>
        /// True if the value has at least one external name.
        /// </summary>
        internal bool IsExternalEnum(E enumValue)
        {
            foreach (KeyValuePair<string, E> xv in this.ExternalNames)
            {
                if (xv.Value.Equals(enumValue))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// To distinguish from IsDisplayName(String), use the word Enum to indicate an Enum value vs. a String
        /// </summary>
        /// <param name="enumValue">The Enum value to test</param>
        /// <returns>True if the value has a display name</returns>
        internal bool IsDisplayEnum(E enumValue)
        {
            return this.DisplayNames.ContainsKey(enumValue);
        }

        /// <summary>
        /// Add an Enum, Display, and External name combination in one call
        /// </summary>
        /// <param name="enumValue">The Enum value</param>
        /// <param name="displayName">The English lexeme for the GUI at the time the Enum type was crafted.</param>
        /// <param name="externalName">The technical name, used in Bridge, code, etc., to refer to the Enum</param>
        internal void Add(E enumValue, string displayName, string externalName)
        {
            // The display name is added before the external name, so a duplicate enum value throws
            // there. EnumValues has already been appended by then, while the external name is not
            // added.
            this.AddEnum(enumValue);
            this.AddDisplayName(enumValue, displayName);
            this.AddExternalName(enumValue, externalName);
        }

        // List of all possible enumerated values
        private List<E> EnumValues = new List<E>();

        // Dictionary of Enum to their user-facing names. One-to-one relationship
        private Dictionary<E, String> DisplayNames = new Dictionary<E, String>();

        // List of value&name pairs.  One-to-one external name to enumerated value
        private List<KeyValuePair<String, E>> ExternalNames = new List<KeyValuePair<string, E>>();

        // The Unknown value for the type
        private E unknownValue = default(E);
    }
}
