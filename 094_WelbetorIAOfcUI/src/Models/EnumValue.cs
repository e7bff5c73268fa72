namespace Welbetor.IA.Ofc.UI.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Welbetor.IA.Ofc.UI.Common.Utility;

 /// <summary>
 /// Enum Value helper.
 /// </summary>
    public class EnumValue : IEnumerable<string>
    {
        /// <summary>
        /// Gets enum item name.
        /// </summary>
        public Type Type { get; }

        /// <summary>
        /// Readonly collection of enum string value.
        /// </summary>
        private readonly ReadOnlyCollection<string> items;

        /// <summary>
        /// Initializes an EnumString instance with an enum type. 
        /// </summary>
        /// <param name="enumType">Enum type.</param>
        /// <exception cref="ArgumentNullException">enumType cannot be null.</exception>
        /// <exception cref="ArgumentException">enumType cannot be instantiated.</exception>
        public EnumValue(Type enumType)
        {
            // Rejects null and non-enum types up front so the item list is always built from a
            // real enum.
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }
            
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("enumType is false", "enumType", new NotSupportedException(enumType.Name));
            }

            // The item strings are captured once here; later reads never reflect a different enum.
            this.items = new ReadOnlyCollection<string>(enumType.ToEnumStrings().ToList());
            this.Type = enumType;
        }

        /// <summary>
        /// Get Enum items. 
        /// </summary>
        /// <returns>Enum items.</returns>
        public IEnumerator<string> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Get Enum items. 
        /// </summary>
        /// <returns>Enum items.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// Converts enum item string to enum type value. 
        /// </summary>
        /// <param name="enumItem">Enum item string.</param>
        /// <returns>Enum type value.</returns>
        public Object ToEnumValue(string enumItem)
        {
            // Returns null for any string not in the list, including null itself, instead of
            // attempting a conversion that could fail.
            return this.items.Contains(enumItem) ? enumItem.ToEnumValue(this.Type) : null;
        }

        /// <summary>
        /// Converts enum type value to enum item string. 
        /// </summary>
        /// <param name="value">Enum type value.</param>
        /// <returns>Enum item string.</returns>
        public static string ToEnumString(Enum value)
        {
            return value.ToEnumString();
        }
    }
}
