using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Welbetor.IA.Fcw.Datatypes;

namespace Welbetor.IA.Fcw.UI.Common.Utility
{
    /// <summary>
    /// The Enum utility.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Build a string collection from enumType. 
        /// if the value in enumType has YDisplayAttribute, use display string instead of the value.
        /// </summary>
        /// <param name="enumType">enum type</param>
        /// <param name="isInvariantCulture">whether in invariant culture</param>
        /// <returns>build a string collection from enumType.</returns>
        public static IEnumerable<string> ToEnumStrings(this Type enumType, bool isInvariantCulture = false)
        {
            // A non-enum type returns null rather than throwing, so callers must check the result.
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            IEnumerable<string> res = null;
            if (enumType.IsEnum)
            {
                // Any value whose display text is exactly "None" is left out. Items come in the
                // order of Enum.GetValues, which sorts by underlying value.
                var array = (from Enum e in Enum.GetValues(enumType) select ToEnumString(e, isInvariantCulture)).Where(e => e != "None");
                res = new List<string>(array);
            }

            return res;
        }

        /// <summary>
        /// transfer a enum into a string.
        /// if enum has YDisplayAttribute, the string value is equal to the attribute's value ,not the enum's value.
        /// </summary>
        /// <param name="currentEnum">enum parameter</param>
        /// <param name="isInvariantCulture">whether in invariant culture</param>
        /// <returns>enum to string</returns>
        public static string ToEnumString(this Enum currentEnum, bool isInvariantCulture = false)
        {
            if (currentEnum == null)
            {
                throw new ArgumentNullException("currentEnum");
            }

            // Given a combined flags value or an undefined number, ToString gives text that names
            // no field, so GetField returns null and that text is returned as it is.
            string text = currentEnum.ToString();

            var fieldInfo = currentEnum.GetType().GetField(currentEnum.ToString());
            if (fieldInfo == null)
            {
                return text;
            }

            // Without a YDisplayAttribute, the enum member name is used as the text.
            var attribute = fieldInfo.GetCustomAttributes(typeof(YDisplayAttribute), false).FirstOrDefault() as YDisplayAttribute;

            if (attribute != null)
            {
                if (isInvariantCulture)
                {
                    // With the invariant culture the attribute's default text is used; otherwise
                    // GetName supplies the text.
                    text = attribute.DefaultDisplay;
                }
                else
                {
                    text = attribute.GetName();
                }
            }

            return text;
        }
        
        /// <summary>
        /// Transfer a display string into enum by enumType.
        /// </summary>
        /// <param name="value">display string</param>
        /// <param name="enumType">enum type</param>
        /// <returns>object of that enum type whose display string or value equals given value</returns>
        public static object ToEnumValue(this string value, Type enumType)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            // Compares against the current-culture display text only, not the invariant default.
            // The first member whose text matches wins, and when members share a value, Enum.Parse
            // returns that value.
            var keys = Enum.GetNames(enumType);
            foreach (var key in keys)
            {
                // A non-enum type makes Enum.GetNames throw ArgumentException before this line
                // runs.
                var target = (Enum)Enum.Parse(enumType, key);
                if (ToEnumString(target).Equals(value))
                {
                    return Enum.Parse(enumType, key);
                }
            }

            var message = string.Format(CultureInfo.CurrentCulture, "The string:[{0}] is not a description or value of the specified enum: [{1}].", value, enumType.Name);
            // Thrown when no member's display text equals the value; a null value never matches,
            // so it always ends here.
            throw new ArgumentException(message);
        }

        /// <summary>
        /// Get Value of Enum from Description that was taken from DescripttionAttribute.
        /// </summary>
        /// <param name="description">Description of enum</param>
        /// <param name="type">Type of enum</param>
        /// <returns>Value of enum</returns>
        /// <exception cref="System.InvalidOperationException">If type is not enum</exception>
        /// <exception cref="System.ArgumentException">If not found</exception>
        public static Enum GetValueFromDescription(this string description, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            // GetFields also returns the instance field value__, which has no attribute and is
            // matched by name like any member.
            foreach (System.Reflection.FieldInfo fieldInfo in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(fieldInfo, typeof(YDisplayAttribute)) as YDisplayAttribute;

                if (attribute != null)
                {
                    // Both the localized text and the invariant default are accepted. A member
                    // with an attribute is never matched by its own name.
                    if (attribute.GetName() == description || attribute.DefaultDisplay == description)
                    {
                        return (Enum)fieldInfo.GetValue(null);
                    }
                }
                else
                {
                    if (fieldInfo.Name == description)
                    {
                        return (Enum)fieldInfo.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found.", "description");
        }

        /// <summary>
        /// Get Value of Enum from Description that was taken from DescripttionAttribute.
        /// </summary>
        /// <typeparam name="T">Type of enum</typeparam>
        /// <param name="description">Description of enum</param>
        /// <returns>Value of enum</returns>
        /// <exception cref="System.InvalidOperationException">If Type is not enum</exception>
        /// <exception cref="System.ArgumentException">If not found</exception>
        public static T GetValueFromDescription<T>(this string description)
        {
            // Same matching rules as the non-generic overload; T cannot be constrained to Enum in
            // C# 5, so the check happens at run time.
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new InvalidOperationException();
            }

            foreach (System.Reflection.FieldInfo fieldInfo in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(fieldInfo, typeof(YDisplayAttribute)) as YDisplayAttribute;

                if (attribute != null)
                {
                    if (attribute.GetName() == description || attribute.DefaultDisplay == description)
                    {
                        return (T)fieldInfo.GetValue(null);
                    }
                }
                else
                {
                    if (fieldInfo.Name == description)
                    {
                        return (T)fieldInfo.GetValue(null);
                    }
                }
            }

            throw new ArgumentException("Not found.", "description");
        }
    }
}
