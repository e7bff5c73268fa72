/*
 * Holds the fixed settings and device variable names for a loop check that drives a fixed output
 * current. The constructor sets the percent axis limits, the title text and the PV label, creates
 * five string-to-string dictionaries, and fills them through the virtual CreateVariableList. It
 * then stores the function id and builds a LoopTestCommunicationDataModel371201 that receives this
 * object. The live readings PrimaryValue and AnalogOutputValue are plain settable properties that
 * stay 0 until a caller writes them. The dictionaries hold only variable names as key/value pairs,
 * never readings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371201
{
    /// <summary>
    /// The class is not sealed and its fields are protected, so a subclass can write every field
    /// directly, including those whose properties have private or no setters.
    /// </summary>
    public class LoopTestDataModel
    {
        #region "Member variable"
        /// <summary>
        /// Assigned only after CreateVariableList has run, so an override of that method that reads
        /// it still sees 0; nothing else in this class reads it.
        /// </summary>
        protected int functionId;
        protected double minAxis;
        protected double maxAxis;
        protected string title;
        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns DeviceImage.
        /// </summary>
        protected ImageSource deviceImage;
        protected string processVariableLabel;
        /// <summary>
        /// The four value fields below start at 0 because the constructor never sets them.
        /// </summary>
        protected double primaryValue;
        protected double primaryValueUnit;
        protected double analogOutputValue;
        protected double analogOutputValueUnit;
        /// <summary>
        /// The five dictionaries below are created in the constructor before CreateVariableList
        /// runs, so they are non-null at construction unless a caller later assigns null through a
        /// property setter.
        /// </summary>
        protected Dictionary<string, string> preReadVariable;
        protected Dictionary<string, string> preReadPVUnit;
        /// <summary>
        /// Keys and values are the same variable name for every entry CreateVariableList adds here.
        /// </summary>
        protected Dictionary<string, string> dictPVValue;
        protected Dictionary<string, string> dictPVPercent;
        protected Dictionary<string, string> dictAOValue;
        /// <summary>
        /// Built last in the constructor with a reference to this model; the public setter can
        /// replace it later.
        /// </summary>
        protected LoopTestCommunicationDataModel _loopTestCommunicationDataModel;
        #endregion

        /// <summary>
        /// The order of steps matters: the dictionaries must exist before CreateVariableList adds
        /// to them, and the communication model is built only after the lists are filled, so it
        /// receives a fully populated object.
        /// </summary>
        public LoopTestDataModel(int funcId)
        {
            // The axis spans 112.5 - (-11.25) = 123.75 percentage points; the title string quotes
            // the same two limits, so a change here needs a matching change in the title.
            minAxis = -11.25;   // Minimal Val on Axis
            maxAxis = 112.5;    // Maximal Val on Axis
            // The text pairs -11.25% with 2.2mA and 112.5% with 22.0mA, which are the same limits
            // as minAxis and maxAxis above.
            title = "This feature can be used to output a fixed current from 2.2mA(-11.25%) to 22.0mA(112.5%)for loop checks.";
            processVariableLabel = "Primary Variable (PV)";

            // Without these allocations the Add calls in CreateVariableList would throw
            // NullReferenceException on the first entry.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();

            // Because this is a virtual call made from a base constructor, an override runs before
            // the derived class's constructor body, though after its field initializers; state set
            // in that body is not yet available to it.
            CreateVariableList();
            // Set after the lists are filled, so any override of CreateVariableList reads the
            // default 0 here rather than funcId.
            functionId = funcId;
            // The new communication object receives this only after every dictionary holds its
            // entries.
            _loopTestCommunicationDataModel = new LoopTestCommunicationDataModel371201(this);
        }

        #region "Properties"
        /// <summary>
        /// The private setter means outside code can only read the limit fixed in the constructor;
        /// a subclass can still change it through the protected field.
        /// </summary>
        public double MinAxis
        {
            get { return minAxis; }
            private set { minAxis = value; }
        }

        public double MaxAxis
        {
            get { return maxAxis; }
            private set { maxAxis = value; }
        }

        /// <summary>
        /// Read-only from outside; the text is fixed in the constructor.
        /// </summary>
        public string Title
        {
            get { return title; }
            private set { title = value; }
        }
        public ImageSource DeviceImage
        {
            get { return deviceImage; }
            set { deviceImage = value; }
        }
        /// <summary>
        /// No setter, so the label can be changed only through the protected field.
        /// </summary>
        public string ProcessVariableLabel
        {
            get { return processVariableLabel; }
        }
        /// <summary>
        /// Holds whatever a caller last stored; this class does not compute or refresh it.
        /// </summary>
        public double PrimaryValue
        {
            get { return primaryValue; }
            set { primaryValue = value; }
        }
        /// <summary>
        /// Typed as double, like AnalogOutputValueUnit, and starts at 0.
        /// </summary>
        public double PrimaryValueUnit
        {
            get { return primaryValueUnit; }
            set { primaryValueUnit = value; }
        }

        public double AnalogOutputValue
        {
            get { return analogOutputValue; }
            set { analogOutputValue = value; }
        }
        public double AnalogOutputValueUnit
        {
            get { return analogOutputValueUnit; }
            set { analogOutputValueUnit = value; }
        }

        /// <summary>
        /// Each dictionary setter swaps in a whole new object instead of editing the current one,
        /// so any code still holding the previous reference keeps the old contents.
        /// </summary>
        public Dictionary<string, string> PreReadVariable
        {
            get { return preReadVariable; }
            set { preReadVariable = value; }
        }

        public Dictionary<string, string> PreReadPVUnit
        {
            get { return preReadPVUnit; }
            set { preReadPVUnit = value; }
        }

        public Dictionary<string, string> DictPVValue
        {
            get { return dictPVValue; }
            set { dictPVValue = value; }
        }

        public Dictionary<string, string> DictPVPercent
        {
            get { return dictPVPercent; }
            set { dictPVPercent = value; }
        }

        public Dictionary<string, string> DictAOValue
        {
            get { return dictAOValue; }
            set { dictAOValue = value; }
        }

        /// <summary>
        /// Replacing this object drops the one built in the constructor, which was given this model
        /// as its owner.
        /// </summary>
        public LoopTestCommunicationDataModel LoopTestCommunicationDataModel
        {
            get { return _loopTestCommunicationDataModel; }
            set { _loopTestCommunicationDataModel = value; }

        }

        #endregion

        /// <summary>
        /// Each call adds entries with Dictionary.Add, which throws ArgumentException on a key that
        /// is already present. So a second call on the same instance fails, and so does an override
        /// that calls this base version and then adds one of the same keys. It adds 110 entries to
        /// dictPVValue, one each to dictPVPercent and dictAOValue, 110 to preReadPVUnit and one to
        /// preReadVariable.
        /// </summary>
        public virtual void CreateVariableList()
        {
            // The first 25 entries are output, input, script and programmed variables; the
            // remaining 85 form five blocks of 17 per sensor channel.
            dictPVValue.Add("v_ao_0", "v_ao_0");
            dictPVValue.Add("v_ai_val", "v_ai_val");
            // The fifteen script entries run from differential to average for the same five
            // quantities, then ratio, passage, rejection, deviation and ph_calc. preReadPVUnit
            // lists its unit names in the same order.
            dictPVValue.Add("v_script_differential_ph", "v_script_differential_ph");
            dictPVValue.Add("v_script_differential_orp", "v_script_differential_orp");
            dictPVValue.Add("v_script_differential_conduct", "v_script_differential_conduct");
            dictPVValue.Add("v_script_differential_resist", "v_script_differential_resist");
            dictPVValue.Add("v_script_differential_do", "v_script_differential_do");
            dictPVValue.Add("v_script_average_ph", "v_script_average_ph");
            dictPVValue.Add("v_script_average_orp", "v_script_average_orp");
            dictPVValue.Add("v_script_average_conduct", "v_script_average_conduct");
            dictPVValue.Add("v_script_average_resist", "v_script_average_resist");
            dictPVValue.Add("v_script_average_do", "v_script_average_do");
            dictPVValue.Add("v_script_ratio", "v_script_ratio");
            dictPVValue.Add("v_script_passage", "v_script_passage");
            dictPVValue.Add("v_script_rejection", "v_script_rejection");
            dictPVValue.Add("v_script_deviation", "v_script_deviation");
            dictPVValue.Add("v_script_ph_calc", "v_script_ph_calc");
            // The eight programmed values occupy positions 17 to 24 (zero-based) of this list. The
            // same positions in preReadPVUnit hold dummy_unit_17 to dummy_unit_24.
            dictPVValue.Add("v_programmed_value_0", "v_programmed_value_0");
            dictPVValue.Add("v_programmed_value_1", "v_programmed_value_1");
            dictPVValue.Add("v_programmed_value_2", "v_programmed_value_2");
            dictPVValue.Add("v_programmed_value_3", "v_programmed_value_3");
            dictPVValue.Add("v_programmed_value_4", "v_programmed_value_4");
            dictPVValue.Add("v_programmed_value_5", "v_programmed_value_5");
            dictPVValue.Add("v_programmed_value_6", "v_programmed_value_6");
            dictPVValue.Add("v_programmed_value_7", "v_programmed_value_7");
            // Each block has 17 entries: one temperature, six ph1 readings, two cond and two
            // resist values, four sc readings and two do readings. Its unit block in preReadPVUnit
            // has the same count and order.
            dictPVValue.Add("v_temp1_1_val", "v_temp1_1_val");
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_ph", "v_sensor1_dv_sensor_ph1_ph");
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_orp", "v_sensor1_dv_sensor_ph1_orp");
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_rh", "v_sensor1_dv_sensor_ph1_rh");
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_v_ph", "v_sensor1_dv_sensor_ph1_v_ph");
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_v_orp1", "v_sensor1_dv_sensor_ph1_v_orp1");
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_v_orp2", "v_sensor1_dv_sensor_ph1_v_orp2");
            dictPVValue.Add("v_cond1_1_1_val", "v_cond1_1_1_val");
            dictPVValue.Add("v_cond2_1_1_val", "v_cond2_1_1_val");
            dictPVValue.Add("v_resist1_1_1_val", "v_resist1_1_1_val");
            dictPVValue.Add("v_resist2_1_1_val", "v_resist2_1_1_val");
            dictPVValue.Add("v_sensor1_dv_sensor_sc_concentration1", "v_sensor1_dv_sensor_sc_concentration1");
            dictPVValue.Add("v_sensor1_dv_sensor_sc_concentration2", "v_sensor1_dv_sensor_sc_concentration2");
            dictPVValue.Add("v_sensor1_dv_sensor_sc_usp", "v_sensor1_dv_sensor_sc_usp");
            dictPVValue.Add("v_sensor1_dv_sensor_sc_sensor_ohm", "v_sensor1_dv_sensor_sc_sensor_ohm");
            dictPVValue.Add("v_sensor1_dv_sensor_do_do_value", "v_sensor1_dv_sensor_do_do_value");
            dictPVValue.Add("v_sensor1_dv_sensor_do_sensor_current", "v_sensor1_dv_sensor_do_sensor_current");
            // The second block uses sensor5 names with temp2_1 and _2_1 suffixes. The third,
            // fourth and fifth blocks use sensor2, sensor3 and sensor4 with suffixes _1_2, _1_3
            // and _1_4.
            dictPVValue.Add("v_temp2_1_val", "v_temp2_1_val");
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_ph", "v_sensor5_dv_sensor_ph1_ph");
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_orp", "v_sensor5_dv_sensor_ph1_orp");
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_rh", "v_sensor5_dv_sensor_ph1_rh");
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_v_ph", "v_sensor5_dv_sensor_ph1_v_ph");
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_v_orp1", "v_sensor5_dv_sensor_ph1_v_orp1");
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_v_orp2", "v_sensor5_dv_sensor_ph1_v_orp2");
            dictPVValue.Add("v_cond1_2_1_val", "v_cond1_2_1_val");
            dictPVValue.Add("v_cond2_2_1_val", "v_cond2_2_1_val");
            dictPVValue.Add("v_resist1_2_1_val", "v_resist1_2_1_val");
            dictPVValue.Add("v_resist2_2_1_val", "v_resist2_2_1_val");
            dictPVValue.Add("v_sensor5_dv_sensor_sc_concentration1", "v_sensor5_dv_sensor_sc_concentration1");
            dictPVValue.Add("v_sensor5_dv_sensor_sc_concentration2", "v_sensor5_dv_sensor_sc_concentration2");
            dictPVValue.Add("v_sensor5_dv_sensor_sc_usp", "v_sensor5_dv_sensor_sc_usp");
            dictPVValue.Add("v_sensor5_dv_sensor_sc_sensor_ohm", "v_sensor5_dv_sensor_sc_sensor_ohm");
            dictPVValue.Add("v_sensor5_dv_sensor_do_do_value", "v_sensor5_dv_sensor_do_do_value");
            dictPVValue.Add("v_sensor5_dv_sensor_do_sensor_current", "v_sensor5_dv_sensor_do_sensor_current");
            dictPVValue.Add("v_temp1_2_val", "v_temp1_2_val");
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_ph", "v_sensor2_dv_sensor_ph1_ph");
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_orp", "v_sensor2_dv_sensor_ph1_orp");
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_rh", "v_sensor2_dv_sensor_ph1_rh");
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_v_ph", "v_sensor2_dv_sensor_ph1_v_ph");
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_v_orp1", "v_sensor2_dv_sensor_ph1_v_orp1");
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_v_orp2", "v_sensor2_dv_sensor_ph1_v_orp2");
            dictPVValue.Add("v_cond1_1_2_val", "v_cond1_1_2_val");
            dictPVValue.Add("v_cond2_1_2_val", "v_cond2_1_2_val");
            dictPVValue.Add("v_resist1_1_2_val", "v_resist1_1_2_val");
            dictPVValue.Add("v_resist2_1_2_val", "v_resist2_1_2_val");
            dictPVValue.Add("v_sensor2_dv_sensor_sc_concentration1", "v_sensor2_dv_sensor_sc_concentration1");
            dictPVValue.Add("v_sensor2_dv_sensor_sc_concentration2", "v_sensor2_dv_sensor_sc_concentration2");
            dictPVValue.Add("v_sensor2_dv_sensor_sc_usp", "v_sensor2_dv_sensor_sc_usp");
            dictPVValue.Add("v_sensor2_dv_sensor_sc_sensor_ohm", "v_sensor2_dv_sensor_sc_sensor_ohm");
            dictPVValue.Add("v_sensor2_dv_sensor_do_do_value", "v_sensor2_dv_sensor_do_do_value");
            dictPVValue.Add("v_sensor2_dv_sensor_do_sensor_current", "v_sensor2_dv_sensor_do_sensor_current");
            dictPVValue.Add("v_temp1_3_val", "v_temp1_3_val");
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_ph", "v_sensor3_dv_sensor_ph1_ph");
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_orp", "v_sensor3_dv_sensor_ph1_orp");
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_rh", "v_sensor3_dv_sensor_ph1_rh");
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_v_ph", "v_sensor3_dv_sensor_ph1_v_ph");
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_v_orp1", "v_sensor3_dv_sensor_ph1_v_orp1");
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_v_orp2", "v_sensor3_dv_sensor_ph1_v_orp2");
            dictPVValue.Add("v_cond1_1_3_val", "v_cond1_1_3_val");
            dictPVValue.Add("v_cond2_1_3_val", "v_cond2_1_3_val");
            dictPVValue.Add("v_resist1_1_3_val", "v_resist1_1_3_val");
            dictPVValue.Add("v_resist2_1_3_val", "v_resist2_1_3_val");
            dictPVValue.Add("v_sensor3_dv_sensor_sc_concentration1", "v_sensor3_dv_sensor_sc_concentration1");
            dictPVValue.Add("v_sensor3_dv_sensor_sc_concentration2", "v_sensor3_dv_sensor_sc_concentration2");
            dictPVValue.Add("v_sensor3_dv_sensor_sc_usp", "v_sensor3_dv_sensor_sc_usp");
            dictPVValue.Add("v_sensor3_dv_sensor_sc_sensor_ohm", "v_sensor3_dv_sensor_sc_sensor_ohm");
            dictPVValue.Add("v_sensor3_dv_sensor_do_do_value", "v_sensor3_dv_sensor_do_do_value");
            dictPVValue.Add("v_sensor3_dv_sensor_do_sensor_current", "v_sensor3_dv_sensor_do_sensor_current");
            dictPVValue.Add("v_temp1_4_val", "v_temp1_4_val");
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_ph", "v_sensor4_dv_sensor_ph1_ph");
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_orp", "v_sensor4_dv_sensor_ph1_orp");
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_rh", "v_sensor4_dv_sensor_ph1_rh");
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_v_ph", "v_sensor4_dv_sensor_ph1_v_ph");
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_v_orp1", "v_sensor4_dv_sensor_ph1_v_orp1");
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_v_orp2", "v_sensor4_dv_sensor_ph1_v_orp2");
            dictPVValue.Add("v_cond1_1_4_val", "v_cond1_1_4_val");
            dictPVValue.Add("v_cond2_1_4_val", "v_cond2_1_4_val");
            dictPVValue.Add("v_resist1_1_4_val", "v_resist1_1_4_val");
            dictPVValue.Add("v_resist2_1_4_val", "v_resist2_1_4_val");
            dictPVValue.Add("v_sensor4_dv_sensor_sc_concentration1", "v_sensor4_dv_sensor_sc_concentration1");
            dictPVValue.Add("v_sensor4_dv_sensor_sc_concentration2", "v_sensor4_dv_sensor_sc_concentration2");
            dictPVValue.Add("v_sensor4_dv_sensor_sc_usp", "v_sensor4_dv_sensor_sc_usp");
            dictPVValue.Add("v_sensor4_dv_sensor_sc_sensor_ohm", "v_sensor4_dv_sensor_sc_sensor_ohm");
            dictPVValue.Add("v_sensor4_dv_sensor_do_do_value", "v_sensor4_dv_sensor_do_do_value");
            dictPVValue.Add("v_sensor4_dv_sensor_do_sensor_current", "v_sensor4_dv_sensor_do_sensor_current");

            // Unlike dictPVValue, the key here is a role name and the value is the variable name,
            // so a lookup by "percent_range" yields "v_ao_percent_0".
            dictPVPercent.Add("percent_range", "v_ao_percent_0");

            // Maps the role "analog_output_value" to v_ao_0, the same name that is the first key
            // and value of dictPVValue.
            dictAOValue.Add("analog_output_value", "v_ao_0");

            // This list also has 110 entries, added in the same order as dictPVValue. For example,
            // v_ao1_current_unit sits at position 0 beside v_ao_0, and v_temp1_1_unit sits at
            // position 25 beside v_temp1_1_val. Any code that pairs the two lists by position
            // needs both edited in step.
            preReadPVUnit.Add("v_ao1_current_unit", "v_ao1_current_unit");
            preReadPVUnit.Add("v_ai_unit", "v_ai_unit");
            preReadPVUnit.Add("v_diff_ph_unit", "v_diff_ph_unit");
            preReadPVUnit.Add("v_diff_orp_unit", "v_diff_orp_unit");
            preReadPVUnit.Add("v_diff_conduct_unit", "v_diff_conduct_unit");
            preReadPVUnit.Add("v_diff_resist_unit", "v_diff_resist_unit");
            preReadPVUnit.Add("v_diff_do_unit", "v_diff_do_unit");
            preReadPVUnit.Add("v_average_ph_unit", "v_average_ph_unit");
            preReadPVUnit.Add("v_average_orp_unit", "v_average_orp_unit");
            preReadPVUnit.Add("v_average_conduct_unit", "v_average_conduct_unit");
            preReadPVUnit.Add("v_average_resist_unit", "v_average_resist_unit");
            preReadPVUnit.Add("v_average_do_unit", "v_average_do_unit");
            preReadPVUnit.Add("v_ratio_unit", "v_ratio_unit");
            preReadPVUnit.Add("v_passage_unit", "v_passage_unit");
            preReadPVUnit.Add("v_rejection_unit", "v_rejection_unit");
            preReadPVUnit.Add("v_deviation_unit", "v_deviation_unit");
            preReadPVUnit.Add("v_ph_calc_unit", "v_ph_calc_unit");
            // These eight keys differ only by their number so that Add accepts each one; their
            // values may repeat, and all eight are "dummy_unit".
            preReadPVUnit.Add("dummy_unit_17", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_18", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_19", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_20", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_21", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_22", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_23", "dummy_unit");
            preReadPVUnit.Add("dummy_unit_24", "dummy_unit");
            // Each unit block is temperature, ph, orp, rh, three sns_mv units, cond1, cond2,
            // resist1, resist2, conc1, conc2, usp, sns_ohm, oxygen and sns_crrnt, which gives 17
            // per block.
            preReadPVUnit.Add("v_temp1_1_unit", "v_temp1_1_unit");
            preReadPVUnit.Add("v_ph1_1_unit", "v_ph1_1_unit");
            preReadPVUnit.Add("v_orp1_1_unit", "v_orp1_1_unit");
            preReadPVUnit.Add("v_rh1_1_unit", "v_rh1_1_unit");
            preReadPVUnit.Add("v_sns_mv1_1_1_unit", "v_sns_mv1_1_1_unit");
            preReadPVUnit.Add("v_sns_mv2_1_1_unit", "v_sns_mv2_1_1_unit");
            preReadPVUnit.Add("v_sns_mv3_1_1_unit", "v_sns_mv3_1_1_unit");
            preReadPVUnit.Add("v_cond1_1_1_unit", "v_cond1_1_1_unit");
            preReadPVUnit.Add("v_cond2_1_1_unit", "v_cond2_1_1_unit");
            preReadPVUnit.Add("v_resist1_1_1_unit", "v_resist1_1_1_unit");
            preReadPVUnit.Add("v_resist2_1_1_unit", "v_resist2_1_1_unit");
            preReadPVUnit.Add("v_conc1_1_1_unit", "v_conc1_1_1_unit");
            preReadPVUnit.Add("v_conc2_1_1_unit", "v_conc2_1_1_unit");
            preReadPVUnit.Add("v_usp_1_1_unit", "v_usp_1_1_unit");
            preReadPVUnit.Add("v_sns_ohm_1_1_unit", "v_sns_ohm_1_1_unit");
            preReadPVUnit.Add("v_oxygen_1_1_unit", "v_oxygen_1_1_unit");
            preReadPVUnit.Add("v_sns_crrnt_1_1_unit", "v_sns_crrnt_1_1_unit");
            // The second unit block uses temp2_1 and ph2_1-style names with _2_1 suffixes,
            // matching the sensor5 block at the same place in dictPVValue.
            preReadPVUnit.Add("v_temp2_1_unit", "v_temp2_1_unit");
            preReadPVUnit.Add("v_ph2_1_unit", "v_ph2_1_unit");
            preReadPVUnit.Add("v_orp2_1_unit", "v_orp2_1_unit");
            preReadPVUnit.Add("v_rh2_1_unit", "v_rh2_1_unit");
            preReadPVUnit.Add("v_sns_mv1_2_1_unit", "v_sns_mv1_2_1_unit");
            preReadPVUnit.Add("v_sns_mv2_2_1_unit", "v_sns_mv2_2_1_unit");
            preReadPVUnit.Add("v_sns_mv3_2_1_unit", "v_sns_mv3_2_1_unit");
            preReadPVUnit.Add("v_cond1_2_1_unit", "v_cond1_2_1_unit");
            preReadPVUnit.Add("v_cond2_2_1_unit", "v_cond2_2_1_unit");
            preReadPVUnit.Add("v_resist1_2_1_unit", "v_resist1_2_1_unit");
            preReadPVUnit.Add("v_resist2_2_1_unit", "v_resist2_2_1_unit");
            preReadPVUnit.Add("v_conc1_2_1_unit", "v_conc1_2_1_unit");
            preReadPVUnit.Add("v_conc2_2_1_unit", "v_conc2_2_1_unit");
            preReadPVUnit.Add("v_usp_2_1_unit", "v_usp_2_1_unit");
            preReadPVUnit.Add("v_sns_ohm_2_1_unit", "v_sns_ohm_2_1_unit");
            preReadPVUnit.Add("v_oxygen_2_1_unit", "v_oxygen_2_1_unit");
            preReadPVUnit.Add("v_sns_crrnt_2_1_unit", "v_sns_crrnt_2_1_unit");
            preReadPVUnit.Add("v_temp1_2_unit", "v_temp1_2_unit");
            preReadPVUnit.Add("v_ph1_2_unit", "v_ph1_2_unit");
            preReadPVUnit.Add("v_orp1_2_unit", "v_orp1_2_unit");
            preReadPVUnit.Add("v_rh1_2_unit", "v_rh1_2_unit");
            preReadPVUnit.Add("v_sns_mv1_1_2_unit", "v_sns_mv1_1_2_unit");
            preReadPVUnit.Add("v_sns_mv2_1_2_unit", "v_sns_mv2_1_2_unit");
            preReadPVUnit.Add("v_sns_mv3_1_2_unit", "v_sns_mv3_1_2_unit");
            preReadPVUnit.Add("v_cond1_1_2_unit", "v_cond1_1_2_unit");
            preReadPVUnit.Add("v_cond2_1_2_unit", "v_cond2_1_2_unit");
            preReadPVUnit.Add("v_resist1_1_2_unit", "v_resist1_1_2_unit");
            preReadPVUnit.Add("v_resist2_1_2_unit", "v_resist2_1_2_unit");
            preReadPVUnit.Add("v_conc1_1_2_unit", "v_conc1_1_2_unit");
            preReadPVUnit.Add("v_conc2_1_2_unit", "v_conc2_1_2_unit");
            preReadPVUnit.Add("v_usp_1_2_unit", "v_usp_1_2_unit");
            preReadPVUnit.Add("v_sns_ohm_1_2_unit", "v_sns_ohm_1_2_unit");
            preReadPVUnit.Add("v_oxygen_1_2_unit", "v_oxygen_1_2_unit");
            preReadPVUnit.Add("v_sns_crrnt_1_2_unit", "v_sns_crrnt_1_2_unit");
            preReadPVUnit.Add("v_temp1_3_unit", "v_temp1_3_unit");
            preReadPVUnit.Add("v_ph1_3_unit", "v_ph1_3_unit");
            preReadPVUnit.Add("v_orp1_3_unit", "v_orp1_3_unit");
            preReadPVUnit.Add("v_rh1_3_unit", "v_rh1_3_unit");
            preReadPVUnit.Add("v_sns_mv1_1_3_unit", "v_sns_mv1_1_3_unit");
            preReadPVUnit.Add("v_sns_mv2_1_3_unit", "v_sns_mv2_1_3_unit");
            preReadPVUnit.Add("v_sns_mv3_1_3_unit", "v_sns_mv3_1_3_unit");
            preReadPVUnit.Add("v_cond1_1_3_unit", "v_cond1_1_3_unit");
            preReadPVUnit.Add("v_cond2_1_3_unit", "v_cond2_1_3_unit");
            preReadPVUnit.Add("v_resist1_1_3_unit", "v_resist1_1_3_unit");
            preReadPVUnit.Add("v_resist2_1_3_unit", "v_resist2_1_3_unit");
            preReadPVUnit.Add("v_conc1_1_3_unit", "v_conc1_1_3_unit");
            preReadPVUnit.Add("v_conc2_1_3_unit", "v_conc2_1_3_unit");
            preReadPVUnit.Add("v_usp_1_3_unit", "v_usp_1_3_unit");
            preReadPVUnit.Add("v_sns_ohm_1_3_unit", "v_sns_ohm_1_3_unit");
            preReadPVUnit.Add("v_oxygen_1_3_unit", "v_oxygen_1_3_unit");
            preReadPVUnit.Add("v_sns_crrnt_1_3_unit", "v_sns_crrnt_1_3_unit");
            preReadPVUnit.Add("v_temp1_4_unit", "v_temp1_4_unit");
            preReadPVUnit.Add("v_ph1_4_unit", "v_ph1_4_unit");
            preReadPVUnit.Add("v_orp1_4_unit", "v_orp1_4_unit");
            preReadPVUnit.Add("v_rh1_4_unit", "v_rh1_4_unit");
            preReadPVUnit.Add("v_sns_mv1_1_4_unit", "v_sns_mv1_1_4_unit");
            preReadPVUnit.Add("v_sns_mv2_1_4_unit", "v_sns_mv2_1_4_unit");
            preReadPVUnit.Add("v_sns_mv3_1_4_unit", "v_sns_mv3_1_4_unit");
            preReadPVUnit.Add("v_cond1_1_4_unit", "v_cond1_1_4_unit");
            preReadPVUnit.Add("v_cond2_1_4_unit", "v_cond2_1_4_unit");
            preReadPVUnit.Add("v_resist1_1_4_unit", "v_resist1_1_4_unit");
            preReadPVUnit.Add("v_resist2_1_4_unit", "v_resist2_1_4_unit");
            preReadPVUnit.Add("v_conc1_1_4_unit", "v_conc1_1_4_unit");
            preReadPVUnit.Add("v_conc2_1_4_unit", "v_conc2_1_4_unit");
            preReadPVUnit.Add("v_usp_1_4_unit", "v_usp_1_4_unit");
            preReadPVUnit.Add("v_sns_ohm_1_4_unit", "v_sns_ohm_1_4_unit");
            preReadPVUnit.Add("v_oxygen_1_4_unit", "v_oxygen_1_4_unit");
            preReadPVUnit.Add("v_sns_crrnt_1_4_unit", "v_sns_crrnt_1_4_unit");

            // Single entry that maps the role "variable_code" to the variable name
            // "primary_variable_code". It is added last, after all the unit names.
            preReadVariable.Add("variable_code", "primary_variable_code");
        }
    }
}
