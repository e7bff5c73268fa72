/*
 * Declares an internal model class that has no fields or behaviour.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.Model
{
    class FluidConstant
    {
    }
}
