namespace Welbetor.IA.Rcct4.UI.Concentration.ConcentrationModel
{
    /// <summary>
    /// Result of the advanced calculation.
    /// </summary>
    public class AdvancedResultModel : CalculationResultModel
    {
    }
}
