using System;
using System.ComponentModel;
using System.Reflection;

namespace Welbetor.IA.DRS.Datatypes.DataTypes
{    
    /// <summary>
    /// This is the EnumHelper class.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string GetDisplayName(this Enum value)
        {
            Type type = value.GetType();
            // A value that matches no single named field, such as a combined flag value or an
            // undefined number, leaves fieldinfo null, and its text is returned as it is.
            FieldInfo fieldinfo = type.GetField(value.ToString());
            if (fieldinfo == null)
            {
                return value.ToString();
            }
            DescriptionAttribute[] descs = (DescriptionAttribute[])fieldinfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (descs != null && descs.Length > 0)
            {
                // Only the first Description is used; fields without one fall back to the member
                // name.
                return descs[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Gets the type of the unit system.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static UnitSystems GetUnitSystemType(this Enum value)
        {
            Type type = value.GetType();
            FieldInfo fieldinfo = type.GetField(value.ToString());
            // No member shown here carries UnitSystemAttribute, so these enums all land in the
            // Unit1 default below.
            UnitSystemAttribute[] attrs = (UnitSystemAttribute[])fieldinfo.GetCustomAttributes(typeof(UnitSystemAttribute), false);
            if (attrs != null && attrs.Length > 0)
            {
                return attrs[0].UnitSystem;
            }
            else
            {
                return UnitSystems.Unit1;
            }
        }
    }   
}
