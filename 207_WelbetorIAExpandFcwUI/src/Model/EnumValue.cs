using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.Model
{
    /// <summary>
    ///     Value class for enum is shown as strings on UI
    /// </summary>
    public class EnumValue : IEnumerable<string>
    {
        #region Field

        /// <summary>
        /// Built once in the constructor and read-only afterwards, so enumeration and lookups
        /// always see the same list of strings for the enum type.
        /// </summary>
        private readonly ReadOnlyCollection<string> items;

        #endregion

        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="enumType">Type of enum. Enum for source of items.</param>
        /// <exception cref="ArgumentNullException"><paramref name="enumType"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="enumType"/> is not <see langword="enum"/>.</exception>
        public EnumValue(Type enumType)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }
            // Checked after the null test, so a null type raises ArgumentNullException rather than
            // ArgumentException; non-enum types carry their name in the inner
            // NotSupportedException.
            if (!enumType.IsEnum)
            {
                // ReSharper disable once NotResolvedInText
                throw new ArgumentException("enumType", new NotSupportedException(enumType.Name));
            }
            // The strings come from the ToEnumStrings extension, so ToEnumValue accepts exactly
            // these spellings and no raw enum member names that differ from them.
            this.items =
                new ReadOnlyCollection<string>(
                    enumType.ToEnumStrings().ToList());
            this.Type = enumType;
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        ///     Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        ///     An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<string> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        #endregion
        #region Property

        /// <summary>
        ///     Gets the <see cref="Type"/>
        /// </summary>
        public Type Type { get; private set; }

        #endregion
        #region Method

        /// <summary>
        ///     To enum value from enum string contained EnumValue
        /// </summary>
        /// <param name="enumItem">string, "hoge_fuga" or "Hoge Fuga". enum string.</param>
        /// <returns>Return null if not found</returns>
        public object ToEnumValue(string enumItem)
        {
            // Membership is tested first so an unknown or null string returns null instead of
            // reaching EnumUtil.ToEnumValue; the comparison is exact and case-sensitive.
            if (!this.items.Contains(enumItem))
            {
                return null;
            }
            return EnumUtil.ToEnumValue(enumItem, this.Type);
        }

        /// <summary>
        ///     Transform enum to string.
        ///     For example, ○○○　（Type=enum{○○○, △△△}）→○○○
        /// </summary>
        /// <param name="value">an Enum value</param>
        /// <returns>Value expressed by a string type</returns>
        public string ToEnumString(Enum value)
        {
            // Uses the same ToEnumString extension family as the item list, so the result is
            // expected to match one of the enumerated strings.
            return value.ToEnumString();
        }
        #endregion
    }
}
