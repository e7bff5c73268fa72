/*
 * Pairs a display name with a BodyShapes value for a shape selection list.
 */
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Resources;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class BodyShapeOptionItem
    {
        public string Name { get; set; }
        public BodyShapes Value { get; set; }
    }
}
