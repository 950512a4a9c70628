using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace TalveVo
{
    /// <summary>
    /// Base class for all types that can report whether they are valid.
    /// </summary>
    public abstract class Validating
    {
        /// <summary>
        /// Determine if the object is valid without cascading validation.
        /// The instance method is provided for polymorphism.
        /// </summary>
        /// <returns>True if the object is valid without cascading validation, false otherwise</returns>
        public abstract bool IsValid();

        /// <summary>
        /// The argument is not null
        /// </summary>
        /// <param name="o">The object to be tested for non-null-ness</param>
        /// <returns>True if the object is not null, false otherwise</returns>
        protected static bool IsNotNull(object o)
        {
            // Used as a Predicate<object> by AllNotNull, so it must stay static and take a single
            // object.
            return o != null;
        }

        /// <summary>
        /// The argument, cast to Validating, is valid. If the argument is not a validating object,
        /// false is returned.
        /// </summary>
        protected static bool IsValid(object o)
        {
            // A non-null object that does not derive from Validating counts as invalid here,
            // unlike IsValidOrNotNull, which lets it pass.
            return o is Validating && (o as Validating).IsValid();
        }

        /// <summary>
        /// The argument is valid or null.
        /// </summary>
        protected static bool IsValidOrNull(object o)
        {
            // Null passes, but a non-null plain object fails because IsValid(object) requires a
            // Validating instance.
            return o == null || IsValid(o);
        }

        /// <summary>
        /// The argument is not null and, if it is a Validating object, valid.
        /// </summary>
        protected static bool IsValidOrNotNull(object o)
        {
            // Null fails, a non-Validating object passes, and a Validating object must report
            // IsValid().
            return o != null && (!(o is Validating) || (o as Validating).IsValid());
        }

        /// <summary>
        /// Determine if all the provided arguments are not null
        /// </summary>
        /// <returns>True if none of the provided arguments are null</returns>
        public static bool AllNotNull(params object[] objects)
        {
            // With no arguments the array is empty and TrueForAll returns true, so an empty call
            // counts as all not null.
            return Array.TrueForAll(objects, IsNotNull);
        }

        /// <summary>
        /// Determine if all the arguments are Valid or null.
        /// </summary>
        /// <returns>True if the arguments are all valid or null</returns>
        public static bool AllValidOrNull(params object[] objects)
        {
            // An empty argument list returns true, as do any number of nulls.
            return Array.TrueForAll(objects, IsValidOrNull);
        }

        /// <summary>
        /// Determine if all the arguments are Valid.
        /// </summary>
        /// <returns>True if the arguments are all valid</returns>
        public static bool AllValid(params object[] objects)
        {
            // Each element goes through IsValidOrNotNull, so a plain non-null object passes while
            // a null fails.
            return Array.TrueForAll(objects, IsValidOrNotNull);
        }

        /// <summary>
        /// String has non-whitespace content
        /// </summary>
        public static bool HasContent(string s)
        {
            // Whitespace-only strings such as "  " count as empty, because the length is measured
            // after Trim.
            return s != null && s.Trim().Length > 0;
        }

        /// <summary>
        /// Array has > 0 elements
        /// </summary>
        public static bool HasContent(Array a)
        {
            return (a != null && a.Length > 0);
        }

        /// <summary>
        /// List of T has > 0 indexible elements
        /// </summary>
        public static bool HasContent<T>(List<T> list)
        {
            return (list != null && list.Count > 0);
        }

        /// <summary>
        /// Determine if the (may-be-provided-externally) Enum is valid
        /// </summary>
        public static bool IsValid(Enum e)
        {
            // IsDefined rejects values cast from out-of-range integers and combined flag values
            // that are not declared members. A null argument throws on GetType.
            return Enum.IsDefined(e.GetType(), e);
        }

        /// <summary>
        /// Update the left-hand-side with the same value as the right-hand-side,
        /// if they are different.  Return a boolean indicating whether
        /// the left-hand-side was modified.
        /// </summary>
        /// <returns>True if the left-hand-side was modified to contain the right-hand-side value;
        /// otherwise false.</returns>
        public static bool UpdateIfDifferent<T>(ref T lhs, T rhs)
        {
            bool changed;

            // Handles nulls first so that Equals is only ever called on a non-null lhs.
            if (lhs == null && rhs == null)
            {
                changed = false;
            }
            else if (lhs == null ^ rhs == null)
            {
                // An XOR.  Both values can't be null
                changed = true;
            }
            else
            {
                // Neither value is null
                changed = !lhs.Equals(rhs);
            }

            // Assignment happens only on a real change, so the caller's ref target is left
            // untouched when the values are equal.
            if (changed)
            {
                lhs = rhs;
            }

            return changed;
        }
    }
}
