/*
 * Extension that returns the Description attribute text of an enum value's field, falling back to
 * the value's ToString text when there is no such attribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public static class EnumHelper
    {
        public static string GetDisplayName(this Enum value)
        {
            // GetField finds nothing for undefined numbers or combined flags, because ToString
            // then yields text such as "99" that names no single member; that text is returned as
            // is.
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            if (fieldInfo == null)
                return value.ToString();
     
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
     
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
