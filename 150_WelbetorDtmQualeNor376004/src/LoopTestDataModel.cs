/*
 * Supplies the fixed settings and variable-name maps a loop-test screen uses for one analog
 * output. The constructor sets an axis range of -10 to 110 and the title and label texts, creates
 * the five dictionaries, and stores the function id. It then fills the dictionaries through the
 * virtual CreateVariableList. A function id of 9 selects the primary-variable set, bound to the
 * first output's percent and current. Any other id selects the secondary-variable set, bound to
 * the second output and carrying extra entries. The value properties are plain storage that
 * callers set and read.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor._376004
{
    /// <summary>
    /// Loop test data model
    /// </summary>
    public class LoopTestDataModel
    {
        /// <summary>
        /// MinAxis
        /// </summary>
        private double minAxis;

        /// <summary>
        /// MaxAxis
        /// </summary>
        private double maxAxis;

        /// <summary>
        /// Title
        /// </summary>
        private string title;

        /// <summary>
        /// deviceImage
        /// </summary>
        private ImageSource deviceImage;

        /// <summary>
        /// processVariableLabel1
        /// </summary>
        private string processVariableLabel1;

        /// <summary>
        /// processVariableLabel2
        /// </summary>
        private string processVariableLabel2;

        /// <summary>
        /// _PrimaryValue
        /// </summary>
        private double primaryValue;

        /// <summary>
        /// primaryValueUnit
        /// </summary>
        private double primaryValueUnit;

        /// <summary>
        /// _AnalogOutputValue
        /// </summary>
        private double analogOutputValue;

        /// <summary>
        /// analogOutputValueUnit
        /// </summary>
        private double analogOutputValueUnit;

        /// <summary>
        /// preReadVariable
        /// </summary>
        private Dictionary<string, string> preReadVariable;

        /// <summary>
        /// preReadPVUnit
        /// </summary>
        protected Dictionary<string, string> preReadPVUnit;

        /// <summary>
        /// dictionary of data PV value
        /// </summary>
        private Dictionary<string, string> dictPVValue;

        /// <summary>
        /// dictionary of data PV percent
        /// </summary>
        private Dictionary<string, string> dictPVPercent;

        /// <summary>
        /// dictionary of data AO value
        /// </summary>
        private Dictionary<string, string> dictAOValue;

        /// <summary>
        /// Function id
        /// </summary>
        private int functionId = 9;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoopTestDataModel"/> class.
        /// </summary>
        /// <param name="_functionId">_functionId.</param>
        public LoopTestDataModel(int _functionId)
        {
            this.minAxis = -10; //// [-10 : 110]
            this.maxAxis = 110; //// (24 - 4) * ((x + 10)/(110 - (-10)) + 4
            // The title's endpoints, 2.4 mA and 21.6 mA, lie 1.6 mA outside 4 mA and 20 mA. That
            // is 10% of a 16 mA span, matching the -10 and 110 axis limits set above.
            this.title = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
            this.processVariableLabel1 = "Primary Variable (PV)";
            this.processVariableLabel2 = "Secondary Variable (SV)";

            // All five dictionaries must exist before CreateVariableList runs, since it only calls
            // Add on them and would throw NullReferenceException on a null field.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();

            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();
            // The field defaults to 9 but is always overwritten here. The id passed in therefore
            // decides ProcessVariableLabel and the branch taken in CreateVariableList.
            functionId = _functionId;
            // This virtual call runs inside the base constructor. An override in a derived class
            // therefore executes before that class's constructor body has run, though the derived
            // class's field initializers have already run.
            CreateVariableList(functionId);
        }

        /// <summary>
        /// Gets or sets MinAxis
        /// </summary>
        public double MinAxis
        {
            get { return minAxis; }
            // The setter is private, so nothing outside this class can change the axis limits
            // after the constructor sets -10 and 110.
            private set { minAxis = value; }
        }

        /// <summary>
        /// Gets or sets MaxAxis
        /// </summary>
        public double MaxAxis
        {
            get { return maxAxis; }
            private set { maxAxis = value; }
        }

        /// <summary>
        /// Gets or sets Title
        /// </summary>
        public string Title
        {
            get { return title; }
            private set { this.title = value; }
        }

        /// <summary>
        /// Gets or sets deviceImage
        /// </summary>
        public ImageSource DeviceImage
        {
            // Nothing in this class assigns the image, so it stays null until a caller sets it.
            get { return this.deviceImage; }
            set { this.deviceImage = value; }
        }

        /// <summary>
        /// Gets processVariableLabel
        /// </summary>
        public string ProcessVariableLabel
        {
            // The label is chosen on every read from the stored id. A value of 9 returns the
            // primary-variable label, and any other value, including 0 or a negative number,
            // returns the secondary-variable label.
            get
            {
                if (functionId == 9)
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
        /// Gets or sets PrimaryValue
        /// </summary>
        public double PrimaryValue
        {
            // This and the three value properties after it are plain storage. The class never
            // computes them or checks them against the -10 to 110 axis range.
            get { return primaryValue; }
            set { this.primaryValue = value; }
        }

        /// <summary>
        /// Gets or sets PrimaryValueUnit
        /// </summary>
        public double PrimaryValueUnit
        {
            get { return primaryValueUnit; }
            set { this.primaryValueUnit = value; }
        }

        /// <summary>
        /// Gets or sets AnalogOutputValue
        /// </summary>
        public double AnalogOutputValue
        {
            get { return analogOutputValue; }
            set { this.analogOutputValue = value; }
        }

        /// <summary>
        /// Gets or sets AnalogOutputValueUnit
        /// </summary>
        public double AnalogOutputValueUnit
        {
            get { return analogOutputValueUnit; }
            set { this.analogOutputValueUnit = value; }
        }

        /// <summary>
        /// Gets or sets preReadVariable
        /// </summary>
        public Dictionary<string, string> PreReadVariable
        {
            get { return preReadVariable; }
            set { this.preReadVariable = value; }
        }

        /// <summary>
        /// Gets or sets preReadPVUnit
        /// </summary>
        public Dictionary<string, string> PreReadPVUnit
        {
            // preReadPVUnit is also a protected field, so a derived class can reach it directly as
            // well as through this property.
            get { return preReadPVUnit; }
            set { this.preReadPVUnit = value; }
        }

        /// <summary>
        /// Gets or sets dict PV value.
        /// </summary>
        public Dictionary<string, string> DictPVValue
        {
            get
            {
                return dictPVValue;
            }

            // Replacing any of these dictionaries through its setter discards the entries
            // CreateVariableList added.
            set
            {
                dictPVValue = value;
            }
        }

        /// <summary>
        /// Gets or sets dict PV percent.
        /// </summary>
        public Dictionary<string, string> DictPVPercent
        {
            get
            {
                return dictPVPercent;
            }

            set
            {
                dictPVPercent = value;
            }
        }

        /// <summary>
        /// Gets or sets dict AO value.
        /// </summary>
        public Dictionary<string, string> DictAOValue
        {
            get
            {
                return dictAOValue;
            }

            set
            {
                dictAOValue = value;
            }
        }

        /// <summary>
        /// This virtual function is responsible for variable creation.
        /// </summary>
        public virtual void CreateVariableList(int functionId)
        {
            // The parameter hides the functionId field, so a direct call can fill the maps for a
            // different id than the one ProcessVariableLabel uses. Every entry goes in through
            // Add, so calling this again throws ArgumentException. Both branches begin with the
            // key mass_flow_value, so even a call with the other id fails on its first line.
            if (functionId == 9)
            {
                // Branch for id 9, with 25 value entries. Most keys map to the name formed by
                // replacing the trailing _value with _digital_value, as in mass_flow_value to
                // mass_flow_digital_value, while drive_current_digital_value maps to itself.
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
                dictPVValue.Add("drive_current_digital_value", "drive_current_digital_value");

                // The percent and the current come from the first analog output (AO_1); the other
                // branch uses AO_2. Each of these two maps holds a single entry.
                dictPVPercent.Add("percent_range", "AO_1_out_percent");
                dictAOValue.Add("analog_output_value", "AO_1_out_current");

                // There is one unit key per value key, so this map also has 25 entries.
                // reference_density_unit points at the same density_digital_unit as density_unit,
                // and relative_dens_unit and drive_current_digital_unit map to themselves.
                preReadPVUnit.Add("mass_flow_unit", "mass_flow_digital_unit");
                preReadPVUnit.Add("density_unit", "density_digital_unit");
                preReadPVUnit.Add("temperature_unit", "temperature_digital_unit");
                preReadPVUnit.Add("pressure_unit", "pressure_digital_unit");
                preReadPVUnit.Add("volume_flow_unit", "volume_flow_digital_unit");
                preReadPVUnit.Add("reference_density_unit", "density_digital_unit");
                preReadPVUnit.Add("relative_dens_unit", "relative_dens_unit");
                preReadPVUnit.Add("corrected_vol_flow_unit", "corrected_vol_flow_digital_unit");
                preReadPVUnit.Add("calorific_val_unit", "calorific_val_digital_unit");
                preReadPVUnit.Add("conc_out_unit_set_unit", "conc_out_unit_set_digital_unit");
                preReadPVUnit.Add("net_mass_flow1_unit", "net_mass_flow1_digital_unit");
                preReadPVUnit.Add("net_mass_flow2_unit", "net_mass_flow2_digital_unit");
                preReadPVUnit.Add("net_vol_flow1_unit", "net_vol_flow1_digital_unit");
                preReadPVUnit.Add("net_vol_flow2_unit", "net_vol_flow2_digital_unit");
                preReadPVUnit.Add("net_corr_vol_flow_unit", "net_corr_vol_flow_digital_unit");
                preReadPVUnit.Add("viscosity_unit", "viscosity_digital_unit");
                preReadPVUnit.Add("velocity_unit", "velocity_digital_unit");
                preReadPVUnit.Add("totalizer1_unit", "totalizer1_digital_unit");
                preReadPVUnit.Add("totalizer2_unit", "totalizer2_digital_unit");
                preReadPVUnit.Add("totalizer3_unit", "totalizer3_digital_unit");
                preReadPVUnit.Add("totalizer4_unit", "totalizer4_digital_unit");
                preReadPVUnit.Add("totalizer5_unit", "totalizer5_digital_unit");
                preReadPVUnit.Add("totalizer6_unit", "totalizer6_digital_unit");
                preReadPVUnit.Add("batch_unit", "batch_digital_unit");
                preReadPVUnit.Add("drive_current_digital_unit", "drive_current_digital_unit");

                // This branch has just one pre-read entry: the variable_code key names the primary
                // variable code.
                preReadVariable.Add("variable_code", "primary_variable_code");
            }
            else
            {
                // Any id other than 9 lands here. The first 25 value pairs repeat the id-9 list
                // exactly, and two more follow, giving 27.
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
                dictPVValue.Add("drive_current_digital_value", "drive_current_digital_value");
                // The two TUHC_RESULT entries appear only in this branch, and each maps to itself.
                dictPVValue.Add("TUHC_RESULT_inlet_stiff_chg", "TUHC_RESULT_inlet_stiff_chg");
                dictPVValue.Add("TUHC_RESULT_outlet_stiff_chg", "TUHC_RESULT_outlet_stiff_chg");

                // These are the same keys as in the id-9 branch, now bound to the second analog
                // output (AO_2).
                dictPVPercent.Add("percent_range", "AO_2_out_percent");
                dictAOValue.Add("analog_output_value", "AO_2_out_current");

                // The first 25 unit pairs match the id-9 branch one for one, including
                // reference_density_unit reading density_digital_unit.
                preReadPVUnit.Add("mass_flow_unit", "mass_flow_digital_unit");
                preReadPVUnit.Add("density_unit", "density_digital_unit");
                preReadPVUnit.Add("temperature_unit", "temperature_digital_unit");
                preReadPVUnit.Add("pressure_unit", "pressure_digital_unit");
                preReadPVUnit.Add("volume_flow_unit", "volume_flow_digital_unit");
                preReadPVUnit.Add("reference_density_unit", "density_digital_unit");
                preReadPVUnit.Add("relative_dens_unit", "relative_dens_unit");
                preReadPVUnit.Add("corrected_vol_flow_unit", "corrected_vol_flow_digital_unit");
                preReadPVUnit.Add("calorific_val_unit", "calorific_val_digital_unit");
                preReadPVUnit.Add("conc_out_unit_set_unit", "conc_out_unit_set_digital_unit");
                preReadPVUnit.Add("net_mass_flow1_unit", "net_mass_flow1_digital_unit");
                preReadPVUnit.Add("net_mass_flow2_unit", "net_mass_flow2_digital_unit");
                preReadPVUnit.Add("net_vol_flow1_unit", "net_vol_flow1_digital_unit");
                preReadPVUnit.Add("net_vol_flow2_unit", "net_vol_flow2_digital_unit");
                preReadPVUnit.Add("net_corr_vol_flow_unit", "net_corr_vol_flow_digital_unit");
                preReadPVUnit.Add("viscosity_unit", "viscosity_digital_unit");
                preReadPVUnit.Add("velocity_unit", "velocity_digital_unit");
                preReadPVUnit.Add("totalizer1_unit", "totalizer1_digital_unit");
                preReadPVUnit.Add("totalizer2_unit", "totalizer2_digital_unit");
                preReadPVUnit.Add("totalizer3_unit", "totalizer3_digital_unit");
                preReadPVUnit.Add("totalizer4_unit", "totalizer4_digital_unit");
                preReadPVUnit.Add("totalizer5_unit", "totalizer5_digital_unit");
                preReadPVUnit.Add("totalizer6_unit", "totalizer6_digital_unit");
                preReadPVUnit.Add("batch_unit", "batch_digital_unit");
                preReadPVUnit.Add("drive_current_digital_unit", "drive_current_digital_unit");
                // The two units for the TUHC_RESULT values map to empty strings, which brings this
                // map to 27 entries, the same count as the value map.
                preReadPVUnit.Add("TUHC_RESULT_inlet_stiff_chg_unit", "");
                preReadPVUnit.Add("TUHC_RESULT_outlet_stiff_chg_unit", "");

                // Here the same variable_code key names the secondary variable code, and a second
                // key, CONFIG_AT_SHIP_io_type, mapped to itself, is added only in this branch.
                preReadVariable.Add("variable_code", "secondary_variable_code");
                preReadVariable.Add("CONFIG_AT_SHIP_io_type", "CONFIG_AT_SHIP_io_type");
            }
        }
    }
}
