/*
 * Holds a fixed lookup from spaced, display-style parameter names to the underscore symbol ids
 * they map to, grouped by the screen or tool named in the comments. The table is built on the
 * first request and kept in the instance afterwards. The getter hands back the stored Dictionary
 * object itself, so any change a caller makes to it is seen by every later call on the same
 * instance.
 */
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    /// <summary>
    /// Each instance keeps its own cache. DeviceVerificationDtmFunction creates a new instance on
    /// every call, so along that path the table is rebuilt each time it is asked for.
    /// </summary>
    public class DatasetSymbolIdDictionary
    {
        /// <summary>
        /// Null until the first GetSymbolIdDictionay call; after that it holds the built table for
        /// the life of this object.
        /// </summary>
        private Dictionary<string, string> symbolIdDictionay;

        /// <summary>
        /// Returns the name-to-symbol map. Keys use the default string comparer, which is ordinal
        /// and case-sensitive, so a lookup must match spacing and case exactly. For example, the
        /// electrode check keys have two spaces between "Electrode" and "check", and "Electrode
        /// check AB" with one space would not be found.
        /// </summary>
        public Dictionary<string,string> GetSymbolIdDictionay()
        {
            // Builds only when nothing is cached, so later calls cost one null check and return
            // the same object.
            if(symbolIdDictionay == null)
            {
                // The collection initializer calls Add for each pair. A key entered twice would
                // throw ArgumentException on the first call and leave the field null. Values are
                // not a mechanical rewrite of the keys: "VF check result" maps to
                // VF_check_results, "Adhesive ratio" to Adhesion_ratio, "AI value" to
                // Analog_input_current and "Device status result" to
                // Calculation_circuit_result_dev_sts. Each new symbol id therefore has to be
                // written out, not derived by swapping spaces for underscores.
                symbolIdDictionay = new Dictionary<string, string> 
                {
                    //Verification Screen
                    { "Verification Execution","Verification_execution"},
                    { "Verification mode","Verification_mode"},
                    { "VF execution max time","VF_execution_max_time"},
                    { "VF execution progress","VF_execution_progress"},
                    { "VF execution status","VF_execution_status"},
                    { "Verification No","Verification_No"},
                    { "VF check result","VF_check_results"},
                    { "VF Operation time","VF_Operation_time"},

                    //Self Diag Screen
                    { "Diagnostic output","Diag_out"},
                    { "Magnetic circuit result","Magnetic_circuit_result"},
                    { "Exciting circuit result","Exciting_circuit_result"},
                    { "Calculation circuit result","Calculation_circuit_result"},
                    { "Device status result","Calculation_circuit_result_dev_sts"},
                    { "Connection status result","Calculation_circuit_result_connect"},
                    { "Coil insulation threshold","Coil_insulation_threshold"},
                    { "IEX Compare","Iex_compare"},
                    { "VF alarm 0","VF_alarm_0"},
                    { "VF alarm 1","VF_alarm_1"},
                    { "VF alarm 2","VF_alarm_2"},
                    { "VF alarm 3","VF_alarm_3"},
                    { "VF alarm 4","VF_alarm_4"},
                    { "VF alarm 5","VF_alarm_5"},
                    { "VF alarm 6","VF_alarm_6"},
                    { "VF alarm history 0","VF_alarm_history_0"},
                    { "VF alarm history 1","VF_alarm_history_1"},
                    { "VF alarm history 2","VF_alarm_history_2"},
                    { "VF alarm history 3","VF_alarm_history_3"},
                    { "VF alarm history 4","VF_alarm_history_4"},
                    { "VF alarm history 5","VF_alarm_history_5"},
                    { "Cable connect status","Cable_connect_status"},
                    { "Reverse calc result","Reverse_calc_result"},
                    { "VF Timer","VF_timer"},
                    { "Electrode insulation status","Electrode_insulation_status"},
                    { "Coil insulation status","Coil_insulation_status"},

                    //VF Screen
                    { "Zero(L) check result","Zero_L_check_result"},
                    { "Zero(H) check result","Zero_H_check_result"},
                    { "Elec(A) DCV result","Elec_A_DCV_result"},
                    { "Elec(B) DCV result","Elec_B_DCV_result"},
                    { "Adhesive R result","Adhesive_R_result"},
                    { "DF(L) flow","DF_L_flow"},
                    { "DF(H) flow","DF_H_flow"},
                    { "Iex check result","Iex_check_result"},
                    { "Vex check result","Vex_check_result"},
                    { "Adhesive ratio","Adhesion_ratio"},
                    { "Iex average 1","Iex_average_1"},
                    { "Iex average 2","Iex_average_2"},
                    { "Vpeak excitation on","Vpeak_excitation_on"},
                    { "Vpeak excitation off","Vpeak_excitation_off"},

                    //Electrode Check Screen
                    { "Electrode  check AB","Electrode_check_AB"},
                    { "Electrode  check A","Electrode_check_A"},
                    { "Electrode  check B","Electrode_check_B"},

                    //Display install Screen
                    { "VF Module Status","VF_module_status"},
                    { "Disp install","Disp_install"},
                    { "Indicator status","Indicator_status"},
                    { "LCD test","LCD_test"},
                    
                    //IO Config Tools
                    { "IO Type","IO_type"},
                    { "SP Order","SP_Order"},
                    { "IO8 Switch","IO8_SW"},
                    { "IO Type AO1","IO_Type_AO1"},
                    { "IO Type AO2","IO_Type_AO2"},
                    { "IO Type PLS1","IO_Type_PLS1"},
                    { "IO Type PLS2","IO_Type_PLS2"},
                    { "IO Type AI","IO_Type_AI"},
                    { "AO2 select","AO2_select"},

                    //Factory Mode
                    { "Enter Factory Mode","Enter_Factory_Mode"},
                    { "Leave Factory Mode","Leave_Factory_Mode"},
                    
                    //Calorie Config Tool
                    { "Calorie Span","Calorie_Span"},
                    
                    { "Transmitter type","Transmitter_type"},

                    //FunctionCheck Config Tool
                    { "Test release time","Test_release_time"},
                    { "Test mode","Test_mode"},
                    { "AO1 test value","AO1_test_value"},
                    { "AO2 test value","AO2_test_value"},
                    { "Pulse status output 1 mod","Pulse_Status_Output1_Mod"},
                    { "P1 test value","P1_test_value"},
                    { "Pulse status output 2 mod","Pulse_status_output_2_mode"},
                    { "P2 test value","P2_test_value"},
                    { "Pulse status out 2 active pulse mode","Pulse_status_out_2_active_pulse_mode"},
                    { "Pulse output 2 select","Pulse_output_2_select"},
                    { "Pulse output 2 rate unit","Pulse_output_2_rate_unit"},
                    { "Pulse output 2 rate value","Pulse_output_2_rate_value"},
                    { "Pulse output 2 width","Pulse_output_2_width"},
                  
                    { "AI function","AI_function"},
                    { "AI value","Analog_input_current"},
                    
                    //Velocity Check
                    { "Velocity Check","Velocity_check"},
                    { "Velocity check AO2","Velocity_check_AO2"},
                    
                    //Auto2 Config
                    { "Select flow sensor","Select_flow_sensor"},

                    //Factory Mode
                    { "Calib low MF","Calib_low_MF"},
                    { "Calib high MF","Calib_high_MF"},
                    { "Adj Inp","Adj_inp"},
                    { "Adj timer","Adj_timer"},
                    {"Adj Exe","Adj_exe"},
                    { "L avg","L_avg"},
                    { "H avg","H_avg"},
                    { "iex_output","iex_output"},

                    { "Basic model code","Basic_model_code"},
                    
                    //Write protect
                    {"Write protect","write_protect"},
                    {"Enable write 10min","Enable_write_10min"},
                    {"New password","New_password"},
                };
            }

            // Returns the cached instance itself, not a copy, so every caller on this object
            // shares one table.
            return symbolIdDictionay;
        }
    }
}
