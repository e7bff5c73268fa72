using System.Runtime.Serialization;

namespace Welbetor.IA.DRS.Datatypes.Data
{
    /// <summary>
    /// This is the TankParametersInfo class.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class TankParametersInfo
    {
        /// <summary>
        /// Gets or sets the unit system.
        /// </summary>
        /// <value>The unit system.</value>
        [System.Runtime.Serialization.DataMember]
        public int UnitSystem { get; set; }
        /// <summary>
        /// Gets or sets the length unit.
        /// </summary>
        /// <value>The length unit.</value>
        [System.Runtime.Serialization.DataMember]
        public int LengthUnit { get; set; }
        /// <summary>
        /// Gets or sets the density unit.
        /// </summary>
        /// <value>The density unit.</value>
        [System.Runtime.Serialization.DataMember]
        public int DensityUnit { get; set; }
        /// <summary>
        /// Gets or sets the pressure unit.
        /// </summary>
        /// <value>The pressure unit.</value>
        [System.Runtime.Serialization.DataMember]
        public int PressureUnit { get; set; }
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        [System.Runtime.Serialization.DataMember]
        public int Mode { get; set; }
        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        /// <value>The body.</value>
        [System.Runtime.Serialization.DataMember]
        public int Body { get; set; }
        /// <summary>
        /// Gets or sets the bottom point.
        /// </summary>
        /// <value>The bottom point.</value>
        [System.Runtime.Serialization.DataMember]
        public double BottomPoint { get; set; }
        /// <summary>
        /// Gets or sets the reference point.
        /// </summary>
        /// <value>The reference point.</value>
        [System.Runtime.Serialization.DataMember]
        public double ReferencePoint { get; set; }
        /// <summary>
        /// Gets or sets the full point.
        /// </summary>
        /// <value>The full point.</value>
        [System.Runtime.Serialization.DataMember]
        public double FullPoint { get; set; }
        /// <summary>
        /// Gets or sets the zero point.
        /// </summary>
        /// <value>The zero point.</value>
        [System.Runtime.Serialization.DataMember]
        public double ZeroPoint { get; set; }
        /// <summary>
        /// Gets or sets the inner diameter.
        /// </summary>
        /// <value>The inner diameter.</value>
        [System.Runtime.Serialization.DataMember]
        public double InnerDiameter { get; set; }
        /// <summary>
        /// Gets or sets the left or bottom.
        /// </summary>
        /// <value>The left or bottom.</value>
        [System.Runtime.Serialization.DataMember]
        public int LeftOrBottom { get; set; }
        /// <summary>
        /// Gets or sets the right or top.
        /// </summary>
        /// <value>The right or top.</value>
        [System.Runtime.Serialization.DataMember]
        public int RightOrTop { get; set; }
        /// <summary>
        /// Gets or sets the full pressure.
        /// </summary>
        /// <value>The full pressure.</value>
        [System.Runtime.Serialization.DataMember]
        public double FullPressure { get; set; }
        /// <summary>
        /// Gets or sets the zero pressure.
        /// </summary>
        /// <value>The zero pressure.</value>
        [System.Runtime.Serialization.DataMember]
        public double ZeroPressure { get; set; }
        /// <summary>
        /// Gets or sets the height of the tap.
        /// </summary>
        /// <value>The height of the tap.</value>
        [System.Runtime.Serialization.DataMember]
        public double TapHeight { get; set; }
        /// <summary>
        /// Gets or sets the density.
        /// </summary>
        /// <value>The density.</value>
        [System.Runtime.Serialization.DataMember]
        public double Density { get; set; }
        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        [System.Runtime.Serialization.DataMember]
        public double Length { get; set; }
        /// <summary>
        /// Gets or sets the width of the left.
        /// </summary>
        /// <value>The width of the left.</value>
        [System.Runtime.Serialization.DataMember]
        public double LeftWidth { get; set; }
        /// <summary>
        /// Gets or sets the width of the right.
        /// </summary>
        /// <value>The width of the right.</value>
        [System.Runtime.Serialization.DataMember]
        public double RightWidth { get; set; }
        /// <summary>
        /// Gets or sets the height of the top.
        /// </summary>
        /// <value>The height of the top.</value>
        [System.Runtime.Serialization.DataMember]
        public double TopHeight { get; set; }
        /// <summary>
        /// Gets or sets the height of the bottom.
        /// </summary>
        /// <value>The height of the bottom.</value>
        [System.Runtime.Serialization.DataMember]
        public double BottomHeight { get; set; }
        /// <summary>
        /// Gets or sets the thickness of the wall.
        /// </summary>
        /// <value>The thickness of the wall.</value>
        [System.Runtime.Serialization.DataMember]
        public double WallThickness { get; set; }
        /// <summary>
        /// Gets or sets the knuckle radius.
        /// </summary>
        /// <value>The knuckle radius.</value>
        [System.Runtime.Serialization.DataMember]
        public double KnuckleRadius { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TankParametersInfo" /> class.
        /// </summary>
        public TankParametersInfo()
        {
            // Unit, mode and body fields are stored as plain ints so the contract does not depend
            // on the enums; 0 is the first member of UnitSystems, LengthUnits, DensityUnits,
            // PressureUnits, Modes and Bodies.
            UnitSystem = 0;
            LengthUnit = 0;
            DensityUnit = 0;
            PressureUnit = 0;
            Mode = 0;
            Body = 0;
            // The point defaults keep bottom below reference below zero below full (0.0 < 0.1 <
            // 0.2 < 0.8), so a fresh instance starts with ascending heights.
            BottomPoint = 0.0;
            ReferencePoint = 0.1;
            ZeroPoint = 0.2;
            FullPoint = 0.8;
            InnerDiameter = 0.5;
            // With default units a density of 1.0 is in g/cm3, the base unit of
            // DensityUnitsExtension.
            Density = 1.0;
            // Zero pressure stays below full pressure (1.0 < 2.0) so the default pressure span is
            // positive.
            ZeroPressure = 1.0;
            FullPressure = 2.0;
            // 0 here equals SideOrientation.None if these ints hold SideOrientation values.
            LeftOrBottom = 0;
            RightOrTop = 0;
            Length = 0.4;
            TopHeight = 0.3;
            BottomHeight = 0.3;
            LeftWidth = 0.3;
            RightWidth = 0.3;
            WallThickness = 0.01;
            KnuckleRadius = 0.1;
        }
    }
}
