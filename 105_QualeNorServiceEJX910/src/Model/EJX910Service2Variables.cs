/*
 * Defines the variables one device model exposes and groups them for display. Three definition
 * tables (common parameters, history parameters grouped by a hex code, and one memory parameter)
 * give each value a name, a type and further attributes. Label lists map those names to captions
 * in four display groups. Cached properties pass each label list to the inherited FindVariables or
 * FindVariable and keep the Variables they resolve. Initialize extends the base setup with a
 * recover-count read operation and creates the reset operation exposed as an IOperation.
 * Definition tables and variable caches are built once on first read, while label lists are
 * rebuilt on every read.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.EJX910.Model.Operations;
using QualeNor.Service.EJX910.Model.Variables;
using QualeNor.Service.Operations;
using System;
using System.Collections.Generic;

namespace QualeNor.Service.EJX910.Model
{
    /// <summary>
    /// Overrides the three definition tables and Initialize of EJX910ServiceVariables, and adds
    /// label lists plus cached Variable groups resolved from them. Every cache field starts null
    /// and is filled the first time its property is read. After that it is never rebuilt, even if
    /// the underlying variables change later.
    /// </summary>
    public class EJX910Service2Variables : EJX910ServiceVariables
    {
        /// <summary>
        /// Cache behind CommonVariablesDefine: null until the first read, then the same list
        /// instance for the life of the object.
        /// </summary>
        private List<ParameterInfo> commonVariablesDefine;
        /// <summary>
        /// Cache behind HistoryVariablesDefine, filled on first read in the same way as the common
        /// table.
        /// </summary>
        private List<HistoryParameterInfo> historyVariablesDefine;
        /// <summary>
        /// Cache behind MemoryVariablesDefine, filled on first read; it holds a single entry.
        /// </summary>
        private List<MemoryParameterInfo> memoryVariablesDefine;
        /// <summary>
        /// Cache behind DetailedDeviceInfo. It is assigned an empty list before the lookup runs, so
        /// it is already non-null if that lookup throws.
        /// </summary>
        private List<Variable> detailedDeviceInfo;
        /// <summary>
        /// Cache behind InternalData, filled from InternalDataLabelInfoList on first read.
        /// </summary>
        private List<Variable> internalData;
        /// <summary>
        /// Cache behind AutoRecoverCount; it stays null for as long as the lookup returns null.
        /// </summary>
        private Variable autoRecoverCount;
        /// <summary>
        /// Cache behind FlowVariable, resolved from FlowVariableLabelInfoList rather than from
        /// FlowParamLabelInfos.
        /// </summary>
        private List<Variable> flowVariable;
        /// <summary>
        /// Assigned only in Initialize. ResetRecoverCountOperation therefore returns null if it is
        /// read before Initialize has run.
        /// </summary>
        private ResetRecoverCountOperation resetRecoverCountOperation;
        /// <summary>
        /// Replaces the base common table. The getter returns the cached list itself, not a copy,
        /// so a caller that adds or removes entries changes what every later read sees.
        /// </summary>
        public override List<ParameterInfo> CommonVariablesDefine
        {
            get
            {
                // The null check makes this a build-once table; the list below is constructed only
                // on the first read.
                if (commonVariablesDefine == null)
                {
                    // Entries whose first argument is -1 stand alone. Entries that share a key
                    // such as CORRECTION_VALUE or FLOW_CONFIG1 carry an index that starts at 0,
                    // and the fifth argument repeats that index as text, left empty for 0; for
                    // example, pK is 0 with "" and CK is 1 with "1". FLOW_CONFIG3 counts from 0 to
                    // 15 across three DENSITY_COEF groups, so DENSITY_COEF1_K0 is index 6 and
                    // DENSITY_COEF2_K0 is index 12. For numeric types, the number after the type
                    // equals that type's byte width: 1 for BYTE, 2 for UINT16 and 4 for SINGLE.
                    commonVariablesDefine = new List<ParameterInfo>
                    {
                        new ParameterInfo(-1, "Sensor Serial Number", "STB", "SENSOR_SN", "", TValueType.VALTYPE_STRING, 32, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Manufacture Date", "STB", "MANUFAC_DATE", "", TValueType.VALTYPE_DATEANDTIME, 7, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Special Order ID", "STB", "SPECIAL_ORDER_ID", "", TValueType.VALTYPE_STRING, 32, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Soft Description", "RS", "SOFT_DESC", "", TValueType.VALTYPE_STRING, 32, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Primary_Device", "FTB", "PRIMARY_DEVICE_CODE", "", TValueType.VALTYPE_BYTE, 1, false, ":x1", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Density_Unit", "FTB", "DENSITY_UNIT_CODE", "", TValueType.VALTYPE_UINT16, 2, false, ":x4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Length_Unit", "FTB", "LENGTH_UNIT_CODE", "", TValueType.VALTYPE_UINT16, 2, false, ":x4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "ET_Unit", "FTB", "EXT_TEMPERATURE_UNIT", "", TValueType.VALTYPE_UINT16, 2, false, ":x4", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "ad","FTB", "PRIMARY_DEVICE_EXPANSION_COEF","", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "aD","FTB", "PIPE_EXPANSION_COEF","", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Vol_Flow_Base_Dens","FTB", "BASE_DENSITY_FOR_VOLUME_FLOW","", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "dr","FTB", "PRIMARY_DEVICE_DIAMETER","", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Dr","FTB", "PIPE_DIAMETER","", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "Tdr","FTB", "PRIMARY_DEVICE_REF_TEMPERATURE","", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(-1, "TDr","FTB", "PIPE_REF_TEMPERATURE","", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
		                new ParameterInfo(0, "pK" ,"FTB", "CORRECTION_VALUE","", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "CK" ,"FTB", "CORRECTION_VALUE","1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "eK" ,"FTB", "CORRECTION_VALUE","2", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(3, "Reynolds_K" ,"FTB", "CORRECTION_VALUE","3", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(4, "uK" ,"FTB", "CORRECTION_VALUE","4", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(5, "dK" ,"FTB", "CORRECTION_VALUE","5", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(6, "DK" ,"FTB", "CORRECTION_VALUE","6", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "DISCHARGE_COEF_K0" ,"FTB", "FLOW_CONFIG1","", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "DISCHARGE_COEF_K1" ,"FTB", "FLOW_CONFIG1","1", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "DISCHARGE_COEF_K2" ,"FTB", "FLOW_CONFIG1","2", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(3, "DISCHARGE_COEF_K3" ,"FTB", "FLOW_CONFIG1","3", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(4, "DISCHARGE_COEF_K4" ,"FTB", "FLOW_CONFIG1","4", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "EXPANSION_FACT_COEF_K0" ,"FTB", "FLOW_CONFIG2","", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "EXPANSION_FACT_COEF_K1" ,"FTB", "FLOW_CONFIG2","1", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "EXPANSION_FACT_COEF_K2" ,"FTB", "FLOW_CONFIG2","2", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "VISCOSITY_COEF_K0" ,"FTB", "FLOW_CONFIG4","", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "VISCOSITY_COEF_K1" ,"FTB", "FLOW_CONFIG4","1", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "VISCOSITY_COEF_K2" ,"FTB", "FLOW_CONFIG4","2", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(3, "VISCOSITY_COEF_K3" ,"FTB", "FLOW_CONFIG4","3", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(0, "DENSITY_COEF0_K0" ,"FTB", "FLOW_CONFIG3","", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(1, "DENSITY_COEF0_K1" ,"FTB", "FLOW_CONFIG3","1", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(2, "DENSITY_COEF0_K2" ,"FTB", "FLOW_CONFIG3","2", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(3, "DENSITY_COEF0_K3" ,"FTB", "FLOW_CONFIG3","3", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(4, "DENSITY_COEF0_K4" ,"FTB", "FLOW_CONFIG3","4", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(5, "DENSITY_COEF0_K5" ,"FTB", "FLOW_CONFIG3","5", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(6, "DENSITY_COEF1_K0" ,"FTB", "FLOW_CONFIG3","6", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(7, "DENSITY_COEF1_K1" ,"FTB", "FLOW_CONFIG3","7", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(8, "DENSITY_COEF1_K2" ,"FTB", "FLOW_CONFIG3","8", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(9, "DENSITY_COEF1_K3" ,"FTB", "FLOW_CONFIG3","9", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(10, "DENSITY_COEF1_K4" ,"FTB", "FLOW_CONFIG3","10", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(11, "DENSITY_COEF1_K5" ,"FTB", "FLOW_CONFIG3","11", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(12, "DENSITY_COEF2_K0" ,"FTB", "FLOW_CONFIG3","12", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(13, "DENSITY_COEF2_K1" ,"FTB", "FLOW_CONFIG3","13", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(14, "DENSITY_COEF2_K2" ,"FTB", "FLOW_CONFIG3","14", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new ParameterInfo(15, "DENSITY_COEF2_K3" ,"FTB", "FLOW_CONFIG3","15", TValueType.VALTYPE_SINGLE, 4, false, ":E", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                    };
                }
                // Every read after the first returns this same instance without rebuilding it.
                return commonVariablesDefine;
            }
        }

        /// <summary>
        /// Replaces the base history table. It is cached on first read and shared by reference,
        /// like the common table.
        /// </summary>
        public override List<HistoryParameterInfo> HistoryVariablesDefine
        {
            get
            {
                if (historyVariablesDefine == null)
                {
                    // All entries share the same leading key arguments and the constant 0x1481.
                    // They are grouped by the hex value that follows (0x96 to 0x99 and 0x64 to
                    // 0x84), and the first integer restarts at 0 within each group. Groups ending
                    // in TEST_KEY3 hold the cap, sens, driver and amp entries listed in
                    // DetailedDeviceLabelInfoList. Groups ending in TEST_KEY2 hold the values
                    // named by InternalDataLabelInfoList and FlowParamLabelInfos. Where a group
                    // fills the text slot, it repeats the integer, empty for 0, as with fc, fr,
                    // fts and fta.
                    historyVariablesDefine = new List<HistoryParameterInfo>
                    {
                        new HistoryParameterInfo(0, "cap_sn", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x96, "TEST_KEY3", "", TValueType.VALTYPE_STRING, 16, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "cap_date", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x96, "TEST_KEY3", "1", TValueType.VALTYPE_DATE, 4, false, ":d", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(3, "cap_rev", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x96, "TEST_KEY3", "3", TValueType.VALTYPE_SINGLE, 4, false, ":0.00", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(4, "cap_info", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x96, "TEST_KEY3", "4", TValueType.VALTYPE_STRING, 8, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                        new HistoryParameterInfo(0, "sens_sn", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x97, "TEST_KEY3", "", TValueType.VALTYPE_STRING, 16, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "sens_date", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x97, "TEST_KEY3", "1", TValueType.VALTYPE_DATE, 4, false, ":d", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                        new HistoryParameterInfo(0, "driver_sn", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x98, "TEST_KEY3", "", TValueType.VALTYPE_STRING, 16, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "driver_date", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x98, "TEST_KEY3", "", TValueType.VALTYPE_DATE, 32, false, ":d", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                        new HistoryParameterInfo(0, "amp_sn", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x99, "TEST_KEY3", "", TValueType.VALTYPE_STRING, 16, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "amp_date", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x99, "TEST_KEY3", "", TValueType.VALTYPE_DATE, 4, false, ":d", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(2, "amp_rev", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x99, "TEST_KEY3", "", TValueType.VALTYPE_SINGLE, 4, false, ":0.00", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(3, "amp_info", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x99, "TEST_KEY3", "", TValueType.VALTYPE_STRING, 8, false, ":s", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                        new HistoryParameterInfo(0, "fc", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x64, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "fr", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x64, "TEST_KEY2", "1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(2, "fts", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x64, "TEST_KEY2", "2", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(3, "fta", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x64, "TEST_KEY2", "3", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "x", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x65, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "y", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x65, "TEST_KEY2", "1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(2, "dp_comp", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x65, "TEST_KEY2", "2", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(3, "sp_comp", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x65, "TEST_KEY2", "3", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "dp_adj", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x66, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "dp_a_rate", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x66, "TEST_KEY2", "1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(2, "dp_b_rate", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x66, "TEST_KEY2", "2", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(3, "dp_c_rate", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x66, "TEST_KEY2", "3", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "sp_adj", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x67, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "sp_rate", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x67, "TEST_KEY2", "1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "V0_Value", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x68, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "V1_Value", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x68, "TEST_KEY2", "1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(2, "V2_Value", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x68, "TEST_KEY2", "2", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(3, "V3_Value", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x68, "TEST_KEY2", "3", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "Resistance_Value", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x69, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(1, "External_Temp_Cmp", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x69, "TEST_KEY2", "1", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "Comp_Damp", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x82, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "Temp_Damp", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x83, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                        new HistoryParameterInfo(0, "Resistance_Damp", "STB", "TEST_KEY1", "1", 0x1481, "TEST_KEY1", "2", 0x84, "TEST_KEY2", "", TValueType.VALTYPE_SINGLE, 4, false, "", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),

                    };
                }
                return historyVariablesDefine;
            }
        }

        /// <summary>
        /// Replaces the base memory table and is cached on first read. Unlike the other two tables,
        /// its entry carries no leading integer.
        /// </summary>
        public override List<MemoryParameterInfo> MemoryVariablesDefine
        {
            get
            {
                if (memoryVariablesDefine == null)
                {
                    // Holds one entry, the only definition in this file whose boolean argument is
                    // true. Its name, style_no, is also the first key in
                    // DetailedDeviceLabelInfoList.
                    memoryVariablesDefine = new List<MemoryParameterInfo>
                    {
                        new MemoryParameterInfo("style_no", "STB", "TEST_4", "", "TEST_4", "", 0x401124, TValueType.VALTYPE_SINGLE, 4, true, ":0.00", "", ParameterAccessibility.READ, TDisplayType.DISPLAYTYPE_VALUE),
                    };                  
                }
                return memoryVariablesDefine;
            }
        }

        /// <summary>
        /// Builds a new list on every read, so nothing is cached and callers cannot alter later
        /// results through it. The first string of each label names a definition: style_no comes
        /// from the memory table; the serial number, manufacture date, special order and soft
        /// description entries come from the common table; the cap, sens, driver and amp entries
        /// come from the history table. They are interleaved in display order rather than table
        /// order, and the second string is the caption.
        /// </summary>
        public List<LabelInfo> DetailedDeviceLabelInfoList
        {
            get
            {
                return new List<LabelInfo>
                {
                    new LabelInfo("style_no", "Style No."),
                    new LabelInfo("Sensor Serial Number", "Serial No."),
                    new LabelInfo("Manufacture Date", "Mftr. Date"),
                    new LabelInfo("Special Order ID", "Extra No."),
                    new LabelInfo("cap_sn", "Cap sn"),
                    new LabelInfo("cap_date", "Cap date"),
                    new LabelInfo("cap_rev", "Cap rev"),
                    new LabelInfo("cap_info", "Cap info"),
                    new LabelInfo("Soft Description", "Soft Description"),
                    new LabelInfo("sens_sn", "Sens sn"),
                    new LabelInfo("sens_date", "Sens date"),
                    new LabelInfo("driver_sn", "Driver sn"),
                    new LabelInfo("driver_date", "Driver date"),
                    new LabelInfo("amp_sn", "Amp sn"),
                    new LabelInfo("amp_date", "Amp date"),
                    new LabelInfo("amp_rev", "Amp rev"),
                    new LabelInfo("amp_info", "Amp info"),
                };
            }
        }

        /// <summary>
        /// A fresh list per read. Every key here comes from the history groups 0x64 to 0x67, in the
        /// same order as that table, paired with its caption.
        /// </summary>
        public List<LabelInfo> InternalDataLabelInfoList
        {
            get
            {
                return new List<LabelInfo>
                {
                    new LabelInfo("fc", "Fc(Hz)"),
                    new LabelInfo("fr", "Fr(Hz)"),
                    new LabelInfo("fts", "Fts(Hz)"),
                    new LabelInfo("fta", "Fta(Hz)"),
                    new LabelInfo("x", "X"),
                    new LabelInfo("y", "Y"),
                    new LabelInfo("dp_comp", "DP comp"),
                    new LabelInfo("sp_comp", "SP comp"),
                    new LabelInfo("dp_adj", "DP adj"),
                    new LabelInfo("dp_a_rate", "DP A rate"),
                    new LabelInfo("dp_b_rate", "DP B rate"),
                    new LabelInfo("dp_c_rate", "DP C rate"),
                    new LabelInfo("sp_adj", "SP adj"),
                    new LabelInfo("sp_rate", "SP rate"),
                };
            }
        }

        /// <summary>
        /// Returns a new instance on each read with the key recover_count. That key matches no
        /// entry in the three tables defined here, and AutoRecoverCount resolves it through
        /// FindVariable.
        /// </summary>
        public LabelInfo AutoRecoverCountLabelInfo
        {
            get
            {
                return new LabelInfo("recover_count", "Recover Count");
            }
        }

        /// <summary>
        /// Three-string labels for the flow parameters, built anew on each read. Only the first key
        /// of each coefficient group carries the group caption. The keys after it leave that
        /// caption empty and hold K1 to K5 in the third string, so each group reads as one header
        /// followed by sub-labels. Keys come from the common table and from history groups 0x68,
        /// 0x69 and 0x82 to 0x84.
        /// </summary>
        public List<FlowLabelInfo> FlowParamLabelInfos
        {
            get
            {
                return new List<FlowLabelInfo>
                {
                    new FlowLabelInfo("Primary_Device", "Primary Device", ""),
                    new FlowLabelInfo("Density_Unit", "Density Unit", ""),
                    new FlowLabelInfo("Length_Unit", "Length Unit", ""),
                    new FlowLabelInfo("ET_Unit", "ET Unit", ""),
                    new FlowLabelInfo("ad", "ad", ""),
                    new FlowLabelInfo("aD", "aD", ""),
                    new FlowLabelInfo("Vol_Flow_Base_Dens", "Vol Flow Base Dens", ""),
                    new FlowLabelInfo("dr", "dr", ""),
                    new FlowLabelInfo("Dr", "Dr", ""),
                    new FlowLabelInfo("Tdr", "Tdr", ""),
                    new FlowLabelInfo("TDr", "TDr", ""),
                    new FlowLabelInfo("dK", "dK", ""),
                    new FlowLabelInfo("DK", "DK", ""),
                    new FlowLabelInfo("V0_Value", "V0 Value", ""),
                    new FlowLabelInfo("V1_Value", "V1 Value", ""),
                    new FlowLabelInfo("V2_Value", "V2 Value", ""),
                    new FlowLabelInfo("V3_Value", "V3 Value", ""),
                    new FlowLabelInfo("Resistance_Value", "Resistance", ""),
                    new FlowLabelInfo("External_Temp_Cmp", "External Temp Cmp", ""),
                    new FlowLabelInfo("Comp_Damp", "Comp Damp", ""),
                    new FlowLabelInfo("Temp_Damp", "Temp Damp", ""),
                    new FlowLabelInfo("Resistance_Damp", "Resistance Damp", ""),
                    new FlowLabelInfo("pK", "pK", ""),
                    new FlowLabelInfo("CK", "CK", ""),
                    new FlowLabelInfo("eK", "eK", ""),
                    new FlowLabelInfo("Reynolds_K", "Reynolds# K", ""),
                    new FlowLabelInfo("uK", "uK", ""),
                    new FlowLabelInfo("DISCHARGE_COEF_K0", "DISCHARGE COEF", "K0"),
                    new FlowLabelInfo("DISCHARGE_COEF_K1", "", "K1"),
                    new FlowLabelInfo("DISCHARGE_COEF_K2", "", "K2"),
                    new FlowLabelInfo("DISCHARGE_COEF_K3", "", "K3"),
                    new FlowLabelInfo("DISCHARGE_COEF_K4", "", "K4"),
                    new FlowLabelInfo("EXPANSION_FACT_COEF_K0", "EXPANSION FACT. COEF", "K0"),
                    new FlowLabelInfo("EXPANSION_FACT_COEF_K1", "", "K1"),
                    new FlowLabelInfo("EXPANSION_FACT_COEF_K2", "", "K2"),
                    new FlowLabelInfo("VISCOSITY_COEF_K0", "VISCOSITY COEF", "K0"),
                    new FlowLabelInfo("VISCOSITY_COEF_K1", "", "K1"),
                    new FlowLabelInfo("VISCOSITY_COEF_K2", "", "K2"),
                    new FlowLabelInfo("VISCOSITY_COEF_K3", "", "K3"),
                    new FlowLabelInfo("DENSITY_COEF0_K0", "DENSITY COEF0", "K0"),
                    new FlowLabelInfo("DENSITY_COEF0_K1", "", "K1"),
                    new FlowLabelInfo("DENSITY_COEF0_K2", "", "K2"),
                    new FlowLabelInfo("DENSITY_COEF0_K3", "", "K3"),
                    new FlowLabelInfo("DENSITY_COEF0_K4", "", "K4"),
                    new FlowLabelInfo("DENSITY_COEF0_K5", "", "K5"),
                    new FlowLabelInfo("DENSITY_COEF1_K0", "DENSITY COEF1", "K0"),
                    new FlowLabelInfo("DENSITY_COEF1_K1", "", "K1"),
                    new FlowLabelInfo("DENSITY_COEF1_K2", "", "K2"),
                    new FlowLabelInfo("DENSITY_COEF1_K3", "", "K3"),
                    new FlowLabelInfo("DENSITY_COEF1_K4", "", "K4"),
                    new FlowLabelInfo("DENSITY_COEF1_K5", "", "K5"),
                    new FlowLabelInfo("DENSITY_COEF2_K0", "DENSITY COEF2", "K0"),
                    new FlowLabelInfo("DENSITY_COEF2_K1", "", "K1"),
                    new FlowLabelInfo("DENSITY_COEF2_K2", "", "K2"),
                    new FlowLabelInfo("DENSITY_COEF2_K3", "", "K3"),
                };
            }
        }

        /// <summary>
        /// Names the same keys in the same order as FlowParamLabelInfos, but as two-string labels.
        /// Each group header is merged into the first caption, as in "DISCHARGE COEF K0", and later
        /// members read only "K1", "K2" and so on. FlowVariable is built from this list, so a key
        /// changed only in FlowParamLabelInfos does not reach the resolved variables.
        /// </summary>
        public List<LabelInfo> FlowVariableLabelInfoList
        {
            get
            {
                return new List<LabelInfo>
                {
                    new LabelInfo("Primary_Device", "Primary Device"),
                    new LabelInfo("Density_Unit", "Density Unit"),
                    new LabelInfo("Length_Unit", "Length Unit"),
                    new LabelInfo("ET_Unit", "ET Unit"),
                    new LabelInfo("ad", "ad"),
                    new LabelInfo("aD", "aD"),
                    new LabelInfo("Vol_Flow_Base_Dens", "Vol Flow Base Dens"),
                    new LabelInfo("dr", "dr"),
                    new LabelInfo("Dr", "Dr"),
                    new LabelInfo("Tdr", "Tdr"),
                    new LabelInfo("TDr", "TDr"),
                    new LabelInfo("dK", "dK"),
                    new LabelInfo("DK", "DK"),
                    new LabelInfo("V0_Value", "V0 Value"),
                    new LabelInfo("V1_Value", "V1 Value"),
                    new LabelInfo("V2_Value", "V2 Value"),
                    new LabelInfo("V3_Value", "V3 Value"),
                    new LabelInfo("Resistance_Value", "Resistance"),
                    new LabelInfo("External_Temp_Cmp", "External Temp Cmp"),
                    new LabelInfo("Comp_Damp", "Comp Damp"),
                    new LabelInfo("Temp_Damp", "Temp Damp"),
                    new LabelInfo("Resistance_Damp", "Resistance Damp"),
                    new LabelInfo("pK", "pK"),
                    new LabelInfo("CK", "CK"),
                    new LabelInfo("eK", "eK"),
                    new LabelInfo("Reynolds_K", "Reynolds# K"),
                    new LabelInfo("uK", "uK"),
                    new LabelInfo("DISCHARGE_COEF_K0" ,"DISCHARGE COEF K0"),
                    new LabelInfo("DISCHARGE_COEF_K1" ,"K1"),
                    new LabelInfo("DISCHARGE_COEF_K2" ,"K2"),
                    new LabelInfo("DISCHARGE_COEF_K3" ,"K3"),
                    new LabelInfo("DISCHARGE_COEF_K4" ,"K4"),
                    new LabelInfo("EXPANSION_FACT_COEF_K0" ,"EXPANSION FACT. COEF K0"),
                    new LabelInfo("EXPANSION_FACT_COEF_K1" ,"K1"),
                    new LabelInfo("EXPANSION_FACT_COEF_K2" ,"K2"),
                    new LabelInfo("VISCOSITY_COEF_K0" ,"VISCOSITY COEF K0"),
                    new LabelInfo("VISCOSITY_COEF_K1" ,"K1"),
                    new LabelInfo("VISCOSITY_COEF_K2" ,"K2"),
                    new LabelInfo("VISCOSITY_COEF_K3" ,"K3"),
                    new LabelInfo("DENSITY_COEF0_K0" ,"DENSITY COEF0 K0"),
                    new LabelInfo("DENSITY_COEF0_K1" ,"K1"),
                    new LabelInfo("DENSITY_COEF0_K2" ,"K2"),
                    new LabelInfo("DENSITY_COEF0_K3" ,"K3"),
                    new LabelInfo("DENSITY_COEF0_K4" ,"K4"),
                    new LabelInfo("DENSITY_COEF0_K5" ,"K5"),
                    new LabelInfo("DENSITY_COEF1_K0" ,"DENSITY COEF1 K0"),
                    new LabelInfo("DENSITY_COEF1_K1" ,"K1"),
                    new LabelInfo("DENSITY_COEF1_K2" ,"K2"),
                    new LabelInfo("DENSITY_COEF1_K3" ,"K3"),
                    new LabelInfo("DENSITY_COEF1_K4" ,"K4"),
                    new LabelInfo("DENSITY_COEF1_K5" ,"K5"),
                    new LabelInfo("DENSITY_COEF2_K0" ,"DENSITY COEF2 K0"),
                    new LabelInfo("DENSITY_COEF2_K1" ,"K1"),
                    new LabelInfo("DENSITY_COEF2_K2" ,"K2"),
                    new LabelInfo("DENSITY_COEF2_K3" ,"K3"),
                };
            }
        }

        /// <summary>
        /// Resolves the labels in DetailedDeviceLabelInfoList to Variables on first read and
        /// returns that cached list on every later read.
        /// </summary>
        public List<Variable> DetailedDeviceInfo
        {
            get
            {
                if (detailedDeviceInfo == null)
                {
                    try
                    {
                        // The field is set before FindVariables runs. Because the list is passed
                        // by ref, any replacement list FindVariables assigns also lands in the
                        // field. If the call throws, the field keeps whatever list it holds at
                        // that point, and later reads return that list without retrying the
                        // lookup.
                        detailedDeviceInfo = new List<Variable>();
                        FindVariables(DetailedDeviceLabelInfoList, ref detailedDeviceInfo);
                    }
                    catch (Exception e)
                    {
                        // Hands the failure to the caller; the list assigned above stays cached.
                        throw e;
                    }
                }
                return detailedDeviceInfo;
            }
        }

        /// <summary>
        /// Same build-once pattern as DetailedDeviceInfo, applied to the internal data labels, but
        /// without a catch block.
        /// </summary>
        public List<Variable> InternalData
        {
            get
            {
                if (internalData == null)
                {
                    // As above, the field is non-null before the lookup, so a lookup that throws
                    // is not retried on the next read.
                    internalData = new List<Variable>();
                    FindVariables(InternalDataLabelInfoList, ref internalData);
                }
                return internalData;
            }
        }

        /// <summary>
        /// Resolves the single recover_count label through FindVariable.
        /// </summary>
        public Variable AutoRecoverCount
        {
            get
            {
                // Only a non-null result is kept. If FindVariable returns null, every later read
                // repeats the lookup until one succeeds.
                if (autoRecoverCount == null)
                {
                    autoRecoverCount = FindVariable(AutoRecoverCountLabelInfo);
                }
                return autoRecoverCount;
            }
        }

        /// <summary>
        /// Resolves FlowVariableLabelInfoList on first read and returns that cached list
        /// afterwards.
        /// </summary>
        public List<Variable> FlowVariable
        {
            get
            {
                if (flowVariable == null)
                {
                    // The field is assigned before the lookup and passed by ref, following the
                    // same rule as the other cached groups.
                    flowVariable = new List<Variable>();
                    FindVariables(FlowVariableLabelInfoList, ref flowVariable);
                }
                return flowVariable;
            }
        }
        /// <summary>
        /// Runs the inherited setup first, then registers the recover-count read operation and
        /// creates the reset operation.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // This local holds a ReadRecoverCountOperation and hides the field of the same name,
            // which is why the assignment below goes through this.
            var resetRecoverCountOperation = new ReadRecoverCountOperation();
            // Registers the read operation keyed by its RecoverCount variable. The next line adds
            // that same variable to Variables, so both collections refer to one object.
            ReadOperations.Add(resetRecoverCountOperation.RecoverCount, resetRecoverCountOperation);
            Variables.Add(resetRecoverCountOperation.RecoverCount);
            // The reset operation is created here and stored for the property below; it is not
            // added to ReadOperations.
            this.resetRecoverCountOperation = new ResetRecoverCountOperation();
        }

        /// <summary>
        /// Exposes the reset operation created by Initialize as an IOperation; before Initialize
        /// runs, this returns null.
        /// </summary>
        public IOperation ResetRecoverCountOperation
        {
            get
            {
                return resetRecoverCountOperation;
            }
        }
    }
}
