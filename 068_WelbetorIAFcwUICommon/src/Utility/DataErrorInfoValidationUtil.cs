/*
 * Checks an IDataErrorInfo object by asking its indexer for an error on each public property
 * marked with ValidateAttribute. The first non-blank error stops the scan and comes back as a
 * failed result; if none is found, the result is valid with no message. Any other input throws
 * ArgumentException.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Welbetor.IA.Fcw.UI.Common.Attributes;
using System.Reflection;
using Welbetor.IA.Fcw.Resource;

namespace Welbetor.IA.Fcw.UI.Common.Utility
{
    /// <summary>
    /// util
    /// </summary>
    public static class DataErrorInfoValidationUtil
    {
        /// <summary>
        /// Validates the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>result of DataErrorInfo validation</returns>
        /// <exception cref="ArgumentException">if obj is not an IDataErrorInfo</exception>
        public static DataErrorInfoValidationResult Validate(object obj)
        {
            IDataErrorInfo dataErrorInfo = obj as IDataErrorInfo;
            if (dataErrorInfo == null)
                throw new ArgumentException(Resource.DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NotDataErrorInfo, "obj");

            var allProps = obj.GetType().GetProperties();
            if (allProps == null)
                return new DataErrorInfoValidationResult(true, Resource.DataErrorInfoValidationUtil_DataErrorInfoValidationResult_NoProperties);

            // When several properties fail, the one reported depends on GetProperties order, which
            // reflection does not guarantee.
            foreach (var property in allProps)
            {
                if (property != null)
                {
                    var attributes = property.GetCustomAttributes(true).Where(a => a.GetType() == typeof(ValidateAttribute)).ToList();
                    if (attributes != null && attributes.Count >= 1)
                    {
                        // Only the first ValidateAttribute on a property is consulted.
                        var attribute = attributes.First() as ValidateAttribute; ;
                        // check message
                        if (attribute != null)
                        {
                            // The indexer key is the attribute's Name, not the property's name, so
                            // a property can report another key's error.
                            var error = dataErrorInfo[attribute.Name];
                            // Whitespace-only messages count as passing; for example, "  " trims
                            // to length 0.
                            if (!string.IsNullOrEmpty(error) && error.Trim().Length >= 1)
                                return new DataErrorInfoValidationResult(false, error);
                        }
                    }
                }
            }

            return new DataErrorInfoValidationResult(true, null);
        }
    }
}
