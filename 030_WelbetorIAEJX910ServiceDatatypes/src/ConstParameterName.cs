/*
 * Defines fixed string keys for device parameters in two sets, one class per set, with no state or
 * behaviour. Most keys repeat their constant's name as text. Some keys, such as Serial_No and
 * Mftr_Date, appear in both sets with the same text, so a bare string cannot tell which set it
 * came from. The members here are const, so their text is copied into each referencing assembly at
 * build time. Changing a value therefore takes effect only after those assemblies are rebuilt.
 */
namespace Welbetor.IA.EJX910.Service.Datatypes
{
    /// <summary>
    /// Parameter to display in UI when Primary Unit Selected is ST600(step1) as string constant
    /// </summary>
    public class Service1ParameterNames
    {
        public const string Tag = "Tag";
        public const string Serial_No = "Serial_No";
        public const string Mftr_Date = "Mftr_Date";
        public const string Software_rev = "Software_rev";
        public const string DP_Max_Range = "DP_Max_Range";
        public const string SP_Max_Range = "SP_Max_Range";
        public const string Current_Error = "Current_Error";    
        public const string Runtime = "Runtime";          
        public const string Runtime_Count = "Runtime_Count";       
        public const string ErrRec_Point = "ErrRec_Point";
        public const string ErrRec_Count = "ErrRec_Count"; 
        public const string ErrRec_User_Point = "ErrRec_User_Point";   
        public const string MaxMin_Count = "MaxMin_Count";
        public const string Runtime_LatestError = "Runtime_LatestError";
        /// <summary>
        /// Error records use eight numbered pairs, 1 through 8, each split into an A key and a B
        /// key, so this set holds sixteen error record keys in total.
        /// </summary>
        public const string ErrRec_1A = "ErrRec_1A";
        public const string ErrRec_1B = "ErrRec_1B"; 
        public const string ErrRec_2A = "ErrRec_2A";
        public const string ErrRec_2B = "ErrRec_2B"; 
        public const string ErrRec_3A = "ErrRec_3A";
        public const string ErrRec_3B = "ErrRec_3B"; 
        public const string ErrRec_4A = "ErrRec_4A";
        public const string ErrRec_4B = "ErrRec_4B"; 
        public const string ErrRec_5A = "ErrRec_5A";
        public const string ErrRec_5B = "ErrRec_5B"; 
        public const string ErrRec_6A = "ErrRec_6A";
        public const string ErrRec_6B = "ErrRec_6B"; 
        public const string ErrRec_7A = "ErrRec_7A";
        public const string ErrRec_7B = "ErrRec_7B"; 
        public const string ErrRec_8A = "ErrRec_8A";
        public const string ErrRec_8B = "ErrRec_8B"; 
        /// <summary>
        /// Eight interval keys, numbered 1 through 8, the same range as the error record pairs
        /// above.
        /// </summary>
        public const string Interval_1 = "Interval_1";
        public const string Interval_2 = "Interval_2";
        public const string Interval_3 = "Interval_3";
        public const string Interval_4 = "Interval_4";
        public const string Interval_5 = "Interval_5";
        public const string Interval_6 = "Interval_6";
        public const string Interval_7 = "Interval_7";
        public const string Interval_8 = "Interval_8";
        /// <summary>
        /// Six quantities each get a Max and a Min key, giving twelve keys from here down to
        /// FlowRate_Min.
        /// </summary>
        public const string Dpcomp_Max = "Dpcomp_Max";
        public const string Dpcomp_Min = "Dpcomp_Min"; 
        public const string Spcomp_Max = "Spcomp_Max";
        public const string Spcomp_Min = "Spcomp_Min"; 
        public const string CapTemp_Max = "CapTemp_Max";
        public const string CapTemp_Min = "CapTemp_Min"; 
        public const string AmpTemp_Max = "AmpTemp_Max";
        public const string AmpTemp_Min = "AmpTemp_Min"; 
        public const string ExtTemp_Max = "ExtTemp_Max";
        public const string ExtTemp_Min = "ExtTemp_Min "; 
        public const string FlowRate_Max = "FlowRate_Max";
        public const string FlowRate_Min = "FlowRate_Min"; 
        /// <summary>
        /// These four error keys use the prefixes Fc, Fr, Fts and Fta, the same letters that the
        /// second set uses as keys on their own.
        /// </summary>
        public const string Fc_Error = "Fc_Error";
        public const string Fr_Error = "Fr_Error";
        public const string Fts_Error = "Fts_Error";
        public const string Fta_Error = "Fta_Error";
        /// <summary>
        /// Unosc and outside counts exist only for the Fc and Fr prefixes, not for Fts or Fta.
        /// </summary>
        public const string Fc_Unosc_Count = "Fc_Unosc_Count";
        public const string Fr_Unosc_Count = "Fr_Unosc_Count"; 
        public const string Fc_Outside_Count = "Fc_Outside_Count";
        public const string Fr_Outside_Count = "Fr_Outside_Count";
        public const string AL01_Sensor_Recover_Cnt = "AL01_Sensor_Recover_Cnt";
        public const string AL01_Unosc_Recover_Cnt = "AL01_Unosc_Recover_Cnt";
    }

    /// <summary>
    /// Parameter to display in UI when Primary Unit Selected is AST_800(step2) as string constant
    /// </summary>
    public partial class Service2ParameterNames
    {
        /// <summary>
        /// The class is declared partial, so other parts of it may add keys, and the full set is
        /// every constant across all parts.
        /// </summary>
        public const string Style_No = "Style_No";
        /// <summary>
        /// Serial_No and Mftr_Date hold the same text as the keys of the same name in the first
        /// set.
        /// </summary>
        public const string Serial_No = "Serial_No";
        public const string Mftr_Date = "Mftr_Date";
        public const string Extra_No = "Extra_No"; 
        public const string Cap_sn = "Cap_sn";
        public const string Cap_date = "Cap_date";
        public const string Cap_rev = "Cap_rev";
        public const string Cap_info = "Cap_info";
        /// <summary>
        /// The software revision key here is Soft_rev, while the first set uses Software_rev, so
        /// the two sets do not share that key.
        /// </summary>
        public const string Soft_rev = "Soft_rev";
        public const string Sens_sn = "Sens_sn";
        public const string Sens_date = "Sens_date";
        public const string Driver_sn = "Driver_sn";
        public const string Driver_date = "Driver_date";
        public const string Amp_sn = "Amp_sn";
        public const string Amp_date = "Amp_date";
        public const string Amp_rev = "Amp_rev";
        public const string Amp_info = "Amp_info";
        public const string Fc = "Fc";
        public const string Fr = "Fr";
        public const string Fts = "Fts";
        public const string Fta = "Fta";
        public const string DP_comp = "DP_comp";
        public const string SP_comp = "SP_comp";
        public const string X = "X";
        public const string Y = "Y";
        public const string DP_adj = "DP_adj";
        public const string SP_adj = "SP_adj";
        public const string DP_A_rate = "DP_A_rate";
        public const string DP_B_rate = "DP_B_rate";
        public const string DP_C_rate = "DP_C_rate";
        public const string SP_rate = "SP_rate";
        public const string Recover_Count = "Recover_Count";
        public const string Primary_Device = "Primary_Device";
        public const string Density_Unit = "Density_Unit";
        public const string Length_Unit = "Length_Unit";
        public const string ET_Unit = "ET_Unit";
        /// <summary>
        /// From here on, several keys differ from a neighbour only in letter case: ad and aD, dr
        /// and Dr, Tdr and TDr, dK and DK. Any lookup table or comparison over these strings must
        /// therefore be case-sensitive, or each pair collapses into one entry.
        /// </summary>
        public const string ad = "ad";
        public const string aD = "aD";
        public const string Vol_Flow_Base_Dens = "Vol_Flow_Base_Dens";
        public const string dr = "dr";
        public const string Dr = "Dr";
        public const string Tdr = "Tdr";
        public const string TDr = "TDr";
        public const string dK = "dK";
        public const string DK = "DK";
        public const string V0_Value = "V0_Value";
        public const string V1_Value = "V1_Value"; 
        public const string V2_Value = "V2_Value";
        public const string V3_Value = "V3_Value"; 
        public const string Resistance_Value = "Resistance_Value";
        public const string External_Temp_Cmp = "External_Temp_Cmp";
        public const string Comp_Damp = "Comp_Damp";
        public const string Temp_Damp = "Temp_Damp";
        public const string Resistance_Damp = "Resistance_Damp";
        public const string pK = "pK";
        public const string CK = "CK";
        public const string eK = "eK";
        public const string Reynolds_K = "Reynolds_K";
        public const string uK = "uK";
        /// <summary>
        /// Coefficient groups run K0 through K5, six keys each. Discharge, expansion factor and
        /// viscosity form three groups, and density adds three more below, for 36 coefficient keys
        /// in all.
        /// </summary>
        public const string DISCHARGE_COEF_K0 = "DISCHARGE_COEF_K0";
        public const string DISCHARGE_COEF_K1 = "DISCHARGE_COEF_K1";
        public const string DISCHARGE_COEF_K2 = "DISCHARGE_COEF_K2";
        public const string DISCHARGE_COEF_K3 = "DISCHARGE_COEF_K3";
        public const string DISCHARGE_COEF_K4 = "DISCHARGE_COEF_K4";
        public const string DISCHARGE_COEF_K5 = "DISCHARGE_COEF_K5";
        public const string EXPANSION_FACT_COEF_K0 = "EXPANSION_FACT_COEF_K0";
        public const string EXPANSION_FACT_COEF_K1 = "EXPANSION_FACT_COEF_K1";
        public const string EXPANSION_FACT_COEF_K2 = "EXPANSION_FACT_COEF_K2";
        public const string EXPANSION_FACT_COEF_K3 = "EXPANSION_FACT_COEF_K3";
        public const string EXPANSION_FACT_COEF_K4 = "EXPANSION_FACT_COEF_K4";
        public const string EXPANSION_FACT_COEF_K5 = "EXPANSION_FACT_COEF_K5";
        public const string VISCOSITY_COEF_K0 = "VISCOSITY_COEF_K0";
        public const string VISCOSITY_COEF_K1 = "VISCOSITY_COEF_K1";
        public const string VISCOSITY_COEF_K2 = "VISCOSITY_COEF_K2";
        public const string VISCOSITY_COEF_K3 = "VISCOSITY_COEF_K3";
        public const string VISCOSITY_COEF_K4 = "VISCOSITY_COEF_K4";
        public const string VISCOSITY_COEF_K5 = "VISCOSITY_COEF_K5";
        /// <summary>
        /// Density keys carry two indexes: the COEF number picks one of three groups (0 to 2) and
        /// the K number one of six keys in it, so DENSITY_COEF1_K3 is group 1, key 3.
        /// </summary>
        public const string DENSITY_COEF0_K0 = "DENSITY_COEF0_K0";
        public const string DENSITY_COEF0_K1 = "DENSITY_COEF0_K1";
        public const string DENSITY_COEF0_K2 = "DENSITY_COEF0_K2";
        public const string DENSITY_COEF0_K3 = "DENSITY_COEF0_K3";
        public const string DENSITY_COEF0_K4 = "DENSITY_COEF0_K4";
        public const string DENSITY_COEF0_K5 = "DENSITY_COEF0_K5";
        public const string DENSITY_COEF1_K0 = "DENSITY_COEF1_K0";
        public const string DENSITY_COEF1_K1 = "DENSITY_COEF1_K1";
        public const string DENSITY_COEF1_K2 = "DENSITY_COEF1_K2";
        public const string DENSITY_COEF1_K3 = "DENSITY_COEF1_K3";
        public const string DENSITY_COEF1_K4 = "DENSITY_COEF1_K4";
        public const string DENSITY_COEF1_K5 = "DENSITY_COEF1_K5";
        public const string DENSITY_COEF2_K0 = "DENSITY_COEF2_K0";
        public const string DENSITY_COEF2_K1 = "DENSITY_COEF2_K1";
        public const string DENSITY_COEF2_K2 = "DENSITY_COEF2_K2";
        public const string DENSITY_COEF2_K3 = "DENSITY_COEF2_K3";
        public const string DENSITY_COEF2_K4 = "DENSITY_COEF2_K4";
        public const string DENSITY_COEF2_K5 = "DENSITY_COEF2_K5";
        /// <summary>
        /// Memory keys come as Address, Length and Data, the same three fields a read memory
        /// response carries.
        /// </summary>
        public const string Memory_Address = "Memory_Address";
        public const string Memory_Length = "Memory_Length";
        public const string Memory_Data = "Memory_Data";        
    }
}
