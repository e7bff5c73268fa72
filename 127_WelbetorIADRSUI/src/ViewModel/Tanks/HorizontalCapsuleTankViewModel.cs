/*
 * Edits the geometry, pressure and density of a horizontal capsule tank as text fields bound to a
 * view. Each setter keeps the raw text, validates it with ParseInput against a format and bounds
 * chosen from Parameter's current units, copies the number into Parameter only when it passes, and
 * raises the change asynchronously. OnParameterChanged refills every field from Parameter,
 * changing the pressure unit converts both stored pressures into the new unit, and changing either
 * head shape re-reads knuckle radius and wall thickness.
 */
using Welbetor.IA.DRS.Datatypes.DataTypes;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DRS.UI.Resources;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class HorizontalCapsuleTankViewModel : TankViewModel
    {
        /// <summary>
        /// Like every text field here, it holds what was typed; when ParseInput rejects the text,
        /// Parameter keeps the previously accepted number.
        /// </summary>
        private string innerDiameter;

        /// <summary>
        /// get or set inner diameter
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string InnerDiameter
        {
            get { return innerDiameter; }

            set
            {
                innerDiameter = value;
                double numinput = 0;
                // The text is passed by ref, so ParseInput can replace what is stored; the bounds
                // come from the length unit with range selector 0, as for FullPoint and Length.
                if (this.ParseInput("InnerDiameter", ref innerDiameter, "F3", out numinput,
                    LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.InnerDiameter = numinput;
                }
                // Raised even when the input is rejected, so the view re-reads the stored text.
                AsyncRaisePropertyChanged("InnerDiameter");
            }
        }

        public double BottomPoint
        {
            // Read-only pass-through to Parameter, with no text field of its own.
            get { return Parameter.BottomPoint; }
        }

        public string referencePoint;

        /// <summary>
        /// get or set reference point
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string ReferencePoint
        {
            get { return referencePoint; }
            set
            {
                referencePoint = value;
                double numinput;
                // Reference and zero points use range selector 1 plus an explicit inclusive
                // min..max test and canEqualToMin, so entering exactly the unit's minimum is
                // accepted.
                if (this.ParseInput("ReferencePoint", ref referencePoint, "F3", out numinput,
                    LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1),
                    (r, min_value, max_value) => { return r >= min_value && r <= max_value; }, canEqualToMin: true
                        ))
                {
                    Parameter.ReferencePoint = numinput;
                }
                AsyncRaisePropertyChanged("ReferencePoint");
            }
        }

        private string zeroPoint;

        /// <summary>
        /// get or set zero point
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string ZeroPoint
        {
            get { return zeroPoint; }
            set
            {
                zeroPoint = value;
                double numinput;
                // Same inclusive check and range selector as ReferencePoint; the two points are
                // validated independently, with no check of one against the other.
                if (this.ParseInput("ZeroPoint", ref zeroPoint, "F3", out numinput, LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1),
                (r, min_value, max_value) => { return r >= min_value && r <= max_value; }, canEqualToMin: true))
                {
                    Parameter.ZeroPoint = numinput;
                }
                AsyncRaisePropertyChanged("ZeroPoint");
            }
        }

        private string fullPoint;

        /// <summary>
        /// get or set full point
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string FullPoint
        {
            get { return fullPoint; }

            set
            {
                fullPoint = value;
                double numinput;
                // FullPoint uses range selector 0 and ParseInput's default check, unlike
                // ZeroPoint, and nothing here compares it with ZeroPoint.
                if (this.ParseInput("FullPoint", ref fullPoint, "F3", out numinput,
                 LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.FullPoint = numinput;
                }
                AsyncRaisePropertyChanged("FullPoint");
            }
        }

        private string fullPressure;

        /// <summary>
        /// get or set full pressure
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string FullPressure
        {
            get { return fullPressure; }

            set
            {
                fullPressure = value;
                double numinput;
                // Pressures use four decimals and bounds from the selected pressure unit; reading
                // SelectedPressureUnit here picks the first available unit if none is chosen yet.
                if (this.ParseInput("FullPressure", ref fullPressure, "F4", out numinput,
                            PressureUnitsExtension.GetMinValue(SelectedPressureUnit.Value, 0), PressureUnitsExtension.GetMaxValue(SelectedPressureUnit.Value, 0)))
                {
                    Parameter.FullPressure = numinput;
                }

                AsyncRaisePropertyChanged("FullPressure");
            }
        }

        private string zeroPressure;

        /// <summary>
        /// get or set zero pressure
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string ZeroPressure
        {
            get { return zeroPressure; }

            set
            {
                zeroPressure = value;
                double numinput;
                // Validated alone with the same bounds as FullPressure; the two pressures are not
                // compared with each other.
                if (this.ParseInput("ZeroPressure", ref zeroPressure, "F4", out numinput,
                    PressureUnitsExtension.GetMinValue(SelectedPressureUnit.Value, 0), PressureUnitsExtension.GetMaxValue(SelectedPressureUnit.Value, 0)))
                {
                    Parameter.ZeroPressure = numinput;
                }
                AsyncRaisePropertyChanged("ZeroPressure");
            }
        }

        public IList<PressureUnitOptionItem> PressureUnits
        {
            get
            {
                // The options depend on Parameter.UnitSystem, so the list can differ after the
                // unit system changes.
                return PressureUnitOptions.GetItems(Parameter.UnitSystem);
            }
        }
        private PressureUnitOptionItem selectedPressureUnit;
        public PressureUnitOptionItem SelectedPressureUnit
        {
            get
            {
                // The first read falls back to the first offered unit; the setter is bypassed, so
                // Parameter.PressureUnit is not updated by this.
                if (selectedPressureUnit == null)
                {
                    selectedPressureUnit = this.PressureUnits.FirstOrDefault();
                }
                return selectedPressureUnit;
            }
            set
            {
                // Reselecting the same item does nothing: no conversion and no change event.
                if (selectedPressureUnit == value)
                    return;
                // The old unit is kept so the stored pressures can be converted out of it.
                var pressureUnit = selectedPressureUnit;
                // Assigned before the pressure setters run, so their bounds are taken from the new
                // unit.
                selectedPressureUnit = value;
                if (value != null)
                {
                    // Parameter.PressureUnit changes only for a non-null choice; selecting null
                    // just clears the field.
                    Parameter.PressureUnit = value.Value;
                    if (selectedPressureUnit != null && pressureUnit != null)
                    {
                        // Converted values go back through the text setters, so they are validated
                        // against the new unit's range and written to Parameter again; with no
                        // previous unit nothing is converted.
                        FullPressure = value.Value.FromOtherUnit(Parameter.FullPressure, pressureUnit.Value).ToString();
                        ZeroPressure = value.Value.FromOtherUnit(Parameter.ZeroPressure, pressureUnit.Value).ToString();
                    }
                }

                AsyncRaisePropertyChanged("SelectedPressureUnit");
            }
        }
        private string density;

        /// <summary>
        /// get or set density
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string Density
        {
            get { return density; }
            set
            {
                density = value;
                double numinput;
                // Density bounds follow Parameter.DensityUnit, not the pressure or length unit.
                if (this.ParseInput("Density", ref density, "F3", out numinput,
                    DensityUnitsExtension.GetMinValue(Parameter.DensityUnit, 0), DensityUnitsExtension.GetMaxValue(Parameter.DensityUnit, 0)))
                {
                    Parameter.Density = numinput;
                }
                AsyncRaisePropertyChanged("Density");
            }
        }
        private string length;

        /// <summary>
        /// get or set length
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string Length
        {
            get { return length; }
            set
            {
                length = value;
                double numinput;
                if (this.ParseInput("Length", ref length, "F3", out numinput, LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.Length = numinput;
                }
                AsyncRaisePropertyChanged("Length");
            }
        }
        private IList<SideShapeOptionItem> sideShapes;

        /// <summary>
        /// get shape lists, hide the flat shape
        /// </summary>
        public IList<SideShapeOptionItem> SideShapes
        {
            get
            {
                // The list is built once and reused. Conical is removed, so neither head can be set
                // to conical from this screen.
                if (sideShapes == null)
                {
                    List<SideShapeOptionItem> items = new List<SideShapeOptionItem>();
                    items.AddRange(SideShapeOptions.ItemSource);
                    // Find returns null when Conical is absent, and removing null from this list
                    // just returns false, so the list is left as it was.
                    items.Remove(items.Find(i => i.Value == Welbetor.IA.DRS.Datatypes.DataTypes.SideShapes.Conical));
                    sideShapes = items;
                }
                return sideShapes;
            }
        }

        /// <summary>
        /// Cached selection; null means it has not yet been matched against Parameter.
        /// </summary>
        private SideShapeOptionItem selectedRightShape;

        /// <summary>
        /// get or set selectedRightShape
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public SideShapeOptionItem SelectedRightShape
        {
            get
            {
                if (selectedRightShape == null)
                {
                    // Matched against Parameter.RightOrTop; if that shape is not offered, for
                    // example Conical, the result is null and the match is retried on every read.
                    selectedRightShape = this.SideShapes.FirstOrDefault(p => p.Value == Parameter.RightOrTop);
                }
                return selectedRightShape;
            }
            set
            {
                // A null selection is stored but leaves Parameter and the dependent fields
                // untouched.
                selectedRightShape = value;
                if (value != null)
                {
                    Parameter.RightOrTop = value.Value;
                    // Runs after RightOrTop is written, so the dependent values are read once
                    // Parameter holds the new shape.
                    this.OnHeadShapeChanged();
                }
                AsyncRaisePropertyChanged("SelectedRightShape");
            }
        }

        private SideShapeOptionItem selectedLeftShape;

        /// <summary>
        /// get or set selectedLeftShape
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public SideShapeOptionItem SelectedLeftShape
        {
            get
            {
                if (selectedLeftShape == null)
                {
                    // Same lazy match as the right head, against LeftOrBottom.
                    selectedLeftShape = this.SideShapes.FirstOrDefault(p => p.Value == Parameter.LeftOrBottom);
                }
                return selectedLeftShape;
            }
            set
            {
                selectedLeftShape = value;
                if (value != null)
                {
                    Parameter.LeftOrBottom = value.Value;
                    this.OnHeadShapeChanged();
                }
                AsyncRaisePropertyChanged("SelectedLeftShape");
            }
        }

        /// <summary>
        /// when Head Shape changed should refresh knuckleRadius and wallThickness
        /// </summary>
        private void OnHeadShapeChanged()
        {
            // Feeds Parameter's current values back through the setters, so the text shows what
            // Parameter holds and is validated again.
            KnuckleRadius = Parameter.KnuckleRadius.ToString();
            WallThickness = Parameter.WallThickness.ToString();
        }

        private string leftWidth;

        /// <summary>
        /// get or set leftWidth
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string LeftWidth
        {
            get { return leftWidth; }
            set
            {
                leftWidth = value;
                double numinput;
                // Head widths use range selector 1 without the inclusive predicate, unlike the
                // reference and zero points.
                if (this.ParseInput("LeftWidth", ref leftWidth, "F3", out numinput, LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1)))
                {
                    Parameter.LeftWidth = numinput;
                }
                AsyncRaisePropertyChanged("LeftWidth");
            }
        }

        private string rightWidth;

        /// <summary>
        /// get or set rightWidth
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string RightWidth
        {
            get { return rightWidth; }
            set
            {
                rightWidth = value;
                double numinput;
                if (this.ParseInput("RightWidth", ref rightWidth, "F3", out numinput, LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1), LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1)))
                {
                    Parameter.RightWidth = numinput;
                }
                AsyncRaisePropertyChanged("RightWidth");
            }
        }
        private string wallThickness;

        /// <summary>
        /// get or set wallThickness
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string WallThickness
        {
            get { return wallThickness; }
            set
            {
                wallThickness = value;
                double numinput;
                // No unit-based bounds here: the minimum is 0 and the maximum is passed as
                // double.NaN, for both wall thickness and knuckle radius.
                if (this.ParseInput("WallThickness", ref wallThickness, "F3", out numinput, 0, System.Double.NaN))
                {
                    Parameter.WallThickness = numinput;
                }
                AsyncRaisePropertyChanged("WallThickness");
            }
        }
        private string knuckleRadius;
        /// <summary>
        /// get or set knuckleRadius
        /// if set , Raises the PropertyChanged event
        /// </summary>
        public string KnuckleRadius
        {
            get { return knuckleRadius; }
            set
            {
                knuckleRadius = value;
                double numinput;
                if (this.ParseInput("KnuckleRadius", ref knuckleRadius, "F3", out numinput, 0, System.Double.NaN))
                {
                    Parameter.KnuckleRadius = numinput;
                }
                AsyncRaisePropertyChanged("KnuckleRadius");
            }
        }

        protected override void OnParameterChanged()
        {
            // Does nothing when Parameter is null, leaving the text fields as they were.
            if (Parameter != null)
            {
                //UI向程序数据初始化
                InnerDiameter = Parameter.InnerDiameter.ToString();
                ReferencePoint = Parameter.ReferencePoint.ToString();
                ZeroPoint = Parameter.ZeroPoint.ToString();
                FullPoint = Parameter.FullPoint.ToString();
                // The unit is chosen before the pressures are parsed so their bounds match
                // Parameter.PressureUnit; an unknown unit falls back to the first option.
                var unit = this.PressureUnits.FirstOrDefault(p => p.Value == Parameter.PressureUnit);
                // Assigned to the field, not the property, so no conversion runs: Parameter's
                // pressures are already in that unit.
                selectedPressureUnit = unit != null ? unit : this.PressureUnits.FirstOrDefault(); ;
                ZeroPressure = Parameter.ZeroPressure.ToString();
                FullPressure = Parameter.FullPressure.ToString();
                // Clearing both shapes makes their getters match again against the new Parameter
                // on the next read; the events make the view do that read.
                selectedLeftShape = null;
                selectedRightShape = null;
                AsyncRaisePropertyChanged("SelectedLeftShape");
                AsyncRaisePropertyChanged("SelectedRightShape");

                // Each assignment goes through the full setter, so values loaded from Parameter
                // are validated and written back into it like typed input.
                Density = Parameter.Density.ToString();
                Length = Parameter.Length.ToString();
                LeftWidth = Parameter.LeftWidth.ToString();
                RightWidth = Parameter.RightWidth.ToString();
                WallThickness = Parameter.WallThickness.ToString();
                KnuckleRadius = Parameter.KnuckleRadius.ToString();
            }
        }
    }
}
