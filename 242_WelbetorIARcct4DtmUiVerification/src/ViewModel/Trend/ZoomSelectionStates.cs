/*
 * Two-state switch for zoom selection; Disabled is 0, so it is the default value.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public enum ZoomSelectionStates
    {
        Disabled,
        Enabled
    }
}
