/*
 * Attaches a start and end frequency to enum fields and turns them into a display label. The
 * extension method uses reflection to find the field named by the enum value, reads its
 * FrequencyStrenghAttribute and asks it for the label, falling back to the enum name when the
 * field has none.
 */
using System;
using System.Linq;
using System.Globalization;

namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    /// <summary>
    /// Description for FrequencyStrenghAttribute.
    /// </summary>
    [System.SerializableAttribute]
    [System.AttributeUsageAttribute(System.AttributeTargets.All, AllowMultiple = false)]
    public class FrequencyStrenghAttribute : System.Attribute
    {
        public FrequencyStrenghAttribute(double start, double end)
        {
            this.StartFrequency = start;
            this.EndFrequency = end;
        }
        
        public double StartFrequency { get; set; }

        public double EndFrequency { get; set; }

        /// <summary>
        /// The label puts EndFrequency first: start 10 and end 20 give "20 - 10". With a null
        /// culture, String.Format uses the current thread culture, so the decimal separator can
        /// differ between machines.
        /// </summary>
        public string GetFreqLabel(CultureInfo cultureInfo)
        {
            if (cultureInfo != null)
            {
                return String.Format("{0} - {1}", EndFrequency.ToString(cultureInfo), StartFrequency.ToString(cultureInfo));
            }
            return String.Format("{0} - {1}", EndFrequency, StartFrequency); 
        }
    }

    public static class FrequencyStrenghExtentions
    {
        public static string GetFreqLabel(this FrequencyStrenghTypes value, CultureInfo cultureInfo = null)
        {
            string strValue = value.ToString();
            // GetCustomAttributes(Type, bool) returns an array of the requested attribute type, so
            // the cast holds; inherit is false.
            FrequencyStrenghAttribute[] attributes = (FrequencyStrenghAttribute[])value.GetType().GetField(strValue)
                                                                     .GetCustomAttributes(typeof(FrequencyStrenghAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                // AllowMultiple is false, so index zero is the only instance.
                return attributes[0].GetFreqLabel(cultureInfo);
            }
            else
            {
                return strValue;
            }
        }
    }
}
