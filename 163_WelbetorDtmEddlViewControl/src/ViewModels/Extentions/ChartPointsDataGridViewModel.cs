/*
 * Holds no state or behaviour beyond a public parameterless constructor.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class ChartPointsDataGridViewModel
    {
         public ChartPointsDataGridViewModel() { }
    }
}
