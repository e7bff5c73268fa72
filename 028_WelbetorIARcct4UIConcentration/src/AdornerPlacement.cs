/*
 * Defines a two-value placement choice: Inside or Outside.
 */
namespace Welbetor.IA.Rcct4.UI.Concentration
{
    public enum AdornerPlacement
    {
        Inside,
        Outside
    }
}
