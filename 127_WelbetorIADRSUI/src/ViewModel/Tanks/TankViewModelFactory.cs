/*
 * Picks the view model class for a tank's body shape and calls RaiseParameterChanced on it before
 * returning. Only parameter.Body is read here; a shape without a case returns null, and a null
 * parameter throws.
 */
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class TankViewModelFactory
    {
        public static TankViewModel Create(TankParameters parameter)
        {
            TankViewModel viewModel = null;
            switch (parameter.Body)
            {
                case BodyShapes.Sphere:
                    viewModel = new SphereTankViewModel();
                    break;
                case BodyShapes.HorizontalCylinder:
                    viewModel = new HorizontalCylinderTankViewModel();
                    break;
                case BodyShapes.VerticalCapsule:
                    viewModel = new VerticalCapsuleTankViewModel();
                    break;
                case BodyShapes.HorizontalCapsule:
                    viewModel = new HorizontalCapsuleTankViewModel();
                    break;
                default:
                    break;
            }

            // Skipped for unmatched shapes, so callers must handle a null result.
            if (viewModel != null)
            {
                viewModel.RaiseParameterChanced();
            }
            return viewModel;
        }
    }
}
