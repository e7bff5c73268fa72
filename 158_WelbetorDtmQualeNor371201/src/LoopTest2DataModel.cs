/*
 * Sets up a loop-test data model labelled "AO2 select" by filling five string dictionaries with
 * view-constant names, then attaches a LoopTest2CommunicationDataModel371201 built on this
 * instance. The constructor must create the dictionaries before CreateVariableList adds to them.
 * The add calls must not run twice on the same dictionaries, because Dictionary.Add throws on a
 * repeated key. dictPVValue and preReadPVUnit are filled in step: both get 110 entries in the same
 * grouping, so an entry at a given position in one sits opposite the entry at that position in the
 * other. The other three dictionaries get one entry each.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._371201
{
    public class LoopTest2DataModel : LoopTestDataModel
    {
        /// <summary>
        /// funcId goes straight to the base constructor; everything after that sets or fills
        /// inherited fields.
        /// </summary>
        public LoopTest2DataModel(int funcId)
            : base(funcId)
        {
            // Assigned after the base constructor has run, so it replaces any label the base may
            // set.
            this.processVariableLabel = "AO2 select";

            // Fresh dictionaries discard whatever these inherited fields held before. Without them
            // the Add calls in CreateVariableList would hit null.
            dictPVValue = new Dictionary<string, string>();
            dictPVPercent = new Dictionary<string, string>();
            dictAOValue = new Dictionary<string, string>();
            preReadVariable = new Dictionary<string, string>();
            preReadPVUnit = new Dictionary<string, string>();

            // Order matters: the dictionaries must exist first, and the communication model is
            // created last, after every list is filled.
            CreateVariableList();
            // The communication model receives this instance as its data model and supplies the
            // CMD_130 read and CMD_140 write entries.
            _loopTestCommunicationDataModel = new LoopTest2CommunicationDataModel371201(this);
        }

        /// <summary>
        /// Every Add uses a constant as key, so a second call on the same instances throws
        /// ArgumentException. Two constants that share a string value would throw the same way on
        /// the first call.
        /// </summary>
        public override void CreateVariableList()
        {
            // dictPVValue maps each name to itself, so a lookup by key returns the same name.
            // Positions 0 and 1 hold v_ao_0 and v_ai_val, opposite v_ao1_current_unit and
            // v_ai_unit at positions 0 and 1 of preReadPVUnit.
            dictPVValue.Add(ViewConstants.v_ao_0, ViewConstants.v_ao_0);
            dictPVValue.Add(ViewConstants.v_ai_val, ViewConstants.v_ai_val);
            // Positions 2 to 6 hold the five script_differential names, opposite the five diff
            // units in preReadPVUnit.
            dictPVValue.Add(ViewConstants.v_script_differential_ph, ViewConstants.v_script_differential_ph);
            dictPVValue.Add(ViewConstants.v_script_differential_orp, ViewConstants.v_script_differential_orp);
            dictPVValue.Add(ViewConstants.v_script_differential_conduct, ViewConstants.v_script_differential_conduct);
            dictPVValue.Add(ViewConstants.v_script_differential_resist, ViewConstants.v_script_differential_resist);
            dictPVValue.Add(ViewConstants.v_script_differential_do, ViewConstants.v_script_differential_do);
            // Positions 7 to 11 hold the five script_average names, in the same ph, orp, conduct,
            // resist, do order as the differential group.
            dictPVValue.Add(ViewConstants.v_script_average_ph, ViewConstants.v_script_average_ph);
            dictPVValue.Add(ViewConstants.v_script_average_orp, ViewConstants.v_script_average_orp);
            dictPVValue.Add(ViewConstants.v_script_average_conduct, ViewConstants.v_script_average_conduct);
            dictPVValue.Add(ViewConstants.v_script_average_resist, ViewConstants.v_script_average_resist);
            dictPVValue.Add(ViewConstants.v_script_average_do, ViewConstants.v_script_average_do);
            // Positions 12 to 16 hold five single script names, opposite the ratio, passage,
            // rejection, deviation and ph_calc units at the same positions in preReadPVUnit.
            dictPVValue.Add(ViewConstants.v_script_ratio, ViewConstants.v_script_ratio);
            dictPVValue.Add(ViewConstants.v_script_passage, ViewConstants.v_script_passage);
            dictPVValue.Add(ViewConstants.v_script_rejection, ViewConstants.v_script_rejection);
            dictPVValue.Add(ViewConstants.v_script_deviation, ViewConstants.v_script_deviation);
            dictPVValue.Add(ViewConstants.v_script_ph_calc, ViewConstants.v_script_ph_calc);
            // Positions 17 to 24 hold eight programmed values, since 2 + 5 + 5 + 5 = 17 entries
            // come first. Their counterparts in preReadPVUnit are the eight dummy_unit entries.
            dictPVValue.Add(ViewConstants.v_programmed_value_0, ViewConstants.v_programmed_value_0);
            dictPVValue.Add(ViewConstants.v_programmed_value_1, ViewConstants.v_programmed_value_1);
            dictPVValue.Add(ViewConstants.v_programmed_value_2, ViewConstants.v_programmed_value_2);
            dictPVValue.Add(ViewConstants.v_programmed_value_3, ViewConstants.v_programmed_value_3);
            dictPVValue.Add(ViewConstants.v_programmed_value_4, ViewConstants.v_programmed_value_4);
            dictPVValue.Add(ViewConstants.v_programmed_value_5, ViewConstants.v_programmed_value_5);
            dictPVValue.Add(ViewConstants.v_programmed_value_6, ViewConstants.v_programmed_value_6);
            dictPVValue.Add(ViewConstants.v_programmed_value_7, ViewConstants.v_programmed_value_7);
            // Positions 25 to 41 hold the first of five 17-entry blocks. Each block has one temp
            // value, six ph1 values, two cond and two resist values, four sc values and two do
            // values (1 + 6 + 4 + 4 + 2 = 17).
            dictPVValue.Add(ViewConstants.v_temp1_1_val, ViewConstants.v_temp1_1_val);
            // These six ph1 names sit opposite the ph, orp, rh and three sns_mv units at positions
            // 26 to 31 of preReadPVUnit.
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_ph1_ph, ViewConstants.v_sensor1_dv_sensor_ph1_ph);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_ph1_orp, ViewConstants.v_sensor1_dv_sensor_ph1_orp);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_ph1_rh, ViewConstants.v_sensor1_dv_sensor_ph1_rh);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_ph1_v_ph, ViewConstants.v_sensor1_dv_sensor_ph1_v_ph);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_ph1_v_orp1, ViewConstants.v_sensor1_dv_sensor_ph1_v_orp1);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_ph1_v_orp2, ViewConstants.v_sensor1_dv_sensor_ph1_v_orp2);
            // The cond and resist names in this block carry the _1_1 suffix, and the same suffix
            // marks their units at positions 32 to 35.
            dictPVValue.Add(ViewConstants.v_cond1_1_1_val, ViewConstants.v_cond1_1_1_val);
            dictPVValue.Add(ViewConstants.v_cond2_1_1_val, ViewConstants.v_cond2_1_1_val);
            dictPVValue.Add(ViewConstants.v_resist1_1_1_val, ViewConstants.v_resist1_1_1_val);
            dictPVValue.Add(ViewConstants.v_resist2_1_1_val, ViewConstants.v_resist2_1_1_val);
            // Positions 36 to 39 hold the four sc values, opposite the conc1, conc2, usp and
            // sns_ohm units.
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_sc_concentration1, ViewConstants.v_sensor1_dv_sensor_sc_concentration1);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_sc_concentration2, ViewConstants.v_sensor1_dv_sensor_sc_concentration2);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_sc_usp, ViewConstants.v_sensor1_dv_sensor_sc_usp);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_sc_sensor_ohm, ViewConstants.v_sensor1_dv_sensor_sc_sensor_ohm);
            // Positions 40 and 41 close the block, opposite the oxygen and sns_crrnt units.
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_do_do_value, ViewConstants.v_sensor1_dv_sensor_do_do_value);
            dictPVValue.Add(ViewConstants.v_sensor1_dv_sensor_do_sensor_current, ViewConstants.v_sensor1_dv_sensor_do_sensor_current);
            // Positions 42 to 58 hold the second block, built from temp2_1, sensor5 and the _2_1
            // cond and resist names. sensor5 therefore comes before sensor2, both here and in
            // preReadPVUnit's second block.
            dictPVValue.Add(ViewConstants.v_temp2_1_val, ViewConstants.v_temp2_1_val);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_ph1_ph, ViewConstants.v_sensor5_dv_sensor_ph1_ph);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_ph1_orp, ViewConstants.v_sensor5_dv_sensor_ph1_orp);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_ph1_rh, ViewConstants.v_sensor5_dv_sensor_ph1_rh);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_ph1_v_ph, ViewConstants.v_sensor5_dv_sensor_ph1_v_ph);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_ph1_v_orp1, ViewConstants.v_sensor5_dv_sensor_ph1_v_orp1);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_ph1_v_orp2, ViewConstants.v_sensor5_dv_sensor_ph1_v_orp2);
            dictPVValue.Add(ViewConstants.v_cond1_2_1_val, ViewConstants.v_cond1_2_1_val);
            dictPVValue.Add(ViewConstants.v_cond2_2_1_val, ViewConstants.v_cond2_2_1_val);
            dictPVValue.Add(ViewConstants.v_resist1_2_1_val, ViewConstants.v_resist1_2_1_val);
            dictPVValue.Add(ViewConstants.v_resist2_2_1_val, ViewConstants.v_resist2_2_1_val);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_sc_concentration1, ViewConstants.v_sensor5_dv_sensor_sc_concentration1);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_sc_concentration2, ViewConstants.v_sensor5_dv_sensor_sc_concentration2);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_sc_usp, ViewConstants.v_sensor5_dv_sensor_sc_usp);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_sc_sensor_ohm, ViewConstants.v_sensor5_dv_sensor_sc_sensor_ohm);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_do_do_value, ViewConstants.v_sensor5_dv_sensor_do_do_value);
            dictPVValue.Add(ViewConstants.v_sensor5_dv_sensor_do_sensor_current, ViewConstants.v_sensor5_dv_sensor_do_sensor_current);
            // Positions 59 to 75 hold the third block: temp1_2 with sensor2 and the _1_2 names.
            // Adding or removing an entry in any block shifts every later position, so
            // preReadPVUnit needs the same change to stay in step.
            dictPVValue.Add(ViewConstants.v_temp1_2_val, ViewConstants.v_temp1_2_val);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_ph1_ph, ViewConstants.v_sensor2_dv_sensor_ph1_ph);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_ph1_orp, ViewConstants.v_sensor2_dv_sensor_ph1_orp);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_ph1_rh, ViewConstants.v_sensor2_dv_sensor_ph1_rh);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_ph1_v_ph, ViewConstants.v_sensor2_dv_sensor_ph1_v_ph);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_ph1_v_orp1, ViewConstants.v_sensor2_dv_sensor_ph1_v_orp1);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_ph1_v_orp2, ViewConstants.v_sensor2_dv_sensor_ph1_v_orp2);
            dictPVValue.Add(ViewConstants.v_cond1_1_2_val, ViewConstants.v_cond1_1_2_val);
            dictPVValue.Add(ViewConstants.v_cond2_1_2_val, ViewConstants.v_cond2_1_2_val);
            dictPVValue.Add(ViewConstants.v_resist1_1_2_val, ViewConstants.v_resist1_1_2_val);
            dictPVValue.Add(ViewConstants.v_resist2_1_2_val, ViewConstants.v_resist2_1_2_val);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_sc_concentration1, ViewConstants.v_sensor2_dv_sensor_sc_concentration1);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_sc_concentration2, ViewConstants.v_sensor2_dv_sensor_sc_concentration2);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_sc_usp, ViewConstants.v_sensor2_dv_sensor_sc_usp);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_sc_sensor_ohm, ViewConstants.v_sensor2_dv_sensor_sc_sensor_ohm);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_do_do_value, ViewConstants.v_sensor2_dv_sensor_do_do_value);
            dictPVValue.Add(ViewConstants.v_sensor2_dv_sensor_do_sensor_current, ViewConstants.v_sensor2_dv_sensor_do_sensor_current);
            // Positions 76 to 92 hold the fourth block: temp1_3 with sensor3 and the _1_3 names.
            dictPVValue.Add(ViewConstants.v_temp1_3_val, ViewConstants.v_temp1_3_val);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_ph1_ph, ViewConstants.v_sensor3_dv_sensor_ph1_ph);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_ph1_orp, ViewConstants.v_sensor3_dv_sensor_ph1_orp);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_ph1_rh, ViewConstants.v_sensor3_dv_sensor_ph1_rh);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_ph1_v_ph, ViewConstants.v_sensor3_dv_sensor_ph1_v_ph);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_ph1_v_orp1, ViewConstants.v_sensor3_dv_sensor_ph1_v_orp1);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_ph1_v_orp2, ViewConstants.v_sensor3_dv_sensor_ph1_v_orp2);
            dictPVValue.Add(ViewConstants.v_cond1_1_3_val, ViewConstants.v_cond1_1_3_val);
            dictPVValue.Add(ViewConstants.v_cond2_1_3_val, ViewConstants.v_cond2_1_3_val);
            dictPVValue.Add(ViewConstants.v_resist1_1_3_val, ViewConstants.v_resist1_1_3_val);
            dictPVValue.Add(ViewConstants.v_resist2_1_3_val, ViewConstants.v_resist2_1_3_val);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_sc_concentration1, ViewConstants.v_sensor3_dv_sensor_sc_concentration1);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_sc_concentration2, ViewConstants.v_sensor3_dv_sensor_sc_concentration2);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_sc_usp, ViewConstants.v_sensor3_dv_sensor_sc_usp);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_sc_sensor_ohm, ViewConstants.v_sensor3_dv_sensor_sc_sensor_ohm);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_do_do_value, ViewConstants.v_sensor3_dv_sensor_do_do_value);
            dictPVValue.Add(ViewConstants.v_sensor3_dv_sensor_do_sensor_current, ViewConstants.v_sensor3_dv_sensor_do_sensor_current);
            // Positions 93 to 109 hold the last block: temp1_4 with sensor4 and the _1_4 names,
            // bringing dictPVValue to 110 entries.
            dictPVValue.Add(ViewConstants.v_temp1_4_val, ViewConstants.v_temp1_4_val);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_ph1_ph, ViewConstants.v_sensor4_dv_sensor_ph1_ph);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_ph1_orp, ViewConstants.v_sensor4_dv_sensor_ph1_orp);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_ph1_rh, ViewConstants.v_sensor4_dv_sensor_ph1_rh);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_ph1_v_ph, ViewConstants.v_sensor4_dv_sensor_ph1_v_ph);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_ph1_v_orp1, ViewConstants.v_sensor4_dv_sensor_ph1_v_orp1);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_ph1_v_orp2, ViewConstants.v_sensor4_dv_sensor_ph1_v_orp2);
            dictPVValue.Add(ViewConstants.v_cond1_1_4_val, ViewConstants.v_cond1_1_4_val);
            dictPVValue.Add(ViewConstants.v_cond2_1_4_val, ViewConstants.v_cond2_1_4_val);
            dictPVValue.Add(ViewConstants.v_resist1_1_4_val, ViewConstants.v_resist1_1_4_val);
            dictPVValue.Add(ViewConstants.v_resist2_1_4_val, ViewConstants.v_resist2_1_4_val);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_sc_concentration1, ViewConstants.v_sensor4_dv_sensor_sc_concentration1);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_sc_concentration2, ViewConstants.v_sensor4_dv_sensor_sc_concentration2);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_sc_usp, ViewConstants.v_sensor4_dv_sensor_sc_usp);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_sc_sensor_ohm, ViewConstants.v_sensor4_dv_sensor_sc_sensor_ohm);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_do_do_value, ViewConstants.v_sensor4_dv_sensor_do_do_value);
            dictPVValue.Add(ViewConstants.v_sensor4_dv_sensor_do_sensor_current, ViewConstants.v_sensor4_dv_sensor_do_sensor_current);


            // Unlike the two long lists, each single-entry dictionary maps a fixed label constant
            // to a different variable name; here percent_range maps to v_ao_percent_1.
            dictPVPercent.Add(ViewConstants.percent_range, ViewConstants.v_ao_percent_1);

            // analog_output_value maps to v_ao_1, whereas the first dictPVValue entry is v_ao_0.
            dictAOValue.Add(ViewConstants.analog_output_value, ViewConstants.v_ao_1);
            // preReadPVUnit maps each name to itself except at the dummy positions. Position 0
            // here sits opposite v_ao_0 and position 1 opposite v_ai_val.
            preReadPVUnit.Add(ViewConstants.v_ao1_current_unit, ViewConstants.v_ao1_current_unit);
            preReadPVUnit.Add(ViewConstants.v_ai_unit, ViewConstants.v_ai_unit);
            // Positions 2 to 16 hold three groups of five units: differential, average and single
            // script units, in the order their names were added to dictPVValue.
            preReadPVUnit.Add(ViewConstants.v_diff_ph_unit, ViewConstants.v_diff_ph_unit);
            preReadPVUnit.Add(ViewConstants.v_diff_orp_unit, ViewConstants.v_diff_orp_unit);
            preReadPVUnit.Add(ViewConstants.v_diff_conduct_unit, ViewConstants.v_diff_conduct_unit);
            preReadPVUnit.Add(ViewConstants.v_diff_resist_unit, ViewConstants.v_diff_resist_unit);
            preReadPVUnit.Add(ViewConstants.v_diff_do_unit, ViewConstants.v_diff_do_unit);
            preReadPVUnit.Add(ViewConstants.v_average_ph_unit, ViewConstants.v_average_ph_unit);
            preReadPVUnit.Add(ViewConstants.v_average_orp_unit, ViewConstants.v_average_orp_unit);
            preReadPVUnit.Add(ViewConstants.v_average_conduct_unit, ViewConstants.v_average_conduct_unit);
            preReadPVUnit.Add(ViewConstants.v_average_resist_unit, ViewConstants.v_average_resist_unit);
            preReadPVUnit.Add(ViewConstants.v_average_do_unit, ViewConstants.v_average_do_unit);
            preReadPVUnit.Add(ViewConstants.v_ratio_unit, ViewConstants.v_ratio_unit);
            preReadPVUnit.Add(ViewConstants.v_passage_unit, ViewConstants.v_passage_unit);
            preReadPVUnit.Add(ViewConstants.v_rejection_unit, ViewConstants.v_rejection_unit);
            preReadPVUnit.Add(ViewConstants.v_deviation_unit, ViewConstants.v_deviation_unit);
            preReadPVUnit.Add(ViewConstants.v_ph_calc_unit, ViewConstants.v_ph_calc_unit);

            // Positions 17 to 24 hold eight distinct keys that all map to the one value
            // dummy_unit. Values may repeat in a Dictionary and only keys must differ, so giving
            // any of these a key already used would throw.
            preReadPVUnit.Add(ViewConstants.dummy_unit_17, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_18, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_19, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_20, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_21, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_22, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_23, ViewConstants.dummy_unit);
            preReadPVUnit.Add(ViewConstants.dummy_unit_24, ViewConstants.dummy_unit);

            // Positions 25 to 41 hold the first unit block, 17 entries opposite temp1_1 and the
            // sensor1 names. The three sns_mv units stand where v_ph, v_orp1 and v_orp2 sit in
            // dictPVValue.
            preReadPVUnit.Add(ViewConstants.v_temp1_1_unit, ViewConstants.v_temp1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_ph1_1_unit, ViewConstants.v_ph1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_orp1_1_unit, ViewConstants.v_orp1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_rh1_1_unit, ViewConstants.v_rh1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv1_1_1_unit, ViewConstants.v_sns_mv1_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv2_1_1_unit, ViewConstants.v_sns_mv2_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv3_1_1_unit, ViewConstants.v_sns_mv3_1_1_unit);
            // The cond, resist, conc, usp, sns_ohm, oxygen and sns_crrnt units fill positions 32
            // to 41, in the order the cond, resist, sc and do names take in dictPVValue.
            preReadPVUnit.Add(ViewConstants.v_cond1_1_1_unit, ViewConstants.v_cond1_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_cond2_1_1_unit, ViewConstants.v_cond2_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_resist1_1_1_unit, ViewConstants.v_resist1_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_resist2_1_1_unit, ViewConstants.v_resist2_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_conc1_1_1_unit, ViewConstants.v_conc1_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_conc2_1_1_unit, ViewConstants.v_conc2_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_usp_1_1_unit, ViewConstants.v_usp_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_ohm_1_1_unit, ViewConstants.v_sns_ohm_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_oxygen_1_1_unit, ViewConstants.v_oxygen_1_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_crrnt_1_1_unit, ViewConstants.v_sns_crrnt_1_1_unit);
            // Positions 42 to 58 hold the second block, using temp2_1, ph2_1 and the _2_1 suffix,
            // opposite the sensor5 block rather than sensor2.
            preReadPVUnit.Add(ViewConstants.v_temp2_1_unit, ViewConstants.v_temp2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_ph2_1_unit, ViewConstants.v_ph2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_orp2_1_unit, ViewConstants.v_orp2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_rh2_1_unit, ViewConstants.v_rh2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv1_2_1_unit, ViewConstants.v_sns_mv1_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv2_2_1_unit, ViewConstants.v_sns_mv2_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv3_2_1_unit, ViewConstants.v_sns_mv3_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_cond1_2_1_unit, ViewConstants.v_cond1_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_cond2_2_1_unit, ViewConstants.v_cond2_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_resist1_2_1_unit, ViewConstants.v_resist1_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_resist2_2_1_unit, ViewConstants.v_resist2_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_conc1_2_1_unit, ViewConstants.v_conc1_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_conc2_2_1_unit, ViewConstants.v_conc2_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_usp_2_1_unit, ViewConstants.v_usp_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_ohm_2_1_unit, ViewConstants.v_sns_ohm_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_oxygen_2_1_unit, ViewConstants.v_oxygen_2_1_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_crrnt_2_1_unit, ViewConstants.v_sns_crrnt_2_1_unit);
            // Positions 59 to 75 hold the third block, with the _1_2 suffix, opposite temp1_2 and
            // sensor2.
            preReadPVUnit.Add(ViewConstants.v_temp1_2_unit, ViewConstants.v_temp1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_ph1_2_unit, ViewConstants.v_ph1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_orp1_2_unit, ViewConstants.v_orp1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_rh1_2_unit, ViewConstants.v_rh1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv1_1_2_unit, ViewConstants.v_sns_mv1_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv2_1_2_unit, ViewConstants.v_sns_mv2_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv3_1_2_unit, ViewConstants.v_sns_mv3_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_cond1_1_2_unit, ViewConstants.v_cond1_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_cond2_1_2_unit, ViewConstants.v_cond2_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_resist1_1_2_unit, ViewConstants.v_resist1_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_resist2_1_2_unit, ViewConstants.v_resist2_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_conc1_1_2_unit, ViewConstants.v_conc1_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_conc2_1_2_unit, ViewConstants.v_conc2_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_usp_1_2_unit, ViewConstants.v_usp_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_ohm_1_2_unit, ViewConstants.v_sns_ohm_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_oxygen_1_2_unit, ViewConstants.v_oxygen_1_2_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_crrnt_1_2_unit, ViewConstants.v_sns_crrnt_1_2_unit);
            // Positions 76 to 92 hold the fourth block, with the _1_3 suffix, opposite temp1_3 and
            // sensor3.
            preReadPVUnit.Add(ViewConstants.v_temp1_3_unit, ViewConstants.v_temp1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_ph1_3_unit, ViewConstants.v_ph1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_orp1_3_unit, ViewConstants.v_orp1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_rh1_3_unit, ViewConstants.v_rh1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv1_1_3_unit, ViewConstants.v_sns_mv1_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv2_1_3_unit, ViewConstants.v_sns_mv2_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv3_1_3_unit, ViewConstants.v_sns_mv3_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_cond1_1_3_unit, ViewConstants.v_cond1_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_cond2_1_3_unit, ViewConstants.v_cond2_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_resist1_1_3_unit, ViewConstants.v_resist1_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_resist2_1_3_unit, ViewConstants.v_resist2_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_conc1_1_3_unit, ViewConstants.v_conc1_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_conc2_1_3_unit, ViewConstants.v_conc2_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_usp_1_3_unit, ViewConstants.v_usp_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_ohm_1_3_unit, ViewConstants.v_sns_ohm_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_oxygen_1_3_unit, ViewConstants.v_oxygen_1_3_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_crrnt_1_3_unit, ViewConstants.v_sns_crrnt_1_3_unit);
            // Positions 93 to 109 hold the last block, with the _1_4 suffix, opposite temp1_4 and
            // sensor4. preReadPVUnit ends with 110 entries, the same count as dictPVValue.
            preReadPVUnit.Add(ViewConstants.v_temp1_4_unit, ViewConstants.v_temp1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_ph1_4_unit, ViewConstants.v_ph1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_orp1_4_unit, ViewConstants.v_orp1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_rh1_4_unit, ViewConstants.v_rh1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv1_1_4_unit, ViewConstants.v_sns_mv1_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv2_1_4_unit, ViewConstants.v_sns_mv2_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_mv3_1_4_unit, ViewConstants.v_sns_mv3_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_cond1_1_4_unit, ViewConstants.v_cond1_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_cond2_1_4_unit, ViewConstants.v_cond2_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_resist1_1_4_unit, ViewConstants.v_resist1_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_resist2_1_4_unit, ViewConstants.v_resist2_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_conc1_1_4_unit, ViewConstants.v_conc1_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_conc2_1_4_unit, ViewConstants.v_conc2_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_usp_1_4_unit, ViewConstants.v_usp_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_ohm_1_4_unit, ViewConstants.v_sns_ohm_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_oxygen_1_4_unit, ViewConstants.v_oxygen_1_4_unit);
            preReadPVUnit.Add(ViewConstants.v_sns_crrnt_1_4_unit, ViewConstants.v_sns_crrnt_1_4_unit);
            // preReadVariable gets a single entry, added last: variable_code maps to v_ao2_select,
            // in line with the "AO2 select" label set in the constructor.
            preReadVariable.Add(ViewConstants.variable_code, ViewConstants.v_ao2_select);
        }
    }
}
