/*
 * Defines the device parameter names as public string constants, so other code can refer to each
 * name by identifier instead of repeating its text. Blank lines split the names into groups: latch
 * snapshot values, tuning at zero, band amplitudes, prognosis, logging, write protection, device
 * identity, options, built-in verification, output tests and nameplate data. Because they are
 * const, each value is copied into any assembly that uses it when that assembly is compiled. A
 * changed string therefore takes effect there only after that assembly is rebuilt.
 */
using System;

namespace Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Parameters
{
    /// <summary>
    /// Holds no state and no methods; only the string values matter. Where an identifier and its
    /// value disagree, as in the Detector_ and Firmware_revision entries, the value is the text
    /// other code receives, so a name must never be rebuilt from an identifier.
    /// </summary>
    public class DeviceParameterNames
    {
        public const String TLA = "TLA";
        public const String Signal_level = "Signal level";
        public const String Noise_balance_mode = "Noise balance mode";
        /// <summary>
        /// The auto and manual noise ratios are two separate names, and the parentheses are part of
        /// the text, so "Noise ratio auto" equals neither constant.
        /// </summary>
        public const String Noise_ratio_auto = "Noise ratio (auto)";
        public const String Noise_ratio_manual = "Noise ratio (manual)";
        public const String Latch_exe = "Latch exe";
        public const String Latch_switch = "Latch switch";
        public const String Latch_alarm = "Latch alarm";

        /// <summary>
        /// From here to Latch_P_data_10, every value starts with "Latch ", followed by the rest of
        /// the identifier with underscores turned into spaces.
        /// </summary>
        public const String Latch_date = "Latch date";
        public const String Latch_time = "Latch time";
        public const String Latch_operation_time = "Latch operation time";
        public const String Latch_vortex_frequency = "Latch vortex frequency";
        public const String Latch_velocity = "Latch velocity";
        public const String Latch_sampling_frequency = "Latch sampling frequency";
        public const String Latch_noise_ratio = "Latch noise ratio";
        /// <summary>
        /// TP2 and P each form a series numbered 1 to 10, with the number as the last word:
        /// Latch_TP2_data_3 is "Latch TP2 data 3" and Latch_P_data_10 is "Latch P data 10".
        /// </summary>
        public const String Latch_TP2_data_1 = "Latch TP2 data 1";
        public const String Latch_TP2_data_2 = "Latch TP2 data 2";
        public const String Latch_TP2_data_3 = "Latch TP2 data 3";
        public const String Latch_TP2_data_4 = "Latch TP2 data 4";
        public const String Latch_TP2_data_5 = "Latch TP2 data 5";
        public const String Latch_TP2_data_6 = "Latch TP2 data 6";
        public const String Latch_TP2_data_7 = "Latch TP2 data 7";
        public const String Latch_TP2_data_8 = "Latch TP2 data 8";
        public const String Latch_TP2_data_9 = "Latch TP2 data 9";
        public const String Latch_TP2_data_10 = "Latch TP2 data 10";
        public const String Latch_P_data_1 = "Latch P data 1";
        public const String Latch_P_data_2 = "Latch P data 2";
        public const String Latch_P_data_3 = "Latch P data 3";
        public const String Latch_P_data_4 = "Latch P data 4";
        public const String Latch_P_data_5 = "Latch P data 5";
        public const String Latch_P_data_6 = "Latch P data 6";
        public const String Latch_P_data_7 = "Latch P data 7";
        public const String Latch_P_data_8 = "Latch P data 8";
        public const String Latch_P_data_9 = "Latch P data 9";
        public const String Latch_P_data_10 = "Latch P data 10";


        /// <summary>
        /// Tuning at zero has just two names, one ending in "exe" and one in "status", the same
        /// pairing of suffixes that the built-in verification names use further down.
        /// </summary>
        public const String Tuning_at_zero_exe = "Tuning at zero exe";
        public const String Tuning_at_zero_status = "Tuning at zero status";

        /// <summary>
        /// Four band names, separate from the per-offset band amplitude names that follow.
        /// </summary>
        public const String Latch_basic_band = "Latch basic band";
        public const String Latch_max_band = "Latch max band";
        public const String Latch_noise_band_1 = "Latch noise band 1";
        public const String Latch_noise_band_2 = "Latch noise band 2";

        /// <summary>
        /// The identifiers drop the plus sign that the values carry: Latch_basic0_band_amp_a is
        /// "Latch basic+0 band amp a". Offsets 0 to 8 each have four names, with suffixes a, b, c
        /// and njls, which gives 9 × 4 = 36 names through Latch_basic8_band_amp_njls.
        /// </summary>
        public const String Latch_basic0_band_amp_a = "Latch basic+0 band amp a";
        public const String Latch_basic0_band_amp_b = "Latch basic+0 band amp b";
        public const String Latch_basic0_band_amp_c = "Latch basic+0 band amp c";
        public const String Latch_basic0_band_amp_njls = "Latch basic+0 band amp njls";

        public const String Latch_basic1_band_amp_a = "Latch basic+1 band amp a";
        public const String Latch_basic1_band_amp_b = "Latch basic+1 band amp b";
        public const String Latch_basic1_band_amp_c = "Latch basic+1 band amp c";
        public const String Latch_basic1_band_amp_njls = "Latch basic+1 band amp njls";

        public const String Latch_basic2_band_amp_a = "Latch basic+2 band amp a";
        public const String Latch_basic2_band_amp_b = "Latch basic+2 band amp b";
        public const String Latch_basic2_band_amp_c = "Latch basic+2 band amp c";
        public const String Latch_basic2_band_amp_njls = "Latch basic+2 band amp njls";

        public const String Latch_basic3_band_amp_a = "Latch basic+3 band amp a";
        public const String Latch_basic3_band_amp_b = "Latch basic+3 band amp b";
        public const String Latch_basic3_band_amp_c = "Latch basic+3 band amp c";
        public const String Latch_basic3_band_amp_njls = "Latch basic+3 band amp njls";

        public const String Latch_basic4_band_amp_a = "Latch basic+4 band amp a";
        public const String Latch_basic4_band_amp_b = "Latch basic+4 band amp b";
        public const String Latch_basic4_band_amp_c = "Latch basic+4 band amp c";
        public const String Latch_basic4_band_amp_njls = "Latch basic+4 band amp njls";

        public const String Latch_basic5_band_amp_a = "Latch basic+5 band amp a";
        public const String Latch_basic5_band_amp_b = "Latch basic+5 band amp b";
        public const String Latch_basic5_band_amp_c = "Latch basic+5 band amp c";
        public const String Latch_basic5_band_amp_njls = "Latch basic+5 band amp njls";

        public const String Latch_basic6_band_amp_a = "Latch basic+6 band amp a";
        public const String Latch_basic6_band_amp_b = "Latch basic+6 band amp b";
        public const String Latch_basic6_band_amp_c = "Latch basic+6 band amp c";
        public const String Latch_basic6_band_amp_njls = "Latch basic+6 band amp njls";

        public const String Latch_basic7_band_amp_a = "Latch basic+7 band amp a";
        public const String Latch_basic7_band_amp_b = "Latch basic+7 band amp b";
        public const String Latch_basic7_band_amp_c = "Latch basic+7 band amp c";
        public const String Latch_basic7_band_amp_njls = "Latch basic+7 band amp njls";

        public const String Latch_basic8_band_amp_a = "Latch basic+8 band amp a";
        public const String Latch_basic8_band_amp_b = "Latch basic+8 band amp b";
        public const String Latch_basic8_band_amp_c = "Latch basic+8 band amp c";
        public const String Latch_basic8_band_amp_njls = "Latch basic+8 band amp njls";


        /// <summary>
        /// Prognosis names come in two groups: these three, then five more for type, start and stop
        /// time, level and alarm time.
        /// </summary>
        public const String Prognosis_execution = "Prognosis execution";
        public const String Prognosis_period = "Prognosis period";
        public const String Prognosis_select = "Prognosis select";

        public const String Prognosis_type = "Prognosis type";
        public const String Prognosis_start_time = "Prognosis start time";
        public const String Prognosis_stop_time = "Prognosis stop time";
        public const String Prognosis_level = "Prognosis level";
        public const String Prognosis_alarm_time = "Prognosis alarm time";

        /// <summary>
        /// The coefficient name stands apart from the ten numbered logging names that follow it,
        /// the same layout as Prognosis_data_coef and its series below.
        /// </summary>
        public const String Logging_data_coef = "Logging data coef";

        /// <summary>
        /// Logging data runs from 1 to 10, with the number as the last word of each value.
        /// </summary>
        public const String Logging_data_1 = "Logging data 1";
        public const String Logging_data_2 = "Logging data 2";
        public const String Logging_data_3 = "Logging data 3";
        public const String Logging_data_4 = "Logging data 4";
        public const String Logging_data_5 = "Logging data 5";
        public const String Logging_data_6 = "Logging data 6";
        public const String Logging_data_7 = "Logging data 7";
        public const String Logging_data_8 = "Logging data 8";
        public const String Logging_data_9 = "Logging data 9";
        public const String Logging_data_10 = "Logging data 10";


        /// <summary>
        /// Estimate time and result stand apart from the other prognosis names above.
        /// </summary>
        public const String Prognosis_estimate_time = "Prognosis estimate time";
        public const String Prognosis_result = "Prognosis result";

        /// <summary>
        /// Prognosis data runs 1 to 10 in the same form as the logging series, for example
        /// Prognosis_data_7 is "Prognosis data 7".
        /// </summary>
        public const String Prognosis_data_coef = "Prognosis data coef";

        public const String Prognosis_data_1 = "Prognosis data 1";
        public const String Prognosis_data_2 = "Prognosis data 2";
        public const String Prognosis_data_3 = "Prognosis data 3";
        public const String Prognosis_data_4 = "Prognosis data 4";
        public const String Prognosis_data_5 = "Prognosis data 5";
        public const String Prognosis_data_6 = "Prognosis data 6";
        public const String Prognosis_data_7 = "Prognosis data 7";
        public const String Prognosis_data_8 = "Prognosis data 8";
        public const String Prognosis_data_9 = "Prognosis data 9";
        public const String Prognosis_data_10 = "Prognosis data 10";

        /// <summary>
        /// Write protection and role names.
        /// </summary>
        public const String Write_protect = "Write protect";
        public const String Enable_write = "Enable write";
        public const String Current_role = "Current role";
        /// <summary>
        /// Unlike its neighbours above, this value keeps the underscore: it is "Enter_PIN", not
        /// "Enter PIN".
        /// </summary>
        public const String Enter_PIN = "Enter_PIN";
        
        /// <summary>
        /// These three are declared with the lowercase string alias, the same type as String. Their
        /// values equal their identifiers exactly, with no spaces.
        /// </summary>
        public const string DeviceType = "DeviceType";
        public const string DeviceID = "DeviceID";
        public const string DevRev = "DevRev";
        
        /// <summary>
        /// Digital_output_mode and Option_aux_input have values worded unlike their identifiers:
        /// "Pulse/Status output mode" and "Option analog input".
        /// </summary>
        public const String Option_builtin_verification = "Option built-in verification";
        public const String Option_display = "Option display";
        public const String Communication_type = "Communication type";
        public const String Digital_output_mode = "Pulse/Status output mode";
        public const String Option_aux_input = "Option analog input";
        public const String Model_type = "Model type";

        /// <summary>
        /// Built-in verification names, with suffixes target, exe, status, result and select.
        /// </summary>
        public const String Builtin_verification_target = "Built-in verification target";
        public const String Builtin_verification_exe = "Built-in verification exe";
        public const String Builtin_verification_status = "Built-in verification status";
        public const String Builtin_verification_result = "Built-in verification result";
        public const String Builtin_verification_select = "Built-in verification select";

        /// <summary>
        /// Five result names, one per checked area, each ending in "result".
        /// </summary>
        public const String Sensor_circuit_result = "Sensor circuit result";
        public const String Signal_processing_circuit_result = "Signal processing circuit result";
        public const String Calculation_circuit_result = "Calculation circuit result";
        public const String Alarm_check_result = "Alarm check result";
        public const String Alarm_history_check_result = "Alarm history check result";

        /// <summary>
        /// Test names. Test_exe is the only one in this group whose text does not end in "test".
        /// </summary>
        public const String Display_test = "Display test";
        public const String Test_exe = "Test exe";
        public const String Analog_output_test = "Analog output test";
        public const String Pulse_output_test = "Pulse output test";
        public const String Status_output_test = "Status output test";

        /// <summary>
        /// Every Detector_ identifier in this group has a value starting "Sensor ":
        /// Detector_MS_code_1 is "Sensor MS code 1". Sensor and transmitter each have six MS code
        /// names.
        /// </summary>
        public const String Detector_MS_code_1 = "Sensor MS code 1";
        public const String Detector_MS_code_2 = "Sensor MS code 2";
        public const String Detector_MS_code_3 = "Sensor MS code 3";
        public const String Detector_MS_code_4 = "Sensor MS code 4";
        public const String Detector_MS_code_5 = "Sensor MS code 5";
        public const String Detector_MS_code_6 = "Sensor MS code 6";

        public const String Transmitter_MS_code_1 = "Transmitter MS code 1";
        public const String Transmitter_MS_code_2 = "Transmitter MS code 2";
        public const String Transmitter_MS_code_3 = "Transmitter MS code 3";
        public const String Transmitter_MS_code_4 = "Transmitter MS code 4";
        public const String Transmitter_MS_code_5 = "Transmitter MS code 5";
        public const String Transmitter_MS_code_6 = "Transmitter MS code 6";

        public const String Tag = "Tag";
        public const String Long_tag = "Long tag";

        /// <summary>
        /// The same rule holds here: Detector_style_code is "Sensor style code".
        /// </summary>
        public const String Detector_style_code = "Sensor style code";
        public const String Transmitter_style_code = "Transmitter style code";

        /// <summary>
        /// Both serial number values end with a period, "Sensor serial no." and "Transmitter serial
        /// no.", and must be used with it.
        /// </summary>
        public const String Detector_serial_no = "Sensor serial no.";
        public const String Transmitter_serial_no = "Transmitter serial no.";

        /// <summary>
        /// The identifiers do not predict these values: Preamp_assy_part_no is "Sensor assy part
        /// no." and Display_assy_part_no is "HMI assy part no.". Detector_assy_part_no keeps
        /// "Detector", so the Detector-to-Sensor rule above does not hold here.
        /// </summary>
        public const String Main_assy_part_no = "Main assy part no. ";
        public const String Preamp_assy_part_no = "Sensor assy part no.";
        public const String Display_assy_part_no = "HMI assy part no.";
        public const String Detector_assy_part_no = "Detector assy part no.";

        public const String Nominal_size = "Nominal size";
        public const String Body_type = "Body type";
        public const String Sensor_type = "Sensor type";
        /// <summary>
        /// The K factor and its unit are two separate names.
        /// </summary>
        public const String K_factor = "K factor";
        public const String K_factor_unit = "K factor unit";

        public const String Release_date = "Release date";

        public const String Operation_time = "Operation time";
        /// <summary>
        /// The identifier says firmware, but the value is "Software revision".
        /// </summary>
        public const String Firmware_revision = "Software revision";
        public const String Hardware_revision = "Hardware revision";

        /// <summary>
        /// "Service Mode", "Loop Current Mode" and "PV Fixed Current Level" capitalize each word,
        /// unlike the names above. The == operator compares strings case-sensitively, so the case
        /// must match exactly.
        /// </summary>
        public const String Aux_input_mA = "Aux input (mA)";
        public const String Service_Mode = "Service Mode";
        public const String Loop_current_mode = "Loop Current Mode";
        public const String PV_Fixed_Current_Level = "PV Fixed Current Level";

        public const String Fluid_type = "Fluid type";
    }
}
