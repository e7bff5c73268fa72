namespace Welbetor.IA.Fcw.UI.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Welbetor.IA.Fcw.UI.Common.Utility;

    /// <summary>
    /// Wrapper class for an enum value.
    /// </summary>
    public class EnumValue : IEnumerable<string>
    {
        #region Private Members

        /// <summary>
        /// string Values of enumerable type items.
        /// </summary>
        private ReadOnlyCollection<string> items;

        /// <summary>
        /// Type of enumerable.
        /// </summary>
        private Type type;

        #endregion

        #region Public Methods

        /// <summary>
        ///  Gets Type of enumerable.
        /// </summary>
        public Type Type
        {
            get
            {
                return this.type;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the EnumValue class.
        /// </summary>
        /// <param name="enumType">The enum type.</param>
        public EnumValue(Type enumType)
        {
            // A null type and a non-enum type are rejected here, so every instance holds an enum
            // type and its string list.
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }
            else if (!enumType.IsEnum)
            {
                throw new ArgumentException("enumType", new NotSupportedException(enumType.Name));
            }

            // The strings are taken once and held read-only; the list does not change after
            // construction, and lookups in ToEnumValue compare against exactly these strings.
            this.items = new ReadOnlyCollection<string>(EnumUtil.ToEnumStrings(enumType, false).ToList());
            this.type = enumType;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<string> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An System.Collections.IEnumerator object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Returns enum value.
        /// </summary>
        /// <param name="enumItem">Enum string value from UI</param>
        /// <returns>Enum type value</returns>
        public object ToEnumValue(string enumItem)
        {
            // Only strings from the held list are converted; any other string, including null,
            // gives null rather than an exception, so callers must check the result.
            if (this.items.Contains(enumItem))
            {
                return EnumUtil.ToEnumValue(enumItem, this.type);
            }

            return null;
        }
        
        /// <summary>
        /// Returns enum string value.
        /// </summary>
        /// <param name="value">Enum type value</param>
        /// <returns>Returns enum string value</returns>
        public string ToEnumString(System.Enum value)
        {
            // This does not use the held type, so a value of another enum type is still turned
            // into a string.
            return EnumUtil.ToEnumString(value, false);
        }
    }
}
