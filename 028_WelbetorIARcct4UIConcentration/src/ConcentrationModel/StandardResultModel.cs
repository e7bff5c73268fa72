namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Result of the standard calculation.
    /// </summary>
    public class StandardResultModel : CalculationResultModel
    {
    }
}
