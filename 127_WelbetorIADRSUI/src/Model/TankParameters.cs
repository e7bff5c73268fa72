/*
 * Holds one tank's configuration: unit choices, parameter mode, body shape, side shapes, and the
 * dimension, level, pressure and density values, with defaults set by the constructor. Only
 * UnitSystem, Mode and Body raise property-change notifications; the other properties are plain
 * auto-properties. CopyParameterData copies another instance in place. ConverToParameterInfo maps
 * the values to the TankParametersInfo data type, with enums as ints. ConvertToBytes and
 * ConvertFromBytes write and read a fixed binary layout. That layout carries no field names or
 * markers, so the writer and reader must list the fields in the same order and with the same
 * types.
 */
using System;

using WPF.MVVM.Componets;
using System.IO;
using DataTypes = Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;

namespace Welbetor.IA.DRS.UI.Model
{
    public class TankParameters : ObservableObject
    {
        #region Units
        private DataTypes.UnitSystems unitSystem;
        public DataTypes.UnitSystems UnitSystem { get { return unitSystem; } set { unitSystem = value; RaisePropertyChanged("UnitSystem"); } }

        public DataTypes.LengthUnits LengthUnit { get; set; }

        public DataTypes.DensityUnits DensityUnit { get; set; }

        public DataTypes.PressureUnits PressureUnit { get; set; }

        #endregion

        #region Modes
        private DataTypes.ParameterModes mode;
        public DataTypes.ParameterModes Mode { get { return mode; } set { mode = value; RaisePropertyChanged("Mode"); } }

        private DataTypes.BodyShapes body;
        public DataTypes.BodyShapes Body
        {
            get
            {
                return body;
            }
            set
            {
                body = value;
                // A horizontal capsule may not keep a conical end, so a Conical side is switched to
                // Dome here. This runs before the change notification so listeners see the
                // corrected sides.
                if (body == DataTypes.BodyShapes.HorizontalCapsule)
                {
                    if (LeftOrBottom == DataTypes.SideShapes.Conical)
                    {
                        LeftOrBottom = DataTypes.SideShapes.Dome;
                    }
                    if (RightOrTop == DataTypes.SideShapes.Conical)
                    {
                        RightOrTop = DataTypes.SideShapes.Dome;
                    }
                }
                RaisePropertyChanged("Body");
            }
        }
        #endregion

        #region Configurable fields
        /// <summary>
        /// Fixed at 0 and has no setter. ConverToParameterInfo exports it, but CopyParameterData
        /// and the byte layout leave it out since it never varies.
        /// </summary>
        public double BottomPoint { get { return 0; } }
        public double ReferencePoint { get; set; }

        public double FullPoint { get; set; }

        public double ZeroPoint { get; set; }

        public double InnerDiameter { get; set; }

        public DataTypes.SideShapes LeftOrBottom { get; set; }

        public DataTypes.SideShapes RightOrTop { get; set; }

        public double FullPressure { get; set; }

        public double ZeroPressure { get; set; }

        public double TapHeight { get; set; }

        public double Density { get; set; }
        public double Length { get; set; }

        public double LeftWidth { get; set; }

        public double RightWidth { get; set; }

        public double TopHeight { get; set; }

        public double BottomHeight { get; set; }

        public double WallThickness { get; set; }

        public double KnuckleRadius { get; set; }
        #endregion

        /// <summary>
        /// The numeric defaults sit alongside the unit choices m, g_cm3 and kPa set just above. For
        /// instance, ZeroPoint 0.2 lies below FullPoint 0.8, and ZeroPressure 1 lies below
        /// FullPressure 2.
        /// </summary>
        public TankParameters()
        {
            UnitSystem = DataTypes.UnitSystems.Unit1;
            LengthUnit = DataTypes.LengthUnits.m;
            DensityUnit = DataTypes.DensityUnits.g_cm3;
            PressureUnit = DataTypes.PressureUnits.kPa;

            Mode = DataTypes.ParameterModes.Mode1;
            // Body is set before the side shapes here, so the capsule correction does not apply.
            // Both sides are then set to Dome explicitly below.
            Body = DataTypes.BodyShapes.Sphere;
            ReferencePoint = 0.1;
            ZeroPoint = 0.2;
            FullPoint = 0.8;
            InnerDiameter = 0.5;
            Density = 1;
            ZeroPressure = 1;
            FullPressure = 2;
            LeftOrBottom = DataTypes.SideShapes.Dome;
            RightOrTop = DataTypes.SideShapes.Dome;

            Length = 0.4;
            TopHeight = 0.3;
            BottomHeight = 0.3;
            LeftWidth = 0.3;
            RightWidth = 0.3;
            WallThickness = 0.01;
            KnuckleRadius = 0.1;
        }

        /// <summary>
        /// Overwrites every stored field of this instance with those of parameter, in place, so
        /// existing references and bindings to this object keep pointing at it. parameter must not
        /// be null, or the first read throws NullReferenceException. Only UnitSystem, Mode and Body
        /// raise change notifications during the copy.
        /// </summary>
        public void CopyParameterData(TankParameters parameter)
        {
            UnitSystem = parameter.UnitSystem;
            LengthUnit = parameter.LengthUnit;
            DensityUnit = parameter.DensityUnit;
            PressureUnit = parameter.PressureUnit;

            Mode = parameter.Mode;
            // Body is copied before the sides, so the sides copied next overwrite any Dome that
            // the Body setter forced.
            Body = parameter.Body;
            ReferencePoint = parameter.ReferencePoint;
            ZeroPoint = parameter.ZeroPoint;
            FullPoint = parameter.FullPoint;
            InnerDiameter = parameter.InnerDiameter;
            Density = parameter.Density;
            ZeroPressure = parameter.ZeroPressure;
            FullPressure = parameter.FullPressure;
            LeftOrBottom = parameter.LeftOrBottom;
            RightOrTop = parameter.RightOrTop;

            Length = parameter.Length;
            TopHeight = parameter.TopHeight;
            BottomHeight = parameter.BottomHeight;
            LeftWidth = parameter.LeftWidth;
            RightWidth = parameter.RightWidth;
            WallThickness = parameter.WallThickness;
            KnuckleRadius = parameter.KnuckleRadius;
        }

        /// <summary>
        /// Each enum becomes its underlying int and the doubles pass through unchanged.
        /// BottomPoint, which the byte layout omits, is included here as 0.
        /// </summary>
        public static TankParametersInfo ConverToParameterInfo(TankParameters parameter)
        {
            return new TankParametersInfo()
            {
                UnitSystem = (int)parameter.UnitSystem,
                LengthUnit = (int)parameter.LengthUnit,
                DensityUnit = (int)parameter.DensityUnit,
                PressureUnit = (int)parameter.PressureUnit,

                Mode = (int)parameter.Mode,
                Body = (int)parameter.Body,
                ReferencePoint = parameter.ReferencePoint,
                BottomPoint = parameter.BottomPoint,
                ZeroPoint = parameter.ZeroPoint,
                FullPoint = parameter.FullPoint,
                InnerDiameter = parameter.InnerDiameter,
                Density = parameter.Density,
                ZeroPressure = parameter.ZeroPressure,
                FullPressure = parameter.FullPressure,
                LeftOrBottom = (int)parameter.LeftOrBottom,
                RightOrTop = (int)parameter.RightOrTop,
                Length = parameter.Length,
                TopHeight = parameter.TopHeight,
                BottomHeight = parameter.BottomHeight,
                LeftWidth = parameter.LeftWidth,
                RightWidth = parameter.RightWidth,
                WallThickness = parameter.WallThickness,
                KnuckleRadius = parameter.KnuckleRadius
            };

        }

        /// <summary>
        /// Writes a fixed 144-byte record in this order: the four unit enums, then Mode and Body,
        /// as Int32 (24 bytes); seven doubles from ReferencePoint to FullPressure (56); the two
        /// side shapes as Int32 (8); and seven doubles from Length to KnuckleRadius (56).
        /// ConvertFromBytes reads the same sequence, so a field added, removed or reordered here
        /// must change there too.
        /// </summary>
        public byte[] ConvertToBytes()
        {
            byte[] data = null;
            using (var ms = new MemoryStream())
            {
                var bw = new BinaryWriter(ms);
                bw.Write((Int32)UnitSystem);
                bw.Write((Int32)LengthUnit);
                bw.Write((Int32)DensityUnit);
                bw.Write((Int32)PressureUnit);

                bw.Write((Int32)Mode);
                bw.Write((Int32)Body);
                bw.Write(ReferencePoint);
                bw.Write(ZeroPoint);
                bw.Write(FullPoint);
                bw.Write(InnerDiameter);
                bw.Write(Density);
                bw.Write(ZeroPressure);
                bw.Write(FullPressure);
                bw.Write((Int32)LeftOrBottom);
                bw.Write((Int32)RightOrTop);

                bw.Write(Length);
                bw.Write(TopHeight);
                bw.Write(BottomHeight);
                bw.Write(LeftWidth);
                bw.Write(RightWidth);
                bw.Write(WallThickness);
                bw.Write(KnuckleRadius);
                bw.Flush();
                bw.Close();
                data = ms.GetBuffer();
                ms.Close();
            }
            return data;
        }

        /// <summary>
        /// Reads the record written by ConvertToBytes in the same order. On any failure it returns
        /// null instead of throwing, for example with a null array, or with fewer than 144 bytes so
        /// that a ReadInt32 or ReadDouble runs past the end of the stream. Callers must check for
        /// null.
        /// </summary>
        public static TankParameters ConvertFromBytes(byte[] data)
        {
            MemoryStream ms = null;
            BinaryReader reader = null;
            TankParameters parameters = new TankParameters();
            try
            {
                ms = new MemoryStream(data);
                reader = new BinaryReader(ms);

                // Enum.Parse on the numeric text accepts any Int32, so a number with no named
                // member is stored as is rather than rejected.
                parameters.UnitSystem = (DataTypes.UnitSystems)Enum.Parse(typeof(DataTypes.UnitSystems), reader.ReadInt32().ToString());
                parameters.LengthUnit = (DataTypes.LengthUnits)Enum.Parse(typeof(DataTypes.LengthUnits), reader.ReadInt32().ToString());
                parameters.DensityUnit = (DataTypes.DensityUnits)Enum.Parse(typeof(DataTypes.DensityUnits), reader.ReadInt32().ToString());
                parameters.PressureUnit = (DataTypes.PressureUnits)Enum.Parse(typeof(DataTypes.PressureUnits), reader.ReadInt32().ToString());

                parameters.Mode = (DataTypes.ParameterModes)Enum.Parse(typeof(DataTypes.ParameterModes), reader.ReadInt32().ToString());
                // Body is read before the side shapes, so the Dome correction in the Body setter
                // is overwritten by the two sides read further on.
                parameters.Body = (DataTypes.BodyShapes)Enum.Parse(typeof(DataTypes.BodyShapes), reader.ReadInt32().ToString());
                parameters.ReferencePoint = reader.ReadDouble();
                parameters.ZeroPoint = reader.ReadDouble();
                parameters.FullPoint = reader.ReadDouble();
                parameters.InnerDiameter = reader.ReadDouble();
                parameters.Density = reader.ReadDouble();
                parameters.ZeroPressure = reader.ReadDouble();
                parameters.FullPressure = reader.ReadDouble();
                parameters.LeftOrBottom = (DataTypes.SideShapes)Enum.Parse(typeof(DataTypes.SideShapes), reader.ReadInt32().ToString());
                parameters.RightOrTop = (DataTypes.SideShapes)Enum.Parse(typeof(DataTypes.SideShapes), reader.ReadInt32().ToString());

                parameters.Length = reader.ReadDouble();
                parameters.TopHeight = reader.ReadDouble();
                parameters.BottomHeight = reader.ReadDouble();
                parameters.LeftWidth = reader.ReadDouble();
                parameters.RightWidth = reader.ReadDouble();
                parameters.WallThickness = reader.ReadDouble();
                parameters.KnuckleRadius = reader.ReadDouble();
            }
            catch
            {
                // The partly filled instance is dropped, so no caller sees a mix of read values
                // and constructor defaults.
                parameters = null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                if (ms != null)
                    ms.Close();
            }
            return parameters;
        }

    }
}
