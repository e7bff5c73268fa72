/*
 * Edits part of a TankParameters object as text: inner diameter, reference, zero and full points,
 * zero and full pressure, pressure unit and density. Each string setter keeps the raw text and
 * passes it by ref to ParseInput, along with a format and a minimum and maximum taken from the
 * current unit. The parsed double is written into Parameter only when ParseInput returns true, and
 * an asynchronous change notification is raised either way. OnParameterChanged runs in the other
 * direction, turning Parameter's doubles back into text through those same setters. Changing the
 * selected pressure unit converts the two stored pressures into the new unit.
 */
using System.Collections.Generic;
using System.Linq;
using DataTypes = Welbetor.IA.DRS.Datatypes.DataTypes;
using System.Windows;
using MessageResource = Welbetor.IA.DRS.UI.Resources.Strings;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class HorizontalCylinderTankViewModel : TankViewModel
    {
        string innerDiameter;
        public string referencePoint;
        string zeroPoint;
        string fullPoint;

        string fullPressure;
        string zeroPressure;

        private PressureUnitOptionItem selectedPressureUnit;

        string density;

        public string InnerDiameter
        {
            get { return innerDiameter; }
            set
            {
                innerDiameter = value;

                double val;
                if (this.ParseInput("InnerDiameter", ref innerDiameter, "F3", out val,
                DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.InnerDiameter = val;
                }
                AsyncRaisePropertyChanged("InnerDiameter");
            }
        }

        public double BottomPoint
        {
            get
            {
                return Parameter.BottomPoint;
            }
        }

        /// <summary>
        /// InnerDiameter and FullPoint use range set 0 and the default check. ReferencePoint and
        /// ZeroPoint instead take range set 1, an explicit inclusive test min &lt;= r &lt;= max,
        /// and a final true argument.
        /// </summary>
        public string ReferencePoint
        {
            get { return referencePoint; }
            set
            {
                referencePoint = value;

                double val;
                if (this.ParseInput("ReferencePoint", ref referencePoint, "F3", out val,
                DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1),
                DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1),
                (r, min_value, max_value) => { return r >= min_value && r <= max_value; }, true))
                {
                    Parameter.ReferencePoint = val;
                }
                AsyncRaisePropertyChanged("ReferencePoint");
            }
        }

        public string ZeroPoint
        {
            get { return zeroPoint; }
            set
            {
                zeroPoint = value;
                double val;
                if (this.ParseInput("ZeroPoint", ref zeroPoint, "F3", out val,
                DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1),
                DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1),
                (r, min_value, max_value) => { return r >= min_value && r <= max_value; }, true))
                {
                    Parameter.ZeroPoint = val;
                }
                AsyncRaisePropertyChanged("ZeroPoint");
            }
        }

        public string FullPoint
        {
            get { return fullPoint; }
            set
            {
                fullPoint = value;

                double val;
                if (this.ParseInput("FullPoint", ref fullPoint, "F3", out val,
                DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.FullPoint = val;
                }
                AsyncRaisePropertyChanged("FullPoint");
            }
        }

        /// <summary>
        /// The limits come from SelectedPressureUnit, so when the unit changes, the converted text
        /// is checked against the new unit's range.
        /// </summary>
        public string FullPressure
        {
            get { return fullPressure; }
            set
            {
                fullPressure = value;

                double val;
                if (this.ParseInput("FullPressure", ref fullPressure, "F4", out val,
                DataTypes.PressureUnitsExtension.GetMinValue(SelectedPressureUnit.Value, 0), DataTypes.PressureUnitsExtension.GetMaxValue(SelectedPressureUnit.Value, 0)))
                {
                    Parameter.FullPressure = val;
                }
                AsyncRaisePropertyChanged("FullPressure");
            }
        }

        public string ZeroPressure
        {
            get { return zeroPressure; }
            set
            {
                zeroPressure = value;

                double val;
                if (this.ParseInput("ZeroPressure", ref zeroPressure, "F4", out val,
                DataTypes.PressureUnitsExtension.GetMinValue(SelectedPressureUnit.Value, 0), DataTypes.PressureUnitsExtension.GetMaxValue(SelectedPressureUnit.Value, 0)))
                {
                    Parameter.ZeroPressure = val;
                }
                AsyncRaisePropertyChanged("ZeroPressure");
            }
        }

        /// <summary>
        /// Rebuilt from PressureUnitOptions for the current Parameter.UnitSystem on every read, so
        /// the offered units follow the unit system.
        /// </summary>
        public IList<PressureUnitOptionItem> PressureUnits
        {
            get { return PressureUnitOptions.GetItems(Parameter.UnitSystem); }
        }

        /// <summary>
        /// When no unit has been chosen yet, the getter falls back to the first offered item and
        /// keeps it.
        /// </summary>
        public PressureUnitOptionItem SelectedPressureUnit
        {
            get
            {
                if (selectedPressureUnit == null)
                {
                    selectedPressureUnit = PressureUnits.FirstOrDefault();
                }
                return selectedPressureUnit;
            }
            set
            {
                // Assigning the same item again does nothing and raises no notification.
                if (selectedPressureUnit != value)
                {
                    var oldSelected = selectedPressureUnit;
                    selectedPressureUnit = value;
                    // A null value clears the selection but leaves Parameter.PressureUnit and the
                    // pressures unchanged; the notification is still raised.
                    if (value != null)
                    {
                        // Parameter.PressureUnit is updated before the conversion. The converted
                        // values then re-enter the FullPressure and ZeroPressure setters, which
                        // validate them and write them back to Parameter.
                        Parameter.PressureUnit = value.Value;
                        // Conversion runs only when an earlier unit existed. On the first
                        // selection, the stored pressures are taken as already being in the new
                        // unit.
                        if (selectedPressureUnit != null && oldSelected != null)
                        {
                            FullPressure = DataTypes.PressureUnitsExtension.FromOtherUnit(selectedPressureUnit.Value, Parameter.FullPressure, oldSelected.Value).ToString();
                            ZeroPressure = DataTypes.PressureUnitsExtension.FromOtherUnit(selectedPressureUnit.Value, Parameter.ZeroPressure, oldSelected.Value).ToString();
                        }
                    }
                    AsyncRaisePropertyChanged("SelectedPressureUnit");
                }
            }
        }

        public string Density
        {
            get { return density; }
            set
            {
                density = value;

                double val;
                if (this.ParseInput("Density", ref density, "F3", out val,
                DataTypes.DensityUnitsExtension.GetMinValue(Parameter.DensityUnit, 0), DataTypes.DensityUnitsExtension.GetMaxValue(Parameter.DensityUnit, 0)))
                {
                    Parameter.Density = val;
                }
                AsyncRaisePropertyChanged("Density");
            }
        }

        protected override void OnParameterChanged()
        {
            // Does nothing when Parameter is null.
            if (Parameter != null)
            {
                InnerDiameter = Parameter.InnerDiameter.ToString();
                ReferencePoint = Parameter.ReferencePoint.ToString();
                ZeroPoint = Parameter.ZeroPoint.ToString();
                FullPoint = Parameter.FullPoint.ToString();
                // Assigned to the field, not the property, so no pressure conversion runs. It
                // falls back to the first offered unit when Parameter's unit is not offered. It
                // must be set before ZeroPressure and FullPressure, because their setters read
                // SelectedPressureUnit for their limits.
                selectedPressureUnit = PressureUnits.FirstOrDefault(p => { return p.Value == Parameter.PressureUnit; });
                if (selectedPressureUnit == null)
                {
                    selectedPressureUnit = PressureUnits.FirstOrDefault();
                }
                ZeroPressure = Parameter.ZeroPressure.ToString();
                FullPressure = Parameter.FullPressure.ToString();
                Density = Parameter.Density.ToString();
            }
        }
    }
}
