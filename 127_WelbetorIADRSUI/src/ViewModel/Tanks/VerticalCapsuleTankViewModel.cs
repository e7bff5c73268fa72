/*
 * Backs the text fields of a vertical capsule tank: diameter, level points, pressures, density,
 * length, head shapes, heights, wall thickness and knuckle radius. Each text setter keeps the raw
 * text and validates it with ParseInput against limits that depend on the unit. It writes to the
 * shared Parameter only when parsing succeeds, then raises a change notification through the
 * base's dispatcher-aware helper. Changing the pressure unit converts both stored pressures into
 * the new unit. Changing either head shape reloads knuckle radius and wall thickness from
 * Parameter. OnParameterChanged refills every field from Parameter in an order chosen to avoid
 * unit conversion.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.Model;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class VerticalCapsuleTankViewModel : TankViewModel
    {
        private string innerDiameter;
        public string InnerDiameter
        {
            get { return innerDiameter; }
            set
            {
                // The raw text is stored before parsing, so an invalid entry stays visible while
                // Parameter keeps its last valid value. The ref argument lets ParseInput rewrite
                // the stored text.
                innerDiameter = value;
                double newValue;
                if (this.ParseInput(nameof(InnerDiameter), ref innerDiameter, "F3", out newValue, Parameter.LengthUnit.GetMinValue(0), Parameter.LengthUnit.GetMaxValue(0)))
                {
                    Parameter.InnerDiameter = newValue;
                }
                // This call posts through the static Dispatcher when one is set; otherwise it
                // raises the notification immediately.
                AsyncRaisePropertyChanged(nameof(InnerDiameter));
            }
        }

        /// <summary>
        /// BottomPoint is read straight from Parameter, and no notification for it is raised in
        /// this class.
        /// </summary>
        public double BottomPoint => Parameter.BottomPoint;

        public string referencePoint;
        public string ReferencePoint
        {
            get { return referencePoint; }
            set
            {
                referencePoint = value;
                double newValue;
                // ReferencePoint uses the index-1 length limits with an inclusive range check and
                // a trailing true flag, unlike InnerDiameter's call.
                if (this.ParseInput(nameof(ReferencePoint), ref referencePoint, "F3", out newValue, Parameter.LengthUnit.GetMinValue(1), Parameter.LengthUnit.GetMaxValue(1), (r, min_value, max_value) => (r >= min_value && r <= max_value), true))
                {
                    Parameter.ReferencePoint = newValue;
                }
                AsyncRaisePropertyChanged(nameof(ReferencePoint));
            }
        }

        private string zeroPoint;
        public string ZeroPoint
        {
            get { return zeroPoint; }
            set
            {
                zeroPoint = value;
                double newValue;
                if (this.ParseInput(nameof(ZeroPoint), ref zeroPoint, "F3", out newValue, Parameter.LengthUnit.GetMinValue(1), Parameter.LengthUnit.GetMaxValue(1), (r, min_value, max_value) => (r >= min_value && r <= max_value), true))
                {
                    Parameter.ZeroPoint = newValue;
                }
                AsyncRaisePropertyChanged(nameof(ZeroPoint));
            }
        }

        private string fullPoint;
        public string FullPoint
        {
            get { return fullPoint; }
            set
            {
                fullPoint = value;
                double newValue;
                // FullPoint uses the same index-0 length limits as InnerDiameter, without a custom
                // range check.
                if (this.ParseInput(nameof(FullPoint), ref fullPoint, "F3", out newValue, Parameter.LengthUnit.GetMinValue(0), Parameter.LengthUnit.GetMaxValue(0)))
                {
                    Parameter.FullPoint = newValue;
                }
                AsyncRaisePropertyChanged(nameof(FullPoint));
            }
        }

        private string fullPressure;
        public string FullPressure
        {
            get { return fullPressure; }
            set
            {
                fullPressure = value;
                double newValue;
                // The pressure limits come from the selected pressure unit, not from LengthUnit.
                // The F4 format differs from the F3 used by the length fields.
                if (this.ParseInput(nameof(FullPressure), ref fullPressure, "F4", out newValue, SelectedPressureUnit.Value.GetMinValue(0), SelectedPressureUnit.Value.GetMaxValue(0)))
                {
                    Parameter.FullPressure = newValue;
                }
                AsyncRaisePropertyChanged(nameof(FullPressure));
            }
        }

        private string zeroPressure;
        public string ZeroPressure
        {
            get { return zeroPressure; }
            set
            {
                zeroPressure = value;
                double newValue;
                if (this.ParseInput(nameof(ZeroPressure), ref zeroPressure, "F4", out newValue, SelectedPressureUnit.Value.GetMinValue(0), SelectedPressureUnit.Value.GetMaxValue(0)))
                {
                    Parameter.ZeroPressure = newValue;
                }
                AsyncRaisePropertyChanged(nameof(ZeroPressure));
            }
        }

        public IList<PressureUnitOptionItem> PressureUnits => PressureUnitOptions.GetItems(Parameter.UnitSystem);

        private PressureUnitOptionItem selectedPressureUnit;
        public PressureUnitOptionItem SelectedPressureUnit
        {
            get
            {
                if (selectedPressureUnit == null)
                {
                    // When nothing is selected, the first unit offered for Parameter.UnitSystem is
                    // chosen lazily.
                    selectedPressureUnit = PressureUnits.FirstOrDefault();
                }
                return selectedPressureUnit;
            }
            set
            {
                if (selectedPressureUnit != value)
                {
                    // The previous unit is kept so the stored pressures can be converted from it.
                    var oldValue = selectedPressureUnit;
                    // The field is assigned before the pressure setters run below. Their
                    // ParseInput calls therefore use the new unit's limits.
                    selectedPressureUnit = value;
                    if (value != null)
                    {
                        Parameter.PressureUnit = value.Value;

                        // Conversion happens only when switching from one unit to another. A first
                        // selection from null just records the unit.
                        if (selectedPressureUnit != null && oldValue != null)
                        {
                            // Parameter.FullPressure still holds the value in the old unit. That
                            // value is converted to the new unit, and its text is fed back through
                            // the FullPressure setter, which parses it and stores the converted
                            // number.
                            FullPressure = PressureUnitsExtension.FromOtherUnit(selectedPressureUnit.Value, Parameter.FullPressure, oldValue.Value).ToString();
                            ZeroPressure = PressureUnitsExtension.FromOtherUnit(selectedPressureUnit.Value, Parameter.ZeroPressure, oldValue.Value).ToString();
                        }
                    }

                    // The notification is raised only when the selection actually changes.
                    AsyncRaisePropertyChanged(nameof(SelectedPressureUnit));
                }
            }
        }

        private string density;
        public string Density
        {
            get { return density; }
            set
            {
                density = value;
                double newValue;
                if (this.ParseInput(nameof(Density), ref density, "F3", out newValue, Parameter.DensityUnit.GetMinValue(0), Parameter.DensityUnit.GetMaxValue(0)))
                {
                    Parameter.Density = newValue;
                }
                AsyncRaisePropertyChanged(nameof(Density));
            }
        }

        private string length;
        public string Length
        {
            get { return length; }
            set
            {
                length = value;
                double newValue;
                if (this.ParseInput(nameof(Length), ref length, "F3", out newValue, Parameter.LengthUnit.GetMinValue(0), Parameter.LengthUnit.GetMaxValue(0)))
                {
                    Parameter.Length = newValue;
                }
                AsyncRaisePropertyChanged(nameof(Length));
            }
        }

        public IList<SideShapeOptionItem> SideShapes => SideShapeOptions.ItemSource;

        private SideShapeOptionItem selectedTopShape;
        public SideShapeOptionItem SelectedTopShape
        {
            get
            {
                if (selectedTopShape == null)
                {
                    // The getter lazily matches Parameter.RightOrTop. It stays null if no option
                    // has that value.
                    selectedTopShape = SideShapes.FirstOrDefault(p => p.Value == Parameter.RightOrTop);
                }
                return selectedTopShape;
            }
            set
            {
                // Unlike the pressure unit, there is no equality check here. Reassigning the same
                // shape still writes to Parameter and reloads the dependent fields.
                selectedTopShape = value;
                if (value != null)
                {
                    Parameter.RightOrTop = value.Value;
                    OnHeadShapeChanged();
                }
                AsyncRaisePropertyChanged(nameof(SelectedTopShape));
            }
        }

        private SideShapeOptionItem selectedBottomShape;
        public SideShapeOptionItem SelectedBottomShape
        {
            get
            {
                if (selectedBottomShape == null)
                {
                    selectedBottomShape = SideShapes.FirstOrDefault(p => p.Value == Parameter.LeftOrBottom);
                }
                return selectedBottomShape;
            }
            set
            {
                selectedBottomShape = value;
                if (value != null)
                {
                    Parameter.LeftOrBottom = value.Value;
                    OnHeadShapeChanged();
                }
                
                AsyncRaisePropertyChanged(nameof(SelectedBottomShape));
            }
        }

        /// <summary>
        /// Pushes Parameter's current knuckle radius and wall thickness back through their setters,
        /// so the text boxes match Parameter after a head-shape change.
        /// </summary>
        private void OnHeadShapeChanged()
        {
            KnuckleRadius = Parameter.KnuckleRadius.ToString();
            WallThickness = Parameter.WallThickness.ToString();
        }

        private string topHeight;
        public string TopHeight
        {
            get { return topHeight; }
            set
            {
                topHeight = value;
                double newValue;
                // Both head heights use the index-1 length limits with no custom range check.
                if (this.ParseInput(nameof(TopHeight), ref topHeight, "F3", out newValue, Parameter.LengthUnit.GetMinValue(1), Parameter.LengthUnit.GetMaxValue(1)))
                {
                    Parameter.TopHeight = newValue;
                }
                AsyncRaisePropertyChanged(nameof(TopHeight));
            }
        }

        private string bottomHeight;
        public string BottomHeight
        {
            get { return bottomHeight; }
            set
            {
                bottomHeight = value;
                double newValue;
                if (this.ParseInput(nameof(BottomHeight), ref bottomHeight, "F3", out newValue, Parameter.LengthUnit.GetMinValue(1), Parameter.LengthUnit.GetMaxValue(1)))
                {
                    Parameter.BottomHeight = newValue;
                }
                AsyncRaisePropertyChanged(nameof(BottomHeight));
            }
        }

        private string wallThickness;
        public string WallThickness
        {
            get { return wallThickness; }
            set
            {
                wallThickness = value;
                double newValue;
                // The limits are the fixed values 0.0 and double.NaN rather than ones taken from
                // LengthUnit. Knuckle radius uses the same pair.
                if (this.ParseInput(nameof(WallThickness), ref wallThickness, "F3", out newValue, 0.0, double.NaN))
                {
                    Parameter.WallThickness = newValue;
                }
                AsyncRaisePropertyChanged(nameof(WallThickness));
            }
        }

        private string knuckleRadius;
        public string KnuckleRadius
        {
            get { return knuckleRadius; }
            set
            {
                knuckleRadius = value;
                double newValue;
                if (this.ParseInput(nameof(KnuckleRadius), ref knuckleRadius, "F3", out newValue, 0.0, double.NaN))
                {
                    Parameter.KnuckleRadius = newValue;
                }
                AsyncRaisePropertyChanged(nameof(KnuckleRadius));
            }
        }

        /// <summary>
        /// This method is reached through the base's RaiseParameterChanced and repopulates every
        /// text field from Parameter. Each field is assigned through its setter, so the values are
        /// validated again and notifications are raised.
        /// </summary>
        protected override void OnParameterChanged()
        {
            if (Parameter != null)
            {
                InnerDiameter = Parameter.InnerDiameter.ToString();
                ReferencePoint = Parameter.ReferencePoint.ToString();
                ZeroPoint = Parameter.ZeroPoint.ToString();
                FullPoint = Parameter.FullPoint.ToString();
                // The field is set directly, not through the property, so no pressure conversion
                // runs. If Parameter's unit is not offered, the first unit is used. This must come
                // before the pressure setters so they validate against this unit.
                selectedPressureUnit = PressureUnits.FirstOrDefault(p => p.Value == Parameter.PressureUnit) ?? PressureUnits.FirstOrDefault();
                ZeroPressure = Parameter.ZeroPressure.ToString();
                FullPressure = Parameter.FullPressure.ToString();
                // Clearing both fields makes the lazy getters match Parameter's shapes again on
                // the next read, which the notifications below prompt. Writing the fields directly
                // also avoids OnHeadShapeChanged.
                selectedTopShape = null;
                selectedBottomShape = null;
                AsyncRaisePropertyChanged(nameof(SelectedTopShape));
                AsyncRaisePropertyChanged(nameof(SelectedBottomShape));
                Density = Parameter.Density.ToString();
                Length = Parameter.Length.ToString();
                TopHeight = Parameter.TopHeight.ToString();
                BottomHeight = Parameter.BottomHeight.ToString();
                // These two are assigned last, straight from Parameter, so their text matches the
                // stored values.
                WallThickness = Parameter.WallThickness.ToString();
                KnuckleRadius = Parameter.KnuckleRadius.ToString();
            }
        }
    }
}
