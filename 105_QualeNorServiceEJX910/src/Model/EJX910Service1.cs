/*
 * Builds a plain-text diagnosis report for the device from variable values already uploaded into
 * its variable table, and wraps each worker run in factory-mode setup and teardown.
 * CreateServiceInfo first runs CreateDecodeStruct, which parses named variables into the shared
 * errorRecords field. Only then does CreateDecodeData pass that record to an ErrorRecordDecoder,
 * so the two calls must keep this order. The report joins a timestamped header, the decode section
 * and the upload section, with two blank lines between sections. Each per-variable line comes from
 * OutputStringFormater, and the formatter method is chosen by the variable's type or by the
 * section.
 */
using System;
using System.Linq;
using QualeNor.Model;
using QualeNor.Model.Variables;
using System.ComponentModel;
using System.Collections.ObjectModel;
using QualeNor.Service.EJX910.Resource;
using QualeNor.Service.EJX910.Model.Operations;
using QualeNor.Service.Operations;
using Constants = Microsoft.VisualBasic.ControlChars;

namespace QualeNor.Service.EJX910.Model
{
    public class EJX910Service1 : DeviceService
    {
        /// <summary>
        /// Stays null until CreateDecodeStruct runs, which replaces it on every CreateServiceInfo
        /// call. CreateDecodeData changes its ReqRec while it loops.
        /// </summary>
        private ErrRec errorRecords = null;
        private EJX910Service1Variables variableTable = new EJX910Service1Variables();
        private EJX910Device device = new EJX910Device();
        private OutputStringFormater outputFormater = new OutputStringFormater();
        
        
        public EJX910Service1()
        {
            // Initialize runs once here, so the table is set up before VariableTable or
            // UploadParamLabelList hand it out.
            variableTable.Initialize();
        }

        public override VariablesTable VariableTable
        {
            get { return variableTable; }
        }

        /// <summary>
        /// ExcuteOperation runs with InitFactoryMode before the base handler and with
        /// ResetFactoryMode after it, so the base work sits between these two device actions.
        /// </summary>
        protected override void OnExcutedOperation(object sender, DoWorkEventArgs e)
        {
            this.ExcuteOperation(new Operation() { ExcuteAction = device.InitFactoryMode });
            base.OnExcutedOperation(sender, e);
            this.ExcuteOperation(new Operation() { ExcuteAction = device.ResetFactoryMode });
        }

        /// <summary>
        /// Returns the first variable whose Name matches exactly, with case counting. Returns null
        /// when the table has no variable list or no variable matches.
        /// </summary>
        private Variable FindVariable(string name)
        {
            if(VariableTable.Variables != null)
            {
                return VariableTable.Variables.FirstOrDefault(v => v.Name == name);
            }
            return null;
        }

        public virtual ReadOnlyCollection<LabelInfo> UploadParamLabelList
        {
            get
            {
                return variableTable.UploadParamLabelList;
            }
        }

        /// <summary>
        /// CreateDecodeStruct must come first because CreateDecodeData reads the errorRecords it
        /// fills. The two CrLf pairs give two blank lines between the header, decode and upload
        /// sections.
        /// </summary>
        public override string CreateServiceInfo()
        {
            CreateDecodeStruct();
            string retString = string.Empty;
            retString += CreateHeader();
            retString += Constants.CrLf + Constants.CrLf;
            retString += CreateDecodeData();
            retString += Constants.CrLf + Constants.CrLf;
            retString += CreateUploadData();
            return retString;
        }

        /// <summary>
        /// Create Upload Data
        /// </summary>
        private string CreateUploadData()
        {
            
            // Writes a numbered line for each upload label, in the label list's order.
            string retString = string.Empty;
            retString  += "************************************************************************\r\n";
            retString  += "Upload Data";
            retString  += Constants.CrLf;
            retString  += "************************************************************************\r\n";
            retString  += Constants.CrLf;
            
            int i = 0;
            foreach (LabelInfo lbl in UploadParamLabelList )
            {
                // The lookup uses the label's ID, while the printed text comes from the label's
                // Data.
                Variable vari = FindVariable(lbl.ID);
                // i++ + 1 yields 1 for the first label and 2 for the second. The {0:00} pad turns
                // these into "01" and "02".
                string data = string.Format("{0:00}, {1:s}", i++ + 1, lbl.Data);

                // String variables use the BSTR formatter, and date or date-and-time variables use
                // the DATE formatter. Every other type goes to the HEX/FLOAT upload formatter.
                switch (vari.Type)
                {
                    case TValueType.VALTYPE_STRING:
                        retString += outputFormater.UpdateBSTRDataString(vari, data);
                        break;
                    case TValueType.VALTYPE_DATEANDTIME:
                    case TValueType.VALTYPE_DATE:
                        retString += outputFormater.UpdateDATEDataString(vari, data);
                        break;
                    default:
                        retString += outputFormater.UpdateHEXorFLOATUploadString(vari, data);
                        break;
                }

            }
            
            return retString;
        }

		/// <summary>
        /// Create Decode Data
        /// </summary>
        private string CreateDecodeData()
        {

            // Builds the decode section from fixed sub-sections. Named variables go through the
            // formatter, and the time and error-record blocks go through ErrorRecordDecoder with
            // the errorRecords that CreateDecodeStruct filled.
            string retString = string.Empty;
            retString  += "************************************************************************\r\n";
            retString  += "Decode Data";
            retString  += Constants.CrLf;
            retString  += "************************************************************************\r\n";
            retString  += Constants.CrLf;

			retString  += "------------Device Information -----------------------------------------\r\n";

            //1. Device tag: "PD tag"
            retString += outputFormater.UpdateBSTRDataString(FindVariable("PD Tag"), "PD Tag");

            //2. Serial Number: "Sensor Serial Number"
            retString += outputFormater.UpdateBSTRDataString(FindVariable("Sensor Serial Number"), "Sensor Serial Number");


            //3. Manufacture date: "Manufacture Date"
            retString += outputFormater.UpdateDATEDataString(FindVariable("Manufacture Date"),"Manufacture Date");


            //4. Software revision: "Soft rev"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Soft rev"), "Soft rev");


            // 5. 2 lines space
            retString += Constants.CrLf;
            retString += Constants.CrLf;


            //6. "------------Time Information--------------------------------------------"
            retString += "------------Time Information--------------------------------------------\r\n";

            // A new decoder is made for each report. Every call below passes a selector number,
            // the shared errorRecords and a ref string that receives the text.
            ErrorRecordDecoder decoder = new ErrorRecordDecoder();
            // retVal keeps the decoder's return code, and only the loop below checks it. val and
            // ret are reused as scratch text across calls.
            int retVal = 0;
            string val = string.Empty;
            string ret = string.Empty;

            //7. Record Number: "Runtime Count"
            decoder.decodeData(0, errorRecords, ref val);
            // The text from selector 0 is appended without checking the decoder's return code.
            retString += val;
            retString += Constants.CrLf;
            
            //8. Total Time: "Runtime"
            val = string.Empty;
            // Selector 1 fills the total-time line. val was cleared just before the call, so the
            // record-number text cannot be appended a second time.
            decoder.decodeData(1, errorRecords, ref val);
            retString += val;
            retString += Constants.CrLf;
            retString += Constants.CrLf;


            // 9. "------------Error Record and Time Interval------------------------------"
            retString += "------------Error Record and Time Interval------------------------------\r\n";
            
             // the first block: individual Errors Info
             for (int i = 0; i < 8; i++)
            {
                // ReqRec has to be set before the selector 3 and 2 calls below, because it tells
                // them which of the eight records to use.
                errorRecords.ReqRec = i;                
                
                // 10. "Record 1(latest):"
                if (i == 0)
                {
                    // Records are numbered from 1: i = 0 prints "Record 1 (latest):", and i = 3
                    // prints "Record 4:".
                    val = string.Format("Record {0:d} (latest):\r\n", i + 1);
                }
                else
                {
                    val = string.Format("Record {0:d}:\r\n", i + 1);
                }
                retString += val;



                // 11. Time interval
                val = "";
                ret = "";
                // Selector 3 gives the interval text. A line is added only when the decoder
                // returns 0; otherwise the record has no interval line.
                retVal = decoder.decodeData(3, errorRecords, ref ret);
                if (retVal == 0)
                {
                    if (i == 0)
                    {
                        val = string.Format("  Time Interval (now->1): {0:s}\r\n", ret);
                    }
                    else
                    {
                        // For i = 2 this prints "Time Interval (2->3): " followed by the decoded
                        // text.
                        val = string.Format("  Time Interval ({0:d}->{1:d}): {2:s}\r\n", i, i + 1, ret);
                    }
                    retString += val;
                }
                
                // 12. Error record details
                ret = "";
                // Selector 2 gives the record details, which are appended only on a return code of
                // 0.
                retVal = decoder.decodeData(2, errorRecords, ref ret);
                if (retVal == 0)
                {
                    retString += ret;
                    retString += Constants.CrLf;
                }
            }
            retString += Constants.CrLf; 
            retString += Constants.CrLf; 

			// From here to the end, each line comes from UpdateHEXorFLOATDecodeString with a
			// display label. The label can differ from the variable name, as with "Runtime Count"
			// shown as "RunTime".
			retString  += "------------EEPROM Record Count-----------------------------------------\r\n";

            // 13. RunTime
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Runtime Count"), "RunTime");

            // 14. ErrRec
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("ErrRec Count"), "ErrRec ");

            // 15. Max/Min
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("MaxMin Count"), "Max/Min");

            // 16. 2 lines space
            retString += Constants.CrLf;
            retString += Constants.CrLf;


            //17. "------------Sensor Error Count(RAM)-------------------------------------"
            retString += "------------Sensor Error Count(RAM)-------------------------------------\r\n";

            
            //18. "Fc Unosc"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fc Unosc Count"), "Fc Unosc");

            
            //19. "Fr Unosc"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fr Unosc Count"), "Fr Unosc");


            //20. "Fc Outside"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fc Outside Count"), "Fc Outside");


            //21. "Fr Outside"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fr Outside Count"), "Fr Outside");

            
            // 22. 2 lines space
            retString += Constants.CrLf;
            retString += Constants.CrLf;


            //23. "------------Maximum Range-----------------------------------------------"
            retString += "------------Maximum Range-----------------------------------------------\r\n";


            //24. "DP Max Range"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("DP Max Range"), "DP Max Range");

            //25. "SP Max Range"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("SP Max Range"), "SP Max Range");           
            
            // 26. 2 lines space
            retString += Constants.CrLf;
            retString += Constants.CrLf;


            //27. "------------Maximum/Minimum---------------------------------------------"
            retString += "------------Maximum/Minimum---------------------------------------------\r\n";

            //28. "DPcomp Max"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("DPcomp Max"), "DPcomp Max");
            //29. "DPcomp Min"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("DPcomp Min"), "DPcomp Min");
            //30. "SPcomp Max"

            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("SPcomp Max"), "SPcomp Max");
            //31. "SPcomp Min"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("SPcomp Min"), "SPcomp Min");
            //32. "CapTemp Max"

            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("CapTemp Max"), "CapTemp Max");
            //33. "CapTemp Min"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("CapTemp Min"), "CapTemp Min");
            //34. "AmpTemp Max"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("AmpTemp Max"), "AmpTemp Max");
            //35. "AmpTemp Min"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("AmpTemp Min"), "AmpTemp Min");
            //36. "Ext. Temp max"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("ext_temp_max"), "ExtTemp Max");
            //37. "Ext. Temp min"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("ext_temp_min"), "ExtTemp Min");
            //38. "Flow max"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("flow_max"), "Flow Max");
            //39. "Flow min"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("flow_min"), "Flow Min");


            // 40. 2 lines space
            retString += Constants.CrLf;
            // The sensor-frequency block is the last part of the decode section. CreateServiceInfo
            // adds the blank lines that follow it.
            retString += Constants.CrLf;

            //41. "------------Sensor Frequency@ Error-------------------------------------"
            retString += "------------Sensor Frequency@ Error-------------------------------------\r\n";


            //42. "Fc"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fc@Error"), "Fc @ Error");


            //43. "Fr"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fr@Error"), "Fr @ Error");


            //44. "Fts"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fts@Error"), "Fts @ Error");


            //45. "Fta"
            retString += outputFormater.UpdateHEXorFLOATDecodeString(FindVariable("Fta@Error"), "Fta @ Error");

            return retString;
        }

        /// <summary>
        /// Create Header
        /// </summary>
        private string CreateHeader()
        {
            // Month and day are padded to two digits, while year, hour, minute and second are not.
            // Month 3, day 4, hour 9, minute 5 and second 7 give "03/04/<year> 9:5:7".
            string strDate = string.Format("{0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}",
                        DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Year,
                        DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The model text in the header is fixed and does not come from the device.
            return string.Format("{0} - Diagnosis Information  {1}\r\n", "EJX900(FF)", strDate);
        }

        /// <summary>
        /// Create Decode Struct
        /// </summary>
        private void CreateDecodeStruct()
        {
            // Each call builds a new ErrRec. The current-error fields and ErrRecPoint start at 0
            // instead of coming from a variable.
            errorRecords = new ErrRec();
            errorRecords.CurrentErrorA = 0;
            errorRecords.CurrentErrorB = 0;

            // Each value is parsed from the text of Value. Parse throws FormatException on text
            // that is not a number and OverflowException when the value is out of range, for
            // example a negative number for ulong.
            errorRecords.Runtime = ulong.Parse(FindVariable("Runtime").Value.ToString());
            errorRecords.RuntimeCount = long.Parse(FindVariable("Runtime Count").Value.ToString());

            errorRecords.ErrRecCount = int.Parse(FindVariable("ErrRec Count").Value.ToString());
            errorRecords.ErrRecPoint = 0;
            
            // Names "ErrRec 1A" to "ErrRec 8A" go into slots 0 to 7. This fills all eight slots
            // that ErrRec allocates and that the eight-pass decode loop reads.
            errorRecords.ErrRecA[0] = ulong.Parse(FindVariable("ErrRec 1A").Value.ToString());
            errorRecords.ErrRecA[1] = ulong.Parse(FindVariable("ErrRec 2A").Value.ToString());
            errorRecords.ErrRecA[2] = ulong.Parse(FindVariable("ErrRec 3A").Value.ToString());
            errorRecords.ErrRecA[3] = ulong.Parse(FindVariable("ErrRec 4A").Value.ToString());
            errorRecords.ErrRecA[4] = ulong.Parse(FindVariable("ErrRec 5A").Value.ToString());
            errorRecords.ErrRecA[5] = ulong.Parse(FindVariable("ErrRec 6A").Value.ToString());
            errorRecords.ErrRecA[6] = ulong.Parse(FindVariable("ErrRec 7A").Value.ToString());
            errorRecords.ErrRecA[7] = ulong.Parse(FindVariable("ErrRec 8A").Value.ToString());

            // The B halves follow the same mapping: "ErrRec 1B" goes to slot 0 and "ErrRec 8B"
            // goes to slot 7.
            errorRecords.ErrRecB[0] = ulong.Parse(FindVariable("ErrRec 1B").Value.ToString());
            errorRecords.ErrRecB[1] = ulong.Parse(FindVariable("ErrRec 2B").Value.ToString());
            errorRecords.ErrRecB[2] = ulong.Parse(FindVariable("ErrRec 3B").Value.ToString());
            errorRecords.ErrRecB[3] = ulong.Parse(FindVariable("ErrRec 4B").Value.ToString());
            errorRecords.ErrRecB[4] = ulong.Parse(FindVariable("ErrRec 5B").Value.ToString());
            errorRecords.ErrRecB[5] = ulong.Parse(FindVariable("ErrRec 6B").Value.ToString());
            errorRecords.ErrRecB[6] = ulong.Parse(FindVariable("ErrRec 7B").Value.ToString());
            errorRecords.ErrRecB[7] = ulong.Parse(FindVariable("ErrRec 8B").Value.ToString());
			
            // "Interval 1" to "Interval 8" fill slots 0 to 7 in the same order.
            errorRecords.Interval[0] = int.Parse(FindVariable("Interval 1").Value.ToString());
            errorRecords.Interval[1] = int.Parse(FindVariable("Interval 2").Value.ToString());
            errorRecords.Interval[2] = int.Parse(FindVariable("Interval 3").Value.ToString());
            errorRecords.Interval[3] = int.Parse(FindVariable("Interval 4").Value.ToString());
            errorRecords.Interval[4] = int.Parse(FindVariable("Interval 5").Value.ToString());
            errorRecords.Interval[5] = int.Parse(FindVariable("Interval 6").Value.ToString());
            errorRecords.Interval[6] = int.Parse(FindVariable("Interval 7").Value.ToString());
            errorRecords.Interval[7] = int.Parse(FindVariable("Interval 8").Value.ToString());

            errorRecords.MaxMinCount = int.Parse(FindVariable("MaxMin Count").Value.ToString());
            errorRecords.RuntimeErr = ulong.Parse(FindVariable("Runtime@Error(latest)").Value.ToString());
        }

    }
}
