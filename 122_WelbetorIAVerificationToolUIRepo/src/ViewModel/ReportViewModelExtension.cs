using Welbetor.IA.VerificationTool.UI.Report.Model;
using System.Collections.Generic;

namespace Welbetor.IA.VerificationTool.UI.Report.ViewModel
{
    public static class ReportViewModelExtension
    {
        /// <summary>
        /// Get specific object from array or list by the specified index
        /// </summary>
        public static T GetSpecificItem<T>(this List<T> items, int index)
        {
            if (items != null && items.Count > 0 && items.Count > index)
            {
                return items[index];
            }

            return default(T);
        }

        /// <summary>
        /// Formats as "value unit", e.g. 12.5 and "m/s" gives "12.5 m/s"; a null item gives an
        /// empty string.
        /// </summary>
        public static string GetSensorItemDisplay(this SensorItem item)
        {
            if (item != null)
            {
                return string.Format("{0} {1}", item.Value, item.Unit);
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts full-width (SBC) characters to half-width (DBC) ones for printing, e.g. the
        /// full-width 'Ａ' gives 'A' and the ideographic space gives ' '; other characters and a
        /// null string are returned unchanged.
        /// </summary>
        public static string SBCToDBC(this string input)
        {
            if (input == null)
            {
                return input;
            }

            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == (char)12288)
                {
                    c[i] = (char)32;
                    continue;
                }

                if (c[i] > 65280 && c[i] < 65375)
                {
                    c[i] = (char)(c[i] - 65248);
                }
            }

            return new string(c);
        }
    }
}
