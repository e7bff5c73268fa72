/*
 * Converts every dimensional value of a TankParameters in place to the units of a target unit
 * system. It records the current length, density and pressure units before overwriting them. It
 * then sets the units of the target system and converts each value from the recorded old unit with
 * FromOtherUnit.
 */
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
            // These must be read before the unit fields are overwritten below; read afterwards,
            // each value would be converted from the new unit to itself.
            LengthUnits oldLenUnit = parameter.LengthUnit;
            DensityUnits oldDenUnit = parameter.DensityUnit;
            PressureUnits oldPressUnit = parameter.PressureUnit;

            LengthUnits toLenUnit;
            DensityUnits toDenUnit;
            PressureUnits toPressUnit;
            // Any target other than Unit1 is treated as Unit2, with feet, lb/ft3 and psi.
            if (toUnitSys == UnitSystems.Unit1)
            {
                parameter.UnitSystem = UnitSystems.Unit1;
                toLenUnit = LengthUnits.m;
                toDenUnit = DensityUnits.g_cm3;
                toPressUnit = PressureUnits.kPa;
            }
            else
            {
                parameter.UnitSystem = UnitSystems.Unit2;
                toLenUnit = LengthUnits.ft;
                toDenUnit = DensityUnits.lb_ft3;
                toPressUnit = PressureUnits.psi;
            }

            // The units are set before the values are converted, so observers of the parameter
            // object briefly see old values labelled with new units.
            parameter.LengthUnit = toLenUnit;
            parameter.DensityUnit = toDenUnit;
            parameter.PressureUnit = toPressUnit;

            // Fourteen values are converted: eleven lengths, one density and two pressures. A
            // dimensional field not listed here keeps its old number after a change of units.
            parameter.ReferencePoint = toLenUnit.FromOtherUnit(parameter.ReferencePoint, oldLenUnit);
            parameter.ZeroPoint = toLenUnit.FromOtherUnit(parameter.ZeroPoint, oldLenUnit);
            parameter.FullPoint = toLenUnit.FromOtherUnit(parameter.FullPoint, oldLenUnit);
            parameter.InnerDiameter = toLenUnit.FromOtherUnit(parameter.InnerDiameter, oldLenUnit);
            // Density and both pressures use their own unit pairs; all other values here use the
            // length pair.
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
