/*
 * Extension helpers for reading optional XML attributes and strictly parsing booleans and program
 * types. They also collect the keys used across documents and generate unused keys of the form C1,
 * C2 and so on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Ice.Core.DataModel;

namespace Ice.Core.Internal
{
    static class XmlUtils
    {
        /// <summary>
        /// Returns null for a missing attribute instead of throwing.
        /// </summary>
        public static string OptionalString(this XAttribute attr)
        {
            return attr == null ? null : attr.Value;
        }

        /// <summary>
        /// Same result as OptionalString: null for a missing attribute, otherwise its text.
        /// </summary>
        public static string ValueOrNull(this XAttribute attr)
        {
            return attr == null ? null : attr.Value;
        }

        /// <summary>
        /// The default applies only when the attribute is absent. Accepted values, ignoring case,
        /// are true, 1, false and 0; "TRUE" gives true, while "yes" or an empty value throws.
        /// </summary>
        public static bool ReadBool(this XAttribute attr, bool defaultValue = false)
        {
            if (attr == null) return defaultValue;

            if (String.Equals("true", attr.Value, StringComparison.OrdinalIgnoreCase) ||
                String.Equals("1", attr.Value, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (String.Equals("false", attr.Value, StringComparison.OrdinalIgnoreCase) ||
                String.Equals("0", attr.Value, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            throw new InvalidOperationException(String.Format("Unrecognized boolean value: {0}", attr.Value));
        }

        /// <summary>
        /// The menu keys used in the given documents; a null document holds none.
        /// </summary>
        public static ISet<string> GetKeys(params XDocument[] documents)
        {
            // Walks every descendant element of each non-null document. Elements without a key
            // attribute are skipped, and duplicate keys collapse into one entry.
            return new HashSet<string>(documents.Where(d => d != null)
                                                .SelectMany(d => d.Descendants())
                                                .Select(e => e.Attribute("key").ValueOrNull())
                                                .Where(k => k != null));
        }

        /// <summary>
        /// Returns a key that is not in usedKeys, and adds it there.
        /// </summary>
        public static string NewKey(ISet<string> usedKeys)
        {
            // Tries C1, C2 and so on until Add succeeds. With usedKeys holding {C1, C2}, it
            // returns C3 and leaves C3 in the set.
            for (var number = 1; ; number++)
            {
                var key = "C" + number;
                if (usedKeys.Add(key))
                {
                    return key;
                }
            }
        }

        public static ItemProgramType ReadProgramTypeValue(string value)
        {
            int valueAsInt = 0;
            // The value must parse as an int and name a defined member of ItemProgramType; "abc",
            // or a number with no matching member, falls through to the throw.
            if (int.TryParse(value, out valueAsInt))
            {
                var type = (ItemProgramType)valueAsInt;
                if (Enum.IsDefined(typeof(ItemProgramType), type))
                {
                    return type;
                }
            }

            throw new InvalidOperationException(String.Format("Unrecognized boolean value: {0}", value));
        }
    }
}
