/*
 * Drives a device service screen: it loads a model-specific assembly, sends each queued
 * communication request to the device, decodes the replies into the parameter list, and builds a
 * text report that can go to the clipboard or a CSV file. ReadParameters packs each request's
 * parameters into bytes with the command bytes in front. The reply callback matches each reply
 * back to its request by those same bytes, then ConvertDisplayData unpacks it into ParameterInfo
 * values. DisplayServiceInfo must come after the reads: it copies named parameter values into an
 * ErrRec, then appends the decoded sections and the upload listing to outputMessage.
 * ButtonEnableStatus is the shared flag that gates the command while work runs.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using System.ComponentModel;
using System.Linq;
using Welbetor.Dtm.QualeNor.Service;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace Welbetor.Dtm.QualeNor.Service
{
    public class Service1ViewModel
    {
        /// <summary>
        /// Assembly loaded by LoadAsm; it is only read there, to find the model module.
        /// </summary>
        private Assembly asm;
        /// <summary>
        /// Instance created from the loaded assembly with this view model as its constructor
        /// argument; it is stored but not read again in this class.
        /// </summary>
        private object deviceDataModel;
        private ParameterInfoList paramInfoList;
        private ParameterInfo pInfoAddr;
        private ParameterInfo pInfoLen;
        private ParameterInfo pInfoData;
        private LabelInfo[] parLabelLookup;
        /// <summary>
        /// Filled by PrepareDecodeStruct and read by the Decoder in DecodeData; its reqRec field
        /// selects which record a decode call works on.
        /// </summary>
        private ErrRec errorRecords;
        private OutputStringFormater outputFormater;
        private uint _barMaximum;
        /// <summary>
        /// The report text, null until the first DisplayServiceInfo; that method rebuilds it from
        /// empty, while CopyToClipboard and SaveToCSV only read it.
        /// </summary>
        private string outputMessage;
        /// <summary>
        /// Requests are processed in list order by ReadParameters, and the same list is searched
        /// again to route each reply.
        /// </summary>
        private List<ICommunicationData> commDataList;
        private Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainWindow;
        private bool buttonEnableStatus;
        private string deviceName;
        /// <summary>
        /// Incremented once per reply callback and reported to the worker; nothing here resets it,
        /// so it keeps counting across reads unless it is set through ProgressBarCounter.
        /// </summary>
        private int progressBarCounter;
        /// <summary>
        /// Created lazily by CreateMessageCommand and reused after that.
        /// </summary>
        private ICommand _createMessageCommand;

        /// <summary>
        /// Starts with an empty request list, an empty parameter list and a formatter;
        /// parLabelLookup and errorRecords stay null until they are set or built, and UploadData
        /// needs the label table set first.
        /// </summary>
        public Service1ViewModel()
        {
            commDataList = new List<ICommunicationData>();
            paramInfoList = new ParameterInfoList();
            outputFormater = new OutputStringFormater();

        }

        #region Public Properties

        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }

        public Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        /// <summary>
        /// Setting this replaces the list that PrepareDecodeStruct, UploadData and the formatter
        /// read; the object itself is shared, not copied.
        /// </summary>
        public ParameterInfoList ParamInfoList
        {
            get { return paramInfoList; }
            set { paramInfoList = value; }
        }

        public ParameterInfo PInfoAddr
        {
            get { return pInfoAddr; }
            set { pInfoAddr = value; }
        }

        public ParameterInfo PInfoLen
        {
            get { return pInfoLen; }
            set { pInfoLen = value; }
        }

        public ParameterInfo PInfoData
        {
            get { return pInfoData; }
            set { pInfoData = value; }
        }

        /// <summary>
        /// Label table for the upload listing; each entry's ID must match a parameter NameID in
        /// ParamInfoList, and the array must be set before DisplayServiceInfo.
        /// </summary>
        public LabelInfo[] ParLabelLookup
        {
            get { return parLabelLookup; }
            set { parLabelLookup = value; }
        }

        public ErrRec ErrorRecords
        {
            get { return errorRecords; }
            set { errorRecords = value; }
        }

        public OutputStringFormater OutputFormater
        {
            get { return outputFormater; }
            set { outputFormater = value; }
        }

        public uint BarMaximum
        {
            get { return _barMaximum; }
            set { _barMaximum = value; }
        }

        public string OutputMessage
        {
            get { return outputMessage; }
            set { outputMessage = value; }
        }

        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        public int ProgressBarCounter
        {
            get { return progressBarCounter; }
            set { progressBarCounter = value; }
        }

        /// <summary>
        /// Raising InvalidateRequerySuggested makes WPF query command availability again, so
        /// CreateMessageCommand's enable state follows this flag right after a change.
        /// </summary>
        public bool ButtonEnableStatus 
        {  get { return buttonEnableStatus; } 
            set {
                buttonEnableStatus = value;
                CommandManager.InvalidateRequerySuggested();                
            
            } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Keeps the caller's list object itself, so later changes made to it through the caller
        /// show here too.
        /// </summary>
        public void PopulateDatas(ParameterInfoList argInitialParamInfoList)
        {
            paramInfoList = argInitialParamInfoList;
        }

        // Load dynamic assembly in the config folder
        // and create the device data model
        public bool LoadAsm(string model)
        {
            // Folder relative to the running assembly's directory.
            string xmlPath = @"Config\HART\Service";
            string executablePath = Assembly.GetExecutingAssembly().Location;
            string currentModuleName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Removing the module file name from the assembly location leaves its directory with a
            // trailing separator, to which the relative folder is appended.
            string dllPath = executablePath.Replace(currentModuleName, "");

            // For model "A" the name becomes Welbetor.Dtm.QualeNor.Service.A, used below both as
            // the module file name and as the namespace of the data model type.
            String dllName = "Welbetor.Dtm.QualeNor.Service." + model;

            // The file is expected in Config\HART\Service under the assembly folder, named
            // Welbetor.Dtm.QualeNor.Service.<model>.dll.
            String fileName = dllPath.Trim() + xmlPath + @"\" + dllName + ".dll";
            // Only a missing file returns false; other load failures, such as a bad image,
            // propagate to the caller.
            try
            {
                asm = Assembly.LoadFrom(fileName);

            }
            catch (FileNotFoundException)
            {
                return false;
            }

            // A loaded assembly lacking this module or the Service1DataModel type makes these
            // calls throw rather than return false.
            Module module = asm.GetModule(dllName + ".dll");
            Type t = module.GetType(dllName + ".Service1DataModel");
            // Passes this view model as the single constructor argument of the data model type.
            deviceDataModel = Activator.CreateInstance(t, BindingFlags.CreateInstance, null, new object[] { this }, null);
            // deviceName is set only after a successful load and later heads the report.
            deviceName = model;
            return true;
        }

        // Read parameters from the device.
        public void ReadParameters(BackgroundWorker worker)
        {
            // Disables the command while reading; ReadParameters itself never enables it again,
            // and DisplayServiceInfo does so at its end.
            ButtonEnableStatus = false;

            foreach (var commData in commDataList)
            {

                // A null entry ends the whole read, so requests after it in the list are not sent.
                if (commData == null)
                {
                    return;
                }

                // Offset into the request buffer: each parameter is written at the sum of the
                // lengths before it, so lengths 2 and 4 put the second parameter at offset 2.
                int byteCounter = 0;
                byte[] requestData = commData.RequestData;

                // Load request data from parameter
                if (commData.RequestPaket != null)
                {
                    foreach (ParameterInfo pInfo in commData.RequestPaket)
                    {
                        // Writes the parameter's EditValue into the buffer, integers most
                        // significant byte first; the buffer must be long enough for offset plus
                        // length.
                        CopyToByteArray(ref requestData, pInfo, byteCounter);
                        commData.RequestData = requestData;
                        byteCounter += pInfo.ByteLength;
                    }
                }

                // Build the request with the command bytes in front.
                HashSet<byte[]> dataSet = new HashSet<byte[]>(new ByteEqualityComparer());
                // BitConverter gives the bytes of Cmd in the machine's byte order, and the
                // callback repeats the same call so that the keys compare equal.
                byte[] cmdByte = BitConverter.GetBytes(commData.Cmd);
                byte[] requestDateWithoutKeyAndReserved = commData.RequestData;
                // The sent bytes are the command bytes followed by the request data, and this
                // whole array is also the key the reply comes back under.
                byte[] sendiDate = cmdByte.Concat(requestDateWithoutKeyAndReserved).ToArray();
                dataSet.Add(sendiDate);

                // The callback receives replies keyed by the bytes that were sent; commError is
                // not read here.
                MainWindow.CommunicationDevice(dataSet, (response, commError) =>
                {
                    foreach (var r in response)
                    {
                        // Each reply goes to the first list entry whose command plus request bytes
                        // equal its key; later entries with identical bytes never receive it.
                        foreach (var data in commDataList)
                        {
                            var cmdByteTemp = BitConverter.GetBytes(data.Cmd);
                            byte[] dateTemp = cmdByteTemp.Concat(data.RequestData).ToArray();

                            if (r.Key.SequenceEqual(dateTemp))
                            {
                                data.ReplyData = r.Value;
                                ConvertDisplayData(data);
                                break;
                            }
                            else
                            {
                                continue;
                            }    
                        }
                    }
                    // Counts one step per callback, not per matched reply.
                    progressBarCounter++;
                    worker.ReportProgress(progressBarCounter);

                });
            }
        }

        // Decode and display data
        public void DisplayServiceInfo()
        {
            // Must run first: it reads the parameter values into errorRecords, which DecodeData's
            // decoder uses, and throws if a named parameter is missing or its value does not parse
            // as a number.
            PrepareDecodeStruct();

            // The formatter is given this list, so it must point at the current one before any
            // Update call.
            OutputFormater.ParameterList = paramInfoList;

            // Starts the report from empty, so repeated calls do not pile up text.
            outputMessage = string.Empty;

            string str = string.Empty;

            // Header Section
            str = string.Format("{0} - Diagnosis Information  {1:00}/{2:00}/{3:d} {4:d}:{5:d}:{6:d}\r\n", deviceName, DateTime.Now.Month, DateTime.Now.Day,
                            DateTime.Now.Year, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // Month and day are padded to two digits, while year and time fields are not, so hour
            // 9, minute 5 and second 7 appear as 9:5:7.
            outputMessage += str;
            outputMessage += "\r\n\r\n";

            // Decode Data section
            DecodeData();
            outputMessage += "\r\n\r\n";

            // List all uploaded parameters 
            UploadData();

            // The command is enabled again only here and in the clipboard and CSV methods after
            // ReadParameters has disabled it.
            ButtonEnableStatus = true;

        }

        // copy to clipboard function
        public void CopyToClipboard()
        {
            // The guard checks the parameter list rather than the report text.
            if (paramInfoList == null)
                return;

            ButtonEnableStatus = false;
            IDataObject clipboardObject = new DataObject();
            try
            {
                // With autoConvert true the text may also be offered in other compatible formats,
                // and passing true to SetDataObject keeps the data on the clipboard after the
                // application exits.
                clipboardObject.SetData(DataFormats.Text, outputMessage, true);
                Clipboard.SetDataObject(clipboardObject, true);
            }
            catch (System.Exception)
            {
            }

            // Reached even when the clipboard call fails, because that failure is swallowed above.
            ButtonEnableStatus = true;
        }

        // save to csv function
        public void SaveToCSV()
        {
            if (paramInfoList == null)
                return;

            ButtonEnableStatus = false;

            // Writes the whole report text as produced by DisplayServiceInfo.
            FileWriter writer = new FileWriter();
            writer.SaveToCSVFile(outputMessage);

            ButtonEnableStatus = true;
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        public void FunctionClose()
        {

        }
        #endregion



        #region Private Methods

        /// <summary>
        /// Unpacks one reply into the parameters of its ReplyPaket in order; a null reply leaves
        /// those parameters untouched.
        /// </summary>
        private void ConvertDisplayData(ICommunicationData commData)
        {
            if (commData.ReplyData == null)
                return;

            int totalPInfoByteLength = 0;
            // Sums the lengths to size the payload; a zero length also throws, since only positive
            // lengths pass.
            foreach (ParameterInfo pInfo in commData.ReplyPaket)
            {
                if (pInfo.ByteLength > 0)
                {
                    totalPInfoByteLength += pInfo.ByteLength;
                }
                else
                {
                    throw new ArgumentException("Negative parameter byte length :" + pInfo.NameID);
                }
            }

            // Example: lengths 4, 1 and 3 give an 8-byte payload taken from ReplyData[2] through
            // ReplyData[9], and the parameters start at offsets 0, 4 and 5.
            byte[] byteArray = new byte[totalPInfoByteLength];
            TrimForResponseData(ref byteArray, commData.ReplyData);

            int byteCounter = 0;
            foreach (ParameterInfo pInfo in commData.ReplyPaket)
            {
                CopyToParInfo(byteArray, pInfo, byteCounter, commData.ReverseByteOrderFlag);
                byteCounter += pInfo.ByteLength;
            }
        }

        /// <summary>
        /// Copies byteArray.Length bytes from responseData starting at index 2, so the first two
        /// reply bytes belong to no parameter; a reply shorter than that length plus 2 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void TrimForResponseData(ref byte[] byteArray, byte[] responseData)
        {
            for (int i = 0; i < byteArray.Length; i++)
            {
                byteArray[i] = responseData[i + 2];
            }
        }

        /// <summary>
        /// Decodes one parameter from byteArray at byteCounter into pInfo.Value, then clears its
        /// modified and invalid flags; parameters marked PS_NOTEXIST are skipped and keep their
        /// flags.
        /// </summary>
        private void CopyToParInfo(byte[] byteArray, ParameterInfo pInfo, int byteCounter, bool reverseByteOrderFlag)
        {
            if (byteArray == null || pInfo == null)
                return;
            if ((pInfo.Status & TStatusType.PS_NOTEXIST) != 0)
                return;

            // Without the flag, multi-byte integers are read most significant byte first, so 00 01
            // 02 03 as UINT32 gives 0x00010203 = 66051.
            if (reverseByteOrderFlag == false)
            {
                switch (pInfo.Type)
                {
                    // String values are not decoded here and keep their current Value; types not
                    // listed below fall to default the same way, yet their status flags are still
                    // cleared at the end.
                    case TValueType.VALTYPE_STRING:
                        break;
                    case TValueType.VALTYPE_PACKEDASCII:
                        pInfo.Value = DTMDataConverter.UnpackAsciiString(pInfo.ByteLength, byteArray, byteCounter);
                        break;
                    // Three bytes, with the first one least significant: bytes 01 02 03 give
                    // 0x030201.
                    case TValueType.VALTYPE_DATE:
                        pInfo.Value = (UInt32)(((byteArray[byteCounter + 2] << 16)) +
                                                    ((byteArray[byteCounter + 1] << 8)) +
                                                    (byteArray[byteCounter] << 0));
                        break;
                    case TValueType.VALTYPE_UINT32:
                        pInfo.Value = (UInt32)((byteArray[byteCounter] << 24) +
                                                    (byteArray[byteCounter + 1] << 16) +
                                                    (byteArray[byteCounter + 2] << 8) +
                                                    (byteArray[byteCounter + 3] << 0));
                        break;
                    case TValueType.VALTYPE_SINGLE:
                        pInfo.Value = DTMDataConverter.ByteArrayToFloat(byteArray, byteCounter);
                        break;
                    case TValueType.VALTYPE_BYTE:
                        pInfo.Value = byteArray[byteCounter];
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // With the flag, only integral types are accepted, and the width comes from
                // ByteLength with the least significant byte first: 34 12 as two bytes gives
                // 0x1234.
                if (!(pInfo.Type == TValueType.VALTYPE_BYTE || pInfo.Type == TValueType.VALTYPE_UINT16 ||
                   pInfo.Type == TValueType.VALTYPE_UINT32 || pInfo.Type == TValueType.VALTYPE_INT32))
                {
                    throw (new ArgumentException("parameter type should be integral numetic type"));
                }

                try
                {
                    switch (pInfo.ByteLength)
                    {
                        case 1:
                            pInfo.Value = byteArray[byteCounter];
                            break;
                        case 2:
                            pInfo.Value = (UInt32)((byteArray[byteCounter + 1] << 8) + byteArray[byteCounter]);
                            break;
                        case 3:
                            // A three-byte value is stored as Int32 while the two- and four-byte
                            // cases store UInt32, so readers of Value see different boxed types by
                            // width.
                            pInfo.Value = (Int32)((byteArray[byteCounter + 2] << 16) +
                                                (byteArray[byteCounter + 1] << 8) +
                                                (byteArray[byteCounter + 0] << 0));
                            break;
                        case 4:
                            pInfo.Value = (UInt32)((byteArray[byteCounter + 3] << 24) +
                                                    (byteArray[byteCounter + 2] << 16) +
                                                    (byteArray[byteCounter + 1] << 8) +
                                                    (byteArray[byteCounter + 0] << 0));
                            break;
                        default:
                            throw (new ArgumentException("parameter byte length should be within [1,4]"));
                    }
                }
                catch (System.Exception e)
                {
                    // Any failure in this block, including the length check above, leaves as
                    // ArgumentNullException carrying the original message.
                    throw new ArgumentNullException(e.Message);
                }
            }

            // Clears only the modified and invalid bits; every other status bit is kept.
            pInfo.Status &= ~(TStatusType.PS_MODIFIED | TStatusType.PS_INVALID);
        }

        /// <summary>
        /// Writes pInfo.EditValue into byteArray at byteCounter; integers always go most
        /// significant byte first whatever the reply's byte order flag, and the ref parameter is
        /// never reassigned.
        /// </summary>
        private void CopyToByteArray(ref byte[] byteArray, ParameterInfo pInfo, int byteCounter)
        {
            try
            {
                if (pInfo.Type == TValueType.VALTYPE_PACKEDASCII)
                {
                    DTMDataConverter.PackAsciiString(pInfo.ByteLength, byteCounter, byteArray, pInfo.EditValue.ToString());
                }
                else if (pInfo.Type == TValueType.VALTYPE_SINGLE)
                {
                    byte[] bytes = DTMDataConverter.FloatToByteArray((float)pInfo.EditValue);
                    // Exactly four bytes are copied regardless of ByteLength, so the offset
                    // advance by ByteLength in ReadParameters must agree with that.
                    Array.Copy(bytes, 0, byteArray, byteCounter, 4);
                }
                else
                {
                    // The casts unbox EditValue, so it must hold exactly a byte, ushort, int or
                    // uint for lengths 1 to 4, and any other boxed type throws
                    // InvalidCastException; for example (ushort)0x1234 with length 2 writes 12
                    // then 34.
                    switch (pInfo.ByteLength)
                    {
                        case 1:
                            byteArray[byteCounter] = (byte)((byte)pInfo.EditValue & 0xff);
                            break;
                        case 2:
                            byteArray[byteCounter + 0] = (byte)(((ushort)pInfo.EditValue & 0xff00) >> 8);
                            byteArray[byteCounter + 1] = (byte)((ushort)pInfo.EditValue & 0xff);
                            break;
                        case 3:
                            byteArray[byteCounter + 0] = (byte)(((int)pInfo.EditValue & 0xff0000) >> 16);
                            byteArray[byteCounter + 1] = (byte)(((int)pInfo.EditValue & 0xff00) >> 8);
                            byteArray[byteCounter + 2] = (byte)((int)pInfo.EditValue & 0xff);
                            break;
                        case 4:
                            byteArray[byteCounter + 0] = (byte)(((uint)pInfo.EditValue & 0xff000000u) >> 24);
                            byteArray[byteCounter + 1] = (byte)(((uint)pInfo.EditValue & 0xff0000u) >> 16);
                            byteArray[byteCounter + 2] = (byte)(((uint)pInfo.EditValue & 0xff00u) >> 8);
                            byteArray[byteCounter + 3] = (byte)((uint)pInfo.EditValue & 0xffu);
                            break;
                        default:
                            throw (new ArgumentException("Integral type parameter byte length should be within [1,4]"));
                    }
                }
            }
            catch (System.Exception e)
            {
                // Every failure, including a cast failure or the length check, is rethrown as
                // ArgumentNullException with the original message, which ends ReadParameters.
                throw new ArgumentNullException(e.Message);
            }
        }

        // Prepare the decode structure for decoding
        private void PrepareDecodeStruct()
        {
            // A fresh record each time, so values from an earlier display do not remain.
            errorRecords = new ErrRec();

            // Each value is found by NameID and parsed from its ToString text; a missing name
            // gives a null item and a NullReferenceException, and text that does not fit the
            // target numeric type throws during parsing.
            errorRecords.currentErrorA = UInt64.Parse(paramInfoList.GetItemByID("alarm_1").Value.ToString());
            errorRecords.currentErrorB = UInt64.Parse(paramInfoList.GetItemByID("alarm_2").Value.ToString());
            errorRecords.runtime = UInt64.Parse(paramInfoList.GetItemByID("Runtime").Value.ToString());
            errorRecords.runtimeCount = Int64.Parse(paramInfoList.GetItemByID("Runtime Count").Value.ToString());
            errorRecords.errRecCount = Int32.Parse(paramInfoList.GetItemByID("ErrRec Count").Value.ToString());
            errorRecords.errRecPoint = Int32.Parse(paramInfoList.GetItemByID("ErrRec Point").Value.ToString());
            errorRecords.errRecUserPoint = Int32.Parse(paramInfoList.GetItemByID("ErrRec User Point").Value.ToString());
            // Eight A records, eight B records and eight intervals go into indexes 0 to 7, so the
            // ErrRec arrays must hold at least eight entries each.
            errorRecords.errRecA[0] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 1A").Value.ToString());
            errorRecords.errRecA[1] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 2A").Value.ToString());
            errorRecords.errRecA[2] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 3A").Value.ToString());
            errorRecords.errRecA[3] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 4A").Value.ToString());
            errorRecords.errRecA[4] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 5A").Value.ToString());
            errorRecords.errRecA[5] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 6A").Value.ToString());
            errorRecords.errRecA[6] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 7A").Value.ToString());
            errorRecords.errRecA[7] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 8A").Value.ToString());
            errorRecords.errRecB[0] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 1B").Value.ToString());
            errorRecords.errRecB[1] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 2B").Value.ToString());
            errorRecords.errRecB[2] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 3B").Value.ToString());
            errorRecords.errRecB[3] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 4B").Value.ToString());
            errorRecords.errRecB[4] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 5B").Value.ToString());
            errorRecords.errRecB[5] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 6B").Value.ToString());
            errorRecords.errRecB[6] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 7B").Value.ToString());
            errorRecords.errRecB[7] = UInt64.Parse(paramInfoList.GetItemByID("ErrRec 8B").Value.ToString());
            errorRecords.interval[0] = Int32.Parse(paramInfoList.GetItemByID("Interval 1").Value.ToString());
            errorRecords.interval[1] = Int32.Parse(paramInfoList.GetItemByID("Interval 2").Value.ToString());
            errorRecords.interval[2] = Int32.Parse(paramInfoList.GetItemByID("Interval 3").Value.ToString());
            errorRecords.interval[3] = Int32.Parse(paramInfoList.GetItemByID("Interval 4").Value.ToString());
            errorRecords.interval[4] = Int32.Parse(paramInfoList.GetItemByID("Interval 5").Value.ToString());
            errorRecords.interval[5] = Int32.Parse(paramInfoList.GetItemByID("Interval 6").Value.ToString());
            errorRecords.interval[6] = Int32.Parse(paramInfoList.GetItemByID("Interval 7").Value.ToString());
            errorRecords.interval[7] = Int32.Parse(paramInfoList.GetItemByID("Interval 8").Value.ToString());
            errorRecords.maxMinCount = Int32.Parse(paramInfoList.GetItemByID("MaxMin Count").Value.ToString());
            errorRecords.runtimeErr = UInt64.Parse(paramInfoList.GetItemByID("Runtime@Error(latest)").Value.ToString());
        }

        // Decode
        private void DecodeData()
        {
            outputMessage += "************************************************************************\r\n";
            outputMessage += "Decode Data";
            outputMessage += "\r\n";
            outputMessage += "************************************************************************\r\n";
            outputMessage += "\r\n";

            // Device info
            outputMessage += "------------Device Information -----------------------------------------\r\n";
            // The first argument is a parameter NameID and the second a caption text; the returned
            // strings are appended unchanged.
            outputMessage += OutputFormater.UpdateBSTRDataString("tag", "Tag");
            outputMessage += OutputFormater.UpdateBSTRDataString("asc_serial_no", "Serial No");
            outputMessage += OutputFormater.UpdateDATEDataString("mftr_date", "Mftr Date");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("software_revision_2", "Software Rev");
            outputMessage += "\r\n\r\n";
            // Time information
            outputMessage += "------------Time Information--------------------------------------------\r\n";

            // The integer passed to decodeData selects what is decoded, as the comments beside
            // each call label it; the loop below appends output only when the call returns 0.
            Decoder decoder = new Decoder();
            int ret = 0;
            string outString = string.Empty;
            string posString = string.Empty;
            // Current Runtime
            decoder.decodeData(0, errorRecords, ref outString);
            outputMessage += outString;
            outputMessage += "\r\n";

            // Time@Current Error
            outString = string.Empty;
            decoder.decodeData(1, errorRecords, ref outString);
            outputMessage += outString;
            outputMessage += "\r\n\r\n";

            // Error Record and Time Interval
            outputMessage += "------------Error Record and Time Interval------------------------------\r\n";

            // Runs from -1 to 7: -1 prints the current error block, and 0 to 7 print records 1 to
            // 8, with reqRec telling the decoder which one to decode.
            for (int resIdx = -1; resIdx < 8; resIdx++)
            {
                errorRecords.reqRec = resIdx;
                if (resIdx == -1)
                {
                    outputMessage += "Current Error:\r\n";
                }
                else
                {
                    // Record numbers are one-based: resIdx 2 prints Record 3 with the interval
                    // (2->3), while resIdx 0 prints Record 1 (latest) with the interval (now->1).
                    if (resIdx == 0)
                    {
                        outString = string.Format("Record {0:d} (latest):\r\n", resIdx + 1);
                    }
                    else
                    {
                        outString = string.Format("Record {0:d}:\r\n", resIdx + 1);
                    }

                    outputMessage += outString;

                    outString = "";
                    posString = "";
                    ret = decoder.decodeData(3, errorRecords, ref posString);
                    if (ret == 0)
                    {
                        if (resIdx == 0)
                        {
                            outString = string.Format("  Time interval (now->1): {0:s}\r\n", posString);
                        }
                        else
                        {
                            outString = string.Format("  Time interval ({0:d}->{1:d}): {2:s}\r\n", resIdx, resIdx + 1, posString);
                        }


                        outputMessage += outString;
                    }
                }

                posString = "";
                // Runs for the current error and for every record; a non-zero return skips the
                // text for that entry.
                ret = decoder.decodeData(2, errorRecords, ref posString);
                if (ret == 0)
                {
                    outputMessage += posString;
                    outputMessage += "\r\n";
                }
            }
            outputMessage += "\r\n\r\n";

            // EEProm record count
            outputMessage += "------------EEPROM Record Count-----------------------------------------\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Runtime Count", "RunTime");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("ErrRec Count", "ErrRec ");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("MaxMin Count", "Max/Min");
            outputMessage += "\r\n\r\n";

            // Sensor Error Count Data
            outputMessage += "------------Sensor Error Count(RAM)-------------------------------------\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fc Unosc Count", "Fc Unosc");
            outputMessage += "\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fr Unosc Count", "Fr Unosc");
            outputMessage += "\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fc Outside Count", "Fc Outside");
            outputMessage += "\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fr Outside Count", "Fr Outside");
            outputMessage += "\r\n\r\n";
            // AL01 Recover Count Data
            outputMessage += "------------AL.01 Recover Count-----------------------------------------\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("AL01(Unosc) Recover Cnt", "Unosc Recover");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("AL01(Sensor) Recover Cnt", "Outside Recover");
            outputMessage += "\r\n\r\n";

            // Max Range Data Info
            outputMessage += "------------Maximum Range-----------------------------------------------\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("DP Max Range", "DP Max Range");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("SP Max Range", "SP Max Range");
            outputMessage += "\r\n\r\n";

            // Max and Min rage Data
            outputMessage += "------------Maximum/Minimum---------------------------------------------\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("DPcomp Max", "DPcomp Max");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("DPcomp Min", "DPcomp Min");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("SPcomp Max", "SPcomp Max");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("SPcomp Min", "SPcomp Min");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("CapTemp Max", "CapTemp Max");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("CapTemp Min", "CapTemp Min");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Max", "AmpTemp Max");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("AmpTemp Min", "AmpTemp Min");
            outputMessage += "\r\n\r\n";

            //Sensor Error Freq. Data
            outputMessage += "------------Sensor Frequency@ Error-------------------------------------\r\n";
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fc@Error", "Fc @ Error");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fr@Error", "Fr @ Error");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fts@Error", "Fts @ Error");
            outputMessage += OutputFormater.UpdateHEXorFLOATDecodeString("Fta@Error", "Fta @ Error");
        }

        // Upload
        private void UploadData()
        {

            outputMessage += "************************************************************************\r\n";
            outputMessage += "Upload Data";
            outputMessage += "\r\n";
            outputMessage += "************************************************************************\r\n";
            outputMessage += "\r\n";

            // Lists every label in table order, numbered from 01; a label whose ID matches no
            // parameter gives a null pInfo and a NullReferenceException at the switch.
            for (int i = 0; i < parLabelLookup.Length; i++)
            {
                LabelInfo labelInfo = parLabelLookup[i];
                // Example: the third label with Data "X" gives "03, X".
                string tmpString = string.Format("{0:00}, {1:s}", i + 1, labelInfo.Data);
                ParameterInfo pInfo = paramInfoList.GetItemByID(labelInfo.ID);
                switch (pInfo.Type)
                {
                    case TValueType.VALTYPE_STRING:
                    case TValueType.VALTYPE_PACKEDASCII:
                        {
                            outputMessage += OutputFormater.UpdateBSTRDataString(labelInfo.ID, tmpString);
                        }
                        break;
                    case TValueType.VALTYPE_DATE:
                        {
                            outputMessage += OutputFormater.UpdateDATEDataString(labelInfo.ID, tmpString);
                        }
                        break;
                    default:
                        {
                            outputMessage += OutputFormater.UpdateHEXorFLOATUploadString(labelInfo.ID, tmpString);
                        }
                        break;
                }

            }
        }
        #endregion


        /// <summary>
        /// Built once on first access; the first delegate has an empty body and the second reports
        /// ButtonEnableStatus, which the setter's requery keeps current.
        /// </summary>
        public ICommand CreateMessageCommand
        {
            get
            {
                if (_createMessageCommand != null)
                    return _createMessageCommand;
                else
                {
                    _createMessageCommand = new DelegateCommand(
                                 () =>
                                 {
                                 },
                                 () =>
                                 {
                                     return ButtonEnableStatus;
                                 }
                    );

                    return _createMessageCommand;
                }
            }
        }
    }
}
