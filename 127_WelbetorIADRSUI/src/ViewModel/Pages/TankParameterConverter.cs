using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    /// <summary>
    /// 参数单位制转换
    /// </summary>
    internal static class TankParameterConverter
    {
        /// <summary>
        /// 切换单位系统
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="toUnitSys"></param>
        public static void ConvertToUnitSystem(TankParameters parameter, UnitSystems toUnitSys)
        {
            LengthUnits oldLenUnit = parameter.LengthUnit;
            DensityUnits oldDenUnit = parameter.DensityUnit;
            PressureUnits oldPressUnit = parameter.PressureUnit;

            LengthUnits toLenUnit;
            DensityUnits toDenUnit;
            PressureUnits toPressUnit;
            // Any target other than SI is treated as FigureUnit, with millimetres, the other
            // density unit and kPaG.
            if (toUnitSys == UnitSystems.SI)
            {
                parameter.UnitSystem = UnitSystems.SI;
                toLenUnit = LengthUnits.Meter;
                toDenUnit = DensityUnits.KilogramsPerCubicMeter;
                toPressUnit = PressureUnits.PASCAL;
            }
            else
            {
                parameter.UnitSystem = UnitSystems.FigureUnit;
                toLenUnit = LengthUnits.Millimeter;
                toDenUnit = DensityUnits.GraineKilogramsCubicMeter;
                toPressUnit = PressureUnits.kPaG;
            }

            // The old units were saved above; each value is then converted from its old unit to
            // the new one. Converting to the current system leaves the values unchanged, provided
            // FromOtherUnit does so when both units are the same.
            parameter.LengthUnit = toLenUnit;
            parameter.DensityUnit = toDenUnit;
            parameter.PressureUnit = toPressUnit;

            parameter.ReferencePoint = toLenUnit.FromOtherUnit(parameter.ReferencePoint, oldLenUnit);
            parameter.ZeroPoint = toLenUnit.FromOtherUnit(parameter.ZeroPoint, oldLenUnit);
            parameter.FullPoint = toLenUnit.FromOtherUnit(parameter.FullPoint, oldLenUnit);
            parameter.InnerDiameter = toLenUnit.FromOtherUnit(parameter.InnerDiameter, oldLenUnit);
            parameter.Density = toDenUnit.FromOtherUnit(parameter.Density, oldDenUnit);
            parameter.ZeroPressure = toPressUnit.FromOtherUnit(parameter.ZeroPressure, oldPressUnit);
            parameter.FullPressure = toPressUnit.FromOtherUnit(parameter.FullPressure, oldPressUnit);
            parameter.Length = toLenUnit.FromOtherUnit(parameter.Length, oldLenUnit);
            parameter.TopHeight = toLenUnit.FromOtherUnit(parameter.TopHeight, oldLenUnit);
            parameter.BottomHeight = toLenUnit.FromOtherUnit(parameter.BottomHeight, oldLenUnit);
            parameter.LeftWidth = toLenUnit.FromOtherUnit(parameter.LeftWidth, oldLenUnit);
            parameter.RightWidth = toLenUnit.FromOtherUnit(parameter.RightWidth, oldLenUnit);
            parameter.WallThickness = toLenUnit.FromOtherUnit(parameter.WallThickness, oldLenUnit);
            parameter.KnuckleRadius = toLenUnit.FromOtherUnit(parameter.KnuckleRadius, oldLenUnit);
        }
    }
}
