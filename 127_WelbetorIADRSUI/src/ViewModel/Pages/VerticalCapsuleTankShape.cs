/*
 * A tank-shape page type whose single override reports VerticalCapsule as its Shape; the rest is
 * inherited from TankShapeBase.
 */
using DataTypes = Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;

using MessageResource = Welbetor.IA.DRS.UI.Resources.Strings;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class VerticalCapsuleTankShape : TankShapeBase
    {
        public override DataTypes.BodyShapes Shape { get { return DataTypes.BodyShapes.VerticalCapsule; } }
    }
}
