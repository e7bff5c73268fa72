namespace Welbetor.IA.EJX910.Service.Datatypes
{
    /// <summary>
    /// Device Service2 parameter names class.
    /// </summary>
    public class Service2ParameterNamesGen2 : Service2ParameterNames
    {
        #region Constants
        /// <summary>
        /// Sub Code
        /// </summary>
        public new const string Device_Sub_Code = "Device_Sub_Code";

        /// <summary>
        /// Flow_Coefficient_Option
        /// </summary>
        public const string Flow_Coef_Option = "Flow_Coef_Option";

        /// <summary>
        /// Number_of_Points
        /// </summary>
        public const string Num_of_Points = "Num_of_Points";

        /// <summary>
        /// Gas_Expansion_Option
        /// </summary>
        public const string Gas_Exp_Option = "Gas_Exp_Option";

        /// <summary>
        /// Isentropic_Exponent
        /// </summary>
        public const string Isentropic_Exponent = "Isentropic_Exponent";


        /// <summary>
        /// Reynolds_number_01
        /// </summary>
        public const string Reynolds_number_01 = "Reynolds_number_01";

        /// <summary>
        /// Reynolds_number_02
        /// </summary>
        public const string Reynolds_number_02 = "Reynolds_number_02";

        /// <summary>
        /// Reynolds_number_03
        /// </summary>
        public const string Reynolds_number_03 = "Reynolds_number_03";

        /// <summary>
        /// Reynolds_number_04
        /// </summary>
        public const string Reynolds_number_04 = "Reynolds_number_04";

        /// <summary>
        /// Reynolds_number_05
        /// </summary>
        public const string Reynolds_number_05 = "Reynolds_number_05";

        /// <summary>
        /// Reynolds_number_06
        /// </summary>
        public const string Reynolds_number_06 = "Reynolds_number_06";

        /// <summary>
        /// Reynolds_number_07
        /// </summary>
        public const string Reynolds_number_07 = "Reynolds_number_07";

        /// <summary>
        /// Reynolds_number_08
        /// </summary>
        public const string Reynolds_number_08 = "Reynolds_number_08";

        /// <summary>
        /// Reynolds_number_09
        /// </summary>
        public const string Reynolds_number_09 = "Reynolds_number_09";

        /// <summary>
        /// Reynolds_number_10
        /// </summary>
        public const string Reynolds_number_10 = "Reynolds_number_10";

        /// <summary>
        /// Reynolds_number_11
        /// </summary>
        public const string Reynolds_number_11 = "Reynolds_number_11";

        /// <summary>
        /// Reynolds_number_12
        /// </summary>
        public const string Reynolds_number_12 = "Reynolds_number_12";

        /// <summary>
        /// Reynolds_number_13
        /// </summary>
        public const string Reynolds_number_13 = "Reynolds_number_13";

        /// <summary>
        /// Reynolds_number_14
        /// </summary>
        public const string Reynolds_number_14 = "Reynolds_number_14";

        /// <summary>
        /// Reynolds_number_15
        /// </summary>
        public const string Reynolds_number_15 = "Reynolds_number_15";

        /// <summary>
        /// Reynolds_number_16
        /// </summary>
        public const string Reynolds_number_16 = "Reynolds_number_16";

        /// <summary>
        /// Reynolds_number_17
        /// </summary>
        public const string Reynolds_number_17 = "Reynolds_number_17";

        /// <summary>
        /// Reynolds_number_18
        /// </summary>
        public const string Reynolds_number_18 = "Reynolds_number_18";

        /// <summary>
        /// Reynolds_number_19
        /// </summary>
        public const string Reynolds_number_19 = "Reynolds_number_19";

        /// <summary>
        /// Reynolds_number_20
        /// </summary>
        public const string Reynolds_number_20 = "Reynolds_number_20";



        /// <summary>
        /// Flow_Coefficient_01
        /// </summary>
        public const string Flow_Coefficient_01 = "Flow_Coefficient_01";

        /// <summary>
        /// Flow_Coefficient_02
        /// </summary>
        public const string Flow_Coefficient_02 = "Flow_Coefficient_02";

        /// <summary>
        /// Flow_Coefficient_03
        /// </summary>
        public const string Flow_Coefficient_03 = "Flow_Coefficient_03";

        /// <summary>
        /// Flow_Coefficient_04
        /// </summary>
        public const string Flow_Coefficient_04 = "Flow_Coefficient_04";

        /// <summary>
        /// Flow_Coefficient_05
        /// </summary>
        public const string Flow_Coefficient_05 = "Flow_Coefficient_05";

        /// <summary>
        /// Flow_Coefficient_06
        /// </summary>
        public const string Flow_Coefficient_06 = "Flow_Coefficient_06";

        /// <summary>
        /// Flow_Coefficient_07
        /// </summary>
        public const string Flow_Coefficient_07 = "Flow_Coefficient_07";

        /// <summary>
        /// Flow_Coefficient_08
        /// </summary>
        public const string Flow_Coefficient_08 = "Flow_Coefficient_08";

        /// <summary>
        /// Flow_Coefficient_09
        /// </summary>
        public const string Flow_Coefficient_09 = "Flow_Coefficient_09";

        /// <summary>
        /// Flow_Coefficient_10
        /// </summary>
        public const string Flow_Coefficient_10 = "Flow_Coefficient_10";

        /// <summary>
        /// Flow_Coefficient_11
        /// </summary>
        public const string Flow_Coefficient_11 = "Flow_Coefficient_11";

        /// <summary>
        /// Flow_Coefficient_12
        /// </summary>
        public const string Flow_Coefficient_12 = "Flow_Coefficient_12";

        /// <summary>
        /// Flow_Coefficient_13
        /// </summary>
        public const string Flow_Coefficient_13 = "Flow_Coefficient_13";

        /// <summary>
        /// Flow_Coefficient_14
        /// </summary>
        public const string Flow_Coefficient_14 = "Flow_Coefficient_14";

        /// <summary>
        /// Flow_Coefficient_15
        /// </summary>
        public const string Flow_Coefficient_15 = "Flow_Coefficient_15";

        /// <summary>
        /// Flow_Coefficient_16
        /// </summary>
        public const string Flow_Coefficient_16 = "Flow_Coefficient_16";

        /// <summary>
        /// Flow_Coefficient_17
        /// </summary>
        public const string Flow_Coefficient_17 = "Flow_Coefficient_17";

        /// <summary>
        /// Flow_Coefficient_18
        /// </summary>
        public const string Flow_Coefficient_18 = "Flow_Coefficient_18";

        /// <summary>
        /// Flow_Coefficient_19
        /// </summary>
        public const string Flow_Coefficient_19 = "Flow_Coefficient_19";

        /// <summary>
        /// Flow_Coefficient_20
        /// </summary>
        public const string Flow_Coefficient_20 = "Flow_Coefficient_20";

        #endregion
    }
}
