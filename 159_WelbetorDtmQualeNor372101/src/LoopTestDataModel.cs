/*
 * Holds the data for a loop test: axis limits, a title, a label, the current primary-variable and
 * analog-output values, and dictionaries naming the device variables to read. The constructor
 * first allocates the dictionaries and fills them through the virtual CreateVariableList. It then
 * stores the function id, and only after that creates the communication model, handing it this
 * instance. Fields are protected and CreateVariableList is virtual, so a subclass can change the
 * names. The value properties are plain get/set pairs that raise no change notification.
 */
namespace Welbetor.Dtm.QualeNor._372101
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using Welbetor.Dtm.QualeNor.LoopTestGeneric;

    public class LoopTestDataModel
    {
        /// <summary>
        /// This is assigned only after CreateVariableList has run, so that method and any override
        /// of it see 0 here.
        /// </summary>
        protected int functionId;
        /// <summary>
        /// The -10 and 110 limits match the percentages in the title. On a 4–20 mA span they give 4
        /// + 16×(−0.10) = 2.4 mA and 4 + 16×1.10 = 21.6 mA, the currents the title names.
        /// </summary>
        protected double minAxis = -10;
        protected double maxAxis = 110;
        protected string title = "This feature can be used to output a fixed current from 2.4mA(-10%) to 21.6mA(110%)for loop checks.";
        protected ImageSource deviceImage;

        protected string processVariableLabel = "Primary Variable (PV)";

        // Primary Variable (PV)
        protected double primaryValue;
        protected double primaryValueUnit;

        // Analog Output Value
        protected double analogOutputValue;
        protected double analogOutputValueUnit;

        protected Dictionary<string, string> preReadVariable;
        protected Dictionary<string, string> preReadPVUnit;

        protected Dictionary<string, string> dictPVValue;
        protected Dictionary<string, string> dictPVPercent;
        protected Dictionary<string, string> dictAOValue;

        /// <summary>
        /// This field is not readonly and the property is publicly settable, so a caller can swap
        /// in another communication model after construction.
        /// </summary>
        protected LoopTestCommunicationDataModel _loopTestCommunicationDataModel;

        public LoopTestDataModel(int funcId)
        {
            // All five dictionaries must exist before CreateVariableList runs, since it adds into
            // them; an override therefore finds them already allocated.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();

            // This is a virtual call from the constructor. A subclass override runs before the
            // subclass constructor body, so it can rely only on its own field initializers, not on
            // anything that constructor assigns.
            CreateVariableList();
            this.functionId = funcId;

            // This is created last, so the instance it receives already has its dictionaries
            // filled and functionId set. The field is typed as the base
            // LoopTestCommunicationDataModel.
            _loopTestCommunicationDataModel = new LoopTestCommunicationDataModel372101(this);
        }

        /// <summary>
        /// The setters here and on MaxAxis and Title are private, so only this class can change
        /// these values; outside code reads the defaults.
        /// </summary>
        public double MinAxis
        {
            get
            {
                return this.minAxis;
            }

            private set
            {
                this.minAxis = value;
            }
        }

        public double MaxAxis
        {
            get
            {
                return this.maxAxis;
            }

            private set
            {
                this.maxAxis = value;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }

            private set
            {
                this.title = value;
            }
        }

        public ImageSource DeviceImage
        {
            get
            {
                return deviceImage;
            }

            set
            {
                deviceImage = value;
            }
        }

        /// <summary>
        /// Read-only: the text comes from the field initializer, and a subclass can change it only
        /// through the protected field.
        /// </summary>
        public string ProcessVariableLabel
        {
            get
            {
                return this.processVariableLabel;
            }
        }

        public double PrimaryValue
        {
            get
            {
                return primaryValue;
            }

            set
            {
                primaryValue = value;
            }
        }

        public double PrimaryValueUnit
        {
            get
            {
                return primaryValueUnit;
            }

            set
            {
                primaryValueUnit = value;
            }
        }

        public double AnalogOutputValue
        {
            get
            {
                return analogOutputValue;
            }

            set
            {
                analogOutputValue = value;
            }
        }

        public double AnalogOutputValueUnit
        {
            get
            {
                return analogOutputValueUnit;
            }

            set
            {
                analogOutputValueUnit = value;
            }
        }

        public Dictionary<string, string> PreReadVariable
        {
            get
            {
                return preReadVariable;
            }

            set
            {
                preReadVariable = value;
            }
        }

        public Dictionary<string, string> PreReadPVUnit
        {
            get
            {
                return preReadPVUnit;
            }

            set
            {
                preReadPVUnit = value;
            }
        }

        /// <summary>
        /// Replacing this dictionary discards the names CreateVariableList added; the same holds
        /// for the other dictionary setters.
        /// </summary>
        public Dictionary<string, string> DictPVValue
        {
            get
            {
                return dictPVValue;
            }

            set
            {
                dictPVValue = value;
            }
        }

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

        public LoopTestCommunicationDataModel LoopTestCommunicationDataModel
        {
            get
            {
                return _loopTestCommunicationDataModel;
            }

            set
            {
                _loopTestCommunicationDataModel = value;
            }
        }

        /// <summary>
        /// This uses Add, which throws on a duplicate key, so calling it again on an already-filled
        /// instance throws. An override that also calls the base version must not re-add these
        /// keys.
        /// </summary>
        public virtual void CreateVariableList()
        {
            // These are the same 17 identity entries as variableList in
            // CondensedStatusConfigDataModel. The two lists are separate, so an edit to one does
            // not reach the other.
            this.dictPVValue.Add("v_oxygen_conc", "v_oxygen_conc");
            this.dictPVValue.Add("v_humidity_conc", "v_humidity_conc");
            this.dictPVValue.Add("v_mixing_ratio", "v_mixing_ratio");
            this.dictPVValue.Add("v_relative_humidity", "v_relative_humidity");
            this.dictPVValue.Add("v_dew_point", "v_dew_point");
            this.dictPVValue.Add("v_exces_air_ratio", "v_exces_air_ratio");
            this.dictPVValue.Add("v_moisture_content", "v_moisture_content");
            this.dictPVValue.Add("v_cell_temperature", "v_cell_temperature");
            this.dictPVValue.Add("v_cj_temperature", "v_cj_temperature");
            this.dictPVValue.Add("v_exhaust_temperature", "v_exhaust_temperature");
            this.dictPVValue.Add("v_exhaust_pressure", "v_exhaust_pressure");
            this.dictPVValue.Add("v_cell_voltage", "v_cell_voltage");
            this.dictPVValue.Add("v_thermo_voltage", "v_thermo_voltage");
            this.dictPVValue.Add("v_cj_pt1000_resistance", "v_cj_pt1000_resistance");
            this.dictPVValue.Add("v_cj_tr_voltage", "v_cj_tr_voltage");
            this.dictPVValue.Add("v_ai_current", "v_ai_current");
            this.dictPVValue.Add("v_simple_cell_measure", "v_simple_cell_measure");

            // Each of these two maps holds a single key mapped to one variable name.
            this.dictPVPercent.Add("percent_range", "v_ao_percent_0");
            this.dictAOValue.Add("analog_output_value", "v_ao_0");

            // This is the same unit-name map as preReadVariableList in
            // CondensedStatusConfigDataModel. Several unit keys, such as the cell and exhaust
            // temperature units, resolve to v_temperature_dev_var_unit.
            preReadPVUnit.Add("v_oxygen_conc_unit", "v_oxygen_conc_unit");
            preReadPVUnit.Add("v_humidity_conc_unit", "v_humidity_conc_unit");
            preReadPVUnit.Add("v_mixing_ratio_unit", "v_mixing_ratio_unit");
            preReadPVUnit.Add("v_relative_humidity_unit", "v_relative_humidity_unit");
            preReadPVUnit.Add("vv_dew_point_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_exces_air_ratio_unit", "v_exces_air_ratio_unit");
            preReadPVUnit.Add("v_moisture_content_unit", "v_moisture_content_unit");
            preReadPVUnit.Add("v_cell_temperature_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_cj_temperature_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_exhaust_temperature_unit", "v_temperature_dev_var_unit");
            preReadPVUnit.Add("v_exhaust_pressure_unit", "v_pressure_dev_var_unit");
            preReadPVUnit.Add("v_cell_voltage_unit", "v_cell_voltage_unit");
            preReadPVUnit.Add("v_thermo_voltage_unit", "v_tc_voltage_unit");
            preReadPVUnit.Add("v_cj_pt1000_resistance_unit", "v_cj_resist_unit");
            preReadPVUnit.Add("v_cj_voltage_unit", "v_cj_voltage_unit");
            preReadPVUnit.Add("v_ai_current_unit", "v_ai_current_unit");
            preReadPVUnit.Add("v_simple_cell_measure_unit", "v_simple_cell_resist_unit");

            // This is the only entry of preReadVariable, mapping variable_code to
            // primary_variable_code.
            preReadVariable.Add("variable_code", "primary_variable_code");
        }
    }
}
