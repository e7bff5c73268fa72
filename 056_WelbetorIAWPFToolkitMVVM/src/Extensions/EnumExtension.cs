/*
 * Returns an enum value's localized description. It looks up the enum field named by the value's
 * ToString and uses that field's first LocalizedDescriptionAttribute. Without the attribute it
 * returns the plain name, such as "Red" for an unmarked Red.
 */
using System;
using System.Reflection;
using Welbetor.IA.WPF.Toolkit.MVVM.Attributes;

namespace Welbetor.IA.WPF.Toolkit.MVVM.Extensions
{
    public static class EnumExtension
    {
        public static string GetLocalizedDescription(this Enum value)
        {
            var val = value.ToString();

            var fi = value.GetType().GetField(val);
            var attributes = (LocalizedDescriptionAttribute[])fi.GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
                return attributes[0].GetDescriprion(value);
            else
                return val;
        }
    }
}
