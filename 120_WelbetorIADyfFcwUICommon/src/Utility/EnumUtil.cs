namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// EnumUtil class.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Obtain the list of string about the enum which is specified by enumType param.
        /// </summary>
        /// <param name="enumType">The enum type.</param>
        /// <param name="isInvariantCulture">If isInvariantCulture is true, exclude resource file.</param>
        /// <returns>An array of strings.</returns>
        public static IEnumerable<string> ToEnumStrings(Type enumType, bool isInvariantCulture = false)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            IEnumerable<string> enumStrings = null;

            if (enumType.IsEnum)
            {
                // Values whose display text is "None" are dropped. Aliased enum values give
                // repeated strings.
                IEnumerable<string> result = Enum.GetValues(enumType).Cast<Enum>().Select(s => ToEnumString(s, isInvariantCulture)).Where(e => e != "None");
                enumStrings = new List<string>(result);
            }

            // Null is returned when enumType is not an enum, rather than throwing.
            return enumStrings;
        }

        /// <summary>
        /// Converts to enum's display string.
        /// </summary>
        /// <param name="currentEnum">The enum.</param>
        /// <param name="isInvariantCulture">If isInvariantCulture is true, exclude resource file.</param>
        /// <returns>The string associated with the member of the enumeration.</returns>
        public static string ToEnumString(this Enum currentEnum, bool isInvariantCulture = false)
        {
            if (currentEnum == null)
            {
                throw new ArgumentNullException("currentEnum");
            }

            string result = currentEnum.ToString();
            // GetField on ToString() finds no field for combined flag values or undefined numbers,
            // because no field has that name, and their text is then returned as it is.
            var field = currentEnum.GetType().GetField(currentEnum.ToString());
            if (field == null)
            {
                return result;
            }

            var enumDescription = field.GetCustomAttributes(typeof(YDisplayAttribute), false).FirstOrDefault() as YDisplayAttribute;
            if (enumDescription != null)
            {
                if (isInvariantCulture)
                {
                    // The invariant path uses the attribute's DefaultDisplay, which stays the same
                    // across UI languages.
                    result = enumDescription.DefaultDisplay;
                }
                else
                {
                    // GetName gives the display text; going by the isInvariantCulture doc comment,
                    // this is the localized text from the resource file.
                    result = enumDescription.GetName();
                }
            }

            return result;
        }

        /// <summary>
        /// convert to enum value from string array.
        /// </summary>
        /// <param name="value">The value string.</param>
        /// <param name="enumType">The enum type.</param>
        /// <returns>The enum's object.</returns>
        public static object ToEnumValue(this string value, Type enumType)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            string[] enumStrings = Enum.GetNames(enumType);

            foreach (string item in enumStrings)
            {
                // Only the current-culture display text is compared, and the comparison is
                // case-sensitive; the invariant text and the raw name of an attributed member do
                // not match.
                if (ToEnumString((Enum)Enum.Parse(enumType, item)).Equals(value))
                {
                    return Enum.Parse(enumType, item);
                }
            }

            // An unmatched string throws rather than falling back to a default member.
            throw new ArgumentException(
                              string.Format(
                                        CultureInfo.CurrentCulture,
                                        "The string:[{0}] is not a description or value of the specified enum: [{1}].",
                                        value,
                                        enumType.Name));
        }

        /// <summary>
        /// Gets the value from description.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="type">The type.</param>
        /// <returns>Value of the enum.</returns>
        public static Enum GetValueFromDescription(string description, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            // The public static fields are the enum members; the instance value__ field is not
            // returned.
            foreach (FieldInfo field in type.GetFields())
            {
                YDisplayAttribute attribute = Attribute.GetCustomAttribute(field, typeof(YDisplayAttribute)) as YDisplayAttribute;
                if (attribute != null)
                {
                    // Both the current-culture display text and the invariant display text are
                    // accepted, so saved invariant strings still parse.
                    if (attribute.GetName() == description || attribute.DefaultDisplay == description)
                    {
                        return (Enum)field.GetValue(null);
                    }
                }
                else
                {
                    // A member without the attribute matches only by its exact name.
                    if (field.Name == description)
                    {
                        return (Enum)field.GetValue(null);
                    }
                }
            }

            // Nothing matched, so an ArgumentException is thrown.
            throw new ArgumentException("Not found.", "description");
        }

        /// <summary>
        /// Gets the value from description.
        /// </summary>
        /// <typeparam name="T">The type of the enum.</typeparam>
        /// <param name="description">The description.</param>
        /// <returns>Value of the enum.</returns>
        public static T GetValueFromDescription<T>(string description)
        {
            // The generic version follows the same matching rules as the Type overload, but never
            // checks for a null description.
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            foreach (FieldInfo field in type.GetFields())
            {
                YDisplayAttribute attribute = Attribute.GetCustomAttribute(field, typeof(YDisplayAttribute)) as YDisplayAttribute;
                if (attribute != null)
                {
                    if (attribute.GetName() == description || attribute.DefaultDisplay == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found.", "description");
        }
    }
}
