/*
 * Holds the tables of values shown on a device service screen and turns them into a plain-text
 * diagnosis report. There are five groups of ServiceDiaplyVariable entries: device details,
 * internal data, recover count, read memory and flow. Each group is built on first access and then
 * kept for the life of the object, so every caller reads and changes the same entries. Device
 * values come in through SetVariablesValue, which matches them to entries by variable name and
 * refreshes their display text; read-memory results can also be written in directly as text.
 * CreateServiceOutput then walks the groups in a fixed order and writes one padded label/value row
 * per entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.UI.Model.Parameter;

namespace Welbetor.IA.EJX910.Service.UI.Model
{
    /// <summary>
    /// The string keys such as "D-3" or "F-12" only identify entries inside each dictionary. Name
    /// lists and value updates work from each parameter's VariableName instead, and the report
    /// works from each variable's Label, Index and DisplayValue.
    /// </summary>
    public class Service2Variables
    {
        /// <summary>
        /// Stays null until DetailDeviceInfos is first read. After that the same dictionary and
        /// entries are returned on every call.
        /// </summary>
        Dictionary<string, ServiceDiaplyVariable> detailDeviceInfos;
        public Dictionary<string, ServiceDiaplyVariable> DetailDeviceInfos
        {
            get
            {
                if (detailDeviceInfos == null)
                {
                    // Builds 17 device detail entries. Each pairs a display label with an
                    // underscore-joined identifier and a DisplayFormats value. Some also take a
                    // format suffix such as ":0.00".
                    detailDeviceInfos = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "D-1", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter("Style No.", "Style_No", DisplayFormats.Float,":0.00" )}},
                        { "D-2", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Serial No.","Serial_No", DisplayFormats.String )}},
                        { "D-3", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Mftr Date","Mftr_Date",DisplayFormats.Date)}},
                        { "D-4", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Extra No.","Extra_No", DisplayFormats.String )}},
                        { "D-5", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Cap sn","Cap_sn", DisplayFormats.String)}},
                        { "D-6", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Cap date","Cap_date",DisplayFormats.Date)}},
                        { "D-7", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Cap rev","Cap_rev",DisplayFormats.Float,":0.00")}},
                        { "D-8", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Cap info.","Cap_info", DisplayFormats.String)}},
                        { "D-9", new ServiceDiaplyVariable(){Parameter = new ServiceParameter( "Soft rev","Soft_rev",DisplayFormats.Float,":0.00")}},
                       { "D-10", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Sens sn","Sens_sn", DisplayFormats.String  )}},
                       { "D-11", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Sens date","Sens_date",DisplayFormats.Date)}},
                       { "D-12", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Driver sn","Driver_sn", DisplayFormats.String )}},
                       { "D-13", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Driver date","Driver_date",DisplayFormats.Date )}},
                       { "D-14", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Amp sn","Amp_sn",DisplayFormats.String )}},
                       { "D-15", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Amp date","Amp_date",DisplayFormats.Date )}},
                       { "D-16", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Amp rev","Amp_rev",DisplayFormats.Float,":0.00" )}},
                       { "D-17", new ServiceDiaplyVariable(){ Parameter = new ServiceParameter( "Amp info.","Amp_info",DisplayFormats.String )}},
                    };
                }
                return detailDeviceInfos;
            }
        }

        Dictionary<string, ServiceDiaplyVariable> internalDatas;
        public Dictionary<string, ServiceDiaplyVariable> InternalDatas
        {
            get
            {
                // The null check runs on every read, but the table is built only once. Later reads
                // return the entries that SetVariablesValue or ResetInternalVariables have already
                // changed.
                if (internalDatas == null)
                {
                    // Builds 14 internal entries. All of them are Float and none passes a format
                    // suffix, unlike the device detail and flow tables.
                    internalDatas = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "I-1", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Fc (Hz)","Fc", DisplayFormats.Float)}},
                        { "I-2", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Fr (Hz)","Fr", DisplayFormats.Float )}},
                        { "I-3", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Fts (Hz)","Fts", DisplayFormats.Float )}},
                        { "I-4", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Fta (Hz)", "Fta",DisplayFormats.Float)}},
                        { "I-5", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DP comp","DP_comp", DisplayFormats.Float)}},
                        { "I-6", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("SP comp", "SP_comp",DisplayFormats.Float)}},
                        { "I-7", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("X", "X",DisplayFormats.Float )}},
                        { "I-8", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Y", "Y", DisplayFormats.Float )}},
                        { "I-9", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DP adj", "DP_adj",DisplayFormats.Float)}},
                        { "I-10", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("SP adj", "SP_adj",DisplayFormats.Float)}},
                        { "I-11", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DP A rate","DP_A_rate", DisplayFormats.Float)}},
                        { "I-12", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DP B rate","DP_B_rate", DisplayFormats.Float)}},
                        { "I-13", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DP C rate","DP_C_rate", DisplayFormats.Float)}},
                        { "I-14", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("SP rate","SP_rate", DisplayFormats.Float )}},
                    };
                }
                return internalDatas;
            }
        }

        Dictionary<string, ServiceDiaplyVariable> recoverCount;
        public Dictionary<string, ServiceDiaplyVariable> RecoverCount
        {
            get
            {
                if (recoverCount == null)
                {
                    // A one-entry group with an Unsigned8 format. It still goes through the same
                    // dictionary-based update and report path as the larger groups.
                    recoverCount = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "R-1", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Recover Count", "Recover_Count", DisplayFormats.Unsigned8 )}}
                    };
                }

                return recoverCount;
            }
        }

        Dictionary<string, ServiceDiaplyVariable> readMemoryVairables;
        public Dictionary<string, ServiceDiaplyVariable> ReadMemoryVairables
        {
            get
            {
                if (readMemoryVairables == null)
                {
                    // The keys M-1, M-2 and M-3 are used literally by SetReadMemoryValue. Renaming
                    // or removing any of them makes that method throw KeyNotFoundException.
                    readMemoryVairables = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "M-1", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Address (Hex)", "Memory_Address", DisplayFormats.Unsigned32)}},
                        { "M-2", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Length (1-4)","Memory_Length", DisplayFormats.Unsigned32)}},
                        { "M-3", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Data (Hex)","Memory_Data", DisplayFormats.Unsigned32)}},
                    };
                }

                return readMemoryVairables;
            }
        }

        /// <summary>
        /// The field is protected and the property is virtual, so a derived class can supply its
        /// own flow table. The base getter fills the field only while it is null, so a table
        /// assigned earlier is kept as it is.
        /// </summary>
        protected Dictionary<string, ServiceDiaplyVariable> flowVairables;
        public virtual Dictionary<string, ServiceDiaplyVariable> FlowVairables
        {
            get
            {
                if (flowVairables == null)
                {
                    // Builds 63 flow entries. F-1 to F-4 are Unsigned8 and the rest are Float with
                    // ":e7". F-28 to F-63 form six coefficient blocks of K0 to K5. Only the K0
                    // entry of each block has a label, so the report prints the block name once
                    // and then bare indexes such as "K1".
                    flowVairables = new Dictionary<string, ServiceDiaplyVariable>()
                    {
                        { "F-1", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Primary Device","Primary_Device", DisplayFormats.Unsigned8)}},
                        { "F-2", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Density Unit","Density_Unit", DisplayFormats.Unsigned8)}},
                        { "F-3", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Length Unit", "Length_Unit",DisplayFormats.Unsigned8)}},
                        { "F-4", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("ET Unit", "ET_Unit",DisplayFormats.Unsigned8)}},
                        { "F-5", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("ad", "ad", DisplayFormats.Float, ":e7")}},
                        { "F-6", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("aD", "aD",DisplayFormats.Float , ":e7")}},
                        { "F-7", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Vol Flow Base Dens","Vol_Flow_Base_Dens", DisplayFormats.Float , ":e7")}},
                        { "F-8", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("dr", "dr",DisplayFormats.Float , ":e7")}},
                        { "F-9", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Dr", "Dr",DisplayFormats.Float , ":e7")}},
                        { "F-10", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Tdr", "Tdr",DisplayFormats.Float , ":e7")}},
                        { "F-11", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("TDr", "TDr",DisplayFormats.Float , ":e7")}},
                        { "F-12", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("dK", "dK",DisplayFormats.Float , ":e7")}},
                        { "F-13", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DK", "DK",DisplayFormats.Float , ":e7")}},
                        { "F-14", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("V0 Value", "V0_Value",DisplayFormats.Float, ":e7")}},
                        { "F-15", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("V1 Value", "V1_Value",DisplayFormats.Float, ":e7")}},
                        { "F-16", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("V2 Value", "V2_Value",DisplayFormats.Float , ":e7")}},
                        { "F-17", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("V3 Value", "V3_Value",DisplayFormats.Float, ":e7")}},
                        { "F-18", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Resistance Value", "Resistance_Value",DisplayFormats.Float, ":e7")}},
                        { "F-19", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("External Temp Cmp", "External_Temp_Cmp", DisplayFormats.Float, ":e7")}},
                        { "F-20", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Comp Damp","Comp_Damp", DisplayFormats.Float, ":e7")}},
                        { "F-21", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Temp Damp","Temp_Damp", DisplayFormats.Float, ":e7")}},
                        { "F-22", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Resistance Damp","Resistance_Damp", DisplayFormats.Float, ":e7")}},
                        { "F-23", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("pK", "pK",DisplayFormats.Float, ":e7")}},
                        { "F-24", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("CK","CK", DisplayFormats.Float, ":e7")}},
                        { "F-25", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("eK","eK", DisplayFormats.Float, ":e7")}},
                        { "F-26", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("Reynolds# K", "Reynolds_K",DisplayFormats.Float, ":e7")}},
                        { "F-27", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("uK", "uK",DisplayFormats.Float, ":e7")}},
                        { "F-28", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DISCHARGE COEF", "DISCHARGE_COEF_K0",DisplayFormats.Float, ":e7") {Index= "K0"}}},
                        { "F-29", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DISCHARGE_COEF_K1",DisplayFormats.Float, ":e7") {Index= "K1"}}},
                        { "F-30", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DISCHARGE_COEF_K2",DisplayFormats.Float, ":e7") {Index= "K2"}}},
                        { "F-31", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DISCHARGE_COEF_K3",DisplayFormats.Float, ":e7") {Index= "K3"}}},
                        { "F-32", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DISCHARGE_COEF_K4",DisplayFormats.Float, ":e7") {Index= "K4"}}},
                        { "F-33", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DISCHARGE_COEF_K5",DisplayFormats.Float, ":e7") {Index= "K5"}}},
                        { "F-34", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("EXPANSION FACT. COEF", "EXPANSION_FACT_COEF_K0",DisplayFormats.Float, ":e7") {Index= "K0"}}},
                        { "F-35", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "EXPANSION_FACT_COEF_K1",DisplayFormats.Float, ":e7") {Index= "K1"}}},
                        { "F-36", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "EXPANSION_FACT_COEF_K2",DisplayFormats.Float, ":e7") {Index= "K2"}}},
                        { "F-37", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "EXPANSION_FACT_COEF_K3",DisplayFormats.Float, ":e7") {Index= "K3"}}},
                        { "F-38", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "EXPANSION_FACT_COEF_K4",DisplayFormats.Float, ":e7") {Index= "K4"}}},
                        { "F-39", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "EXPANSION_FACT_COEF_K5",DisplayFormats.Float, ":e7") {Index= "K5"}}},
                        { "F-40", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("VISCOSITY COEF", "VISCOSITY_COEF_K0", DisplayFormats.Float, ":e7") {Index= "K0"}}},
                        { "F-41", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "VISCOSITY_COEF_K1",DisplayFormats.Float, ":e7") {Index= "K1"}}},
                        { "F-42", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "VISCOSITY_COEF_K2",DisplayFormats.Float, ":e7") {Index= "K2"}}},
                        { "F-43", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "VISCOSITY_COEF_K3",DisplayFormats.Float, ":e7") {Index= "K3"}}},
                        { "F-44", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "VISCOSITY_COEF_K4",DisplayFormats.Float, ":e7") {Index= "K4"}}},
                        { "F-45", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "VISCOSITY_COEF_K5",DisplayFormats.Float, ":e7") {Index= "K5"}}},
                        { "F-46", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DENSITY COEF0", "DENSITY_COEF0_K0", DisplayFormats.Float, ":e7") {Index= "K0"}}},
                        { "F-47", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF0_K1",DisplayFormats.Float, ":e7") {Index= "K1"}}},
                        { "F-48", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF0_K2",DisplayFormats.Float, ":e7") {Index= "K2"}}},
                        { "F-49", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF0_K3",DisplayFormats.Float, ":e7") {Index= "K3"}}},
                        { "F-50", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF0_K4",DisplayFormats.Float, ":e7") {Index= "K4"}}},
                        { "F-51", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF0_K5",DisplayFormats.Float, ":e7") {Index= "K5"}}},
                        { "F-52", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DENSITY COEF1", "DENSITY_COEF1_K0",DisplayFormats.Float, ":e7") {Index= "K0"}}},
                        { "F-53", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF1_K1",DisplayFormats.Float, ":e7") {Index= "K1"}}},
                        { "F-54", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF1_K2",DisplayFormats.Float, ":e7") {Index= "K2"}}},
                        { "F-55", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF1_K3",DisplayFormats.Float, ":e7") {Index= "K3"}}},
                        { "F-56", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF1_K4",DisplayFormats.Float, ":e7") {Index= "K4"}}},
                        { "F-57", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF1_K5",DisplayFormats.Float, ":e7") {Index= "K5"}}},
                        { "F-58", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("DENSITY COEF2", "DENSITY_COEF2_K0",DisplayFormats.Float, ":e7") {Index= "K0"}}},
                        { "F-59", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF2_K1",DisplayFormats.Float, ":e7") {Index= "K1"}}},
                        { "F-60", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF2_K2",DisplayFormats.Float, ":e7") {Index= "K2"}}},
                        { "F-61", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF2_K3",DisplayFormats.Float, ":e7") {Index= "K3"}}},
                        { "F-62", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF2_K4",DisplayFormats.Float, ":e7") {Index= "K4"}}},
                        { "F-63", new ServiceDiaplyVariable(){Parameter = new ServiceParameter("", "DENSITY_COEF2_K5",DisplayFormats.Float, ":e7") {Index= "K5"}}},
                    };
                }
                return flowVairables;
            }
        }

        /// <summary>
        /// Returns a new list of unique variable names taken from the device detail, internal,
        /// recover and flow groups, in that order. Read-memory names are not part of this list.
        /// Because FlowVairables is virtual, a derived class's flow table is the one read here.
        /// </summary>
        public virtual List<string> GetVariablesNames()
        {
            List<string> variableNames = new List<string>();

            foreach(ServiceDiaplyVariable item in DetailDeviceInfos.Values)
            {
                // The Contains check keeps only the first occurrence of a name. A name that
                // appears in two groups is therefore listed once, at the position of its first
                // group.
                if(!variableNames.Contains(item.Parameter.VariableName))
                {
                    variableNames.Add(item.Parameter.VariableName);
                }
            }

            foreach (ServiceDiaplyVariable item in InternalDatas.Values)
            {
                if (!variableNames.Contains(item.Parameter.VariableName))
                {
                    variableNames.Add(item.Parameter.VariableName);
                }
            }

            foreach (ServiceDiaplyVariable item in RecoverCount.Values)
            {
                if (!variableNames.Contains(item.Parameter.VariableName))
                {
                    variableNames.Add(item.Parameter.VariableName);
                }
            }

            foreach (ServiceDiaplyVariable item in FlowVairables.Values)
            {
                if (!variableNames.Contains(item.Parameter.VariableName))
                {
                    variableNames.Add(item.Parameter.VariableName);
                }
            }

            return variableNames;
        }

        /// <summary>
        /// Pushes one device value into every entry whose VariableName equals the value's parameter
        /// ID, across all five groups, including read memory.
        /// </summary>
        public virtual bool SetVariablesValue(ParameterData value)
        {
            // A null Value returns false before any entry is touched. Otherwise the method returns
            // true even when no entry matched, so true does not mean anything was updated.
            if(value.Value == null)
            {
                return false;
            }

            foreach (ServiceDiaplyVariable item in DetailDeviceInfos.Values)
            {
                // The match uses ordinal, case-sensitive string equality. For example, an ID of
                // "dK" updates only F-12 and leaves "DK" at F-13 alone.
                if (item.Parameter.VariableName == value.Parameter.ID)
                {
                    // The whole ParameterData object is stored on the parameter, and
                    // ConvertToDisplayValue is then called on the entry to refresh what the screen
                    // and report show.
                    item.Parameter.ParameterValue = value;
                    item.ConvertToDisplayValue();
                }
            }

            foreach (ServiceDiaplyVariable item in InternalDatas.Values)
            {
                if (item.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Parameter.ParameterValue = value;
                    item.ConvertToDisplayValue();
                }
            }

            foreach (ServiceDiaplyVariable item in RecoverCount.Values)
            {
                if (item.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Parameter.ParameterValue = value;
                    item.ConvertToDisplayValue();
                }
            }

            // The read-memory group is included here even though GetVariablesNames leaves it out.
            // A value whose ID matches "Memory_Address" or the other memory names still reaches
            // those entries.
            foreach (ServiceDiaplyVariable item in ReadMemoryVairables.Values)
            {
                if (item.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Parameter.ParameterValue = value;
                    item.ConvertToDisplayValue();
                }
            }

            // No loop breaks on a match. Every group is scanned to the end, and every entry that
            // carries the ID is updated.
            foreach (ServiceDiaplyVariable item in FlowVairables.Values)
            {
                if (item.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Parameter.ParameterValue = value;
                    item.ConvertToDisplayValue();
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the display value of each internal entry only. The other groups keep their
        /// current display text.
        /// </summary>
        public void ResetInternalVariables()
        {
            // The entries are copied into a list first and then reset one by one. The dictionary
            // itself is not changed.
            List<ServiceDiaplyVariable> list = InternalDatas.Values.ToList();
            foreach (ServiceDiaplyVariable item in list)
            {
                item.ResetDisplayValue();
            }
        }

        /// <summary>
        /// Gives the same unique internal names that GetVariablesNames collects for this group. A
        /// caller can use it to request just the internal data again.
        /// </summary>
        public List<string> GetInternalVariableNames()
        {
            List<ServiceDiaplyVariable> list = InternalDatas.Values.ToList();

            List<string> result = new List<string>();
            foreach (ServiceDiaplyVariable item in list)
            {
                // Internal names are all distinct in the table as built, but the check keeps the
                // result free of duplicates if an entry with a repeated name is added later.
                if (!result.Contains(item.Parameter.VariableName))
                {
                    result.Add(item.Parameter.VariableName);
                }
            }

            return result;
        }

        /// <summary>
        /// Clears the display value of every flow entry. Since FlowVairables is virtual, this acts
        /// on a derived class's table when one overrides it.
        /// </summary>
        public void ResetFlowVariables()
        {
            List<ServiceDiaplyVariable> list = FlowVairables.Values.ToList();
            foreach (ServiceDiaplyVariable item in list)
            {
                item.ResetDisplayValue();
            }
        }

        /// <summary>
        /// Unique VariableName values of the flow group, in the dictionary's enumeration order. For
        /// the built-in table that is 63 names, because none repeats.
        /// </summary>
        public List<string> GetFlowVariableNames()
        {
            List<ServiceDiaplyVariable> list = FlowVairables.Values.ToList();

            List<string> result = new List<string>();
            foreach (ServiceDiaplyVariable item in list)
            {
                if (!result.Contains(item.Parameter.VariableName))
                {
                    result.Add(item.Parameter.VariableName);
                }
            }

            return result;
        }

        /// <summary>
        /// Text placed inside the parentheses of the report header. Null or empty gives "EJX910()",
        /// because string interpolation writes null as nothing.
        /// </summary>
        public string Fieldbus { get; set; }

        /// <summary>
        /// Lays out the report as a header, a "General Data" block with four sections and a "Flow
        /// Data" block with one section. Each section prints its group through CreateOutput. The
        /// method is virtual, so a derived class can change the layout or add sections.
        /// </summary>
        public virtual string CreateServiceOutput()
        {
            StringBuilder output = new StringBuilder();

            // The timestamp is taken from the local clock at the moment of the call, so two calls
            // give different headers. "H" is an unpadded 24-hour hour, so 9:05:07 in the morning
            // prints as "9:05:07" and 21:05:07 as "21:05:07".
            output.AppendLine($"EJX910({Fieldbus}) - Diagnosis Information  {DateTime.Now.ToString("MM/dd/yyyy H:mm:ss")}"); 
            output.AppendLine(string.Empty);

            output.AppendLine("************************************************************************");
            output.AppendLine("General Data");
            output.AppendLine("************************************************************************");
            output.AppendLine(string.Empty);

            output.AppendLine("------------Detailed Device Information---------------------------------");
            // Each General Data section is followed by one blank line. Read memory gets a second
            // blank line to set it apart from the Flow Data block.
            CreateOutput(ref output, DetailDeviceInfos);
            output.AppendLine(string.Empty);

            output.AppendLine("------------Internal Data-----------------------------------------------");
            CreateOutput(ref output, InternalDatas);
            output.AppendLine(string.Empty);

            output.AppendLine("------------Auto Recover Count------------------------------------------");
            // The recover count row shows the one R-1 entry. Its text is whatever the last
            // SetVariablesValue call for "Recover_Count" produced.
            CreateOutput(ref output, RecoverCount);
            output.AppendLine(string.Empty);

            output.AppendLine("------------Read Memory-------------------------------------------------");
            // These rows show whatever DisplayValue was set last, either through SetVariablesValue
            // or directly by SetReadMemoryValue.
            CreateOutput(ref output, ReadMemoryVairables);
            output.AppendLine(string.Empty);
            output.AppendLine(string.Empty);

            output.AppendLine("************************************************************************");
            output.AppendLine("Flow Data");
            output.AppendLine("************************************************************************");
            output.AppendLine(string.Empty);

            output.AppendLine("------------Flow--------------------------------------------------------");
            // No blank line follows the flow section. The returned string ends with the newline of
            // the last flow row.
            CreateOutput(ref output, FlowVairables);

            return output.ToString();
        }

        /// <summary>
        /// Appends one line per dictionary entry, in the dictionary's enumeration order. Nothing is
        /// sorted by key, so "F-10" is not moved ahead of "F-2".
        /// </summary>
        protected void CreateOutput(ref StringBuilder output, Dictionary<string, ServiceDiaplyVariable> items)
        {
            foreach (KeyValuePair<string, ServiceDiaplyVariable> item in items)
            {
                ServiceDiaplyVariable variable = item.Value;
                string label = variable.Label;
                // An empty label falls back to the Index alone, so F-29 prints as "K1". A label
                // with a non-empty Index gets the index appended, so F-28 prints as "DISCHARGE
                // COEF K0". A label with no Index prints unchanged.
                if (string.IsNullOrEmpty(variable.Label))
                {
                    label = variable.Index;
                }
                else if (!string.IsNullOrEmpty(variable.Index))
                {
                    label = $"{variable.Label} {variable.Index}";
                }

                // The -25 alignment left-justifies the label in at least 25 characters and never
                // truncates it. For example, "EXPANSION FACT. COEF K0" is 23 characters, gets two
                // trailing spaces, and is then followed by ", " and the display value.
                output.AppendLine($"{label,-25}, {variable.DisplayValue}");
            }
        }

        /// <summary>
        /// Writes the three read-memory texts straight into DisplayValue. This bypasses
        /// ParameterValue and ConvertToDisplayValue, so the strings appear in the report exactly as
        /// passed. The fixed keys are always present because the ReadMemoryVairables getter builds
        /// them on first access.
        /// </summary>
        public void SetReadMemoryValue(string address, string length, string dataHex)
        {
            ReadMemoryVairables["M-1"].DisplayValue = address;
            ReadMemoryVairables["M-2"].DisplayValue = length;
            ReadMemoryVairables["M-3"].DisplayValue = dataHex;
        }
    }
}
