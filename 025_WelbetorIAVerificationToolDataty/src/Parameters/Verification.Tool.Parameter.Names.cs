/*
 * Holds the text names of device parameters as string constants, grouped into several classes.
 * Many values are also keys in ParameterMenuTable, so passing such a constant to GetMenuInfo finds
 * its menu path, provided the spelling matches exactly. Names with no key there get an empty
 * string. Some values appear in more than one class, such as 'Basic model code' and 'Nominal
 * size', and both constants then name one parameter.
 */
using System;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// Names for IO configuration and factory mode. Of these, only 'IO Type', 'IO8 Switch', 'AO2
    /// select' and 'Calorie Span' are ParameterMenuTable keys, and the others get an empty string
    /// from GetMenuInfo.
    /// </summary>
    public class EnhancedVFParameterNames
    { 
        /// <summary>
        /// These are const fields, so their values are copied into each compiled caller. A changed
        /// value takes effect in other assemblies only after they are rebuilt.
        /// </summary>
        public const string IOType = "IO Type";
        public const string IO8Switch = "IO8 Switch";
        public const string SPOrder = "SP Order";
        public const string IOTypeAO1 = "IO Type AO1";
        public const string IOTypeAO2 = "IO Type AO2";
        public const string IOTypePLS1 = "IO Type PLS1";
        public const string IOTypePLS2 = "IO Type PLS2";
        public const string IOTypeAI = "IO Type AI";
        public const string AO2Select = "AO2 select";

        public const string EnterFactoryMode = "Enter Factory Mode";
        public const string LeaveFactoryMode = "Leave Factory Mode";
        public const string CalorieSpan = "Calorie Span";

    }



    /// <summary>
    /// Holds one name, which is also a ParameterMenuTable key and resolves to the 'Transmitter
    /// type' item under Version/Number information.
    /// </summary>
    public class TransmitterTypeParameterNames
    {
        public const string TransmitterType = "Transmitter type";



    }


    /// <summary>
    /// All five names are ParameterMenuTable keys. The loop current mode sits under the
    /// HART-specific menu, and the other four sit under the Test menu of the diagnostic root menu.
    /// </summary>
    public class AnalogOutputParameterNames
    {
        public const string LoopCurrentMode = "Loop Current Mode";
        public const string TestReleaseTime = "Test release time";
        public const string TestMode = "Test mode";
        public const string AO1TestValue = "AO1 test value";
        public const string AO2TestValue = "AO2 test value";
    }



    /// <summary>
    /// All nine names are ParameterMenuTable keys. 'P1 test value' and 'P2 test value' point into
    /// the Test menu, and the rest point into the Pulse/Status menu.
    /// </summary>
    public class PulseOutputParameterNames
    {
        public const string PulseStatusOutput1Mod = "Pulse status output 1 mod";
        public const string P1TestValue = "P1 test value";
        public const string PulseStatusOutput2Mod = "Pulse status output 2 mod";
        public const string P2TestValue = "P2 test value";
        public const string PulseStatusOut2ActivePulseMode = "Pulse status out 2 active pulse mode";
        public const string PulseOutput2Select = "Pulse output 2 select";
        public const string PulseOutput2RateUnit = "Pulse output 2 rate unit";
        public const string PulseOutput2RateValue = "Pulse output 2 rate value";
        public const string PulseOutput2Width = "Pulse output 2 width";

    }

    /// <summary>
    /// Both names are ParameterMenuTable keys under Analog output/input.
    /// </summary>
    public class AnalogInputParameterNames
    {
        /// <summary>
        /// AI  XMTR only
        /// </summary>
        public const string AIFunction = "AI function";

        /// <summary>
        /// AI  XMTR only
        /// </summary>
        public const string AIValue = "AI value";
    }



    /// <summary>
    /// Every name here except 'iex_output' is a ParameterMenuTable key. 'Velocity Check' keeps its
    /// capital C, and it must stay that way for the case-sensitive lookup to match.
    /// </summary>
    public class TransmitterParameterNames
    {
        public const string VelocityCheck = "Velocity Check";
        public const string VelocityCheckAO2 = "Velocity check AO2";
        public const string SelectFlowSensor = "Select flow sensor";
        public const string CalibLowMF = "Calib low MF";
        public const string CalibHighMF = "Calib high MF";
        public const string AdjInp = "Adj Inp";
        public const string AdjTimer = "Adj timer";
        public const string AdjExe = "Adj Exe";
        public const string LAvg = "L avg";
        public const string HAvg = "H avg";
        /// <summary>
        /// No ParameterMenuTable key has this value, so GetMenuInfo returns an empty string for it.
        /// </summary>
        public const string IexOutput = "iex_output";
    }



    /// <summary>
    /// Same value as TestReportDeviceInfoParameterNames.Basic_model_code, so both constants name
    /// one parameter.
    /// </summary>
    public class InsulationResistanceParameterNames
    {
        public const string BasicModelCode = "Basic model code";
    }



    /// <summary>
    /// None of these three names is a key in ParameterMenuTable.
    /// </summary>
    public class WriteProtectParameterNames
    {
        public const string WriteProtect = "Write protect";
        public const string EnableWrite10min = "Enable write 10min";
        public const string NewPassword = "New password";
    }


    /// <summary>
    /// Names for device information. Most are ParameterMenuTable keys, but 'Zero', 'Tag number',
    /// 'Operation time' and 'Volume flow damping AO/frequency' are not, and GetMenuInfo returns an
    /// empty string for them.
    /// </summary>
    public class TestReportDeviceInfoParameterNames
    {
        public const string Basic_model_code = "Basic model code";
        public const string Suffix_Config_1 = "Suffix Config 1";
        public const string Suffix_Config_2 = "Suffix Config 2";
        public const string Option_1 = "Option 1";
        public const string Option_2 = "Option 2";
        public const string Option_3 = "Option 3";
        public const string Option_4 = "Option 4";
        public const string Remote_sensor_basic_model_code = "Remote sensor basic model code";
        public const string Remote_sensor_suffix_Config_1 = "Remote sensor suffix Config 1";
        public const string Remote_sensor_suffix_Config_2 = "Remote sensor suffix Config 2";
        public const string Remote_sensor_option_1 = "Remote sensor option 1";
        public const string Remote_sensor_option_2 = "Remote sensor option 2";
        public const string Remote_sensor_option_3 = "Remote sensor option 3";
        public const string Remote_sensor_option_4 = "Remote sensor option 4";
        /// <summary>
        /// Same value as EnhancedVFParameterNames.IOType, and 'Select flow sensor' below equals
        /// TransmitterParameterNames.SelectFlowSensor.
        /// </summary>
        public const string IO_Type = "IO Type";
        public const string Low_MF = "Low MF";
        public const string High_MF = "High MF";
        public const string Low_MF_EDF = "Low MF(EDF)";
        public const string High_MF_EDF = "High MF(EDF)";
        public const string Select_flow_sensor = "Select flow sensor";
        public const string Measure_mode = "Measure mode";
        public const string Nominal_size_unit = "Nominal size unit";
        public const string Nominal_size = "Nominal size";
        public const string Zero = "Zero";
        public const string Main_board_revision = "Main board revision";
        public const string Sensor_board_revision = "Sensor board revision";
        public const string Indicator_board_revision = "Indicator board revision";
        public const string Tag_number = "Tag number";
        public const string Transmitter_serial_NO = "Transmitter serial NO";
        public const string Flow_sensor_serial_NO = "Flow sensor serial NO";
        public const string Operation_time = "Operation time";
        public const string PV_flow_select = "PV flow select";
        public const string Velocity_flow_span = "Velocity flow span";
        public const string Velocity_flow_unit = "Velocity flow unit";
        public const string Velocity_flow_damping_AO_frequency = "Velocity flow damping AO/frequency";
        public const string Volume_flow_span = "Volume flow span";
        public const string Volume_flow_unit = "Volume flow unit";
        public const string Time_unit = "Time unit";
        public const string Volume_flow_damping_AO_frequency = "Volume flow damping AO/frequency";
        public const string Mass_flow_span = "Mass flow span";
        public const string Mass_flow_unit = "Mass flow unit";
        public const string Mass_flow_damping_AO_frequency = "Mass flow damping AO/frequency";
        public const string Flow_noise_damping = "Flow noise damping";
        public const string Flow_noise_span = "Flow noise span";
    }

    /// <summary>
    /// All four names are ParameterMenuTable keys. 'Nominal size unit' and 'Nominal size' equal the
    /// constants of the same names in TestReportDeviceInfoParameterNames.
    /// </summary>
    public class TestReportOverallStatus
    {
        public const string DC_noise_cut = "DC noise cut";
        public const string Sensor_type = "Sensor type";
        public const string Nominal_size_unit = "Nominal size unit";
        public const string Nominal_size = "Nominal size";
    }
}
