/*
 * Holds the data for a loop-check screen, where a fixed current from 2.4 mA to 21.6 mA is output.
 * It keeps a title, fixed axis bounds of -10 to 110, a label chosen by function id, numeric value
 * slots, and four string-to-string lookup tables. The constructor creates the four tables, stores
 * the function id, and then calls CreateVariableList to fill them. Function id 9 selects the
 * primary-variable set, with AO_1 names and primary_variable_code. Any other id selects the
 * secondary set, with AO_2 names and secondary_variable_code. Both sets use the same keys, so a
 * lookup by key works for either id.
 */
using Welbetor.Dtm.QualeNor;
using System.Collections.Generic;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor._376002
{
    public class LoopTestDataModel
    {
        /// <summary>
        /// The tables must exist before CreateVariableList runs, because it adds to the fields
        /// directly. If CreateVariableList is overridden in a derived class, the override runs
        /// here, before that class's own constructor body.
        /// </summary>
        public LoopTestDataModel(int _functionId)
        {
            titleLoopTest = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
            processVariableLabel1 = "Primary Variable (PV)";
            processVariableLabel2 = "Secondary Variable (SV)";
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string> ();
            // This overwrites the field's initial 9, so ProcessVariableLabel follows the argument
            // and not the default.
            functionId = _functionId;
            // The method branches on its parameter, which here has the same value as the field.
            CreateVariableList(functionId);
        }

        /// <summary>
        /// The bounds -10 and 110 match the -10% to 110% range in the title. Their setters are
        /// private and not called in this class, so they keep these values.
        /// </summary>
        private double minAxisAO = -10;
        public double MinAxis
        {
            get
            {
                return minAxisAO;
            }
            private set
            {
                minAxisAO = value;
            }
        }

        private double maxAxisAO = 110;
        public double MaxAxis
        {
            get
            {
                return maxAxisAO;
            }
            private set
            {
                maxAxisAO = value;
            }
        }



        private string titleLoopTest;
        public string Title
        {
            get
            {
                return titleLoopTest;
            }
            private set
            {
                titleLoopTest = value;
            }
        }
        /// <summary>
        /// Not set in this class; it stays null until a caller assigns it.
        /// </summary>
        private ImageSource deviceImage;

        public ImageSource DeviceImage
        {
            get
            {
                return deviceImage;
            }
            set
            {
                this.deviceImage = value;
            }
        }
		
        /// <summary>
        /// The value 9 is the only one treated as primary, both here and in CreateVariableList;
        /// every other value, including 0 or negatives, counts as secondary.
        /// </summary>
        int functionId = 9;
        private string processVariableLabel1;
        private string processVariableLabel2;

        public string ProcessVariableLabel
        {
            get
            {
                // Example: an id of 9 returns "Primary Variable (PV)", and an id of 10 returns
                // "Secondary Variable (SV)".
                if (9 == functionId)
                {
                    return processVariableLabel1;
                }
                else
                {
                    return processVariableLabel2;
                }
            }            
        }

        /// <summary>
        /// These value slots are plain storage. Nothing here checks them against MinAxis or
        /// MaxAxis.
        /// </summary>
        private double primaryValue;

        public double PrimaryValue
        {
            get { return primaryValue; }
            set { primaryValue = value; }
        }
        private double primaryValueUnit;

        public double PrimaryValueUnit
        {
            get { return primaryValueUnit; }
            set { primaryValueUnit = value; }
        }

        private double analogOutputValue;

        public double AnalogOutputValue
        {
            get { return analogOutputValue; }
            set { analogOutputValue = value; }
        }
        private double analogOutputValueUnit;

        public double AnalogOutputValueUnit
        {
            get { return analogOutputValueUnit; }
            set { analogOutputValueUnit = value; }
        }

        /// <summary>
        /// Maps a key to a unit name, plus "variable_code" and, for non-9 ids only,
        /// "CONFIG_AT_SHIP_io_type". Most entries map an "_unit" key to an "_digital_unit" name,
        /// but "relative_dens_unit" maps to itself.
        /// </summary>
        private Dictionary<string, string> preReadVariable;
        public Dictionary<string, string> PreReadVariable
        {
            get { return preReadVariable; }
            set { preReadVariable = value; }
        }

        /// <summary>
        /// Maps each key ending in "_value" to a name ending in "_digital_value". The entries are
        /// the same for either function id.
        /// </summary>
        private Dictionary<string, string> dictPVValue;
        public Dictionary<string, string> DictPVValue
        {
            get
            {
                return this.dictPVValue;
            }

            // Assigning a new table replaces the one filled by CreateVariableList, and the list is
            // not run again. The same holds for the other dictionary setters.
            set
            {
                this.dictPVValue = value;
            }
        }

        /// <summary>
        /// Holds the single key "percent_range", mapped to AO_1_out_percent for id 9 and
        /// AO_2_out_percent otherwise.
        /// </summary>
        private Dictionary<string, string> dictPVPercent;
        public Dictionary<string, string> DictPVPercent
        {
            get
            {
                return this.dictPVPercent;
            }
            set
            {
                this.dictPVPercent = value;
            }
        }

        /// <summary>
        /// Holds the single key "analog_output_value", mapped to AO_1_out_current for id 9 and
        /// AO_2_out_current otherwise.
        /// </summary>
        private Dictionary<string, string> dictAOValue;
        public Dictionary<string, string> DictAOValue
        {
            get
            {
                return this.dictAOValue;
            }
            set
            {
                this.dictAOValue = value;
            }
        }

        /// <summary>
        /// Fills the four tables that the constructor created. Dictionary.Add throws
        /// ArgumentException on a duplicate key, so a second call on the same instance throws at
        /// its first Add. The tables must be non-null when it is called.
        /// </summary>
        public virtual void CreateVariableList(int functionId)
        {
            // The two branches add the same keys in the same order. Only the values for
            // percent_range, analog_output_value and variable_code differ.
            if (9 == functionId)
            {
                //add PV based on selected of unit
                dictPVValue.Add("mass_flow_value", "mass_flow_digital_value");
                dictPVValue.Add("density_value", "density_digital_value");
                dictPVValue.Add("temperature_value", "temperature_digital_value");
                dictPVValue.Add("pressure_value", "pressure_digital_value");
                dictPVValue.Add("volume_flow_value", "volume_flow_digital_value");
                dictPVValue.Add("reference_density_value", "reference_density_digital_value");
                dictPVValue.Add("relative_density_value", "relative_density_digital_value");
                dictPVValue.Add("corrected_vol_flow_value", "corrected_vol_flow_digital_value");
                dictPVValue.Add("calorific_val_value", "calorific_val_digital_value");
                dictPVValue.Add("concentration_value", "concentration_digital_value");
                dictPVValue.Add("net_mass_flow1_value", "net_mass_flow1_digital_value");
                dictPVValue.Add("net_mass_flow2_value", "net_mass_flow2_digital_value");
                dictPVValue.Add("net_vol_flow1_value", "net_vol_flow1_digital_value");
                dictPVValue.Add("net_vol_flow2_value", "net_vol_flow2_digital_value");
                dictPVValue.Add("net_corr_vol_flow_value", "net_corr_vol_flow_digital_value");
                dictPVValue.Add("viscosity_value", "viscosity_digital_value");
                dictPVValue.Add("velocity_value", "velocity_digital_value");
                dictPVValue.Add("totalizer1_value", "totalizer1_digital_value");
                dictPVValue.Add("totalizer2_value", "totalizer2_digital_value");
                dictPVValue.Add("totalizer3_value", "totalizer3_digital_value");
                dictPVValue.Add("totalizer4_value", "totalizer4_digital_value");
                dictPVValue.Add("totalizer5_value", "totalizer5_digital_value");
                dictPVValue.Add("totalizer6_value", "totalizer6_digital_value");
                dictPVValue.Add("batch_value", "batch_digital_value");
                //addPV %
                dictPVPercent.Add("percent_range", "AO_1_out_percent");
                //add AO
                dictAOValue.Add("analog_output_value", "AO_1_out_current");
                //add variable pre-reading, for combo with selected name, thats use for X axis title                
                preReadVariable.Add("mass_flow_unit", "mass_flow_digital_unit");
                preReadVariable.Add("density_unit", "density_digital_unit");
                preReadVariable.Add("temperature_unit", "temperature_digital_unit");
                preReadVariable.Add("pressure_unit", "pressure_digital_unit");
                preReadVariable.Add("volume_flow_unit", "volume_flow_digital_unit");
                preReadVariable.Add("relative_dens_unit", "relative_dens_unit");
                preReadVariable.Add("corrected_vol_flow_unit", "corrected_vol_flow_digital_unit");
                preReadVariable.Add("calorific_val_unit", "calorific_val_digital_unit");
                preReadVariable.Add("conc_out_unit_set_unit", "conc_out_unit_set_digital_unit");
                preReadVariable.Add("net_mass_flow1_unit", "net_mass_flow1_digital_unit");
                preReadVariable.Add("net_mass_flow2_unit", "net_mass_flow2_digital_unit");
                preReadVariable.Add("net_vol_flow1_unit", "net_vol_flow1_digital_unit");
                preReadVariable.Add("net_vol_flow2_unit", "net_vol_flow2_digital_unit");
                preReadVariable.Add("net_corr_vol_flow_unit", "net_corr_vol_flow_digital_unit");
                preReadVariable.Add("viscosity_unit", "viscosity_digital_unit");
                preReadVariable.Add("velocity_unit", "velocity_digital_unit");
                preReadVariable.Add("totalizer1_unit", "totalizer1_digital_unit");
                preReadVariable.Add("totalizer2_unit", "totalizer2_digital_unit");
                preReadVariable.Add("totalizer3_unit", "totalizer3_digital_unit");
                preReadVariable.Add("totalizer4_unit", "totalizer4_digital_unit");
                preReadVariable.Add("totalizer5_unit", "totalizer5_digital_unit");
                preReadVariable.Add("totalizer6_unit", "totalizer6_digital_unit");
                preReadVariable.Add("batch_unit", "batch_digital_unit");
                preReadVariable.Add("variable_code", "primary_variable_code");
                // Returning here skips the shared Add after the if/else. For id 9, the table
                // therefore has no "CONFIG_AT_SHIP_io_type" entry.
                return;
            }
            else
            {
                //add PV based on selected of unit
                dictPVValue.Add("mass_flow_value", "mass_flow_digital_value");
                dictPVValue.Add("density_value", "density_digital_value");
                dictPVValue.Add("temperature_value", "temperature_digital_value");
                dictPVValue.Add("pressure_value", "pressure_digital_value");
                dictPVValue.Add("volume_flow_value", "volume_flow_digital_value");
                dictPVValue.Add("reference_density_value", "reference_density_digital_value");
                dictPVValue.Add("relative_density_value", "relative_density_digital_value");
                dictPVValue.Add("corrected_vol_flow_value", "corrected_vol_flow_digital_value");
                dictPVValue.Add("calorific_val_value", "calorific_val_digital_value");
                dictPVValue.Add("concentration_value", "concentration_digital_value");
                dictPVValue.Add("net_mass_flow1_value", "net_mass_flow1_digital_value");
                dictPVValue.Add("net_mass_flow2_value", "net_mass_flow2_digital_value");
                dictPVValue.Add("net_vol_flow1_value", "net_vol_flow1_digital_value");
                dictPVValue.Add("net_vol_flow2_value", "net_vol_flow2_digital_value");
                dictPVValue.Add("net_corr_vol_flow_value", "net_corr_vol_flow_digital_value");
                dictPVValue.Add("viscosity_value", "viscosity_digital_value");
                dictPVValue.Add("velocity_value", "velocity_digital_value");
                dictPVValue.Add("totalizer1_value", "totalizer1_digital_value");
                dictPVValue.Add("totalizer2_value", "totalizer2_digital_value");
                dictPVValue.Add("totalizer3_value", "totalizer3_digital_value");
                dictPVValue.Add("totalizer4_value", "totalizer4_digital_value");
                dictPVValue.Add("totalizer5_value", "totalizer5_digital_value");
                dictPVValue.Add("totalizer6_value", "totalizer6_digital_value");
                dictPVValue.Add("batch_value", "batch_digital_value");
                //addPV %
                dictPVPercent.Add("percent_range", "AO_2_out_percent");
                //add AO
                dictAOValue.Add("analog_output_value", "AO_2_out_current");
                //add variable pre-reading, for combo with selected name, thats use for X axis title                
                preReadVariable.Add("mass_flow_unit", "mass_flow_digital_unit");
                preReadVariable.Add("density_unit", "density_digital_unit");
                preReadVariable.Add("temperature_unit", "temperature_digital_unit");
                preReadVariable.Add("pressure_unit", "pressure_digital_unit");
                preReadVariable.Add("volume_flow_unit", "volume_flow_digital_unit");
                preReadVariable.Add("relative_dens_unit", "relative_dens_unit");
                preReadVariable.Add("corrected_vol_flow_unit", "corrected_vol_flow_digital_unit");
                preReadVariable.Add("calorific_val_unit", "calorific_val_digital_unit");
                preReadVariable.Add("conc_out_unit_set_unit", "conc_out_unit_set_digital_unit");
                preReadVariable.Add("net_mass_flow1_unit", "net_mass_flow1_digital_unit");
                preReadVariable.Add("net_mass_flow2_unit", "net_mass_flow2_digital_unit");
                preReadVariable.Add("net_vol_flow1_unit", "net_vol_flow1_digital_unit");
                preReadVariable.Add("net_vol_flow2_unit", "net_vol_flow2_digital_unit");
                preReadVariable.Add("net_corr_vol_flow_unit", "net_corr_vol_flow_digital_unit");
                preReadVariable.Add("viscosity_unit", "viscosity_digital_unit");
                preReadVariable.Add("velocity_unit", "velocity_digital_unit");
                preReadVariable.Add("totalizer1_unit", "totalizer1_digital_unit");
                preReadVariable.Add("totalizer2_unit", "totalizer2_digital_unit");
                preReadVariable.Add("totalizer3_unit", "totalizer3_digital_unit");
                preReadVariable.Add("totalizer4_unit", "totalizer4_digital_unit");
                preReadVariable.Add("totalizer5_unit", "totalizer5_digital_unit");
                preReadVariable.Add("totalizer6_unit", "totalizer6_digital_unit");
                preReadVariable.Add("batch_unit", "batch_digital_unit");
                // The same "variable_code" key as in the other branch, now mapped to the secondary
                // code name.
                preReadVariable.Add("variable_code", "secondary_variable_code");
            }
            // Only the non-9 branch reaches this line, since the id-9 branch has already returned.
            preReadVariable.Add("CONFIG_AT_SHIP_io_type", "CONFIG_AT_SHIP_io_type");
        }
    }
}
