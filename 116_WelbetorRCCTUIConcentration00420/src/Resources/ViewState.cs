/*
 * Two view states; Input is the default zero value, Output is one.
 */
namespace Welbetor.RCCT.UI.Concentration_004204.Resources
{
    public enum ViewState
    {
        Input,
        Output
    }
}
