/*
 * View model for a sphere-shaped tank that exposes each numeric setting as editable text and
 * copies valid input into the shared Parameter object. Each text setter stores the raw text and
 * passes it to ParseInput with a display format and limits from the current length, pressure or
 * density unit. It writes the parsed number into Parameter only when ParseInput succeeds, then
 * raises an asynchronous change notification. Changing the pressure unit converts the stored full
 * and zero pressures, and OnParameterChanged refills every text field from Parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Welbetor.IA.DRS.Datatypes.DataTypes;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public class SphereTankViewModel:TankViewModel
    {

        private string innerDiameter;
        public string InnerDiameter
        {
            get
            {
                return innerDiameter;
            }
            set
            {
                innerDiameter = value;
                double values = 0;
                // The field is passed by reference so ParseInput can replace the stored text. On
                // failure, Parameter keeps its previous InnerDiameter while the text remains as
                // entered or as ParseInput left it.
                if (this.ParseInput("InnerDiameter", ref innerDiameter, "F3", out values, Datatypes.DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), Datatypes.DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.InnerDiameter = values;
                }
                AsyncRaisePropertyChanged("InnerDiameter");
            }
        }


        public double BottomPoint
        {
            // Read-only pass-through with no text field, so this property neither edits nor
            // validates the value.
            get { return Parameter.BottomPoint; }
        }

       public string referencePoint;
       public string ReferencePoint
        {
            get
            {
                return referencePoint;
            }
            set
            {
                referencePoint = value;
                double values = 0;
                // Supplies an explicit range predicate that accepts values equal to either limit,
                // along with a true flag passed on to ParseInput.
                if (this.ParseInput("ReferencePoint", ref referencePoint, "F3", out values, Datatypes.DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1), Datatypes.DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1),(r,min_value,max_value)=>{return r>=min_value && r<=max_value;},true))
                {
                    Parameter.ReferencePoint = values;
                }
                AsyncRaisePropertyChanged("ReferencePoint");
            }
        }
        
        private string zeroPoint;
        public string ZeroPoint
        {
            get
            {
                return zeroPoint;
            }
            set
            {
                zeroPoint = value;
                double values;
                // Uses the same inclusive range predicate and limits as ReferencePoint.
                if (this.ParseInput("ZeroPoint", ref zeroPoint, "F3", out values, Datatypes.DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 1), Datatypes.DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 1), (r, min_value, max_value) => 
                {
                    return r >= min_value && r <= max_value; 
                }, true))
                {
                    Parameter.ZeroPoint = values;
                }
                AsyncRaisePropertyChanged("ZeroPoint");
            }
        }

        private string fullPoint;
        public string FullPoint
        {
            get
            {
                return fullPoint;
            }
            set
            {
                fullPoint = value;
                double values;
                if (this.ParseInput("FullPoint", ref fullPoint, "F3", out values, Datatypes.DataTypes.LengthUnitsExtension.GetMinValue(Parameter.LengthUnit, 0), Datatypes.DataTypes.LengthUnitsExtension.GetMaxValue(Parameter.LengthUnit, 0)))
                {
                    Parameter.FullPoint = values;
                }
                AsyncRaisePropertyChanged("FullPoint");
            }
        }
        private string fullPressure;
        public string FullPressure
        {
            get
            {
                return fullPressure;
            }
            set
            {
                fullPressure = value;
                double values;
                // The limits come from the selected pressure unit, so the selection must already
                // be set before this text is re-parsed.
                if (this.ParseInput("FullPressure", ref fullPressure, "F4", out values, Datatypes.DataTypes.PressureUnitsExtension.GetMinValue(SelectedPressureUnit.Value, 0), Datatypes.DataTypes.PressureUnitsExtension.GetMaxValue(SelectedPressureUnit.Value, 0)))
                {
                    Parameter.FullPressure = values;
                }
                AsyncRaisePropertyChanged("FullPressure");
            }
        }
        private string zeroPressure;
        public string ZeroPressure
        {
            get
            {
                return zeroPressure;
            }
            set
            {
                zeroPressure = value;
                double values;
                if (this.ParseInput("ZeroPressure", ref zeroPressure, "F4", out values, Datatypes.DataTypes.PressureUnitsExtension.GetMinValue(SelectedPressureUnit.Value, 0), Datatypes.DataTypes.PressureUnitsExtension.GetMaxValue(SelectedPressureUnit.Value, 0)))
                {
                    Parameter.ZeroPressure = values;
                }
                AsyncRaisePropertyChanged("ZeroPressure");
            }
        }

        public IList<PressureUnitOptionItem> PressureUnits
        {
            get
            {
                // The options depend on Parameter.UnitSystem.
                return PressureUnitOptions.GetItems(Parameter.UnitSystem);
            }
        }
        PressureUnitOptionItem selectedPressureUnit;

        public PressureUnitOptionItem SelectedPressureUnit
        {
            get
            {
                if (selectedPressureUnit == null)
                {
                    // Falls back to the first option for the current unit system when nothing has
                    // been selected yet.
                    selectedPressureUnit = PressureUnits.FirstOrDefault();
                }
                return selectedPressureUnit;
            }

            set
            {
                if (selectedPressureUnit != value)
                {
                    var oldValue = selectedPressureUnit;
                    selectedPressureUnit = value;

                    if (value != null)
                    {
                        // Parameter.PressureUnit and the selection are both updated before the
                        // pressure texts are reassigned, so those setters validate against the new
                        // unit's limits.
                        Parameter.PressureUnit = value.Value;
                        // Conversion happens only when switching from one unit to another, so a
                        // first selection after null leaves the pressures unchanged. Each value is
                        // read from Parameter in the old unit, converted, then passed through
                        // FullPressure and ZeroPressure to be re-parsed and stored.
                        if (selectedPressureUnit != null && oldValue != null)
                        {
                            FullPressure = PressureUnitsExtension
                                .FromOtherUnit(selectedPressureUnit.Value, Parameter.FullPressure, oldValue.Value).ToString();
                            ZeroPressure = PressureUnitsExtension
                                .FromOtherUnit(selectedPressureUnit.Value, Parameter.ZeroPressure, oldValue.Value).ToString();
                        }
                    }

                    AsyncRaisePropertyChanged("SelectedPressureUnit");
                }
            }
        }


        private string density;
        public string Density
        {
            get
            {
                return density;
            }
            set
            {
                density = value;
                double values;
                if (this.ParseInput("Density", ref density, "F3", out values, Datatypes.DataTypes.DensityUnitsExtension.GetMinValue(Parameter.DensityUnit, 0), Datatypes.DataTypes.DensityUnitsExtension.GetMaxValue(Parameter.DensityUnit, 0)))
                {
                    Parameter.Density = values;
                }
                AsyncRaisePropertyChanged("Density");
            }
        }


        protected override void OnParameterChanged()
        {
            if (Parameter != null)
            {
                // Each assignment goes through its setter, so every value is re-parsed and written
                // back into Parameter.
                InnerDiameter = Parameter.InnerDiameter.ToString();
                ReferencePoint = Parameter.ReferencePoint.ToString();
                ZeroPoint = Parameter.ZeroPoint.ToString();
                FullPoint = Parameter.FullPoint.ToString();
                PressureUnitOptionItem selectedPressuteItem = PressureUnits.FirstOrDefault(p => p.Value == Parameter.PressureUnit);
                // Sets the field directly so that no unit conversion runs, falling back to the
                // first option when Parameter's unit is not listed for its unit system. This must
                // come before the pressure assignments because their limits use the selected unit.
                selectedPressureUnit = selectedPressuteItem != null ? selectedPressuteItem : PressureUnits.FirstOrDefault();
                ZeroPressure = Parameter.ZeroPressure.ToString();
                FullPressure = Parameter.FullPressure.ToString();
                Density = Parameter.Density.ToString();
                // Raised explicitly because the direct field assignment above bypassed the
                // setter's notification.
                AsyncRaisePropertyChanged("SelectedPressureUnit");

            }
        }

    }
}
