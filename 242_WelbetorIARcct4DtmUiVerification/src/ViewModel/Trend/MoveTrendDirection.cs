/*
 * Names the two directions, Up and Down, in which a trend can be moved.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public enum MoveTrendDirection
    {
        Up,
        Down
    }
}
