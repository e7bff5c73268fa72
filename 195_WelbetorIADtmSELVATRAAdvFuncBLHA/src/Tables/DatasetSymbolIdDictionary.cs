/*
 * Supplies a lookup table from readable item labels to the identifiers paired with them, built
 * only when first asked for. Callers get the table through GetSymbolIdDictionay, which fills the
 * private field on its first call and then hands back that same Dictionary on every later call.
 * All callers of one instance therefore share it and see any changes another makes. The table is
 * fixed text, and nothing in the class adds, removes or refreshes entries after building.
 */
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Tables
{
    /// <summary>
    /// Each instance keeps its own cache, so two instances build two separate tables.
    /// </summary>
    public class DatasetSymbolIdDictionary
    {
       /// <summary>
       /// Stays null until the first call of GetSymbolIdDictionay, and after that holds the built
       /// table for the life of the instance.
       /// </summary>
       private Dictionary<string, string> symbolIdDictionay;

        public Dictionary<string, string> GetSymbolIdDictionay()
        {
            // The null test makes building happen once per instance. Without it, every call would
            // allocate a fresh table, and earlier changes made by callers would be lost.
            if (symbolIdDictionay == null)
            {
                // Keys are labels and values are identifiers. Keys use the default case-sensitive
                // string comparer, so a lookup must match spelling, case and spacing exactly,
                // including the trailing space in "Main assy part no. ". Values do not always echo
                // their keys: "Sensor MS code 3" gives "Detector_MS_code_3", and "Software
                // revision" gives "Firmware_revision". The initializer calls Add for each pair, so
                // a repeated key would throw ArgumentException on the first call and leave the
                // field null.
                symbolIdDictionay = new Dictionary<string, string>()
                    {
                        {"Option built-in verification", "Option_builtin_verification"},
                        {"Option display", "Option_display"},
                        {"Communication type","Communication_type"},
                        {"Pulse/Status output mode", "Digital_output_mode"},
                        {"Option analog input", "Option_aux_input"},
                        {"Model type", "Model_type"},
                        {"Built-in verification target", "Builtin_verification_target"},
                        {"Built-in verification exe","Builtin_verification_exe"},
                        {"Built-in verification status","Builtin_verification_status"},
                        {"Built-in verification select","Builtin_verification_select"},
                        {"Sensor circuit result","Sensor_circuit_result"},
                        {"Signal processing circuit result","Signal_processing_circuit_result"},
                        {"Calculation circuit result","Calculation_circuit_result"},
                        {"Alarm check result","Alarm_check_result"},
                        {"Alarm history check result","Alarm_history_check_result"},
                        {"Display test","Display_test"},
                        {"Test exe","Test_exe"},
                        {"Analog output test", "Analog_output_test"},
                        {"Pulse output test", "Pulse_output_test"},
                        {"Status output test","Status_output_test"},
                        { "Sensor MS code 1","Detector_MS_code_1"},
                        { "Sensor MS code 2","Detector_MS_code_2"},
                        { "Sensor MS code 3","Detector_MS_code_3"},
                        { "Sensor MS code 4","Detector_MS_code_4"},
                        { "Sensor MS code 5","Detector_MS_code_5"},
                        { "Sensor MS code 6","Detector_MS_code_6"},
                        {"Transmitter MS code 1","Transmitter_MS_code_1"},
                        {"Transmitter MS code 2","Transmitter_MS_code_2"},
                        {"Transmitter MS code 3","Transmitter_MS_code_3"},
                        {"Transmitter MS code 4","Transmitter_MS_code_4"},
                        {"Transmitter MS code 5","Transmitter_MS_code_5"},
                        {"Transmitter MS code 6","Transmitter_MS_code_6"},
                        {"Tag", "Tag"},
                        {"Long tag", "Long_tag"},
                        {"Sensor style code","Detector_style_code"},
                        {"Transmitter style code","Transmitter_style_code"},
                        {"Sensor serial no.", "Detector_serial_no."},
                        {"Transmitter serial no.", "Transmitter_serial_no."},
                        {"Main assy part no. ", "Main_assy_part_no. "},
                        {"Sensor assy part no.", "Preamp_assy_part_no."},
                        {"HMI assy part no.", "Display_assy_part_no."},
                        {"Detector assy part no.","Detector_assy_part_no."},
                        {"Nominal size", "Nominal_size"},
                        {"Body type", "Body_type"},
                        {"Sensor type", "Sensor_type"},
                        {"K factor","K_factor"},
                        {"K factor unit","K_factor_unit"},
                        {"Release date","Release_date"},
                        {"Operation time","Operation_time"},
                        {"Software revision", "Firmware_revision"},
                        {"Hardware revision", "Hardware_revision"},
                        {"Aux input (mA)", "Aux_input_mA"},
                        {"Write protect", "Write_protect"},
                        {"Enable write", "Enable_write"},
                        {"Current role", "Current_role"},
                        {"Enter_PIN","Enter_PIN"},
                        {"VF_Result","VF_Result_ID"},
                        { "Loop Current Mode", "loop_current_mode" },
                        { "PV Fixed Current Level", "PV_Fixed_Current_Level" },
                    };
            }

            // Returns the cached instance, not a copy.
            return symbolIdDictionay;
        }
    }
}
