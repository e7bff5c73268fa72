/*
 * Formats an operating time given in minutes as days, hours and minutes for display.
 */
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public static class TubeHealthCheckResultHelper
    {
        /// <summary>
        /// Zero becomes "---". For 1500 minutes: 1500 / 1440 gives 1 day, 1500 % 1440 = 60 gives 1
        /// hour, and 1500 - 1440 - 60 leaves 0 min, so the output is "1day 1hour 0min", with no
        /// space before each unit.
        /// </summary>
        public static string FormatOperateTime(uint operatetimeInMinutes)
        {
            if (operatetimeInMinutes == 0)
            {
                return "---";
            }

            uint days = operatetimeInMinutes / (24 * 60);

            uint hrs = operatetimeInMinutes % (24 * 60) / 60;

            uint min = operatetimeInMinutes - days * 60 * 24 - hrs * 60;

            // Counts of 0 and 1 take the singular word, larger counts the plural; minutes always
            // use "min".
            string STR_Day = days == 0 || days == 1 ? "day" : "days";
            string STR_Hour = hrs == 0 || hrs == 1 ? "hour" : "hours";
            string STR_Min = "min";

            return string.Format("{0}{1} {2}{3} {4}{5}", days, STR_Day, hrs, STR_Hour, min, STR_Min);
        }
    }
}
