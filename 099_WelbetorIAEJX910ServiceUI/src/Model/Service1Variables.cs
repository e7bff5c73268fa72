/*
 * Keeps a device's diagnostic variables in five lazily built tables, fills them with values
 * matched by variable name, and renders them as a text report. Each table maps a key, either a
 * group code such as "B-1" or a label such as "ErrRec 1", to a wrapper around ServiceParameter,
 * which holds a label, a device variable name and a display format. GetVariablesNames collects the
 * distinct names to request, SetVariablesValue stores each returned ParameterData in every entry
 * with that name, and CreateServiceOutput then reads the wrappers' output in a fixed group order.
 * Many variables appear in several tables with different display formats, so one value can print
 * both as hex and as a decoded number. The ring of eight error records and eight intervals is
 * reordered for printing through two lookup tables indexed by record position and the stored
 * record point.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;
using Welbetor.IA.EJX910.Service.UI.Model.Parameter;
using System.Linq;
using System.Text;

namespace Welbetor.IA.EJX910.Service.UI.Model
{
    /// <summary>
    /// The only state is the five cached dictionaries and Fieldbus. Each getter returns the same
    /// dictionary instance after its first call, and SetVariablesValue changes the wrappers inside
    /// it in place, so values stay until they are overwritten.
    /// </summary>
    public class Service1Variables
    {
        /// <summary>
        /// Created on first read of UploadDataVariables. Its keys run A-1 to A-60 with no gaps, and
        /// CreateServiceOutput depends on that.
        /// </summary>
        private Dictionary<String, ServiceOutputVariable> uploadDataVariables;
        /// <summary>
        /// Lettered keys B to J, plus three helper keys named after their labels; see
        /// DecodeDataVariables.
        /// </summary>
        private Dictionary<String, ServiceOutputVariable> decodeDataVariables;
        /// <summary>
        /// Keys "Interval 1" to "Interval 8", matching the numbers in intervalPointTable.
        /// </summary>
        private Dictionary<String, ServiceOutputVariable> intervalParameters;
        /// <summary>
        /// Holds the single "D-0" entry that the report prints as the current error.
        /// </summary>
        private Dictionary<String, ServiceCurrentErrorVariable> currentErrorParameters;
        /// <summary>
        /// Keys "ErrRec 1" to "ErrRec 8", matching the numbers in errorRecordPointTable.
        /// </summary>
        private Dictionary<String, ServiceErrorRecordVariable> errorRecordParameters;

        public Dictionary<String, ServiceOutputVariable> UploadDataVariables
        {
            get
            {
                // Built only on the first read. Later reads skip this block, so values stored into
                // the entries stay in place.
                if (uploadDataVariables == null)
                {
                    // The first four entries use String, Date and Float display; all the others
                    // use Hex, which gives the raw dump under "Upload Data". The report builds
                    // "A-{n}" for n from 1 to Count, so a gap or a renamed key throws
                    // KeyNotFoundException. Variable name "ExtTemp_Min " (A-48) ends with a space,
                    // and SetVariablesValue compares that text exactly.
                    uploadDataVariables = new Dictionary<String, ServiceOutputVariable> 
                    { 
                        {"A-1", new ServiceOutputVariable{Parameter = new ServiceParameter("Tag","Tag",DisplayFormats.String)}},
                        {"A-2", new ServiceOutputVariable{Parameter = new ServiceParameter("Serial No","Serial_No",DisplayFormats.String)}},
                        {"A-3", new ServiceOutputVariable{Parameter = new ServiceParameter("Mftr Date","Mftr_Date",DisplayFormats.Date)}},
                        {"A-4", new ServiceOutputVariable{Parameter = new ServiceParameter("Software Rev","Software_rev",DisplayFormats.Float,":0.00")
                        }},
                        {"A-5", new ServiceOutputVariable{Parameter = new ServiceParameter("DP Max Range","DP_Max_Range",DisplayFormats.Hex)}},
                        {"A-6", new ServiceOutputVariable{Parameter = new ServiceParameter("SP Max Range","SP_Max_Range",DisplayFormats.Hex)}},
                        {"A-7", new ServiceOutputVariable{Parameter = new ServiceParameter("Current Error","Current_Error",DisplayFormats.Hex)}},
                        {"A-8", new ServiceOutputVariable{Parameter = new ServiceParameter("RunTime","Runtime",DisplayFormats.Hex)}},
                        {"A-9", new ServiceOutputVariable{Parameter = new ServiceParameter("RunTime Count","Runtime_Count",DisplayFormats.Hex)}},
                        {"A-10", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec Point","ErrRec_Point",DisplayFormats.Hex)}},
                        {"A-11", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec Count", "ErrRec_Count",DisplayFormats.Hex)}},
                        {"A-12", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec User Point", "ErrRec_User_Point",DisplayFormats.Hex)}},
                        {"A-13", new ServiceOutputVariable{Parameter = new ServiceParameter("MaxMin Count","MaxMin_Count",DisplayFormats.Hex)}},
                        {"A-14", new ServiceOutputVariable{Parameter = new ServiceParameter("Runtime@Err (latest)","Runtime_LatestError",DisplayFormats.Hex)}},
                        {"A-15", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 1A","ErrRec_1A",DisplayFormats.Hex)}},
                        {"A-16", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 1B","ErrRec_1B",DisplayFormats.Hex)}},
                        {"A-17", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 2A","ErrRec_2A",DisplayFormats.Hex)}},
                        {"A-18", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 2B","ErrRec_2B",DisplayFormats.Hex)}},
                        {"A-19", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 3A","ErrRec_3A",DisplayFormats.Hex)}},
                        {"A-20", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 3B","ErrRec_3B",DisplayFormats.Hex)}},
                        {"A-21", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 4A","ErrRec_4A",DisplayFormats.Hex)}},
                        {"A-22", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 4B","ErrRec_4B",DisplayFormats.Hex)}},
                        {"A-23", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 5A","ErrRec_5A",DisplayFormats.Hex)}},
                        {"A-24", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 5B","ErrRec_5B",DisplayFormats.Hex)}},
                        {"A-25", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 6A","ErrRec_6A",DisplayFormats.Hex)}},
                        {"A-26", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 6B","ErrRec_6B",DisplayFormats.Hex)}},
                        {"A-27", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 7A","ErrRec_7A",DisplayFormats.Hex)}},
                        {"A-28", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 7B","ErrRec_7B",DisplayFormats.Hex)}},
                        {"A-29", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 8A","ErrRec_8A",DisplayFormats.Hex)}},
                        {"A-30", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec 8B","ErrRec_8B",DisplayFormats.Hex)}},
                        {"A-31", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 1","Interval_1",DisplayFormats.Hex)}},
                        {"A-32", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 2","Interval_2",DisplayFormats.Hex)}},
                        {"A-33", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 3","Interval_3",DisplayFormats.Hex)}},
                        {"A-34", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 4","Interval_4",DisplayFormats.Hex)}},
                        {"A-35", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 5","Interval_5",DisplayFormats.Hex)}},
                        {"A-36", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 6","Interval_6",DisplayFormats.Hex)}},
                        {"A-37", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 7","Interval_7",DisplayFormats.Hex)}},
                        {"A-38", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 8","Interval_8",DisplayFormats.Hex)}},
                        {"A-39", new ServiceOutputVariable{Parameter = new ServiceParameter("DPcomp Max","Dpcomp_Max",DisplayFormats.Hex)}},
                        {"A-40", new ServiceOutputVariable{Parameter = new ServiceParameter("DPcomp Min","Dpcomp_Min",DisplayFormats.Hex)}},
                        {"A-41", new ServiceOutputVariable{Parameter = new ServiceParameter("SPcomp Max","Spcomp_Max",DisplayFormats.Hex)}},
                        {"A-42", new ServiceOutputVariable{Parameter = new ServiceParameter("SPcomp Min","Spcomp_Min",DisplayFormats.Hex)}},
                        {"A-43", new ServiceOutputVariable{Parameter = new ServiceParameter("CapTemp Max","CapTemp_Max",DisplayFormats.Hex)}},
                        {"A-44", new ServiceOutputVariable{Parameter = new ServiceParameter("CapTemp Min","CapTemp_Min",DisplayFormats.Hex)}},
                        {"A-45", new ServiceOutputVariable{Parameter = new ServiceParameter("AmpTemp Max","AmpTemp_Max",DisplayFormats.Hex)}},
                        {"A-46", new ServiceOutputVariable{Parameter = new ServiceParameter("AmpTemp Min","AmpTemp_Min",DisplayFormats.Hex)}},
                        {"A-47", new ServiceOutputVariable{Parameter = new ServiceParameter("ExtTemp Max","ExtTemp_Max",DisplayFormats.Hex)}},
                        {"A-48", new ServiceOutputVariable{Parameter = new ServiceParameter("ExtTemp Min ","ExtTemp_Min ",DisplayFormats.Hex)}},
                        {"A-49", new ServiceOutputVariable{Parameter = new ServiceParameter("FlowRate Max","FlowRate_Max",DisplayFormats.Hex)}},
                        {"A-50", new ServiceOutputVariable{Parameter = new ServiceParameter("FlowRate Min","FlowRate_Min",DisplayFormats.Hex)}},
                        {"A-51", new ServiceOutputVariable{Parameter = new ServiceParameter("Fc @ Error","Fc_Error",DisplayFormats.Hex)}},
                        {"A-52", new ServiceOutputVariable{Parameter = new ServiceParameter("Fr @ Error","Fr_Error",DisplayFormats.Hex)}},
                        {"A-53", new ServiceOutputVariable{Parameter = new ServiceParameter("Fts @ Error","Fts_Error",DisplayFormats.Hex)}},
                        {"A-54", new ServiceOutputVariable{Parameter = new ServiceParameter("Fta @ Error","Fta_Error",DisplayFormats.Hex)}},
                        {"A-55", new ServiceOutputVariable{Parameter = new ServiceParameter("Fc Unosc Count (RAM)","Fc_Unosc_Count",DisplayFormats.Hex)}},
                        {"A-56", new ServiceOutputVariable{Parameter = new ServiceParameter("Fr Unosc Count (RAM)","Fr_Unosc_Count",DisplayFormats.Hex)}},
                        {"A-57", new ServiceOutputVariable{Parameter = new ServiceParameter("Fc Outside Count (RAM)","Fc_Outside_Count",DisplayFormats.Hex)}},
                        {"A-58", new ServiceOutputVariable{Parameter = new ServiceParameter("Fr Outside Count (RAM)","Fr_Outside_Count",DisplayFormats.Hex)}},
                        {"A-59", new ServiceOutputVariable{Parameter = new ServiceParameter("AL01(Sensor) Recover Cnt","AL01_Sensor_Recover_Cnt",DisplayFormats.Hex)}},
                        {"A-60", new ServiceOutputVariable{Parameter = new ServiceParameter("AL01(Unosc) Recover Cnt","AL01_Unosc_Recover_Cnt",DisplayFormats.Hex)}},
                    };
                }
                return uploadDataVariables;
            }
        }

        public Dictionary<String, ServiceOutputVariable> DecodeDataVariables
        {
            get
            {
                // Same lazy pattern as UploadDataVariables: built once, then returned unchanged.
                if (decodeDataVariables == null)
                {
                    decodeDataVariables = new Dictionary<String, ServiceOutputVariable>(){
                        { 
                            "B-1", new ServiceOutputVariable{Parameter = new ServiceParameter ("Tag", "Tag",DisplayFormats.String)}
                        },
                        {
                            "B-2",new ServiceOutputVariable { Parameter = new ServiceParameter("Serial No","Serial_No",DisplayFormats.String)}
                        },
                        {
                            "B-3", new ServiceOutputVariable{Parameter = new ServiceParameter("Mftr Date","Mftr_Date",DisplayFormats.Date)}
                        },
                        {
                            "B-4", new ServiceOutputVariable{Parameter = new ServiceParameter("Software Rev", "Software_rev", DisplayFormats.Float,":0.00")}
                        },
                        {
                            "C-1", new ServiceOutputVariable{Parameter = new ServiceParameter("Runtime", "Runtime",DisplayFormats.TotalSec)}
                        },
                        {
                            "C-2", new ServiceOutputVariable{Parameter = new ServiceParameter("Runtime@Error(latest)", "Runtime_LatestError",DisplayFormats.TotalSec)}
                        },
                        {
                            "E-1", new ServiceOutputVariable{Parameter = new ServiceParameter("RunTime", "Runtime_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "E-2", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec", "ErrRec_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "E-3", new ServiceOutputVariable{Parameter = new ServiceParameter("Max/Min", "MaxMin_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "F-1", new ServiceOutputVariable{Parameter = new ServiceParameter("Fc Unosc", "Fc_Unosc_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "F-2", new ServiceOutputVariable{Parameter = new ServiceParameter("Fr Unosc","Fr_Unosc_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "F-3", new ServiceOutputVariable{Parameter = new ServiceParameter("Fc Outside", "Fc_Outside_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "F-4", new ServiceOutputVariable{Parameter = new ServiceParameter("Fr Outside", "Fr_Outside_Count", DisplayFormats.Unsigned16)}
                        },
                        {
                            "G-1", new ServiceOutputVariable{Parameter = new ServiceParameter("Unosc Recover", "AL01_Unosc_Recover_Cnt", DisplayFormats.Unsigned8)}
                        },
                        {
                            "G-2", new ServiceOutputVariable{Parameter = new ServiceParameter("Outside Recover ","AL01_Sensor_Recover_Cnt", DisplayFormats.Unsigned8)}
                        },
                        {
                            "H-1", new ServiceOutputVariable{Parameter = new ServiceParameter("DP Max Range ", "DP_Max_Range", DisplayFormats.Float)}
                        },
                        {
                            "H-2", new ServiceOutputVariable{Parameter = new ServiceParameter("SP Max Range ","SP_Max_Range", DisplayFormats.Float)}
                        },
                        {
                            "I-1", new ServiceOutputVariable{Parameter = new ServiceParameter("DPcomp Max", "Dpcomp_Max", DisplayFormats.Float)}
                        },
                        {
                            "I-2", new ServiceOutputVariable{Parameter = new ServiceParameter("DPcomp Min", "Dpcomp_Min", DisplayFormats.Float)}
                        },
                        {
                            "I-3", new ServiceOutputVariable{Parameter = new ServiceParameter("SPcomp Max", "Spcomp_Max", DisplayFormats.Float)}
                        },
                        {
                            "I-4", new ServiceOutputVariable{Parameter = new ServiceParameter("SPcomp Min", "Spcomp_Min", DisplayFormats.Float)}
                        },
                        {
                            "I-5", new ServiceOutputVariable{Parameter = new ServiceParameter("CapTemp Max", "CapTemp_Max", DisplayFormats.Float)}
                        },
                        {
                            "I-6", new ServiceOutputVariable{Parameter = new ServiceParameter("CapTemp Min", "CapTemp_Min", DisplayFormats.Float)}
                        },
                        {
                            "I-7", new ServiceOutputVariable{Parameter = new ServiceParameter("AmpTemp Max", "AmpTemp_Max", DisplayFormats.Float)}
                        },
                        {
                            "I-8", new ServiceOutputVariable{Parameter = new ServiceParameter("AmpTemp Min", "AmpTemp_Min", DisplayFormats.Float)}
                        },
                        {
                            "I-9", new ServiceOutputVariable{Parameter = new ServiceParameter("ExtTemp Max ", "ExtTemp_Max", DisplayFormats.Float)}
                        },
                        {
                            "I-10", new ServiceOutputVariable{Parameter = new ServiceParameter("ExtTemp Min ", "ExtTemp_Min ", DisplayFormats.Float)}
                        },
                        {
                            "I-11", new ServiceOutputVariable{Parameter = new ServiceParameter("FlowRate Max ","FlowRate_Max", DisplayFormats.Float)}
                        },
                        {
                            "I-12", new ServiceOutputVariable{Parameter = new ServiceParameter("FlowRate Min","FlowRate_Min", DisplayFormats.Float)}
                        },
                        {
                            "J-1", new ServiceOutputVariable{Parameter = new ServiceParameter("Fc @ Error","Fc_Error", DisplayFormats.Float)}
                        },
                        {
                            "J-2", new ServiceOutputVariable{Parameter = new ServiceParameter("Fr @ Error ","Fr_Error", DisplayFormats.Float)}
                        },
                        {
                            "J-3", new ServiceOutputVariable{Parameter = new ServiceParameter("Fts @ Error ","Fts_Error", DisplayFormats.Float)}
                        },
                        {
                            "J-4", new ServiceOutputVariable{Parameter = new ServiceParameter("Fta @ Error ", "Fta_Error", DisplayFormats.Float)}
                        },
                        {
                            "ErrRec Point", new ServiceOutputVariable{Parameter = new ServiceParameter("ErrRec Point", "ErrRec_Point", DisplayFormats.Unsigned8)}
                        },
                        {
                            "Runtime", new ServiceOutputVariable{Parameter = new ServiceParameter("Runtime","Runtime", DisplayFormats.Unsigned32)}
                        },
                        {
                            "Runtime@Error(latest)", new ServiceOutputVariable{Parameter = new ServiceParameter("Runtime@Error(latest)", "Runtime_LatestError", DisplayFormats.Unsigned32)}
                        },
                    };
                }

                return decodeDataVariables;
            }
        }

        /// <summary>
        /// Each value uses IntervalTime display. The report reaches these entries only through
        /// intervalPointTable.
        /// </summary>
        public Dictionary<String, ServiceOutputVariable> IntervalParameters
        {
            get
            {
                if (intervalParameters == null)
                {
                    // Every number from 1 to 8 that intervalPointTable can return needs a key
                    // here, or the lookup in DecodeIntervalTime throws.
                    intervalParameters = new Dictionary<String, ServiceOutputVariable>()
                    {
                        {"Interval 1", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 1","Interval_1", DisplayFormats.IntervalTime)}},
                        {"Interval 2", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 2","Interval_2", DisplayFormats.IntervalTime)}},
                        {"Interval 3", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 3","Interval_3", DisplayFormats.IntervalTime)}},
                        {"Interval 4", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 4","Interval_4", DisplayFormats.IntervalTime)}},
                        {"Interval 5", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 5","Interval_5", DisplayFormats.IntervalTime)}},
                        {"Interval 6", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 6","Interval_6", DisplayFormats.IntervalTime)}},
                        {"Interval 7", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 7","Interval_7", DisplayFormats.IntervalTime)}},
                        {"Interval 8", new ServiceOutputVariable{Parameter = new ServiceParameter("Interval 8","Interval_8", DisplayFormats.IntervalTime)}}
                    };
                }
                return intervalParameters;
            }
        }

        /// <summary>
        /// Holds the current error in ErrorRecord display. It is printed under the error record
        /// heading.
        /// </summary>
        public Dictionary<String, ServiceCurrentErrorVariable> CurrentErrorParameters
        {
            get
            {
                if (currentErrorParameters == null)
                {
                    // This entry shares variable name Current_Error with upload entry A-7, so one
                    // incoming value fills both: hex there, ErrorRecord format here.
                    currentErrorParameters = new Dictionary<String, ServiceCurrentErrorVariable>()
                    {
                        {"D-0", new ServiceCurrentErrorVariable{Error = new ServiceParameter("Current Error","Current_Error",DisplayFormats.ErrorRecord)}}
                    };
                }
                return currentErrorParameters;
            }
        }

        /// <summary>
        /// Each record pairs an A half and a B half, and both halves are printed through the
        /// wrapper's own GetOutput.
        /// </summary>
        public Dictionary<String, ServiceErrorRecordVariable> ErrorRecordParameters
        {
            get
            {
                if (errorRecordParameters == null)
                {
                    // Key numbers 1 to 8 must match every value errorRecordPointTable can return,
                    // because DecodeErrorRecord builds "ErrRec {n}" from that table.
                    errorRecordParameters = new Dictionary<String, ServiceErrorRecordVariable>()
                    {
                        {"ErrRec 1", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 1A", "ErrRec_1A", DisplayFormats.ErrorRecord),RecordB= new ServiceParameter("ErrRec 1B","ErrRec_1B",DisplayFormats.ErrorRecord)}},
                        {
                            "ErrRec 2", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 2A", "ErrRec_2A",DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 2B","ErrRec_2B",DisplayFormats.ErrorRecord)}
                        },
                        {
                            "ErrRec 3", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 3A", "ErrRec_3A", DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 3B", "ErrRec_3B", DisplayFormats.ErrorRecord)}
                        },
                        {
                            "ErrRec 4", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 4A", "ErrRec_4A", DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 4B", "ErrRec_4B", DisplayFormats.ErrorRecord)}
                        },
                        {
                            "ErrRec 5", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 5A", "ErrRec_5A", DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 5B", "ErrRec_5B", DisplayFormats.ErrorRecord)}
                        },
                        {
                            "ErrRec 6", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 6A", "ErrRec_6A", DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 6B", "ErrRec_6B", DisplayFormats.ErrorRecord)}
                        },
                        {
                            "ErrRec 7", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 7A", "ErrRec_7A", DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 7B", "ErrRec_7B", DisplayFormats.ErrorRecord)}
                        },
                        {
                            "ErrRec 8", new ServiceErrorRecordVariable{RecordA = new ServiceParameter("ErrRec 8A", "ErrRec_8A", DisplayFormats.ErrorRecord),RecordB = new ServiceParameter("ErrRec 8B", "ErrRec_8B", DisplayFormats.ErrorRecord)}
                        }
                    };
                }
                return errorRecordParameters;
            }
        }

        /// <summary>
        /// Returns each distinct variable name once, in first-seen order: upload, decode, current
        /// error, error records (A before B within each record), then intervals. Most decode names
        /// repeat upload names, for example "Tag" from both A-1 and B-1, so the list is shorter
        /// than the total number of entries. A new list is built on every call.
        /// </summary>
        public List<String> GetVariablesNames()
        {
            List<String> name = new List<string>();
            //add upload data variable
            foreach (var item in UploadDataVariables)
            {
                // Skips names that are already in the list. The match is exact, so a name that
                // differs only by a trailing space counts as a separate name.
                if (!name.Contains(item.Value.Parameter.VariableName))
                {
                    name.Add(item.Value.Parameter.VariableName);
                }
            }
            //add decode data variable
            foreach (var item in DecodeDataVariables)
            {
                // Decode names that repeat upload names are dropped here, and the helper keys add
                // nothing new either, because each reuses a name already listed.
                if (!name.Contains(item.Value.Parameter.VariableName))
                {
                    name.Add(item.Value.Parameter.VariableName);
                }
            }
            //add current error variable
            foreach (var item in CurrentErrorParameters)
            {
                // Current_Error is already in the list from A-7, so this step adds nothing with
                // the present tables.
                if (!name.Contains(item.Value.Error.VariableName))
                {
                    name.Add(item.Value.Error.VariableName);
                }
            }
            //add error record variable
            foreach (var item in ErrorRecordParameters)
            {
                // The two halves of a record are separate device variables, so each is checked and
                // added on its own.
                if (!name.Contains(item.Value.RecordA.VariableName))
                {
                    name.Add(item.Value.RecordA.VariableName);
                }

                if (!name.Contains(item.Value.RecordB.VariableName))
                {
                    name.Add(item.Value.RecordB.VariableName);
                }
            }
            //add interval variable
            foreach (var item in IntervalParameters)
            {
                // Interval names also appear as A-31 to A-38, so they are normally already present
                // by this point.
                if (!name.Contains(item.Value.Parameter.VariableName))
                {
                    name.Add(item.Value.Parameter.VariableName);
                }
            }
            return name;
        }

        //set value to parameters
        public bool SetVariablesValue(ParameterData value)
        {
            // Returns false and changes nothing when the value has no payload. Otherwise it
            // returns true whether or not any entry matched, so true does not mean the ID was
            // known.
            if (value.Value == null)
            {
                return false;
            }

            //upload data variables
            foreach (var item in UploadDataVariables)
            {
                // Matching is exact string equality with value.Parameter.ID, and the loops do not
                // stop at the first hit. For example, the ID "Runtime" fills A-8, C-1 and the
                // "Runtime" helper key, and each of them later formats the value its own way.
                if (item.Value.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Value.Parameter.ParameterValue = value;
                }
            }

            //decode data variables
            foreach (var item in DecodeDataVariables)
            {
                // This is the step that feeds the Unsigned32 and Unsigned8 helper keys that
                // CreateServiceOutput later parses.
                if (item.Value.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Value.Parameter.ParameterValue = value;
                }
            }

            //current error
            foreach (var item in CurrentErrorParameters)
            {
                // Also checked when the ID has already matched an upload entry, since
                // Current_Error lives in both tables.
                if (item.Value.Error.VariableName == value.Parameter.ID)
                {
                    item.Value.Error.ParameterValue = value;
                }
            }

            //error record
            foreach (var item in ErrorRecordParameters)
            {
                // The A and B halves are tested independently because an ID can match either half.
                if (item.Value.RecordA.VariableName == value.Parameter.ID)
                {
                    item.Value.RecordA.ParameterValue = value;
                }
                if (item.Value.RecordB.VariableName == value.Parameter.ID)
                {
                    item.Value.RecordB.ParameterValue = value;
                }
            }

            //interval time
            foreach (var item in IntervalParameters)
            {
                // Interval names also occur in upload data, so a single interval value lands in
                // both places.
                if (item.Value.Parameter.VariableName == value.Parameter.ID)
                {
                    item.Value.Parameter.ParameterValue = value;
                }
            }
            return true;
        }
        /// <summary>
        /// Printed in parentheses in the report header. A null value prints as nothing there,
        /// because string.Format inserts an empty string for a null argument.
        /// </summary>
        public String Fieldbus { get; set; }

        /// <summary>
        /// Builds the whole report in one pass over the filled tables. The order is: header, decode
        /// groups B and C, the current error with eight ordered records and intervals, groups E to
        /// J, then the numbered upload dump. A missing lettered key anywhere throws
        /// KeyNotFoundException, and no partial text is returned.
        /// </summary>
        public String CreateServiceOutput()
        {
            // Pads the label to 37 characters, left-aligned, before the comma. The ":s" specifier
            // has no effect, since strings are inserted unchanged.
            string format = " {0,-37:s} , {1:s}";
            StringBuilder data = new StringBuilder();
            // The time comes from the local clock when the call runs. The "/" in the pattern is
            // the culture's date separator, so the header can differ between cultures.
            data.AppendLine(string.Format("EJX910({0}) - Diagnosis Information  {1}", Fieldbus, DateTime.Now.ToString("MM/dd/yyyy H:mm:ss")));
            data.AppendLine(string.Empty);
            //decode data
            data.AppendLine("************************************************************************");
            data.AppendLine("Decode Data");
            data.AppendLine("************************************************************************");

            //Group B
            data.AppendLine(string.Empty);
            data.AppendLine("------------Device Information------------------------------------------");
            // Builds keys B-1 to B-4 from i + 1. The bound must match the number of B entries.
            for (int i = 0; i < 4; i++)
            {
                string groupSelect = string.Format("B-{0}", i + 1);
                // The dictionary indexer throws if a key is absent. There is no fallback text for
                // a missing entry.
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group C
            data.AppendLine(string.Empty);
            data.AppendLine("------------Time Information--------------------------------------------");
            // C-1 and C-2 show the runtimes in TotalSec format. The Unsigned32 helper copies are
            // used only for arithmetic.
            for (int i = 0; i < 2; i++)
            {
                string groupSelect = string.Format("C-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group D,E
            data.AppendLine(string.Empty);
            data.AppendLine("------------Error Record and Time Interval------------------------------");
            // The current error prints on its own line below a fixed heading, without label
            // padding.
            ServiceCurrentErrorVariable outD0 = CurrentErrorParameters["D-0"];
            data.AppendLine("Current Error:");
            data.AppendLine(string.Format("{0}", outD0.GetOutput()));
            //error record point
            uint point = 0;
            // ErrRec Point uses Unsigned8 display so its text can be parsed. If parsing fails,
            // TryParse sets point to 0 and the records print in the point-0 order. The value
            // selects a column in both point tables, which have eight columns, so it must be 0 to
            // 7 or the table lookup throws IndexOutOfRangeException.
            uint.TryParse(DecodeDataVariables["ErrRec Point"].GetOutput(), out point);
            // Record 1 is the latest. For each record, the interval line comes before the record
            // text.
            for (int i = 0; i < 8; i++)
            {
                if (i == 0)
                {
                    data.AppendLine("Record 1 (latest):");
                }
                else
                {
                    data.AppendLine(string.Format("Record {0}:", i + 1));
                }

                // Indented two spaces so the interval sits under its record heading.
                data.AppendLine(string.Format("  {0}", DecodeIntervalTime(i, point)));
                // Record text comes straight from the wrapper's output, with no label column.
                data.AppendLine(string.Format("{0}", DecodeErrorRecord(i, point)));
            }

            //Group E
            data.AppendLine(string.Empty);
            data.AppendLine("------------EEPROM Record Count-----------------------------------------");
            // Three counters, E-1 to E-3, each shown as a 16-bit unsigned value.
            for (int i = 0; i < 3; i++)
            {
                string groupSelect = string.Format("E-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group F
            data.AppendLine(string.Empty);
            data.AppendLine("------------Sensor Error Count(RAM)-------------------------------------");
            // F-1 to F-4 are the same counters that appear in hex as A-55 to A-58.
            for (int i = 0; i < 4; i++)
            {
                string groupSelect = string.Format("F-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group G
            data.AppendLine(string.Empty);
            data.AppendLine("------------AL.01 Recover Count-----------------------------------------");
            // G-1 reads the Unosc counter and G-2 the Sensor counter, so they print in the reverse
            // order of A-59 and A-60.
            for (int i = 0; i < 2; i++)
            {
                string groupSelect = string.Format("G-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group H
            data.AppendLine(string.Empty);
            data.AppendLine("------------Maximum Range-----------------------------------------------");
            // The same range variables appear in hex as A-5 and A-6. Here they are shown as Float.
            for (int i = 0; i < 2; i++)
            {
                string groupSelect = string.Format("H-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group I
            data.AppendLine(string.Empty);
            data.AppendLine("------------Maximum/Minimum---------------------------------------------");
            // I-1 to I-12 come in max/min pairs for six quantities, so the bound of 12 must change
            // in steps of two.
            for (int i = 0; i < 12; i++)
            {
                string groupSelect = string.Format("I-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Group J
            data.AppendLine(string.Empty);
            data.AppendLine("------------Sensor Frequency@ Error-------------------------------------");
            // J-1 to J-4 are the sensor values at error, shown as Float here and as hex in A-51 to
            // A-54.
            for (int i = 0; i < 4; i++)
            {
                string groupSelect = string.Format("J-{0}", i + 1);
                ServiceOutputVariable currentParameter = DecodeDataVariables[groupSelect];
                data.AppendLine(string.Format(format, currentParameter.Parameter.Label, currentParameter.GetOutput()));
            }

            //Upload data
            data.AppendLine(string.Empty);
            data.AppendLine("************************************************************************");
            data.AppendLine("Upload Data");
            data.AppendLine("************************************************************************");
            // Count() on a dictionary returns its number of entries. With 60 entries, i runs from
            // 0 to 59 and the keys run from A-1 to A-60.
            for (int i = 0; i < UploadDataVariables.Count(); i++)
            {
                string groupSelect = string.Format("A-{0}", i + 1);
                ServiceOutputVariable currentParameter = UploadDataVariables[groupSelect];

                // For example, i = 0 gives "01, Tag" and i = 59 gives "60, AL01(Unosc) Recover
                // Cnt". The two-digit pad keeps the numbers aligned up to 99.
                string pointName = string.Format("{0:00}, {1}", i + 1, currentParameter.Parameter.Label);
                // Same 37-character column as format, but without the leading space.
                data.AppendLine(string.Format("{0,-37:s} , {1:s}", pointName, currentParameter.GetOutput()));
            }


            return data.ToString();
        }

        /// <summary>
        /// Rows are the record index (0 to 7), columns are the error record point (0 to 7), and
        /// each value is the n in "Interval n". Row 0 is never read, because DecodeIntervalTime
        /// handles index 0 from the runtimes. For rows 1 to 7 the value is ((point − row + 1) mod
        /// 8) + 1. Row 2 with point 0 gives 8, and row 2 with point 3 gives 3.
        /// </summary>
        private int[,] intervalPointTable = new int[,]
            {
                {0,0,0,0,0,0,0,0},
                {1,2,3,4,5,6,7,8},
                {8,1,2,3,4,5,6,7},
                {7,8,1,2,3,4,5,6},
                {6,7,8,1,2,3,4,5},
                {5,6,7,8,1,2,3,4},
                {4,5,6,7,8,1,2,3},
                {3,4,5,6,7,8,1,2}
            };

        /// <summary>
        /// Same layout as intervalPointTable, with value ((point − row) mod 8) + 1. With point 3,
        /// index 0 (the latest record) gives ErrRec 4, index 1 gives ErrRec 3, and index 4 wraps to
        /// ErrRec 8. Row r here equals row r + 1 of the interval table, so the interval printed
        /// before a record has the same slot number as the record just above it.
        /// </summary>
        private int[,] errorRecordPointTable = new int[,]
            {
                {1,2,3,4,5,6,7,8},
                {8,1,2,3,4,5,6,7},
                {7,8,1,2,3,4,5,6},
                {6,7,8,1,2,3,4,5},
                {5,6,7,8,1,2,3,4},
                {4,5,6,7,8,1,2,3},
                {3,4,5,6,7,8,1,2},
                {2,3,4,5,6,7,8,1}
            };

        /// <summary>
        /// Returns the interval line printed above "Record recordIndex + 1". Index 0 is the span
        /// from the latest error to now. The other indices read a stored interval chosen through
        /// intervalPointTable.
        /// </summary>
        private String DecodeIntervalTime(int recordIndex, uint errRecPoint)
        {
            if (recordIndex == 0)
            {
                uint runtime = 0;
                // Both runtimes are parsed from the Unsigned32 helper entries, not from the
                // TotalSec ones. Each falls back to 0 when its text does not parse.
                uint.TryParse(DecodeDataVariables["Runtime"].GetOutput(), out runtime);
                uint runtimeAtErr = 0;
                uint.TryParse(DecodeDataVariables["Runtime@Error(latest)"].GetOutput(), out runtimeAtErr);
                // The difference is converted to its four bytes so the shared TotalSec decoder can
                // format it. For example, runtime 5000 and runtimeAtErr 1400 pass 3600 as bytes.
                string output = ServiceParameterConverter.DecodeTotalSec(BitConverter.GetBytes(runtime - runtimeAtErr));
                return string.Format("Time Interval(now->1): {0}", output);
            }

            // The uint point indexes the array directly. For example, recordIndex 1 with point 3
            // selects Interval 4, the same slot that errorRecordPointTable gives for record index
            // 0.
            int index = intervalPointTable[recordIndex, errRecPoint];
            ServiceOutputVariable outInt = IntervalParameters[string.Format("Interval {0}", index)];
            // The printed pair counts from the record index, for example "(1->2)" for recordIndex
            // 1, while the headings above number records from 1.
            return string.Format("Time Interval({0}->{1}): {2}", recordIndex, recordIndex + 1, outInt.GetOutput());
        }

        /// <summary>
        /// Returns the text for the record shown as "Record recordIndex + 1", picking its stored
        /// slot through errorRecordPointTable. A point outside 0 to 7 throws at the array lookup.
        /// </summary>
        private String DecodeErrorRecord(int recordIndex, uint errRecPoint)
        {
            int index = errorRecordPointTable[recordIndex, errRecPoint];
            ServiceErrorRecordVariable errorRecord = ErrorRecordParameters[string.Format("ErrRec {0}", index)];
            // Formatting through "{0}" turns a null output into an empty string, so the report
            // line is blank rather than failing.
            return string.Format("{0}", errorRecord.GetOutput());
        }
    }
}
