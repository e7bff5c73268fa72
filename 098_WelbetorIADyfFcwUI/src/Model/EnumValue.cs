/*
 * Wraps an enum type as a fixed, read-only list of its item strings, which can be enumerated for
 * display. It turns those strings back into enum values, and enum values into strings, through
 * EnumUtil. The string list is built once in the constructor and never changes after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Dyf.Fcw.UI.Model
{
    public class EnumValue : IEnumerable<string>
    {
        private ReadOnlyCollection<string> items;
        private Type type;

        public Type Type
        {
            get { return this.type; }    
        }

        public EnumValue(Type enumType)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            if (!enumType.IsEnum)
            {
                // The message is the parameter name, and the inner NotSupportedException carries
                // the rejected type's name.
                throw new ArgumentException("enumType", new NotSupportedException(enumType.Name));
            }

            this.items = new ReadOnlyCollection<string>(EnumUtil.ToEnumStrings(enumType).ToList());
            this.type = enumType;
        }

        public IEnumerator<string> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        public object ToEnumValue(string enumItem)
        {
            // Only strings in the stored list are converted. Any other string, null included,
            // returns null instead of throwing.
            if (items.Contains(enumItem))
            {
                return EnumUtil.ToEnumValue(enumItem, this.type);
            }

            return null;
        }

        /// <summary>
        /// Does not use the stored type, so a value of any enum type is accepted.
        /// </summary>
        public string ToEnumString(Enum value)
        {
            return EnumUtil.ToEnumString(value);
        }
    }
}
