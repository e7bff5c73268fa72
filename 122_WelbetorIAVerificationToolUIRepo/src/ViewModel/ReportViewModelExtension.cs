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
    }
}
