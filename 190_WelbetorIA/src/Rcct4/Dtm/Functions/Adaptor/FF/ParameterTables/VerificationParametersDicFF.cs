/*
 * Supplies the fixed list of parameter definitions used by the Verification page, as the table
 * that the BaseParameterDictionary hook hands back to shared code. Each entry is one
 * FFParameterDefineInfo built from string arguments: a name, a block (MTB, FCB, ADTB, CTB), a
 * parameter in that block, a data-type pair and a size. The list is built once, on the first read
 * of ParematerDicCells, and then kept in a private field. GetParematerDicCells is the override
 * that returns that same cached list, so both access paths always yield one shared instance for a
 * given object.
 */
using System;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;
using System.Collections.Generic;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    /// <summary>
    /// [Verification] Instance of <see cref="BaseParameterDictionary"/> class of Verification page
    /// </summary>
    public class VerificationParametersDicFF : BaseParameterDictionary
    {
        #region [Private field]

        /// <summary>
        /// The parematter dic cells
        /// </summary>
        private List<FFParameterDefineInfo> parematerDicCells;

        #endregion

        #region [Public Property]
        /// <summary>
        /// [Verification]Parameter table
        /// </summary>
        internal List<FFParameterDefineInfo> ParematerDicCells
        {
            // On the first call the whole table is created and stored; on every later call the
            // stored list is returned without being rebuilt. Entries keep the order written below,
            // so code that walks the list by position sees them in that order. Some block
            // parameters appear under more than one name. AD_TEST_98 backs both
            // TUHC_HISTORY_op_time_result1 and TUHC_HISTORY_time_result1. TUHC_DATE_START backs
            // both TUHC_RESULT_date_start and TUHC_RESULT_time_start. TUHC_HEALTH_RESULT backs
            // both TUHC_STS_result_tuhc and EVT_MANAGE_ttl_health_result. DENSITY_VALUE_UNITS
            // backs both density_digital_unit and DENSITY_unit. A lookup by block parameter can
            // therefore match more than one entry.
            get
            {
                // The null check is the only guard, so the list is built once per object and never
                // refreshed. Callers get the List reference itself, not a copy, so an Add, Remove
                // or edit made through it is seen by every later reader of this instance.
                if (parematerDicCells == null)
                {
                    // In every entry the first argument is string.Empty. The data-type pair and
                    // the size agree across the table: Float with 4, Date/DateTime with 7, UInt8
                    // or Byte with 1, and Short, Enum or BitArray on UInt with 2, with some
                    // exceptions. The two stiffness-change entries give "Value" as the fifth
                    // argument and a size of 5. DEVICE_CONDITION_ACTIVE_2 uses "1000" and "84" in
                    // place of a block and parameter name, a size of 4, and a ninth argument
                    // "True". The XD_ERROR entries are Enum on UInt with size 1. The twenty
                    // TUHC_HISTORY slots follow a step of 10 in the AD_TEST index. For slot k,
                    // date is AD_TEST_(97+10(k-1)), op-time and time are 98+10(k-1), test result
                    // is 99+10(k-1), and para1 to para7 run from 100+10(k-1) to 106+10(k-1). For
                    // example, slot 3 gives date 117, op-time 118, result 119 and para1 120. Slot
                    // 20 gives para7 296, matching the last entry. A new slot or field must keep
                    // this step, or it will read a different AD_TEST parameter.
                    parematerDicCells = new List<FFParameterDefineInfo>
                    {
                        new FFParameterDefineInfo(string.Empty, "TUHC_STS_enable_tuhc", "ADTB", "TUHC_ENABLE", string.Empty, "Enum", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_ms_code_1", "MTB", "MS_CODE1", string.Empty, "String", "String", "32"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_ms_code_2", "MTB", "MS_CODE2", string.Empty, "String", "String", "32"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_ms_code_3", "MTB", "MS_CODE3", string.Empty, "String", "String", "32"),
                        new FFParameterDefineInfo(string.Empty, "tag", "MTB", "TAG", string.Empty, "String", "String", "8"),
                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_sn_of_comp_dev", "MTB", "COMPLETE_DEVICE_SERIAL_NUMBER", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_main_firm_rev", "MTB", "MAIN_SOFTWARE_REV", string.Empty, "String", "String", "16"),

                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_sk20", "FCB", "SK20", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_sk20_rev", "FCB", "SK20_REVERSE", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_skt", "FCB", "SKT", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_sktk", "FCB", "SKTK", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_ftc1", "FCB", "FTC1", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_ftck", "FCB", "FTCK", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_kd", "FCB", "KD", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_fl20", "FCB", "FL20", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_CONSTANT_dens_offset_for_orient", "FCB", "DENSITY_OFFSET_ORIENTATION", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "density_digital_unit", "MTB", "DENSITY_VALUE_UNITS", string.Empty, "Enum", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_sensor_sn", "MTB", "SENSOR_SERIAL_NUM", string.Empty, "String", "String", "16"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_STS_result_tuhc", "ADTB", "TUHC_HEALTH_RESULT", string.Empty, "Enum", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_RESULT_result_flag", "ADTB", "TUHC_RESULT_FLAG", string.Empty, "Byte", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_REF_date_ref1", "ADTB", "TUHC_DATE_AT_REFERENCE_1", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_SETTING_stiffness_chg_lim", "ADTB", "TUHC_STIFFNESS_CHANGE_LIMIT", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_operation_time", "MTB", "OPERATION_TIME", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_opt_func_code", "MTB", "FUNCTION_OPTION_STATUS", string.Empty, "BitArray", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "PROTECTION_key_code", "MTB", "DEVICE_KEY", string.Empty, "Short", "UInt", "2"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_SETTING_cont_interval", "ADTB", "TUHC_CONTINUE_INTERVAL", string.Empty, "Short", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_SETTING_cont_number", "ADTB", "TUHC_CONTINUE_NUM", string.Empty, "Short", "UInt", "2"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result1", "ADTB", "AD_TEST_98", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result2", "ADTB", "AD_TEST_108", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result3", "ADTB", "AD_TEST_118", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result4", "ADTB", "AD_TEST_128", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result5", "ADTB", "AD_TEST_138", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result6", "ADTB", "AD_TEST_148", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result7", "ADTB", "AD_TEST_158", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result8", "ADTB", "AD_TEST_168", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result9", "ADTB", "AD_TEST_178", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result10", "ADTB", "AD_TEST_188", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result11", "ADTB", "AD_TEST_198", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result12", "ADTB", "AD_TEST_208", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result13", "ADTB", "AD_TEST_218", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result14", "ADTB", "AD_TEST_228", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result15", "ADTB", "AD_TEST_238", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result16", "ADTB", "AD_TEST_248", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result17", "ADTB", "AD_TEST_258", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result18", "ADTB", "AD_TEST_268", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result19", "ADTB", "AD_TEST_278", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_op_time_result20", "ADTB", "AD_TEST_288", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_STS_test_counter", "ADTB", "TUHC_TEST_COUNTER", string.Empty, "UInt32", "UInt", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_current_result", "ADTB", "AD_TEST_96", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result1", "ADTB", "AD_TEST_99", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result2", "ADTB", "AD_TEST_109", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result3", "ADTB", "AD_TEST_119", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result4", "ADTB", "AD_TEST_129", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result5", "ADTB", "AD_TEST_139", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result6", "ADTB", "AD_TEST_149", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result7", "ADTB", "AD_TEST_159", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result8", "ADTB", "AD_TEST_169", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result9", "ADTB", "AD_TEST_179", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result10", "ADTB", "AD_TEST_189", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result11", "ADTB", "AD_TEST_199", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result12", "ADTB", "AD_TEST_209", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result13", "ADTB", "AD_TEST_219", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result14", "ADTB", "AD_TEST_229", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result15", "ADTB", "AD_TEST_239", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result16", "ADTB", "AD_TEST_249", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result17", "ADTB", "AD_TEST_259", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result18", "ADTB", "AD_TEST_269", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result19", "ADTB", "AD_TEST_279", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_test_result20", "ADTB", "AD_TEST_289", string.Empty, "UInt8", "Byte", "1"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result1", "ADTB", "AD_TEST_97", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result2", "ADTB", "AD_TEST_107", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result3", "ADTB", "AD_TEST_117", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result4", "ADTB", "AD_TEST_127", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result5", "ADTB", "AD_TEST_137", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result6", "ADTB", "AD_TEST_147", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result7", "ADTB", "AD_TEST_157", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result8", "ADTB", "AD_TEST_167", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result9", "ADTB", "AD_TEST_177", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result10", "ADTB", "AD_TEST_187", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result11", "ADTB", "AD_TEST_197", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result12", "ADTB", "AD_TEST_207", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result13", "ADTB", "AD_TEST_217", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result14", "ADTB", "AD_TEST_227", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result15", "ADTB", "AD_TEST_237", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result16", "ADTB", "AD_TEST_247", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result17", "ADTB", "AD_TEST_257", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result18", "ADTB", "AD_TEST_267", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result19", "ADTB", "AD_TEST_277", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_date_result20", "ADTB", "AD_TEST_287", string.Empty, "Date", "DateTime", "7"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result1", "ADTB", "AD_TEST_98", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result2", "ADTB", "AD_TEST_108", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result3", "ADTB", "AD_TEST_118", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result4", "ADTB", "AD_TEST_128", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result5", "ADTB", "AD_TEST_138", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result6", "ADTB", "AD_TEST_148", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result7", "ADTB", "AD_TEST_158", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result8", "ADTB", "AD_TEST_168", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result9", "ADTB", "AD_TEST_178", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result10", "ADTB", "AD_TEST_188", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result11", "ADTB", "AD_TEST_198", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result12", "ADTB", "AD_TEST_208", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result13", "ADTB", "AD_TEST_218", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result14", "ADTB", "AD_TEST_228", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result15", "ADTB", "AD_TEST_238", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result16", "ADTB", "AD_TEST_248", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result17", "ADTB", "AD_TEST_258", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result18", "ADTB", "AD_TEST_268", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result19", "ADTB", "AD_TEST_278", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_time_result20", "ADTB", "AD_TEST_288", string.Empty, "UInt32", "UInt", "4"),

                        new FFParameterDefineInfo(string.Empty, "ELEC_NAME_PLATE_last_cal_date1", "FCB", "LAST_CALIBRATION_DATE_1", string.Empty, "Date", "DateTime", "7"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result1", "ADTB", "AD_TEST_100", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result2", "ADTB", "AD_TEST_110", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result3", "ADTB", "AD_TEST_120", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result4", "ADTB", "AD_TEST_130", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result5", "ADTB", "AD_TEST_140", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result6", "ADTB", "AD_TEST_150", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result7", "ADTB", "AD_TEST_160", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result8", "ADTB", "AD_TEST_170", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result9", "ADTB", "AD_TEST_180", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result10", "ADTB", "AD_TEST_190", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result11", "ADTB", "AD_TEST_200", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result12", "ADTB", "AD_TEST_210", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result13", "ADTB", "AD_TEST_220", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result14", "ADTB", "AD_TEST_230", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result15", "ADTB", "AD_TEST_240", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result16", "ADTB", "AD_TEST_250", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result17", "ADTB", "AD_TEST_260", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result18", "ADTB", "AD_TEST_270", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result19", "ADTB", "AD_TEST_280", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para1_result20", "ADTB", "AD_TEST_290", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result1", "ADTB", "AD_TEST_101", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result2", "ADTB", "AD_TEST_111", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result3", "ADTB", "AD_TEST_121", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result4", "ADTB", "AD_TEST_131", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result5", "ADTB", "AD_TEST_141", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result6", "ADTB", "AD_TEST_151", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result7", "ADTB", "AD_TEST_161", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result8", "ADTB", "AD_TEST_171", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result9", "ADTB", "AD_TEST_181", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result10", "ADTB", "AD_TEST_191", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result11", "ADTB", "AD_TEST_201", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result12", "ADTB", "AD_TEST_211", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result13", "ADTB", "AD_TEST_221", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result14", "ADTB", "AD_TEST_231", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result15", "ADTB", "AD_TEST_241", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result16", "ADTB", "AD_TEST_251", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result17", "ADTB", "AD_TEST_261", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result18", "ADTB", "AD_TEST_271", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result19", "ADTB", "AD_TEST_281", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para2_result20", "ADTB", "AD_TEST_291", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result1", "ADTB", "AD_TEST_102", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result2", "ADTB", "AD_TEST_112", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result3", "ADTB", "AD_TEST_122", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result4", "ADTB", "AD_TEST_132", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result5", "ADTB", "AD_TEST_142", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result6", "ADTB", "AD_TEST_152", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result7", "ADTB", "AD_TEST_162", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result8", "ADTB", "AD_TEST_172", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result9", "ADTB", "AD_TEST_182", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result10", "ADTB", "AD_TEST_192", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result11", "ADTB", "AD_TEST_202", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result12", "ADTB", "AD_TEST_212", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result13", "ADTB", "AD_TEST_222", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result14", "ADTB", "AD_TEST_232", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result15", "ADTB", "AD_TEST_242", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result16", "ADTB", "AD_TEST_252", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result17", "ADTB", "AD_TEST_262", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result18", "ADTB", "AD_TEST_272", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result19", "ADTB", "AD_TEST_282", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para3_result20", "ADTB", "AD_TEST_292", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result1", "ADTB", "AD_TEST_103", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result2", "ADTB", "AD_TEST_113", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result3", "ADTB", "AD_TEST_123", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result4", "ADTB", "AD_TEST_133", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result5", "ADTB", "AD_TEST_143", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result6", "ADTB", "AD_TEST_153", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result7", "ADTB", "AD_TEST_163", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result8", "ADTB", "AD_TEST_173", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result9", "ADTB", "AD_TEST_183", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result10", "ADTB", "AD_TEST_193", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result11", "ADTB", "AD_TEST_203", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result12", "ADTB", "AD_TEST_213", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result13", "ADTB", "AD_TEST_223", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result14", "ADTB", "AD_TEST_233", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result15", "ADTB", "AD_TEST_243", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result16", "ADTB", "AD_TEST_253", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result17", "ADTB", "AD_TEST_263", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result18", "ADTB", "AD_TEST_273", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result19", "ADTB", "AD_TEST_283", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para4_result20", "ADTB", "AD_TEST_293", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result1", "ADTB", "AD_TEST_104", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result2", "ADTB", "AD_TEST_114", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result3", "ADTB", "AD_TEST_124", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result4", "ADTB", "AD_TEST_134", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result5", "ADTB", "AD_TEST_144", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result6", "ADTB", "AD_TEST_154", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result7", "ADTB", "AD_TEST_164", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result8", "ADTB", "AD_TEST_174", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result9", "ADTB", "AD_TEST_184", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result10", "ADTB", "AD_TEST_194", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result11", "ADTB", "AD_TEST_204", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result12", "ADTB", "AD_TEST_214", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result13", "ADTB", "AD_TEST_224", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result14", "ADTB", "AD_TEST_234", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result15", "ADTB", "AD_TEST_244", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result16", "ADTB", "AD_TEST_254", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result17", "ADTB", "AD_TEST_264", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result18", "ADTB", "AD_TEST_274", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result19", "ADTB", "AD_TEST_284", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para5_result20", "ADTB", "AD_TEST_294", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result1", "ADTB", "AD_TEST_105", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result2", "ADTB", "AD_TEST_115", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result3", "ADTB", "AD_TEST_125", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result4", "ADTB", "AD_TEST_135", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result5", "ADTB", "AD_TEST_145", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result6", "ADTB", "AD_TEST_155", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result7", "ADTB", "AD_TEST_165", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result8", "ADTB", "AD_TEST_175", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result9", "ADTB", "AD_TEST_185", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result10", "ADTB", "AD_TEST_195", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result11", "ADTB", "AD_TEST_205", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result12", "ADTB", "AD_TEST_215", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result13", "ADTB", "AD_TEST_225", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result14", "ADTB", "AD_TEST_235", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result15", "ADTB", "AD_TEST_245", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result16", "ADTB", "AD_TEST_255", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result17", "ADTB", "AD_TEST_265", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result18", "ADTB", "AD_TEST_275", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result19", "ADTB", "AD_TEST_285", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para6_result20", "ADTB", "AD_TEST_295", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result1", "ADTB", "AD_TEST_106", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result2", "ADTB", "AD_TEST_116", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result3", "ADTB", "AD_TEST_126", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result4", "ADTB", "AD_TEST_136", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result5", "ADTB", "AD_TEST_146", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result6", "ADTB", "AD_TEST_156", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result7", "ADTB", "AD_TEST_166", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result8", "ADTB", "AD_TEST_176", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result9", "ADTB", "AD_TEST_186", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result10", "ADTB", "AD_TEST_196", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result11", "ADTB", "AD_TEST_206", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result12", "ADTB", "AD_TEST_216", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result13", "ADTB", "AD_TEST_226", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result14", "ADTB", "AD_TEST_236", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result15", "ADTB", "AD_TEST_246", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result16", "ADTB", "AD_TEST_256", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result17", "ADTB", "AD_TEST_266", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result18", "ADTB", "AD_TEST_276", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result19", "ADTB", "AD_TEST_286", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_HISTORY_para7_result20", "ADTB", "AD_TEST_296", string.Empty, "Float", "Float", "4"),

                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_snsr_firm_rev", "MTB", "SENSOR_SOFTWARE_REV", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_REF_optime_ref1", "ADTB", "TUHC_OPERATION_TIME_REFERENCE_1", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TEMPERATURE_unit", "MTB", "TEMPERATURE_VALUE_UNITS", string.Empty, "Short", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "DENSITY_unit", "MTB", "DENSITY_VALUE_UNITS", string.Empty, "Short", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "PRESSURE_unit", "MTB", "PRESSURE_VALUE_UNITS", string.Empty, "Short", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_REF_time_ref1", "ADTB", "TUHC_OPERATION_TIME_REFERENCE_1", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_hmi_firm_rev", "MTB", "INDICATOR_SOFTWARE_REV", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_REF_temp_ref1", "ADTB", "TUHC_TEMPERATURE_AT_REFERENCE_1", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_REF_density_ref1", "ADTB", "TUHC_DENSITY_AT_REFERENCE_1", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_REF_pressure_ref1", "ADTB", "AD_TEST_43", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_STS_progress_percentage", "ADTB", "TUHC_PROGRESS_PERCENTAGE", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_STS_alarm", "ADTB", "TUHC_ALARM", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_STS_warning", "ADTB", "TUHC_WARNING", string.Empty, "Short", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_RESULT_inlet_stiff_chg", "ADTB", "TUHC_CHANGE_INLET_STIFFNESS", "Value", "Float", "Float", "5"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_RESULT_outlet_stiff_chg", "ADTB", "TUHC_CHANGE_OUTLET_STIFFNESS", "Value", "Float", "Float", "5"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_RESULT_op_time_start", "ADTB", "TUHC_OPERATION_TIME_START", string.Empty, "UInt32", "UInt", "4"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_RESULT_date_start", "ADTB", "TUHC_DATE_START", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_RESULT_time_start", "ADTB", "TUHC_DATE_START", string.Empty, "Date", "DateTime", "7"),
                        new FFParameterDefineInfo(string.Empty, "TUHC_SETTING_retry_num", "ADTB", "TUHC_RETRY_NUM", string.Empty, "UInt8", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "EVT_MANAGE_ttl_health_result", "ADTB", "TUHC_HEALTH_RESULT", string.Empty, "Enum", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "DEVICE_CONDITION_ACTIVE_2", "1000", "84", string.Empty, "BitArray", "UInt", "4", "True"),
                        new FFParameterDefineInfo(string.Empty, "FCB.XD_ERROR", "FCB", "XD_ERROR", string.Empty, "Enum", "UInt", "1"),
                        new FFParameterDefineInfo(string.Empty, "CTB.XD_ERROR", "CTB", "XD_ERROR", string.Empty, "Enum", "UInt", "1"),
                        new FFParameterDefineInfo(string.Empty, "MTB.XD_ERROR", "MTB", "XD_ERROR", string.Empty, "Enum", "UInt", "1")
                    };
                }
                // The same list object is returned on the first and on every later read.
                return parematerDicCells;
            }
        }
        #endregion

        #region [Method interface from [Parent Class]Parameter]
        /// <summary>
        /// Override of the parent-class hook; shared BaseParameterDictionary code reaches this
        /// page's table through it. It delegates to the ParematerDicCells property and so triggers
        /// the one-time build if the table has not yet been read.
        /// </summary>
        internal override List<FFParameterDefineInfo> GetParematerDicCells()
        {
            // Going through the property, not the field, ensures a caller never gets null, even if
            // this is the first access on the object.
            return this.ParematerDicCells;
        }
        #endregion
    }
}
