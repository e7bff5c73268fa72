/*
 * Lists the time units Minute, Hour and Day, each tagged with a DescriptionAttribute text equal to
 * its own name.
 */
using System.ComponentModel;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public enum TimeUnits
    {
        [Description("Minute")]
        Minute,
        [Description("Hour")]
        Hour,
        [Description("Day")]
        Day,
    }
}
