/*
 * Rounds a double by formatting and reparsing it: 2.34567 with "F3" gives 2.346.
 */
namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public static class ExactFormatExtension
    {
        public static double ToFormatedValue(this double value, string format)
        {
            return double.Parse(value.ToString(format));
        }
    }
}
