using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welbetor.IA.Ofc.Datatypes;

namespace Welbetor.IA.Ofc.UI.Common.Utility
{
    /// <summary>
    /// Provides utility methods for defining enumeration.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Is used for getting an Enum constants as a display string collection.
        /// </summary>
        /// <param name="enumType">An Enum type.</param>
        /// <param name="isInvariantCulture">The value indicates whether use InvariantCulture or default culture.</param>
        /// <returns>The Enum constants as a display string collection.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="enumType"/> is null.</exception>
        public static IEnumerable<string> ToEnumStrings(this Type enumType, bool isInvariantCulture = false)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }
            // Stays null and is returned as null when enumType is not an enum, so callers must
            // check for null as well as empty.
            IEnumerable<string> strCollection = null;
            if (enumType.IsEnum)
            {
                IEnumerable<Enum> enums = Enum.GetValues(enumType).Cast<Enum>();
                // Materialized into a list so each call to ToEnumString runs once here, not again
                // on every enumeration.
                strCollection = new List<string>(enums.Select(s => ToEnumString(s, isInvariantCulture)));
            }
            return strCollection;
        }

        /// <summary>
        /// Is used for converting an Enum object to a display string, it could be localized string.
        /// </summary>
        /// <param name="currentEnum">An Enum object.</param>
        /// <param name="isInvariantCulture">The value indicates whether use InvariantCulture or default culture.</param>
        /// <returns>A display string that stands for this enum.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="currentEnum"/> is null.</exception>
        public static string ToEnumString(this Enum currentEnum, bool isInvariantCulture = false)
        {
            if (currentEnum == null)
            {
                throw new ArgumentNullException("currentEnum");
            }
            string result = currentEnum.ToString();
            // Looks up the field by the value's name, so a value with no named constant (such as a
            // combined flag or an undefined number) yields a null field and its text is returned.
            var field = currentEnum.GetType().GetField(currentEnum.ToString());
            if (field == null)
            {
                return result;
            }
            var attribute = field.GetCustomAttributes(
                typeof(YDisplayAttribute), false).FirstOrDefault() as YDisplayAttribute;
            if (attribute != null)
            {
                if (isInvariantCulture)
                {
                    // The invariant text is used when isInvariantCulture is true; otherwise the
                    // localized name is used.
                    result = attribute.DefaultDisplay;
                }
                else
                {
                    result = attribute.GetName(false);
                }
            }
            return result;
        }

        /// <summary>
        /// Is used for converting a display string to an Enum object.
        /// </summary>
        /// <param name="value">A display string that stands for this enum.</param>
        /// <param name="enumType">An Enum type.</param>
        /// <returns>An Enum object that represents the display string.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="value"/> or <paramref name="enumType"/> is null</exception>
        /// <exception cref="ArgumentException">Has no value of type <paramref name="enumType"/>that has a name
        /// or value equal to <paramref name="value"/>. -or- <paramref name="enumType"/> is not an enumeration. -or- <paramref name="value"/>
        /// is either an empty string or contains only white space. -or- <paramref name="value"/> is a name, but not one of the named constants
        /// defined for the enumeration.</exception>
        public static object ToEnumValue(this string value, Type enumType)
        {
            // An empty string is rejected with ArgumentNullException as well, not only null.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }
            // Throws ArgumentException if enumType is not an enum, before any display text is
            // compared.
            string[] names = Enum.GetNames(enumType);
            foreach (var name in names)
            {
                // Only the localized display text is compared, case-sensitively; the invariant
                // text and the raw constant name do not match unless they equal it.
                if (ToEnumString(Enum.Parse(enumType, name) as Enum, false).Equals(value))
                {
                    // The first constant whose display text matches wins, so two constants sharing
                    // a display text always return the earlier name.
                    return Enum.Parse(enumType, name);
                }
            }
            throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "The string:[{0}] is not a description or value of the specified enum: [{1}].",
                new object[] { value, enumType.Name }));
        }

        /// <summary>
        /// Gets the enum value from the enum description.
        /// </summary>
        /// <param name="description">The enum description.</param>
        /// <param name="type">The type of the enum.</param>
        /// <returns>The enum value from the enum description.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="description"/> is null, or empty string.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="type"/> is null.</exception>
        /// <exception cref="InvalidOperationException">The <paramref name="type"/> is not an Enum object.</exception>
        public static Enum GetValueFromDescription(string description, Type type)
        {
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            // GetFields also returns the instance field that holds the value; it has no attribute
            // and a name unlikely to be a description, so it does not match in practice.
            FieldInfo[] fields = type.GetFields();
            foreach (var field in fields)
            {
                var attribute = Attribute.GetCustomAttribute(field,
                     typeof(YDisplayAttribute)) as YDisplayAttribute;
                if (attribute != null)
                {
                    // Either the localized or the invariant text matches, so text saved under one
                    // culture can still be read back under another.
                    if (attribute.GetName(false) == description || attribute.DefaultDisplay == description)
                    {
                        return (Enum)field.GetValue(null);
                    }
                }
                else
                {
                    // A constant without the display attribute matches only by its exact constant
                    // name.
                    if (field.Name == description)
                    {
                        return (Enum)field.GetValue(null);
                    }
                }
            }

            // Unlike the null checks, a miss is reported as ArgumentException naming the
            // description parameter.
            throw new ArgumentException("Not found.", "description");
        }

        /// <summary>
        /// Gets the enum value from the enum description.
        /// </summary>
        /// <typeparam name="T">The type of the enum to convert the description to.</typeparam>
        /// <param name="description">The enum description.</param>
        /// <returns>The enum value from the enum description.</returns>
        /// <exception cref="InvalidOperationException">The <typeparamref name="T"/> is not an Enum type.</exception>
        public static T GetValueFromDescription<T>(string description)
        {
            // Does not check description for null or empty; those simply find no match and end in
            // the ArgumentException below.
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            FieldInfo[] fields = type.GetFields();
            foreach (var field in fields)
            {
                var attribute = Attribute.GetCustomAttribute(field,
                     typeof(YDisplayAttribute)) as YDisplayAttribute;
                if (attribute != null)
                {
                    if (attribute.GetName(false) == description || attribute.DefaultDisplay == description)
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
