/*
 * Fills the string-to-string lookup tables that a LoopTestDataModel subclass keeps for one loop
 * test labelled "AO4 select": process-value variable names, their unit variables, the percent and
 * output-value variables, and the variables read before the test. The constructor allocates every
 * table, fills them through CreateVariableList, and only then builds
 * LoopTest4CommunicationDataModel371201 from this instance, so that object is created after the
 * tables are complete. Almost every entry maps a name to itself; the exceptions map a fixed key
 * such as "variable_code" or "percent_range" to a device variable. The process-value and unit
 * tables each receive 110 entries, laid out group by group in the same order.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor.Common;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._371201
{
    /// <summary>
    /// Subclass of LoopTestDataModel that only supplies data: it overrides CreateVariableList and
    /// sets inherited fields, and declares no fields of its own.
    /// </summary>
    public class LoopTest4DataModel : LoopTestDataModel
    {
        /// <summary>
        /// funcId goes unchanged to the base constructor, which C# runs before any table here is
        /// touched.
        /// </summary>
        public LoopTest4DataModel(int funcId)
            : base(funcId)
		{
            this.processVariableLabel = "AO4 select";
			// All five tables are created fresh here, before CreateVariableList runs, because that
			// method only calls Add and would throw NullReferenceException on a null dictionary.
			dictPVValue = new Dictionary<string, string>();
			dictPVPercent = new Dictionary<string, string>();
			dictAOValue = new Dictionary<string, string>();
			preReadVariable = new Dictionary<string, string>();
			preReadPVUnit = new Dictionary<string, string>();
            // Fills the tables exactly once; a second call on the same instance would reach
            // Dictionary.Add with a key already present and throw ArgumentException at the first
            // entry, "v_ao_0".
            CreateVariableList();

            // Created last and given this, so the communication model receives an instance whose
            // tables are already filled; the field it is stored in is inherited.
            _loopTestCommunicationDataModel = new LoopTest4CommunicationDataModel371201(this);
        }

        /// <summary>
        /// Public override, so any holder of a LoopTestDataModel reference can call it; it adds
        /// entries without clearing anything, so it depends on the tables being new and empty, as
        /// the constructor leaves them.
        /// </summary>
        public override void CreateVariableList()
        {
            // get variable code value
			dictPVValue.Add("v_ao_0", "v_ao_0");
			// The first 17 names (v_ao_0, v_ai_val and fifteen v_script_ names) line up with the
			// first 17 unit keys, v_ao1_current_unit through v_ph_calc_unit.
			dictPVValue.Add("v_ai_val", "v_ai_val");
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
			// v_programmed_value_0 to _7 fill zero-based slots 17 to 24; the unit table has no
			// named units for these slots and puts dummy_unit_17 to dummy_unit_24 there instead.
			dictPVValue.Add("v_programmed_value_0", "v_programmed_value_0");
			dictPVValue.Add("v_programmed_value_1", "v_programmed_value_1");
			dictPVValue.Add("v_programmed_value_2", "v_programmed_value_2");
			dictPVValue.Add("v_programmed_value_3", "v_programmed_value_3");
			dictPVValue.Add("v_programmed_value_4", "v_programmed_value_4");
			dictPVValue.Add("v_programmed_value_5", "v_programmed_value_5");
			dictPVValue.Add("v_programmed_value_6", "v_programmed_value_6");
			dictPVValue.Add("v_programmed_value_7", "v_programmed_value_7");
			// From here on the names come in five groups of 17: a temperature value, six ph1
			// values, cond1, cond2, resist1, resist2, two sc_concentration values, sc_usp,
			// sc_sensor_ohm, do_do_value and do_sensor_current. That gives 25 + 5 × 17 = 110
			// entries in all, with this one at slot 25.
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
			// The second group uses sensor5 names but the index pair 2_1 (v_temp2_1_val,
			// v_cond1_2_1_val), matching the v_temp2_1_unit group that comes second in the unit
			// table.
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
			// Groups three to five are sensor2, sensor3 and sensor4 with indices 1_2, 1_3 and 1_4,
			// in the same order as the unit groups that start with v_temp1_2_unit, v_temp1_3_unit
			// and v_temp1_4_unit.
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
			// Unlike the process-value entries, this key and the one below are fixed names mapped
			// to different device variables. A lookup by key must therefore use "percent_range" or
			// "analog_output_value", not v_ao_percent_3 or v_ao_3.
			dictPVPercent.Add("percent_range", "v_ao_percent_3");
			dictAOValue.Add("analog_output_value", "v_ao_3");

            // get unit value
			preReadPVUnit.Add("v_ao1_current_unit", "v_ao1_current_unit");
			// The unit table follows the process-value table slot for slot. For example, slot 1
			// pairs v_ai_unit with v_ai_val, and slot 25 pairs v_temp1_1_unit with v_temp1_1_val.
			// Adding or removing an entry in only one table shifts every later slot out of step.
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
			// The eight dummy_unit_ keys are distinct, as Dictionary.Add requires, and all share
			// the value "dummy_unit"; repeated values are allowed. Each key's number is its
			// zero-based slot, 17 to 24.
			preReadPVUnit.Add("dummy_unit_17", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_18", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_19", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_20", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_21", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_22", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_23", "dummy_unit");
			preReadPVUnit.Add("dummy_unit_24", "dummy_unit");
			// Each unit group has the same 17-name pattern: temp, ph, orp, rh, three sns_mv,
			// cond1, cond2, resist1, resist2, conc1, conc2, usp, sns_ohm, oxygen and sns_crrnt.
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
			// Second group, index 2_1, level with the sensor5 process-value names.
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

            // "variable_code" is the key that ParseVariableCode in
            // LoopTestCommunicationDataModel371201 passes to ParseEnumValue together with
            // PreReadVariable, so the key must keep exactly this spelling; v_ao4_select is the
            // device variable it maps to.
            preReadVariable.Add("variable_code", "v_ao4_select");
            // Unlike variable_code, this entry maps v_hardware_devices to itself, so it is found
            // under its own name.
            preReadVariable.Add("v_hardware_devices", "v_hardware_devices");
		}
    }
}
