/*
 * Pairs a TimeUnits value with a display name, one object per list entry.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class TimeUnitItem
    {
        public string Name { get; set; }
        public TimeUnits Value { get; set; }
    }
}
