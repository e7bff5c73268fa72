/*
 * Builds a tank model from a raw parameter record. The record is first copied into meters and
 * standard density, then the integer Body code picks the tank class, and capsule bodies get end
 * pieces built from the integer side-shape codes. Each end-piece builder reads one of two shared
 * codes, LeftOrBottom or RightOrTop, plus the matching height or width, and sets the orientation
 * after construction. Create can return null for an unmatched body code or for a horizontal
 * capsule with a conical end, and a capsule side can be null for an unmatched shape code.
 */
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.BL.Sides;
using Welbetor.IA.DRS.BL.Tanks;

namespace Welbetor.IA.DRS.BL
{
    public class TankFactory
    {
        /// <summary>
        /// Returns a new object, so the caller's parameters keep their original units. Lengths go
        /// to meters and density to g/cm3 (the units of factor 1). The unit fields are rewritten to
        /// match, so converting the result again changes nothing.
        /// </summary>
        private static TankParametersInfo ConvertToStandardParameter(TankParametersInfo parameter)
        {
            // LengthUnit and DensityUnit are stored as ints; casting them to the enums gives
            // access to the ToMeter and ToStandarDensity conversions that every length and the
            // density pass through below.
            LengthUnits lengthUnit = (LengthUnits)parameter.LengthUnit;
            DensityUnits densityUnit = (DensityUnits)parameter.DensityUnit;
            TankParametersInfo info = new TankParametersInfo();

            // UnitSystem, PressureUnit, Mode and Body pass through untouched, so pressure keeps
            // the caller's unit and is later read through PressureUnit.
            info.UnitSystem = parameter.UnitSystem;
            info.LengthUnit = (int)LengthUnits.m;
            info.DensityUnit = (int)DensityUnits.g_cm3;
            info.PressureUnit = parameter.PressureUnit;
            info.Mode = parameter.Mode;
            info.Body = parameter.Body;
            // Every level position is converted with the same length unit, so all the points and
            // the diameter share one scale in the geometry calculations.
            info.BottomPoint = lengthUnit.ToMeter(parameter.BottomPoint);
            info.ReferencePoint = lengthUnit.ToMeter(parameter.ReferencePoint);
            info.ZeroPoint = lengthUnit.ToMeter(parameter.ZeroPoint);
            info.FullPoint = lengthUnit.ToMeter(parameter.FullPoint);
            info.InnerDiameter = lengthUnit.ToMeter(parameter.InnerDiameter);            
            info.Density = densityUnit.ToStandarDensity(parameter.Density);
            // Pressures are copied without conversion; they stay in the unit named by the
            // PressureUnit copied above.
            info.ZeroPressure = parameter.ZeroPressure;
            info.FullPressure = parameter.FullPressure;
            // The side-shape codes are copied unchanged, and the side builders read them from this
            // converted copy, so dropping them here would leave capsules with no end pieces.
            info.LeftOrBottom = parameter.LeftOrBottom;
            info.RightOrTop = parameter.RightOrTop;

            // End-piece dimensions are converted too, including WallThickness and KnuckleRadius,
            // which feed the C factors of the elliptical and torispherical sides; leaving any one
            // unconverted would mix units inside those ratios.
            info.Length = lengthUnit.ToMeter(parameter.Length);
            info.TopHeight = lengthUnit.ToMeter(parameter.TopHeight);
            info.BottomHeight = lengthUnit.ToMeter(parameter.BottomHeight);
            info.LeftWidth = lengthUnit.ToMeter(parameter.LeftWidth);
            info.RightWidth = lengthUnit.ToMeter(parameter.RightWidth);
            info.WallThickness = lengthUnit.ToMeter(parameter.WallThickness);
            info.KnuckleRadius = lengthUnit.ToMeter(parameter.KnuckleRadius);

            return info;
        }

        /// <summary>
        /// Returns null when Body matches none of the four cases. Every case copies the same level,
        /// pressure and density fields, and only capsules add Length and end pieces.
        /// </summary>
        public static BaseTank Create(TankParametersInfo parameter)
        {
            // convert to standard unit
            parameter = ConvertToStandardParameter(parameter);

            // From here on, parameter is the converted copy, so every tank property and every side
            // builder below sees meters and standard density.
            BaseTank tank = null;
            // Body is an int cast to BodyShapes; a value that matches no case falls through,
            // because there is no default, and leaves tank null.
            switch ((BodyShapes)parameter.Body)
            {
                // Sphere and horizontal cylinder tanks are built from the diameter alone, with no
                // Length or end pieces.
                case BodyShapes.Sphere:
                    tank = new SphereTank()
                    {
                        Mode = (ParameterModes)parameter.Mode,
                        ReferencePoint = parameter.ReferencePoint,
                        ZeroPoint = parameter.ZeroPoint,
                        FullPoint = parameter.FullPoint,
                        InnerDiameter = parameter.InnerDiameter,
                        PressureUnit = (PressureUnits)parameter.PressureUnit,
                        ZeroPressure = parameter.ZeroPressure,
                        FullPressure = parameter.FullPressure,
                        Density = parameter.Density
                    };
                    break;
                case BodyShapes.HorizontalCylinder:
                    // These are the same fields as the sphere; only the tank class decides the
                    // geometry.
                    tank = new HorizontalCylinderTank()
                    {
                        Mode = (ParameterModes)parameter.Mode,
                        ReferencePoint = parameter.ReferencePoint,
                        ZeroPoint = parameter.ZeroPoint,
                        FullPoint = parameter.FullPoint,
                        InnerDiameter = parameter.InnerDiameter,
                        PressureUnit = (PressureUnits)parameter.PressureUnit,
                        ZeroPressure = parameter.ZeroPressure,
                        FullPressure = parameter.FullPressure,
                        Density = parameter.Density
                    };
                    break;
                case BodyShapes.VerticalCapsule:
                    // A vertical capsule gets its bottom piece from LeftOrBottom and its top piece
                    // from RightOrTop; a shape code that matches no builder case leaves that side
                    // null.
                    tank = new VerticalCapsuleTank()
                    {
                        Mode = (ParameterModes)parameter.Mode,
                        ReferencePoint = parameter.ReferencePoint,
                        ZeroPoint = parameter.ZeroPoint,
                        FullPoint = parameter.FullPoint,
                        InnerDiameter = parameter.InnerDiameter,
                        Length = parameter.Length,
                        BottomSide = CreateBottomSide(parameter),
                        TopSide = CreateTopSide(parameter),
                        PressureUnit = (PressureUnits)parameter.PressureUnit,
                        ZeroPressure = parameter.ZeroPressure,
                        FullPressure = parameter.FullPressure,
                        Density = parameter.Density
                    };
                    break;
                case BodyShapes.HorizontalCapsule:
                    // A conical code on either end skips construction, so Create returns null.
                    // ConicalSide.CalculateVolume throws InvalidParameter for horizontal
                    // orientations, so such a tank could not be evaluated.
                    if ((SideShapes)parameter.LeftOrBottom != SideShapes.Conical
                        && (SideShapes)parameter.RightOrTop != SideShapes.Conical)
                    {
                        // LeftSide comes from LeftOrBottom and RightSide from RightOrTop, the same
                        // two codes a vertical capsule uses for its bottom and top.
                        tank = new HorizontalCapsuleTank()
                        {
                            Mode = (ParameterModes)parameter.Mode,
                            ReferencePoint = parameter.ReferencePoint,
                            ZeroPoint = parameter.ZeroPoint,
                            FullPoint = parameter.FullPoint,
                            InnerDiameter = parameter.InnerDiameter,
                            Length = parameter.Length,
                            LeftSide = CreateLeftSide(parameter),
                            RightSide = CreateRightSide(parameter),
                            PressureUnit = (PressureUnits)parameter.PressureUnit,
                            ZeroPressure = parameter.ZeroPressure,
                            FullPressure = parameter.FullPressure,
                            Density = parameter.Density
                        };
                    }                
                    break;
            }
            // Callers must handle a null result before using the tank.
            return tank;
        }

        #region Create side methods
        /// <summary>
        /// Maps LeftOrBottom to an end piece sized by InnerDiameter and BottomHeight. For the
        /// DIN28011, DIN28013 and ASME elliptical kinds the Height assignment has no effect,
        /// because their setters discard it and their getters derive Height from Diameter;
        /// ConicalSide and ASMETorisphericalSide keep the given height.
        /// </summary>
        private static BaseSide CreateBottomSide(TankParametersInfo parameter)
        {
            BaseSide side = null;
            switch ((SideShapes)parameter.LeftOrBottom)
            {
                case SideShapes.Dome:
                    side = new DomeSide()
                    {
                        Height = parameter.BottomHeight,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.Conical:
                    side = new ConicalSide()
                    {
                        Height = parameter.BottomHeight,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                // WallThickness is set only on the elliptical and torispherical kinds, whose C
                // factor reads it; CheckParameters on those sides rejects a value of zero or less.
                case SideShapes.DIN28011:
                    side = new DIN28011Side()
                    {
                        Height = parameter.BottomHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.DIN28013:
                    side = new DIN28013Side()
                    {
                        Height = parameter.BottomHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMEE:
                    side = new ASMEEllipticalSide()
                    {
                        Height = parameter.BottomHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                // Only the ASME torispherical kind takes KnuckleRadius, which both its C formula
                // and its parameter check use.
                case SideShapes.ASMET:
                    side = new ASMETorisphericalSide()
                    {
                        Height = parameter.BottomHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness,
                        KnuckleRadius = parameter.KnuckleRadius
                    };
                    break;
            }
            // Orientation is assigned once after the switch so that one line covers every case. It
            // must be set before any volume query, because CalculateVolume and MaximizeDepth
            // branch on it. An unmatched code returns null without an orientation.
            if (side != null)
            {
                side.Orientation = SideOrientation.Bottom;
            }
            return side;
        }

        /// <summary>
        /// This mirrors CreateBottomSide but reads RightOrTop and TopHeight. The Top formulas give
        /// more volume than the Bottom ones at the same fraction; in the elliptical formula, half
        /// height gives (3 − 0.25)·0.5 = 1.375 against (3 − 0.5)·0.25 = 0.625.
        /// </summary>
        private static BaseSide CreateTopSide(TankParametersInfo parameter)
        {
            BaseSide side = null;
            switch ((SideShapes)parameter.RightOrTop)
            {
                case SideShapes.Dome:
                    side = new DomeSide()
                    {
                        Height = parameter.TopHeight,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.Conical:
                    side = new ConicalSide()
                    {
                        Height = parameter.TopHeight,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.DIN28011:
                    side = new DIN28011Side()
                    {
                        Height = parameter.TopHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.DIN28013:
                    side = new DIN28013Side()
                    {
                        Height = parameter.TopHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMEE:
                    side = new ASMEEllipticalSide()
                    {
                        Height = parameter.TopHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMET:
                    side = new ASMETorisphericalSide()
                    {
                        Height = parameter.TopHeight,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness,
                        KnuckleRadius = parameter.KnuckleRadius
                    };
                    break;
            }
            if (side != null)
            {
                // Top must be set here so that CalculateVolume on an elliptical, torispherical or
                // conical side dispatches to its top formula.
                side.Orientation = SideOrientation.Top;
            }
            return side;
        }

        /// <summary>
        /// Left and right builders store the width in Height; ASMET and conical pieces keep that
        /// value, while the DIN28011, DIN28013 and ASME elliptical kinds derive Height from
        /// Diameter instead. The horizontal formulas of elliptical and torispherical sides depend
        /// on Diameter and C, not on Height.
        /// </summary>
        private static BaseSide CreateLeftSide(TankParametersInfo parameter)
        {
            BaseSide side = null;
            switch ((SideShapes)parameter.LeftOrBottom)
            {
                case SideShapes.Dome:
                    side = new DomeSide()
                    {
                        Height = parameter.LeftWidth,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.Conical:
                    side = new ConicalSide()
                    {
                        Height = parameter.LeftWidth,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.DIN28011:
                    side = new DIN28011Side()
                    {
                        Height = parameter.LeftWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.DIN28013:
                    side = new DIN28013Side()
                    {
                        Height = parameter.LeftWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMEE:
                    side = new ASMEEllipticalSide()
                    {
                        Height = parameter.LeftWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMET:
                    side = new ASMETorisphericalSide()
                    {
                        Height = parameter.LeftWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness,
                        KnuckleRadius = parameter.KnuckleRadius
                    };
                    break;
            }
            if (side != null)
            {
                // With Left orientation, elliptical and torispherical sides use their horizontal
                // formula, because CalculateVolume sends every orientation other than Top and
                // Bottom there.
                side.Orientation = SideOrientation.Left;
            }
            return side;
        }

        /// <summary>
        /// This matches CreateLeftSide but reads RightOrTop and RightWidth and marks the piece as
        /// Right.
        /// </summary>
        private static BaseSide CreateRightSide(TankParametersInfo parameter)
        {
            BaseSide side = null;
            switch ((SideShapes)parameter.RightOrTop)
            {
                case SideShapes.Dome:
                    side = new DomeSide()
                    {
                        Height = parameter.RightWidth,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.Conical:
                    side = new ConicalSide()
                    {
                        Height = parameter.RightWidth,
                        Diameter = parameter.InnerDiameter
                    };
                    break;
                case SideShapes.DIN28011:
                    side = new DIN28011Side()
                    {
                        Height = parameter.RightWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.DIN28013:
                    side = new DIN28013Side()
                    {
                        Height = parameter.RightWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMEE:
                    side = new ASMEEllipticalSide()
                    {
                        Height = parameter.RightWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness
                    };
                    break;
                case SideShapes.ASMET:
                    side = new ASMETorisphericalSide()
                    {
                        Height = parameter.RightWidth,
                        Diameter = parameter.InnerDiameter,
                        WallThickness = parameter.WallThickness,
                        KnuckleRadius = parameter.KnuckleRadius
                    };
                    break;
            }
            if (side != null)
            {
                // Right, like Left, is neither Top nor Bottom, so it also selects the horizontal
                // formula in elliptical and torispherical sides.
                side.Orientation = SideOrientation.Right;
            }
            return side;
        }
        #endregion
    }
}
