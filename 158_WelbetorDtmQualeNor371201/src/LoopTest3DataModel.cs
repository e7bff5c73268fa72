/*
 * Sets up a loop test model whose value, percent, analog-output, unit and pre-read name maps are
 * filled during construction. It then passes itself to a new
 * LoopTest3CommunicationDataModel371201. The constructor first replaces the five maps with empty
 * dictionaries, then calls CreateVariableList, and only then builds the communication model, so
 * the maps are full when that model receives them. The value map and the unit map both get 110
 * entries. In insertion order, each value name sits at the same position as its unit name, and
 * placeholder units fill the positions that have no unit.
 */
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor;


namespace Welbetor.Dtm.QualeNor._371201
{
    /// <summary>
    /// Adds no fields of its own; it only sets the label, the name maps and the communication model
    /// held by LoopTestDataModel.
    /// </summary>
    public class LoopTest3DataModel : LoopTestDataModel
    {
        /// <summary>
        /// funcId goes unchanged to the base constructor, which runs before any of the assignments
        /// below.
        /// </summary>
        public LoopTest3DataModel(int funcId)
            : base(funcId)
        {
            //----- 入出力テストおよびフィールド機器計算テストにて使用する論理名をリストに追加する -----
            processVariableLabel = "AO3 select";
            // Fresh dictionaries replace anything the base constructor may have assigned, so the
            // lists built below start empty. This also means they no longer share a dictionary
            // object with another instance.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();

            // Must come after the five assignments above, because every Add call in
            // CreateVariableList goes to these fields. A second call on the same instance would
            // throw ArgumentException, since Add rejects keys that are already present and nothing
            // clears the maps.
            CreateVariableList();

            // Created last and handed this instance, so the communication model only ever sees
            // filled maps. Its constructor also sets v_buf_target_contact_output to 4.
            _loopTestCommunicationDataModel = new LoopTest3CommunicationDataModel371201(this);
        }

        /// <summary>
        /// テストマスターメニューで使用するコマンド定義
        /// </summary>
        public override void CreateVariableList()
        {
            // フィールド機器計算変数をリストに追加する
            // ProcessVariable
            dictPVValue.Add("v_ao_0", "v_ao_0");								// AO process value
            // Every key in this map equals its value, so looking up by key gives back the same
            // variable name. Positions 0 and 1, the AO and AI values, line up with
            // v_ao1_current_unit and v_ai_unit in the unit map.
            dictPVValue.Add("v_ai_val", "v_ai_val");							// AI process value
            // The five differential values, at positions 2 to 6, line up with the five
            // v_diff_*_unit entries in the same order.
            dictPVValue.Add("v_script_differential_ph", "v_script_differential_ph");			// Differential pH
            dictPVValue.Add("v_script_differential_orp", "v_script_differential_orp");			// Differential ORP
            dictPVValue.Add("v_script_differential_conduct", "v_script_differential_conduct");		// Differential Conductivity
            dictPVValue.Add("v_script_differential_resist", "v_script_differential_resist");		// Differential Resistivity
            dictPVValue.Add("v_script_differential_do", "v_script_differential_do");			// Differential D.O.
            // The five average values, at positions 7 to 11, line up with the v_average_*_unit
            // entries in the same order.
            dictPVValue.Add("v_script_average_ph", "v_script_average_ph");			// Average pH
            dictPVValue.Add("v_script_average_orp", "v_script_average_orp");			// Average ORP
            dictPVValue.Add("v_script_average_conduct", "v_script_average_conduct");		// Average Conductivity
            dictPVValue.Add("v_script_average_resist", "v_script_average_resist");			// Average Resistivity
            dictPVValue.Add("v_script_average_do", "v_script_average_do");				// Average D.O.
            // Ratio, passage, rejection, deviation and pH calculation fill positions 12 to 16.
            // Their units are v_ratio_unit through v_ph_calc_unit, in the same order.
            dictPVValue.Add("v_script_ratio", "v_script_ratio");					// Ratio value
            dictPVValue.Add("v_script_passage", "v_script_passage");				// Passage rate value
            dictPVValue.Add("v_script_rejection", "v_script_rejection");				// Rejection rate value
            dictPVValue.Add("v_script_deviation", "v_script_deviation");				// Deviation value
            dictPVValue.Add("v_script_ph_calc", "v_script_ph_calc");				// pH value by calculation
            // The eight programmed values take positions 17 to 24. In the unit map those positions
            // hold dummy_unit_17 to dummy_unit_24, so no real unit is paired with them.
            dictPVValue.Add("v_programmed_value_0", "v_programmed_value_0");				// Programmed value 0
            dictPVValue.Add("v_programmed_value_1", "v_programmed_value_1");				// Programmed value 1
            dictPVValue.Add("v_programmed_value_2", "v_programmed_value_2");				// Programmed value 2
            dictPVValue.Add("v_programmed_value_3", "v_programmed_value_3");				// Programmed value 3
            dictPVValue.Add("v_programmed_value_4", "v_programmed_value_4");				// Programmed value 4
            dictPVValue.Add("v_programmed_value_5", "v_programmed_value_5");				// Programmed value 5
            dictPVValue.Add("v_programmed_value_6", "v_programmed_value_6");				// Programmed value 6
            dictPVValue.Add("v_programmed_value_7", "v_programmed_value_7");				// Programmed value 7
            // The first of five sensor blocks of 17 entries each. The temperature and
            // sensor-prefixed names use index 1, while the conductivity and resistivity names
            // carry the suffix _1_1. The unit block starting with v_temp1_1_unit uses the same
            // suffix.
            dictPVValue.Add("v_temp1_1_val", "v_temp1_1_val");			// Temperature value
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_ph", "v_sensor1_dv_sensor_ph1_ph");			// pH
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_orp", "v_sensor1_dv_sensor_ph1_orp");			// Redox potential
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_rh", "v_sensor1_dv_sensor_ph1_rh");			// Conventional hydrogen
            // The three mV readings, v_ph, v_orp1 and v_orp2, line up by position with v_sns_mv1,
            // v_sns_mv2 and v_sns_mv3 in the unit block.
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_v_ph", "v_sensor1_dv_sensor_ph1_v_ph");		// PH mV
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_v_orp1", "v_sensor1_dv_sensor_ph1_v_orp1");	// ORP(1) mV
            dictPVValue.Add("v_sensor1_dv_sensor_ph1_v_orp2", "v_sensor1_dv_sensor_ph1_v_orp2");	// ORP(2) mV
            // Conductivity and resistivity take the suffix _1_1 rather than a sensor prefix. The
            // suffix matches the v_cond and v_resist unit names with the same ending.
            dictPVValue.Add("v_cond1_1_1_val", "v_cond1_1_1_val");			// Conductivity
            dictPVValue.Add("v_cond2_1_1_val", "v_cond2_1_1_val");			// Conductivity
            dictPVValue.Add("v_resist1_1_1_val", "v_resist1_1_1_val");			// Resistivity
            dictPVValue.Add("v_resist2_1_1_val", "v_resist2_1_1_val");			// Resistivity
            // Concentration, USP and sensor ohm line up with the conc1, conc2, usp and sns_ohm
            // unit names that have the same suffix.
            dictPVValue.Add("v_sensor1_dv_sensor_sc_concentration1", "v_sensor1_dv_sensor_sc_concentration1");		// Concentration
            dictPVValue.Add("v_sensor1_dv_sensor_sc_concentration2", "v_sensor1_dv_sensor_sc_concentration2");		// Concentration
            dictPVValue.Add("v_sensor1_dv_sensor_sc_usp", "v_sensor1_dv_sensor_sc_usp");		// USP
            dictPVValue.Add("v_sensor1_dv_sensor_sc_sensor_ohm", "v_sensor1_dv_sensor_sc_sensor_ohm");			// Sensor OHM
            // The dissolved-oxygen value and the sensor current line up with v_oxygen and
            // v_sns_crrnt, which close each unit block.
            dictPVValue.Add("v_sensor1_dv_sensor_do_do_value", "v_sensor1_dv_sensor_do_do_value");		// Dissolved oxygen
            dictPVValue.Add("v_sensor1_dv_sensor_do_sensor_current", "v_sensor1_dv_sensor_do_sensor_current");		// Sensor current
            // The second block pairs v_temp2_1_val and the sensor5-prefixed names with the suffix
            // _2_1. Its units are the v_*2_1 and v_*_2_1 names.
            dictPVValue.Add("v_temp2_1_val", "v_temp2_1_val");			// Temperature value
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_ph", "v_sensor5_dv_sensor_ph1_ph");			// pH
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_orp", "v_sensor5_dv_sensor_ph1_orp");			// Redox potential
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_rh", "v_sensor5_dv_sensor_ph1_rh");			// Conventional hydrogen
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_v_ph", "v_sensor5_dv_sensor_ph1_v_ph");		// PH mV
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_v_orp1", "v_sensor5_dv_sensor_ph1_v_orp1");	// ORP(1) mV
            dictPVValue.Add("v_sensor5_dv_sensor_ph1_v_orp2", "v_sensor5_dv_sensor_ph1_v_orp2");	// ORP(2) mV
            dictPVValue.Add("v_cond1_2_1_val", "v_cond1_2_1_val");			// Conductivity
            dictPVValue.Add("v_cond2_2_1_val", "v_cond2_2_1_val");			// Conductivity
            dictPVValue.Add("v_resist1_2_1_val", "v_resist1_2_1_val");			// Resistivity
            dictPVValue.Add("v_resist2_2_1_val", "v_resist2_2_1_val");			// Resistivity
            dictPVValue.Add("v_sensor5_dv_sensor_sc_concentration1", "v_sensor5_dv_sensor_sc_concentration1");		// Concentration
            dictPVValue.Add("v_sensor5_dv_sensor_sc_concentration2", "v_sensor5_dv_sensor_sc_concentration2");		// Concentration
            dictPVValue.Add("v_sensor5_dv_sensor_sc_usp", "v_sensor5_dv_sensor_sc_usp");		// USP
            dictPVValue.Add("v_sensor5_dv_sensor_sc_sensor_ohm", "v_sensor5_dv_sensor_sc_sensor_ohm");			// Sensor OHM
            dictPVValue.Add("v_sensor5_dv_sensor_do_do_value", "v_sensor5_dv_sensor_do_do_value");		// Dissolved oxygen
            dictPVValue.Add("v_sensor5_dv_sensor_do_sensor_current", "v_sensor5_dv_sensor_do_sensor_current");		// Sensor current
            // The third block pairs v_temp1_2_val and the sensor2-prefixed names with the suffix
            // _1_2.
            dictPVValue.Add("v_temp1_2_val", "v_temp1_2_val");			// Temperature value
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_ph", "v_sensor2_dv_sensor_ph1_ph");			// pH
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_orp", "v_sensor2_dv_sensor_ph1_orp");			// Redox potential
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_rh", "v_sensor2_dv_sensor_ph1_rh");			// Conventional hydrogen
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_v_ph", "v_sensor2_dv_sensor_ph1_v_ph");		// PH mV
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_v_orp1", "v_sensor2_dv_sensor_ph1_v_orp1");	// ORP(1) mV
            dictPVValue.Add("v_sensor2_dv_sensor_ph1_v_orp2", "v_sensor2_dv_sensor_ph1_v_orp2");	// ORP(2) mV
            dictPVValue.Add("v_cond1_1_2_val", "v_cond1_1_2_val");			// Conductivity
            dictPVValue.Add("v_cond2_1_2_val", "v_cond2_1_2_val");			// Conductivity
            dictPVValue.Add("v_resist1_1_2_val", "v_resist1_1_2_val");			// Resistivity
            dictPVValue.Add("v_resist2_1_2_val", "v_resist2_1_2_val");			// Resistivity
            dictPVValue.Add("v_sensor2_dv_sensor_sc_concentration1", "v_sensor2_dv_sensor_sc_concentration1");		// Concentration
            dictPVValue.Add("v_sensor2_dv_sensor_sc_concentration2", "v_sensor2_dv_sensor_sc_concentration2");		// Concentration
            dictPVValue.Add("v_sensor2_dv_sensor_sc_usp", "v_sensor2_dv_sensor_sc_usp");		// USP
            dictPVValue.Add("v_sensor2_dv_sensor_sc_sensor_ohm", "v_sensor2_dv_sensor_sc_sensor_ohm");			// Sensor OHM
            dictPVValue.Add("v_sensor2_dv_sensor_do_do_value", "v_sensor2_dv_sensor_do_do_value");		// Dissolved oxygen
            dictPVValue.Add("v_sensor2_dv_sensor_do_sensor_current", "v_sensor2_dv_sensor_do_sensor_current");		// Sensor current
            // The fourth block pairs v_temp1_3_val and the sensor3-prefixed names with the suffix
            // _1_3.
            dictPVValue.Add("v_temp1_3_val", "v_temp1_3_val");			// Temperature value
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_ph", "v_sensor3_dv_sensor_ph1_ph");			// pH
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_orp", "v_sensor3_dv_sensor_ph1_orp");			// Redox potential
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_rh", "v_sensor3_dv_sensor_ph1_rh");			// Conventional hydrogen
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_v_ph", "v_sensor3_dv_sensor_ph1_v_ph");		// PH mV
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_v_orp1", "v_sensor3_dv_sensor_ph1_v_orp1");	// ORP(1) mV
            dictPVValue.Add("v_sensor3_dv_sensor_ph1_v_orp2", "v_sensor3_dv_sensor_ph1_v_orp2");	// ORP(2) mV
            dictPVValue.Add("v_cond1_1_3_val", "v_cond1_1_3_val");			// Conductivity
            dictPVValue.Add("v_cond2_1_3_val", "v_cond2_1_3_val");			// Conductivity
            dictPVValue.Add("v_resist1_1_3_val", "v_resist1_1_3_val");			// Resistivity
            dictPVValue.Add("v_resist2_1_3_val", "v_resist2_1_3_val");			// Resistivity
            dictPVValue.Add("v_sensor3_dv_sensor_sc_concentration1", "v_sensor3_dv_sensor_sc_concentration1");		// Concentration
            dictPVValue.Add("v_sensor3_dv_sensor_sc_concentration2", "v_sensor3_dv_sensor_sc_concentration2");		// Concentration
            dictPVValue.Add("v_sensor3_dv_sensor_sc_usp", "v_sensor3_dv_sensor_sc_usp");		// USP
            dictPVValue.Add("v_sensor3_dv_sensor_sc_sensor_ohm", "v_sensor3_dv_sensor_sc_sensor_ohm");			// Sensor OHM
            dictPVValue.Add("v_sensor3_dv_sensor_do_do_value", "v_sensor3_dv_sensor_do_do_value");		// Dissolved oxygen
            dictPVValue.Add("v_sensor3_dv_sensor_do_sensor_current", "v_sensor3_dv_sensor_do_sensor_current");		// Sensor current
            // The fifth block pairs v_temp1_4_val and the sensor4-prefixed names with the suffix
            // _1_4.
            dictPVValue.Add("v_temp1_4_val", "v_temp1_4_val");			// Temperature value
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_ph", "v_sensor4_dv_sensor_ph1_ph");			// pH
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_orp", "v_sensor4_dv_sensor_ph1_orp");			// Redox potential
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_rh", "v_sensor4_dv_sensor_ph1_rh");			// Conventional hydrogen
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_v_ph", "v_sensor4_dv_sensor_ph1_v_ph");		// PH mV
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_v_orp1", "v_sensor4_dv_sensor_ph1_v_orp1");	// ORP(1) mV
            dictPVValue.Add("v_sensor4_dv_sensor_ph1_v_orp2", "v_sensor4_dv_sensor_ph1_v_orp2");	// ORP(2) mV
            dictPVValue.Add("v_cond1_1_4_val", "v_cond1_1_4_val");			// Conductivity
            dictPVValue.Add("v_cond2_1_4_val", "v_cond2_1_4_val");			// Conductivity
            dictPVValue.Add("v_resist1_1_4_val", "v_resist1_1_4_val");			// Resistivity
            dictPVValue.Add("v_resist2_1_4_val", "v_resist2_1_4_val");			// Resistivity
            dictPVValue.Add("v_sensor4_dv_sensor_sc_concentration1", "v_sensor4_dv_sensor_sc_concentration1");		// Concentration
            dictPVValue.Add("v_sensor4_dv_sensor_sc_concentration2", "v_sensor4_dv_sensor_sc_concentration2");		// Concentration
            dictPVValue.Add("v_sensor4_dv_sensor_sc_usp", "v_sensor4_dv_sensor_sc_usp");		// USP
            dictPVValue.Add("v_sensor4_dv_sensor_sc_sensor_ohm", "v_sensor4_dv_sensor_sc_sensor_ohm");			// Sensor OHM
            dictPVValue.Add("v_sensor4_dv_sensor_do_do_value", "v_sensor4_dv_sensor_do_do_value");		// Dissolved oxygen
            // Last value entry. The map now holds 25 leading entries plus 5 blocks of 17, which
            // makes 110, the same count as the unit map built below.
            dictPVValue.Add("v_sensor4_dv_sensor_do_sensor_current", "v_sensor4_dv_sensor_do_sensor_current");		// Sensor current

            // Percent
            dictPVPercent.Add("percent_range", "v_ao_percent_2");		// Output percent

            // Analog Output
            dictAOValue.Add("analog_output_value", "v_ao_2");					// Analog output value

            // プレ実行で読み出す機器変数一覧
            // ElectricUnit
            preReadPVUnit.Add("v_ao1_current_unit", "v_ao1_current_unit");
            // The percent and AO maps above each get one entry, both pointing at index-2 AO names.
            // The unit list below follows the value list position by position, so adding or
            // removing a value without the matching unit shifts every later pairing.
            preReadPVUnit.Add("v_ai_unit", "v_ai_unit");
            // Differential units, in the same pH, ORP, conductivity, resistivity and D.O. order as
            // the differential values.
            preReadPVUnit.Add("v_diff_ph_unit", "v_diff_ph_unit");					// Differential pH Unit
            preReadPVUnit.Add("v_diff_orp_unit", "v_diff_orp_unit");					// Differential ORP Unit
            preReadPVUnit.Add("v_diff_conduct_unit", "v_diff_conduct_unit");			// Differential Conductivity Unit
            preReadPVUnit.Add("v_diff_resist_unit", "v_diff_resist_unit");				// Differential Resistivity Unit
            preReadPVUnit.Add("v_diff_do_unit", "v_diff_do_unit");					// Differential D.O. Unit
            // Average units, in the same order as the average values.
            preReadPVUnit.Add("v_average_ph_unit", "v_average_ph_unit");				// Average pH Unit
            preReadPVUnit.Add("v_average_orp_unit", "v_average_orp_unit");				// Average ORP Unit
            preReadPVUnit.Add("v_average_conduct_unit", "v_average_conduct_unit");		// Average Conductivity Unit
            preReadPVUnit.Add("v_average_resist_unit", "v_average_resist_unit");			// Average Resistivity Unit
            preReadPVUnit.Add("v_average_do_unit", "v_average_do_unit");				// Average D.O. Unit
            // Units for ratio, passage, rejection, deviation and pH calculation, matching value
            // positions 12 to 16.
            preReadPVUnit.Add("v_ratio_unit", "v_ratio_unit");						// Ratio Unit
            preReadPVUnit.Add("v_passage_unit", "v_passage_unit");					// Passage rate Unit
            preReadPVUnit.Add("v_rejection_unit", "v_rejection_unit");					// Rejection rate Unit
            preReadPVUnit.Add("v_deviation_unit", "v_deviation_unit");					// Deviation Unit
            preReadPVUnit.Add("v_ph_calc_unit", "v_ph_calc_unit");					// pH UNIT by calculation
            // These keys must differ because Dictionary keys are unique, while the values may
            // repeat. Each suffix equals the entry's zero-based position: dummy_unit_17 is the
            // 18th entry, level with v_programmed_value_0.
            preReadPVUnit.Add("dummy_unit_17", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_18", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_19", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_20", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_21", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_22", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_23", "dummy_unit");					// dummy
            preReadPVUnit.Add("dummy_unit_24", "dummy_unit");					// dummy
            // First sensor unit block of 17 entries: temperature, pH, ORP, rH, three sensor mV,
            // two conductivity, two resistivity, two concentration, USP, sensor ohm, oxygen and
            // sensor current.
            preReadPVUnit.Add("v_temp1_1_unit", "v_temp1_1_unit");			// UNIT
            preReadPVUnit.Add("v_ph1_1_unit", "v_ph1_1_unit");			// UNIT
            preReadPVUnit.Add("v_orp1_1_unit", "v_orp1_1_unit");			// UNIT
            preReadPVUnit.Add("v_rh1_1_unit", "v_rh1_1_unit");			// UNIT
            // The three sns_mv units sit level with v_ph, v_orp1 and v_orp2 in the value map.
            preReadPVUnit.Add("v_sns_mv1_1_1_unit", "v_sns_mv1_1_1_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv2_1_1_unit", "v_sns_mv2_1_1_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv3_1_1_unit", "v_sns_mv3_1_1_unit");		// UNIT
            preReadPVUnit.Add("v_cond1_1_1_unit", "v_cond1_1_1_unit");			// UNIT
            preReadPVUnit.Add("v_cond2_1_1_unit", "v_cond2_1_1_unit");			// UNIT
            preReadPVUnit.Add("v_resist1_1_1_unit", "v_resist1_1_1_unit");		// UNIT
            preReadPVUnit.Add("v_resist2_1_1_unit", "v_resist2_1_1_unit");		// UNIT
            preReadPVUnit.Add("v_conc1_1_1_unit", "v_conc1_1_1_unit");			// UNIT
            preReadPVUnit.Add("v_conc2_1_1_unit", "v_conc2_1_1_unit");			// UNIT
            preReadPVUnit.Add("v_usp_1_1_unit", "v_usp_1_1_unit");				// UNIT
            preReadPVUnit.Add("v_sns_ohm_1_1_unit", "v_sns_ohm_1_1_unit");		// UNIT
            preReadPVUnit.Add("v_oxygen_1_1_unit", "v_oxygen_1_1_unit");			// UNIT
            preReadPVUnit.Add("v_sns_crrnt_1_1_unit", "v_sns_crrnt_1_1_unit");		// UNIT
            // Second unit block, using the suffix _2_1 to match the v_temp2_1_val block.
            preReadPVUnit.Add("v_temp2_1_unit", "v_temp2_1_unit");			// UNIT
            preReadPVUnit.Add("v_ph2_1_unit", "v_ph2_1_unit");			// UNIT
            preReadPVUnit.Add("v_orp2_1_unit", "v_orp2_1_unit");			// UNIT
            preReadPVUnit.Add("v_rh2_1_unit", "v_rh2_1_unit");			// UNIT
            preReadPVUnit.Add("v_sns_mv1_2_1_unit", "v_sns_mv1_2_1_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv2_2_1_unit", "v_sns_mv2_2_1_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv3_2_1_unit", "v_sns_mv3_2_1_unit");		// UNIT
            preReadPVUnit.Add("v_cond1_2_1_unit", "v_cond1_2_1_unit");			// UNIT
            preReadPVUnit.Add("v_cond2_2_1_unit", "v_cond2_2_1_unit");			// UNIT
            preReadPVUnit.Add("v_resist1_2_1_unit", "v_resist1_2_1_unit");		// UNIT
            preReadPVUnit.Add("v_resist2_2_1_unit", "v_resist2_2_1_unit");		// UNIT
            preReadPVUnit.Add("v_conc1_2_1_unit", "v_conc1_2_1_unit");			// UNIT
            preReadPVUnit.Add("v_conc2_2_1_unit", "v_conc2_2_1_unit");			// UNIT
            preReadPVUnit.Add("v_usp_2_1_unit", "v_usp_2_1_unit");				// UNIT
            preReadPVUnit.Add("v_sns_ohm_2_1_unit", "v_sns_ohm_2_1_unit");		// UNIT
            preReadPVUnit.Add("v_oxygen_2_1_unit", "v_oxygen_2_1_unit");			// UNIT
            preReadPVUnit.Add("v_sns_crrnt_2_1_unit", "v_sns_crrnt_2_1_unit");		// UNIT
            // Third unit block, suffix _1_2, matching the v_temp1_2_val block.
            preReadPVUnit.Add("v_temp1_2_unit", "v_temp1_2_unit");			// UNIT
            preReadPVUnit.Add("v_ph1_2_unit", "v_ph1_2_unit");			// UNIT
            preReadPVUnit.Add("v_orp1_2_unit", "v_orp1_2_unit");			// UNIT
            preReadPVUnit.Add("v_rh1_2_unit", "v_rh1_2_unit");			// UNIT
            preReadPVUnit.Add("v_sns_mv1_1_2_unit", "v_sns_mv1_1_2_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv2_1_2_unit", "v_sns_mv2_1_2_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv3_1_2_unit", "v_sns_mv3_1_2_unit");		// UNIT
            preReadPVUnit.Add("v_cond1_1_2_unit", "v_cond1_1_2_unit");			// UNIT
            preReadPVUnit.Add("v_cond2_1_2_unit", "v_cond2_1_2_unit");			// UNIT
            preReadPVUnit.Add("v_resist1_1_2_unit", "v_resist1_1_2_unit");		// UNIT
            preReadPVUnit.Add("v_resist2_1_2_unit", "v_resist2_1_2_unit");		// UNIT
            preReadPVUnit.Add("v_conc1_1_2_unit", "v_conc1_1_2_unit");			// UNIT
            preReadPVUnit.Add("v_conc2_1_2_unit", "v_conc2_1_2_unit");			// UNIT
            preReadPVUnit.Add("v_usp_1_2_unit", "v_usp_1_2_unit");				// UNIT
            preReadPVUnit.Add("v_sns_ohm_1_2_unit", "v_sns_ohm_1_2_unit");		// UNIT
            preReadPVUnit.Add("v_oxygen_1_2_unit", "v_oxygen_1_2_unit");			// UNIT
            preReadPVUnit.Add("v_sns_crrnt_1_2_unit", "v_sns_crrnt_1_2_unit");		// UNIT
            // Fourth unit block, suffix _1_3, matching the v_temp1_3_val block.
            preReadPVUnit.Add("v_temp1_3_unit", "v_temp1_3_unit");			// UNIT
            preReadPVUnit.Add("v_ph1_3_unit", "v_ph1_3_unit");			// UNIT
            preReadPVUnit.Add("v_orp1_3_unit", "v_orp1_3_unit");			// UNIT
            preReadPVUnit.Add("v_rh1_3_unit", "v_rh1_3_unit");			// UNIT
            preReadPVUnit.Add("v_sns_mv1_1_3_unit", "v_sns_mv1_1_3_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv2_1_3_unit", "v_sns_mv2_1_3_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv3_1_3_unit", "v_sns_mv3_1_3_unit");		// UNIT
            preReadPVUnit.Add("v_cond1_1_3_unit", "v_cond1_1_3_unit");			// UNIT
            preReadPVUnit.Add("v_cond2_1_3_unit", "v_cond2_1_3_unit");			// UNIT
            preReadPVUnit.Add("v_resist1_1_3_unit", "v_resist1_1_3_unit");		// UNIT
            preReadPVUnit.Add("v_resist2_1_3_unit", "v_resist2_1_3_unit");		// UNIT
            preReadPVUnit.Add("v_conc1_1_3_unit", "v_conc1_1_3_unit");			// UNIT
            preReadPVUnit.Add("v_conc2_1_3_unit", "v_conc2_1_3_unit");			// UNIT
            preReadPVUnit.Add("v_usp_1_3_unit", "v_usp_1_3_unit");				// UNIT
            preReadPVUnit.Add("v_sns_ohm_1_3_unit", "v_sns_ohm_1_3_unit");		// UNIT
            preReadPVUnit.Add("v_oxygen_1_3_unit", "v_oxygen_1_3_unit");			// UNIT
            preReadPVUnit.Add("v_sns_crrnt_1_3_unit", "v_sns_crrnt_1_3_unit");		// UNIT
            // Fifth unit block, suffix _1_4, matching the v_temp1_4_val block.
            preReadPVUnit.Add("v_temp1_4_unit", "v_temp1_4_unit");			// UNIT
            preReadPVUnit.Add("v_ph1_4_unit", "v_ph1_4_unit");			// UNIT
            preReadPVUnit.Add("v_orp1_4_unit", "v_orp1_4_unit");			// UNIT
            preReadPVUnit.Add("v_rh1_4_unit", "v_rh1_4_unit");			// UNIT
            preReadPVUnit.Add("v_sns_mv1_1_4_unit", "v_sns_mv1_1_4_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv2_1_4_unit", "v_sns_mv2_1_4_unit");		// UNIT
            preReadPVUnit.Add("v_sns_mv3_1_4_unit", "v_sns_mv3_1_4_unit");		// UNIT
            preReadPVUnit.Add("v_cond1_1_4_unit", "v_cond1_1_4_unit");			// UNIT
            preReadPVUnit.Add("v_cond2_1_4_unit", "v_cond2_1_4_unit");			// UNIT
            preReadPVUnit.Add("v_resist1_1_4_unit", "v_resist1_1_4_unit");		// UNIT
            preReadPVUnit.Add("v_resist2_1_4_unit", "v_resist2_1_4_unit");		// UNIT
            preReadPVUnit.Add("v_conc1_1_4_unit", "v_conc1_1_4_unit");			// UNIT
            preReadPVUnit.Add("v_conc2_1_4_unit", "v_conc2_1_4_unit");			// UNIT
            preReadPVUnit.Add("v_usp_1_4_unit", "v_usp_1_4_unit");				// UNIT
            preReadPVUnit.Add("v_sns_ohm_1_4_unit", "v_sns_ohm_1_4_unit");		// UNIT
            preReadPVUnit.Add("v_oxygen_1_4_unit", "v_oxygen_1_4_unit");			// UNIT
            // Last unit entry, completing 110 entries: 25 leading entries plus 5 blocks of 17.
            preReadPVUnit.Add("v_sns_crrnt_1_4_unit", "v_sns_crrnt_1_4_unit");		// UNIT

            // preRead
            preReadVariable.Add("variable_code", "v_ao3_select");
            // Only two pre-read entries exist. variable_code maps to v_ao3_select, and
            // v_hardware_devices matches the key that VALID_CONDITION_AIO_ADVANCE looks up in its
            // response data, where a missing entry throws KeyNotFoundException.
            preReadVariable.Add("v_hardware_devices", "v_hardware_devices");

        }
    }
}
