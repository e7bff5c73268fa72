using Welbetor.IA.CSVFileLib.CsvStructure;
using Welbetor.IA.DRS.Datatypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Model.StandardVolume;
using Welbetor.IA.DRS.Datatypes.CsvConstant;
using Welbetor.IA.DRS.Utility;

using MessageResource = Welbetor.IA.DRS.UI.Resources.Strings;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class HorizontalCylinderTankShape : TankShapeBase
    {
        /// <summary>
        /// Reports the horizontal cylinder body shape; the rest of the page behaviour comes from
        /// TankShapeBase.
        /// </summary>
        public override DataTypes.BodyShapes Shape { get { return DataTypes.BodyShapes.HorizontalCylinder; } }
    }
}
