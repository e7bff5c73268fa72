using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    /// <summary>
    /// Standard Table.
    /// </summary>
    public class Service1VariablesTable
    {
        /// <summary>
        /// Each table below is built on first use by its property getter, so code should read the
        /// properties and not these fields, which stay null until then.
        /// </summary>
        Dictionary<string, ServiceOutputVariable> uploadDataVariables = null;
        Dictionary<string, ServiceOutputVariable> decodeDataVariables = null;
        Dictionary<string, ServiceOutputVariable> intervalParameters = null;
        Dictionary<string, ServiceCurrentErrorVariables> currentErrorParameters = null;
        Dictionary<string, ServiceErrorRecordVariables> errorRecordParameters = null;

        /// <summary>
        /// GetVariablesNames of the data variables.
        /// </summary>
        /// <returns></returns>
        public List<string> GetVariablesNames()
        {
            // A List rather than a set keeps names in first-seen order, so upload-table names come
            // first, then decode, current-error, error-record and interval names.
            List<string> variableList = new List<string>();
            // Reading through the property, not the field, forces the table to be built, so this
            // never iterates a null dictionary.
            foreach (KeyValuePair<string, ServiceOutputVariable> dataSet in UploadDataVariables)
            {
                // Several entries in different tables point at the same device variable. This
                // check makes sure each name is requested only once.
                if (!variableList.Contains(dataSet.Value.Parameter.VariableName))
                    variableList.Add(dataSet.Value.Parameter.VariableName);
            }

            // Names already collected from the upload table are skipped here, so this loop only
            // adds decode entries whose variable no earlier table used.
            foreach (KeyValuePair<string, ServiceOutputVariable> dataSet in DecodeDataVariables)
            {
                if (!variableList.Contains(dataSet.Value.Parameter.VariableName))
                    variableList.Add(dataSet.Value.Parameter.VariableName);
            }

            // A current-error entry holds two parameters, one per module, and both must be
            // requested, so each is checked on its own.
            foreach (KeyValuePair<string, ServiceCurrentErrorVariables> dataSet in CurrentErrorParameters)
            {
                if (!variableList.Contains(dataSet.Value.Error1.VariableName))
                    variableList.Add(dataSet.Value.Error1.VariableName);

                if (!variableList.Contains(dataSet.Value.Error2.VariableName))
                    variableList.Add(dataSet.Value.Error2.VariableName);

            }

            // An error record is split over four parameters, and each of the four has its own
            // variable name to request.
            foreach (KeyValuePair<string, ServiceErrorRecordVariables> dataSet in ErrorRecordParameters)
            {
                if (!variableList.Contains(dataSet.Value.RecordA.VariableName))
                    variableList.Add(dataSet.Value.RecordA.VariableName);

                if (!variableList.Contains(dataSet.Value.RecordB.VariableName))
                    variableList.Add(dataSet.Value.RecordB.VariableName);

                if (!variableList.Contains(dataSet.Value.RecordC.VariableName))
                    variableList.Add(dataSet.Value.RecordC.VariableName);

                if (!variableList.Contains(dataSet.Value.RecordD.VariableName))
                    variableList.Add(dataSet.Value.RecordD.VariableName);
            }

            foreach (KeyValuePair<string, ServiceOutputVariable> dataSet in IntervalParameters)
            {
                if (!variableList.Contains(dataSet.Value.Parameter.VariableName))
                    variableList.Add(dataSet.Value.Parameter.VariableName);

            }
            // An empty list is possible only if every table is empty. With the tables defined
            // below it always holds at least one name.
            return variableList;
        }

        /// <summary>
        /// Set read data values from device to the data variables.
        /// </summary>
        /// <param name="value">Value from device.</param>
        /// <returns></returns>
        public bool SetVariablesValue(ParameterDataValue value)
        {
            // Rejecting an invalid reading here keeps the previous value in every entry, so a
            // failed read does not blank out what is already shown.
            if (!value.isValid)
                return false;

            // None of these loops stops at the first match. One device variable can back entries
            // in several tables, and all of them must receive the value.
            foreach (KeyValuePair<string, ServiceOutputVariable> dataSet in UploadDataVariables)
            {
                // Matching is plain string equality on the variable name, so the comparison is
                // case-sensitive and a name has to match exactly.
                if (dataSet.Value.Parameter.VariableName == value.Name)
                    dataSet.Value.Parameter.ParameterValue = value;
            }

            // Decode entries share variables with upload entries, so a single reading fills both
            // the raw and the decoded entry for the same variable.
            foreach (KeyValuePair<string, ServiceOutputVariable> dataSet in DecodeDataVariables)
            {
                if (dataSet.Value.Parameter.VariableName == value.Name)
                    dataSet.Value.Parameter.ParameterValue = value;
            }

            // Error1 and Error2 are tested separately rather than with else, so one value would
            // update both if they ever shared a variable name.
            foreach (KeyValuePair<string, ServiceCurrentErrorVariables> dataSet in CurrentErrorParameters)
            {
                if (dataSet.Value.Error1.VariableName == value.Name)
                    dataSet.Value.Error1.ParameterValue = value;

                if (dataSet.Value.Error2.VariableName == value.Name)
                    dataSet.Value.Error2.ParameterValue = value;
            }

            // Each of the four record parts is checked separately, in the same way as the
            // current-error pair above.
            foreach (KeyValuePair<string, ServiceErrorRecordVariables> dataSet in ErrorRecordParameters)
            {
                if (dataSet.Value.RecordA.VariableName == value.Name)
                    dataSet.Value.RecordA.ParameterValue = value;

                if (dataSet.Value.RecordB.VariableName == value.Name)
                    dataSet.Value.RecordB.ParameterValue = value;

                if (dataSet.Value.RecordC.VariableName == value.Name)
                    dataSet.Value.RecordC.ParameterValue = value;

                if (dataSet.Value.RecordD.VariableName == value.Name)
                    dataSet.Value.RecordD.ParameterValue = value;
            }


            foreach (KeyValuePair<string, ServiceOutputVariable> dataSet in IntervalParameters)
            {
                if (dataSet.Value.Parameter.VariableName == value.Name)
                    dataSet.Value.Parameter.ParameterValue = value;
            }
            // True only means the value was valid. A caller cannot tell from it whether any entry
            // actually took the value.
            return true;
        }

        /// <summary>
        /// Raw values exactly as uploaded. Most entries are shown in hex, and the Decode table
        /// re-reads many of the same variables in a readable format.
        /// </summary>
        public Dictionary<string, ServiceOutputVariable> UploadDataVariables
        {
            get
            {
                // Built once on first access, and the same dictionary instance is returned from
                // then on.
                if (uploadDataVariables == null)
                {
                    // A collection initializer throws ArgumentException if the same key appears
                    // twice, so a repeated key would fail on first access of this property.
                    uploadDataVariables = new Dictionary<string, ServiceOutputVariable>()
                     {
                        {"A-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Tag", "A-1" ,DisplayFormats.PackedASCII , "")}},
                        {"A-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Serial No.(System)", "A-2" ,DisplayFormats.PackedASCII , "")}},
                        {"A-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Serial No.(Module1)", "A-3" , DisplayFormats.PackedASCII, "")}},
                        {"A-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Mftr Date (Module1)", "A-4" , DisplayFormats.Date, "")}},
                        {"A-5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Software rev (Module1)", "A-5" , DisplayFormats.Float, ":0.00")}},
                        {"A-6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Serial No.(Module2)", "A-6" , DisplayFormats.PackedASCII, "")}},
                        {"A-7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Mftr Date (Module2)", "A-7" , DisplayFormats.Date, "")}},
                        {"A-8", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Software rev (Module2)", "A-8" , DisplayFormats.Float, ":0.00")}},
                        {"A-9", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DP Max Range", "A-9" , DisplayFormats.Hex, "")}},
                        {"A-10", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SP Max Range", "A-10" , DisplayFormats.Hex, "")}},
                        {"A-11", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DP Max Range", "A-11" , DisplayFormats.Hex, "")}},
                        {"A-12", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SP Max Range", "A-12" , DisplayFormats.Hex, "")}},
                        {"A-13", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Current Error (Module1)", "A-13" , DisplayFormats.Hex, "")}},
                        {"A-14", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Current Error (Module2)", "A-14" , DisplayFormats.Hex, "")}},
                        {"A-15", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("RunTime", "A-15" , DisplayFormats.Hex, "")}},
                        {"A-16", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("RunTime Count", "A-16" , DisplayFormats.Hex, "")}},
                        {"A-17", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec Point", "A-17" , DisplayFormats.Hex, "")}},
                        {"A-18", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec Count", "A-18" , DisplayFormats.Hex, "")}},
                        {"A-19", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec User Point", "A-19" , DisplayFormats.Hex, "")}},
                        {"A-20", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("MaxMin Count", "A-20" , DisplayFormats.Hex, "")}},
                        {"A-21", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Runtime@Err (latest)", "A-21" , DisplayFormats.Hex, "")}},
                        {"A-22", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 1A", "A-22" , DisplayFormats.Hex, "")}},
                        {"A-23", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 1B", "A-23" , DisplayFormats.Hex, "")}},
                        {"A-24", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 2A", "A-24" , DisplayFormats.Hex, "")}},
                        {"A-25", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 2B", "A-25" , DisplayFormats.Hex, "")}},
                        {"A-26", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 3A", "A-26" , DisplayFormats.Hex, "")}},
                        {"A-27", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 3B", "A-27" , DisplayFormats.Hex, "")}},
                        {"A-28", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 4A", "A-28" , DisplayFormats.Hex, "")}},
                        {"A-29", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 4B", "A-29" , DisplayFormats.Hex, "")}},
                        {"A-30", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 5A", "A-30" , DisplayFormats.Hex, "")}},
                        {"A-31", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 5B", "A-31" , DisplayFormats.Hex, "")}},
                        {"A-32", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 6A", "A-32" , DisplayFormats.Hex, "")}},
                        {"A-33", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 6B", "A-33" , DisplayFormats.Hex, "")}},
                        {"A-34", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 7A", "A-34" , DisplayFormats.Hex, "")}},
                        {"A-35", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 7B", "A-35" , DisplayFormats.Hex, "")}},
                        {"A-36", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 8A", "A-36" , DisplayFormats.Hex, "")}},
                        {"A-37", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 8B", "A-37" , DisplayFormats.Hex, "")}},
                        {"A-38", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 1", "A-38" , DisplayFormats.Hex, "")}},
                        {"A-39", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 2", "A-39" , DisplayFormats.Hex, "")}},
                        {"A-40", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 3", "A-40" , DisplayFormats.Hex, "")}},
                        {"A-41", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 4", "A-41" , DisplayFormats.Hex, "")}},
                        {"A-42", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 5", "A-42" , DisplayFormats.Hex, "")}},
                        {"A-43", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 6", "A-43" , DisplayFormats.Hex, "")}},
                        {"A-44", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 7", "A-44" , DisplayFormats.Hex, "")}},
                        {"A-45", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 8", "A-45" , DisplayFormats.Hex, "")}},
                        {"A-46", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Max", "A-46" , DisplayFormats.Hex, "")}},
                        {"A-47", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Min", "A-47" , DisplayFormats.Hex, "")}},
                        {"A-48", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Max", "A-48" , DisplayFormats.Hex, "")}},
                        {"A-49", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Min", "A-49" , DisplayFormats.Hex, "")}},
                        {"A-50", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Max", "A-50" , DisplayFormats.Hex, "")}},
                        {"A-51", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Min", "A-51" , DisplayFormats.Hex, "")}},
                        {"A-52", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AmpTemp Max", "A-52" , DisplayFormats.Hex, "")}},
                        {"A-53", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AmpTemp Min", "A-53" , DisplayFormats.Hex, "")}},
                        {"A-54", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc @ Error", "A-54", DisplayFormats.Hex, "" )}},
                        {"A-55", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr @ Error", "A-55" , DisplayFormats.Hex, "")}},
                        {"A-56", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fts @ Error", "A-56" , DisplayFormats.Hex, "")}},
                        {"A-57", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fta @ Error", "A-57" , DisplayFormats.Hex, "")}},
                        {"A-58", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Unosc Count (RAM)", "A-58" , DisplayFormats.Hex, "")}},
                        {"A-59", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Unosc Count (RAM)", "A-59", DisplayFormats.Hex, "" )}},
                        {"A-60", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Outside Count (RAM)", "A-60" , DisplayFormats.Hex, "")}},
                        {"A-61", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Outside Count (RAM)", "A-61", DisplayFormats.Hex, "" )}},
                        {"A-62", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AL01(Sensor) Recover Cnt", "A-62" , DisplayFormats.Hex, "")}},
                        {"A-63", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("BackCal Out Count", "A-63" , DisplayFormats.Hex, "")}},
                        {"A-64", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AL01(Unosc) Recover Cnt", "A-64" , DisplayFormats.Hex, "")}},
                        // 65 -80 
                        {"A-65", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 1C", "A-65" , DisplayFormats.Hex, "")}},
                        {"A-66", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 1D", "A-66" , DisplayFormats.Hex, "")}},
                        {"A-67", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 2C", "A-67" , DisplayFormats.Hex, "")}},
                        {"A-68", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 2D", "A-68" , DisplayFormats.Hex, "")}},
                        {"A-69", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 3C", "A-69" , DisplayFormats.Hex, "")}},
                        {"A-70", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 3D", "A-70" , DisplayFormats.Hex, "")}},
                        {"A-71", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 4C", "A-71" , DisplayFormats.Hex, "")}},
                        {"A-72", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 4D", "A-72" , DisplayFormats.Hex, "")}},
                        {"A-73", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 5C", "A-73" , DisplayFormats.Hex, "")}},
                        {"A-74", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 5D", "A-74" , DisplayFormats.Hex, "")}},
                        {"A-75", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 6C", "A-75" , DisplayFormats.Hex, "")}},
                        {"A-76", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 6D", "A-76" , DisplayFormats.Hex, "")}},
                        {"A-77", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 7C", "A-77" , DisplayFormats.Hex, "")}},
                        {"A-78", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 7D", "A-78" , DisplayFormats.Hex, "")}},
                        {"A-79", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 8C", "A-79" , DisplayFormats.Hex, "")}},
                        {"A-80", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec 8D", "A-80" , DisplayFormats.Hex, "")}},
                        {"A-81", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Max", "A-81" , DisplayFormats.Hex, "")}},
                        {"A-82", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Min", "A-82" , DisplayFormats.Hex, "")}},
                        {"A-83", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Max", "A-83" , DisplayFormats.Hex, "")}},
                        {"A-84", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Min", "A-84" , DisplayFormats.Hex, "")}},
                        {"A-85", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Max", "A-85" , DisplayFormats.Hex, "")}},
                        {"A-86", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Min", "A-86" , DisplayFormats.Hex, "")}},
                        {"A-87", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc @ Error", "A-87" , DisplayFormats.Hex, "")}},
                        {"A-88", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr @ Error", "A-88" , DisplayFormats.Hex, "")}},
                        {"A-89", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fts @ Error", "A-89" , DisplayFormats.Hex, "")}},
                        {"A-90", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Unosc Count (RAM)", "A-90" , DisplayFormats.Hex, "")}},
                        {"A-91", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Unosc Count (RAM)", "A-91" , DisplayFormats.Hex, "")}},
                        {"A-92", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Outside Count (RAM)", "A-92" , DisplayFormats.Hex, "")}},
                        {"A-93", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Outside Count (RAM)", "A-93" , DisplayFormats.Hex, "")}},
                        {"A-94", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AL01(Sensor) Recover Cnt", "A-94" , DisplayFormats.Hex, "")}},
                        {"A-95", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("BackCal Out Count", "A-95" , DisplayFormats.Hex, "")}},
                        {"A-96", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AL01(Unosc) Recover Cnt", "A-96" , DisplayFormats.Hex, "")}},
                        // 97- 106
                        {"A-97", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Error", "A-97" , DisplayFormats.Hex, "")}},
                        {"A-98", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm CRC Error Count", "A-98", DisplayFormats.Hex, "" )}},
                        {"A-99", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Parity Error Count", "A-99" , DisplayFormats.Hex, "")}},
                        {"A-100", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Framing Error Count", "A-100" , DisplayFormats.Hex, "")}},
                        {"A-101", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Overrun Error Count", "A-101" , DisplayFormats.Hex, "")}},
                        {"A-102", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm 1_5char Timeout Count", "A-102" , DisplayFormats.Hex, "" )}},
                        {"A-103", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Buffer Overflow Count", "A-103" , DisplayFormats.Hex, "")}},
                        {"A-104", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Too Few Data Error Count", "A-104" , DisplayFormats.Hex, "")}},
                        {"A-105", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Timeout Cnt", "A-105" , DisplayFormats.Hex, "")}},
                        {"A-106", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Recover Cnt", "A-106", DisplayFormats.Hex, "" )}},
                     
                     
                     };
                }
                // The caller gets the live dictionary, so changes made through it change the table
                // that SetVariablesValue fills.
                return uploadDataVariables;
            }
        }

        /// <summary>
        /// Decoded view of uploaded variables. Each entry points back to an A- variable and gives
        /// it a non-hex display format.
        /// </summary>
        public Dictionary<string, ServiceOutputVariable> DecodeDataVariables
        {
            get
            {
                // Built once on first access, in the same way as the upload table.
                if (decodeDataVariables == null)
                {
                    // Keys are letter groups such as B, C, E and so on, or history names, and are
                    // separate from the A- variable each entry reads. B-1 to B-8, for example,
                    // read.
                    decodeDataVariables = new Dictionary<string, ServiceOutputVariable>()
                     {
                        {"B-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Tag", "A-1" ,DisplayFormats.PackedASCII , "")}},
                        {"B-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Serial No.", "A-2" ,DisplayFormats.PackedASCII , "")}},
                        {"B-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Serial No.", "A-3" , DisplayFormats.PackedASCII, "")}},
                        {"B-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Mftr Date", "A-4" , DisplayFormats.Date, "")}},
                        {"B-5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Software rev", "A-5" , DisplayFormats.Float, ":0.00")}},
                        {"B-6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Serial No.", "A-6" , DisplayFormats.PackedASCII, "")}},
                        {"B-7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Mftr Date", "A-7" , DisplayFormats.Date, "")}},
                        {"B-8", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Software rev", "A-8" , DisplayFormats.Float, ":0.00")}},
                        {"C-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Runtime", "A-15", DisplayFormats.TotalSec, "" )}},
                        {"C-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Runtime@Error(latest)", "A-21" , DisplayFormats.TotalSec, "")}},
                        {"E-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("RunTime", "A-16" , DisplayFormats.Unsigned16, "")}},
                        {"E-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec", "A-18" , DisplayFormats.Unsigned16, "")}},
                        {"E-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Max/Min", "A-20" , DisplayFormats.Unsigned16, "")}},
                        {"F-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Unosc", "A-58" , DisplayFormats.Unsigned16, "")}},
                        {"F-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Unosc", "A-59", DisplayFormats.Unsigned16, "" )}},
                        {"F-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Outside", "A-60" , DisplayFormats.Unsigned16, "")}},
                        {"F-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Outside", "A-61", DisplayFormats.Unsigned16, "" )}},
                        {"F-5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Unosc", "A-90" , DisplayFormats.Unsigned16, "")}},
                        {"F-6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Unosc", "A-91" , DisplayFormats.Unsigned16, "")}},
                        {"F-7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc Outside", "A-92" , DisplayFormats.Unsigned16, "")}},
                        {"F-8", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr Outside", "A-93" , DisplayFormats.Unsigned16, "")}},
                        {"G-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Unosc Recover", "A-64" , DisplayFormats.Unsigned8, "")}},
                        {"G-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Outside Recover", "A-62" , DisplayFormats.Unsigned8, "")}},
                        {"G-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Unosc Recover", "A-96" , DisplayFormats.Unsigned8, "")}},
                        {"G-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Outside Recover", "A-94" , DisplayFormats.Unsigned8, "")}},
                        {"H-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DP Max Range", "A-9" , DisplayFormats.Float, "")}},
                        {"H-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SP Max Range", "A-10" , DisplayFormats.Float, "")}},
                        {"H-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DP Max Range", "A-11" , DisplayFormats.Float, "")}},
                        {"H-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SP Max Range", "A-12" , DisplayFormats.Float, "")}},
                        {"I-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Max", "A-46" , DisplayFormats.Float, "")}},
                        {"I-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Min", "A-47" , DisplayFormats.Float, "")}},
                        {"I-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Max", "A-48" , DisplayFormats.Float, "")}},
                        {"I-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Min", "A-49" , DisplayFormats.Float, "")}},
                        {"I-5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Max", "A-50" , DisplayFormats.Float, "")}},
                        {"I-6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Min", "A-51" , DisplayFormats.Float, "")}},
                        {"I-7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AmpTemp Max", "A-52" , DisplayFormats.Float, "")}},
                        {"I-8", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("AmpTemp Min", "A-53" , DisplayFormats.Float, "")}},
                        {"I-9", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Max", "A-81" , DisplayFormats.Float, "")}},
                        {"I-10", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("DPcomp Min", "A-82" , DisplayFormats.Float, "")}},
                        {"I-11", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Max", "A-83" , DisplayFormats.Float, "")}},
                        {"I-12", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("SPcomp Min", "A-84" , DisplayFormats.Float, "")}},
                        {"I-13", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Max", "A-85" , DisplayFormats.Float, "")}},
                        {"I-14", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CapTemp Min", "A-86" , DisplayFormats.Float, "")}},
                        {"J-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc @ Error", "A-54", DisplayFormats.Float, "" )}},
                        {"J-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr @ Error", "A-55" , DisplayFormats.Float, "")}},
                        {"J-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fts @ Error", "A-56" , DisplayFormats.Float, "")}},
                        {"J-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fta @ Error", "A-57" , DisplayFormats.Float, "")}},
                        {"J-5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fc @ Error", "A-87", DisplayFormats.Float, "" )}},
                        {"J-6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fr @ Error", "A-88", DisplayFormats.Float, "" )}},
                        {"J-7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Fts @ Error", "A-89" , DisplayFormats.Float, "")}},
                        {"K-1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("InterComm Error", "A-97" , DisplayFormats.Unsigned16, "")}},
                        {"K-2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("CRC Error", "A-98", DisplayFormats.Unsigned16, "" )}},
                        {"K-3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Parity Error", "A-99" , DisplayFormats.Unsigned16, "")}},
                        {"K-4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Framing Error", "A-100" , DisplayFormats.Unsigned16, "")}},
                        {"K-5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Overrun Error", "A-101" , DisplayFormats.Unsigned16, "")}},
                        {"K-6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("1_5char Timeout", "A-102" , DisplayFormats.Unsigned16, "" )}},
                        {"K-7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Buffer Overflow", "A-103" , DisplayFormats.Unsigned16, "")}},
                        {"K-8", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Too Few Data Error", "A-104" , DisplayFormats.Unsigned16, "")}},
                        {"K-9", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Timeout", "A-105" , DisplayFormats.Unsigned16, "")}},
                        {"K-10", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Recover", "A-106", DisplayFormats.Unsigned16, "" )}},
                        //Decode history variables
                        {"ErrRec Point", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("ErrRec Point", "A-17" , DisplayFormats.Unsigned8, "")}},
                        {"Runtime", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Runtime", "A-15" , DisplayFormats.Unsigned32, "")}},
                        {"Runtime@Error(latest", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Runtime@Error(latest)", "A-21" , DisplayFormats.Unsigned32, "")}}
                     };
                }
                // Several entries here share a variable. A-15, for instance, backs both C-1 and
                // "Runtime" with different formats, and one reading fills both.
                return decodeDataVariables;
            }
        }


        /// <summary>
        /// The eight interval values, read from and shown as interval times. Interval
        /// n reads A-(37+n), so Interval 8 reads A-45.
        /// </summary>
        public Dictionary<string, ServiceOutputVariable> IntervalParameters
        {
            get
            {
                // Built once on first access.
                if (intervalParameters == null)
                {
                    intervalParameters = new Dictionary<string, ServiceOutputVariable>()
                     {
                        {"Interval 1", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 1", "A-38" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 2", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 2", "A-39" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 3", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 3", "A-40" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 4", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 4", "A-41" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 5", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 5", "A-42" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 6", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 6", "A-43" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 7", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 7", "A-44" , DisplayFormats.IntervalTime, "")}},
                        {"Interval 8", new ServiceOutputVariable() {Parameter = new ServiceParameterViewModel("Interval 8", "A-45" , DisplayFormats.IntervalTime, "")}}
                    };
                }
                // These variables also appear in the upload table as hex, so a single reading
                // fills both.
                return intervalParameters;
            }
        }

        /// <summary>
        /// A single entry, D-0, that pairs the current-error variables of both modules: A-13 for
        /// module 1 and A-14 for module 2.
        /// </summary>
        public Dictionary<string, ServiceCurrentErrorVariables> CurrentErrorParameters
        {
            get
            {
                // Built once on first access.
                if (currentErrorParameters == null)
                {
                    currentErrorParameters = new Dictionary<string, ServiceCurrentErrorVariables>()
                     {
                        {"D-0", new ServiceCurrentErrorVariables() {
                                                                        Error1 = new ServiceParameterViewModel("Current Error (Module 1)", "A-13", DisplayFormats.ErrorRecord , "" ),
                                                                        Error2 = new ServiceParameterViewModel("Current Error (Module 2)", "A-14", DisplayFormats.ErrorRecord, "" ),
                                                                    }
                        }};
                }

                // also appear in the upload table, where they are shown in hex.
                return currentErrorParameters;
            }
        }

        /// <summary>
        /// Eight error records. Each record is spread over four variables in two blocks: parts A
        /// and B come from, and parts C and D come from.
        /// </summary>
        public Dictionary<string, ServiceErrorRecordVariables> ErrorRecordParameters
        {
            get
            {
                // Built once on first access.
                if (errorRecordParameters == null)
                {
                    // For record n, A is A-(20+2n), B is A-(21+2n), C is A-(63+2n) and D is
                    // A-(64+2n). Record 3, for example, reads.
                    errorRecordParameters = new Dictionary<string, ServiceErrorRecordVariables>()
                                {
                                    {"ErrRec 1", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 1A", "A-22", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 1B", "A-23", DisplayFormats.ErrorRecord, "" ),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 1C", "A-65", DisplayFormats.ErrorRecord , "" ),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 1D", "A-66", DisplayFormats.ErrorRecord , "" ),
                                                        }
                                    },

                                    {"ErrRec 2", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 2A", "A-24", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 2B", "A-25", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 2C", "A-67", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 2D", "A-68", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },

                                    {"ErrRec 3", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 3A", "A-26", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 3B", "A-27", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 3C", "A-69", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 3D", "A-70", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },

                                    {"ErrRec 4", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 4A", "A-28", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 4B", "A-29", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 4C", "A-71", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 4D", "A-72", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },
                                    {"ErrRec 5", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 5A", "A-30", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 5B", "A-31", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 5C", "A-73", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 5D", "A-74", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },
                                    {"ErrRec 6", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 6A", "A-32", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 6B", "A-33", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 6C", "A-75", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 6D", "A-76", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },
                                    {"ErrRec 7", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 7A", "A-34", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 7B", "A-35", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 7C", "A-77", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 7D", "A-78", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },
                                    {"ErrRec 8", new ServiceErrorRecordVariables
                                                        {
                                                            RecordA = new ServiceParameterViewModel ("ErrRec 8A", "A-36", DisplayFormats.ErrorRecord , ""),
                                                            RecordB = new ServiceParameterViewModel ("ErrRec 8B", "A-37", DisplayFormats.ErrorRecord , ""),
                                                            RecordC = new ServiceParameterViewModel ("ErrRec 8C", "A-79", DisplayFormats.ErrorRecord , ""),
                                                            RecordD = new ServiceParameterViewModel ("ErrRec 8D", "A-80", DisplayFormats.ErrorRecord , ""),
                                                        }
                                    },
                                };
                }

                // All 32 record variables also appear in the upload table in hex, so each reading
                // updates both places.
                return errorRecordParameters;
            }
        }


    }
}
