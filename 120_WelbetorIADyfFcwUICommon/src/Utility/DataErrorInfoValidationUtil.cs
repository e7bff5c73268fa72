/*
 * Checks an object through its IDataErrorInfo indexer. For each public property marked with
 * ValidateAttribute, it asks for that attribute's name. It reports the first non-blank error as
 * invalid, or success when no marked property yields one.
 */
namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Attributes;

    /// <summary>
    /// The util to validate the properties of an IDataErrorInfo instance.
    /// </summary>
    public class DataErrorInfoValidationUtil
    {
        /// <summary>
        /// Validates all properties of the IDataErrorInfo instance.
        /// </summary>
        /// <param name="obj">The IDataErrorInfo instance to be validated.</param>
        /// <returns>The validation result.</returns>
        public static DataErrorInfoValidationResult Validate(object obj)
        {
            // Any object that does not implement IDataErrorInfo is rejected with ArgumentException
            // before any property is read.
            IDataErrorInfo dataErrorInfo = obj as IDataErrorInfo;
            if (dataErrorInfo == null)
            {
                throw new ArgumentException(Resource.DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NotDataErrorInfo, "obj");
            }

            PropertyInfo[] properties = obj.GetType().GetProperties();
            if (properties == null)
            {
                return new DataErrorInfoValidationResult(true, Resource.DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NoProperties);
            }

            foreach (PropertyInfo property in properties)
            {
                // Compares the exact attribute type, so subclasses of ValidateAttribute are not
                // counted. Only the first match on each property is used.
                var customAttributes = property.GetCustomAttributes(true).Where(a => a.GetType() == typeof(ValidateAttribute)).ToList();
                if (customAttributes != null && customAttributes.Count >= 1)
                {
                    ValidateAttribute attr = customAttributes.First() as ValidateAttribute;
                    if (attr != null)
                    {
                        // The indexer is queried with the attribute's Name, not the property's
                        // name; for example, [Validate("Pressure")] asks
                        // dataErrorInfo["Pressure"].
                        string error = dataErrorInfo[attr.Name];
                        // Whitespace-only messages count as valid. The first real error ends the
                        // loop, so later properties are not checked.
                        if (!string.IsNullOrEmpty(error) && error.Trim().Length >= 1)
                        {
                            return new DataErrorInfoValidationResult(false, error);
                        }
                    }
                }
            }

            // Reached when no marked property reports an error, including when no property is
            // marked at all.
            return new DataErrorInfoValidationResult(true, null);
        }
    }
}
