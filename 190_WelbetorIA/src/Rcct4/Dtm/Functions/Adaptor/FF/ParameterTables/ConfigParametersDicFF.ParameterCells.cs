/*
 * Supplies the device configuration rows for one part of the partial ConfigParametersDicFF, built
 * once on first read and returned unchanged by GetParematerDicCells. The rows mix MTB identity and
 * protection entries, FCB sensor constants and one CTB concentration name.
 */
using System.Collections.Generic;
using System.Web;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder;

namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables
{
    public partial class ConfigParametersDicFF : BaseParameterDictionary
    {
        /// <summary>
        /// The FF parameters of the sensor and user parameter table (ConfigParameters_FF.xml) and the key code of the
        /// service and factory modes, created on first read. The device configuration data's MS code, tag, sensor serial
        /// number and firmware revision are the MTB parameters of the FF verification table (VerificationParametersDicFF);
        /// the hardware revision's (MAIN_HARDWARE_REV) is chosen.
        /// </summary>
        List<FFParameterDefineInfo> _parematerDicCells;
        /// <summary>
        /// Every read after the first returns the same list object, so a caller's edits to it
        /// persist for this instance.
        /// </summary>
        internal List<FFParameterDefineInfo> ParematerDicCells
        {
            get
            {
                // The null check builds the list once per instance; a second instance builds its
                // own copy.
                if (_parematerDicCells == null)
                {
                    // SERVICE_si_option_val, DENSITY_unit and CONC_OUT_name_of_set1 repeat rows of
                    // ConcentrationCommonParametersDicFF with the same block, parameter, kind,
                    // type and length. The three MS code rows are 32 bytes each, the other
                    // identity strings 16 and the tag 8. PROTECTION_key_code is the only row of
                    // kind Short and is stored as a 2-byte UInt.
                    _parematerDicCells = new List<FFParameterDefineInfo>()
                    {
                        new FFParameterDefineInfo(string.Empty, "PROTECTION_key_code", "MTB", "DEVICE_KEY", string.Empty, "Short", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_sensor_sn", "MTB", "SENSOR_SERIAL_NUM", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "SENSOR_TYPE", "FCB", "SENSOR_TYPE", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "KD", "FCB", "KD", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "SK20", "FCB", "SK20", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "IO_configuration", "MTB", "IO_CONFIGURATION", string.Empty, "Enum", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "SERVICE_si_option_val", "MTB", "SI_CONTROL_CODES", string.Empty, "Enum", "Byte", "1"),
                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_main_firm_rev", "MTB", "MAIN_SOFTWARE_REV", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "DEV_INFO_main_hard_rev", "MTB", "MAIN_HARDWARE_REV", string.Empty, "String", "String", "16"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_ms_code_1", "MTB", "MS_CODE1", string.Empty, "String", "String", "32"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_ms_code_2", "MTB", "MS_CODE2", string.Empty, "String", "String", "32"),
                        new FFParameterDefineInfo(string.Empty, "CONFIG_AT_SHIP_ms_code_3", "MTB", "MS_CODE3", string.Empty, "String", "String", "32"),
                        new FFParameterDefineInfo(string.Empty, "tag", "MTB", "TAG", string.Empty, "String", "String", "8"),
                        new FFParameterDefineInfo(string.Empty, "VK0", "FCB", "VK0", string.Empty, "Float", "Float", "4"),
                        new FFParameterDefineInfo(string.Empty, "DENSITY_unit", "MTB", "DENSITY_VALUE_UNITS", string.Empty, "Enum", "UInt", "2"),
                        new FFParameterDefineInfo(string.Empty, "CONC_OUT_name_of_set1", "CTB", "CONC_NAME", string.Empty, "String", "String", "16"),
                    };
                }
                return _parematerDicCells;
            }
        }

        /// <summary>
        /// Unlike ConcentrationStdParametersDicFF, this override merges nothing and returns this
        /// part's cached list directly.
        /// </summary>
        internal override List<FFParameterDefineInfo> GetParematerDicCells()
        {
            return ParematerDicCells;
        }
    }
}
