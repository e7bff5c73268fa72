/*
 * Produces two parameter reports for the FDT reporting interface: an online report built from
 * values read from the device, and an offline report built from the stored offline dataset.
 * BeginGenerateReport runs the work as a DtmOperation. That operation sets the shared functionName
 * field, calls CreateReportContent and writes the returned XHTML into the requested directory.
 * EndGenerateReport and CancelGenerateReport act on that same operation. CreateReportContent
 * collects ItemValueDataSet entries and turns each raw byte value into display text through
 * ConvertStrEachType and the ConvertBytesTo helpers. The constructor fixes the report list that
 * Reports returns.
 */
namespace DeviceDtm.Dtm
{
    using Fdt;
    using ApplicationId = Fdt.ApplicationId;
    using DDLBuiltInVariableTypes = Welbetor.Dds.Hart.ValueType;
    using Msvcrt = Welbetor.Dtm.QualeNor.Msvcrt;
    using Fdt.Datatypes;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Reporting;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl;

    /// <summary>
    /// Implementation of IReporting interface provided by FDT to support reporting from DTM instance.
    /// </summary>
    public class YReporting : IReporting
    {
        #region Members/Constants
        /// <summary>
        /// Supplies the DtmComponent that runs report operations, plus the dataset and device calls
        /// that fill the reports; CreateReportContent casts it to YDeviceModel and its Dataset to
        /// YDeviceDataset.
        /// </summary>
        readonly GenericDeviceModel _DeviceModel;
        /// <summary>
        /// Heading text for the next report; BeginGenerateReport sets it just before
        /// CreateReportContent writes it into the heading.
        /// </summary>
        string functionName = "";

        //constants
        const int ReportId = 1;
        /// <summary>
        /// Ids 1 and 2 select the online and offline branches in BeginGenerateReport and match the
        /// ids registered in the constructor.
        /// </summary>
        const int ReportId2 = 2;
        /// <summary>
        /// File names written into the caller's directory and returned as the operation result;
        /// File.CreateText overwrites an existing file of the same name.
        /// </summary>
        const string ReportFileName = "OnlineParameter.xhtml";
        const string ReportFileName2 = "OfflineParameter.xhtml";
        readonly ReportInfo _ReportInfo; //returns to FDT for this DTM
        /// <summary>
        /// Holds the last generated XHTML; only CreateReportContent assigns it.
        /// </summary>
        private string ReportContent;

        /// <summary>
        /// Raw time values count in units of 1/32000 second; ConvertBytesToTimeValueStr divides by
        /// this factor, then splits the result into seconds, minutes and hours and drops whole
        /// days.
        /// </summary>
        const uint TS_SEC_SCALE_FACTOR = 32000;  /*!< Stick Tim Time to Second resolution */
        const uint TS_SEC_PER_MIN = 60;  /*!< Second per Minute */
        const uint TS_MIN_PER_HR = 60;  /*!< Minute per Hour */
        const uint TS_HRS_PER_DAY = 24;
        #endregion
        #region Public
        /// <summary>
        /// Registers the two executable reports FDT can request; their ids must stay equal to
        /// ReportId and ReportId2, or BeginGenerateReport rejects them.
        /// </summary>
        public YReporting(GenericDeviceModel deviceModel)
        {
            _DeviceModel = deviceModel;
            _ReportInfo = new ReportInfo();
            _ReportInfo.AvailableReports = new FdtList<ReportItem>();
            ReportItem onlineReport = new ExecutableReport("Online Parameter", true, ReportId);
            onlineReport.ApplicationId = ApplicationId.WebBrowser;
            ReportItem offlineReport = new ExecutableReport("Offline Parameter", false, ReportId2);
            offlineReport.ApplicationId = (ApplicationId)8;

            _ReportInfo.AvailableReports.Add(onlineReport);
            _ReportInfo.AvailableReports.Add(offlineReport);
        }
        #endregion
        #region IReporting Members
        /// <summary>
        /// Returns at once with the started operation as the IAsyncResult; progress goes through
        /// the supplied callback together with asyncState.
        /// </summary>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            //start the Dtm operation to handle reporting
            var dtmOperation = new DtmOperation<string>("GenerateReport", (context, cancelToken) =>
            {
                // Online branch: functionName must be set before CreateReportContent runs, because
                // that method uses it as the heading.
                if (reportId == ReportId)
                {
                    functionName = KnownFunctions.OnlineParameters.Name;
                    var writer = File.CreateText(Path.Combine(directoryPath.LocalPath, ReportFileName));
                    writer.WriteLine(CreateReportContent(DatasetType.Online, progress, asyncState, cancelToken));
                    writer.Close();
                    writer.Dispose();
                    // The file is written even if cancellation arrived during the device reads;
                    // the check below then deletes it and throws, so no partial report remains.
                    progress.Invoke(new ProgressInfo(100), asyncState);

                    // Canceling case
                    if (cancelToken.IsCancellationRequested)
                    {
                        File.Delete(Path.Combine(directoryPath.LocalPath, ReportFileName));
                        cancelToken.ThrowIfCancellationRequested();
                    }

                    return ReportFileName;
                }
                else if (reportId == ReportId2)
                {
                    functionName = KnownFunctions.OfflineParameters.Name;
                    var writer = File.CreateText(Path.Combine(directoryPath.LocalPath, ReportFileName2));
                    writer.WriteLine(CreateReportContent(DatasetType.Offline, progress, asyncState, cancelToken));
                    writer.Close();
                    writer.Dispose();
                    // After writing, progress steps from 0 to 99 with 50 ms pauses, about five
                    // seconds in all, and stops early once cancellation is requested.
                    for (int i = 0; i < 100; i++)
                    {
                        progress.Invoke(new ProgressInfo(i), asyncState);

                        if (cancelToken.IsCancellationRequested)
                        {
                            break;
                        }
                        Thread.Sleep(50);
                    }
                    progress.Invoke(new ProgressInfo(100), asyncState);

                    if (cancelToken.IsCancellationRequested)
                    {
                        File.Delete(Path.Combine(directoryPath.LocalPath, ReportFileName2));
                        cancelToken.ThrowIfCancellationRequested();
                    }
                    return ReportFileName2;
                }
                else
                {
                    // Any id other than 1 or 2 fails the operation with this exception.
                    throw new FdtOperationFailedException("Invalid report id found.");
                }
            }, callback);

            // Runs the lambda on a managed thread through the component's operation runner;
            // callback was passed to the DtmOperation constructor.
            _DeviceModel.DtmComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.ManagedThread);
            return dtmOperation;
        }

        /// <summary>
        /// Expects the IAsyncResult returned by BeginGenerateReport; any other type fails the cast
        /// with InvalidCastException.
        /// </summary>
        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            ((DtmOperation)(DtmOperation<string>)asyncResult).Cancel();
        }

        /// <summary>
        /// Casts back to the operation started by BeginGenerateReport and returns its string
        /// result, which is the report file name.
        /// </summary>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            return ((DtmOperation<string>)asyncResult).GetResult();
        }

        /// <summary>
        /// Returns the single ReportInfo built in the constructor rather than a new instance.
        /// </summary>
        public ReportInfo Reports
        {
            get { return _ReportInfo; }
        }
        #endregion
        #region Protected methods
        /// <summary>
        /// Decodes a signed integer of size bytes (least significant byte first on a little-endian
        /// machine), scales it, rounds it to int and formats it with the printf-style conversion in
        /// display, which defaults to 'd'.
        /// </summary>
        protected static string ConvertBytesToInt(UInt32 size, double scale, string display, ref byte[] bytes)
        {
            // Rounds size up to a multiple of 4: size 3 gives (2/4+1)*4 = 4, and size 5 gives
            // (4/4+1)*4 = 8.
            UInt32 roundUpOriginalSize = ((size - 1) / 4 + 1) * 4;
            byte[] byteVal = new byte[size];
            string strVal;
            Array.Copy(bytes, 0, byteVal, 0, size);
            Array.Resize(ref byteVal, (int)roundUpOriginalSize);
            // Sign extension: if the last copied byte has its top bit set, the padding becomes
            // 0xFF. For example, {0xFE, 0xFF, 0xFF} with size 3 pads to FE FF FF FF and reads as
            // -2 instead of 16777214.
            if (size > 0 && (byteVal[size - 1] & 0x80) != 0)
            {
                for (UInt32 i = size; i < roundUpOriginalSize; i++)
                {
                    byteVal[i] = 0xFF;
                }
            }
            // Only the first four bytes are read, even when size is larger.
            double cnv = (BitConverter.ToInt32(byteVal, 0)) * scale;
            // Convert.ToInt32 rounds to the nearest even number, so raw 5 with scale 0.5 gives 2.5
            // and then 2; it throws OverflowException outside the int range.
            int intValue = System.Convert.ToInt32(cnv);
            if (display.Equals(""))
            {
                display = "d";
            }

            StringBuilder retVal = new StringBuilder();
            // The format is '%' followed by display, so a display of 'x' yields '%x'.
            Msvcrt.swprintf(retVal, ('%' + display), intValue);
            strVal = retVal.ToString();
            return (strVal);
        }

        /// <summary>
        /// Works like ConvertBytesToInt but pads with zeros, reads an unsigned 32-bit value and
        /// defaults to 'u'; Convert.ToUInt32 rounds to nearest even and throws OverflowException
        /// outside the uint range.
        /// </summary>
        protected static string ConvertBytesToUint(UInt32 size, double scale, string display, ref byte[] bytes)
        {
            UInt32 roundUpOriginalSize = ((size - 1) / 4 + 1) * 4;
            byte[] byteVal = new byte[size];
            string strVal;
            Array.Copy(bytes, 0, byteVal, 0, size);
            Array.Resize(ref byteVal, (int)roundUpOriginalSize);
            double cnv = (BitConverter.ToUInt32(byteVal, 0)) * scale;
            uint uintValue = System.Convert.ToUInt32(cnv);
            if (display.Equals(""))
            {
                display = "u";
            }

            StringBuilder retVal = new StringBuilder();
            Msvcrt.swprintf(retVal, ('%' + display), uintValue);
            strVal = retVal.ToString();
            return (strVal);
        }

        /// <summary>
        /// Reads the padded bytes as an unsigned 32-bit integer, multiplies by scale and formats
        /// the result as a double with default 'f'; ConvertBytesToTimeValueStr uses it when scale
        /// is not 1.
        /// </summary>
        protected static string ConvertBytesToFloat(UInt32 size, double scale, string display, ref byte[] bytes)
        {
            UInt32 roundUpOriginalSize = ((size - 1) / 4 + 1) * 4;
            byte[] byteVal = new byte[size];
            string strVal;
            Array.Copy(bytes, 0, byteVal, 0, size);
            Array.Resize(ref byteVal, (int)roundUpOriginalSize);
            double cnv = (BitConverter.ToUInt32(byteVal, 0)) * scale;
            float fltValue = System.Convert.ToSingle(cnv);
            if (display.Equals(""))
            {
                display = "f";
            }

            StringBuilder retVal = new StringBuilder();
            Msvcrt.swprintf(retVal, ('%' + display), (double)fltValue);
            strVal = retVal.ToString();

            return (strVal);
        }

        /// <summary>
        /// Decodes a three-byte date laid out as day, month and years since 1900, formatted with
        /// the current culture's short date pattern.
        /// </summary>
        private static string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            string strret = "";
            // A zero day or month means no date and yields an empty string.
            if (bytes[0] == 0 || bytes[1] == 0)
            {
                return (strret.Trim('\0'));
            }
            try
            {
                // Example: {15, 6, 120} becomes 15 June 2020; an impossible date such as day 31 of
                // month 2 throws, is caught, and leaves the empty string.
                DateTime Date = new DateTime((Int32)(bytes[2] + 1900), (Int32)bytes[1], (Int32)bytes[0]);
                strret = Date.ToShortDateString();
            }
            catch (Exception)
            {

            }
            return (strret.Trim('\0'));
        }

        /// <summary>
        /// Turns a time value into hh:mm:ss text, or hands it to ConvertBytesToFloat when a scale
        /// other than 1 applies.
        /// </summary>
        protected static string ConvertBytesToTimeValueStr(UInt32 size, double scale, string display, ref byte[] bytes)
        {
            string strVal = "";
            // Returns an empty string for an empty array.
            if (bytes.Length < 1 && 4 > bytes.Length)
            {
                return (strVal.Trim('\0'));
            }
            if (scale != 1.0)
            {
                strVal = ConvertBytesToFloat(size, scale, display, ref bytes);
            }
            else
            {
                try
                {
                    UInt32 x;
                    UInt32 seconds, minutes, hours, hundreds;
                    // Reads the first four bytes regardless of size; fewer than four throws and is
                    // caught, giving an empty string. Example: 115200000 / 32000 = 3600 s, which
                    // is 60 minutes or 1 hour, printed as 01:00:00; hours wrap modulo 24, so 25
                    // hours also prints as 01:00:00.
                    x = BitConverter.ToUInt32(bytes, 0); /* this is umos, we need an unsigned offset */
                    seconds = x / TS_SEC_SCALE_FACTOR;   /* Turn persistant time into real seconds */
                    minutes = seconds / TS_SEC_PER_MIN;
                    hours = minutes / TS_MIN_PER_HR;
                    seconds = seconds % TS_SEC_PER_MIN;
                    minutes = minutes % TS_MIN_PER_HR;
                    hours = hours % TS_HRS_PER_DAY;

                    TimeSpan ts = new TimeSpan((Int32)hours, (Int32)minutes, (Int32)seconds);
                    strVal = ts.ToString();
                }
                catch (Exception)
                {

                }
            }

            return (strVal.Trim('\0'));
        }

        /// <summary>
        /// Reads size bytes, padded with zeros to a multiple of 4, as an Int32 and returns it as
        /// decimal text; {0x03, 0x00} with size 2 yields "3" on a little-endian machine.
        /// </summary>
        protected static string ConvertBytesToEnum(UInt32 size, string display, ref byte[] bytes)
        {
            UInt32 roundUpOriginalSize = ((size - 1) / 4 + 1) * 4;
            byte[] byteVal = new byte[size];
            Array.Copy(bytes, 0, byteVal, 0, size);
            if ((size < 2) && BitConverter.IsLittleEndian)
            {
                Array.Reverse(byteVal);
            }
            Array.Resize(ref byteVal, (int)roundUpOriginalSize);
            return (BitConverter.ToInt32(byteVal, 0).ToString());
        }

        /// <summary>
        /// Maps each byte to the char with the same code, blanks everything from the first zero
        /// byte on and trims those zeros; {0x41, 0x42, 0x00, 0x43} gives "AB", and null gives an
        /// empty string.
        /// </summary>
        private static string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            if (bytes == null)
            {
                return ("");
            }
            char[] chars = new char[bytes.Length];
            string strRet;
            bool rmFlag = false;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    rmFlag = true;
                }

                if (rmFlag)
                {
                    chars[i] = Convert.ToChar(0);
                }
                else
                {
                    chars[i] = Convert.ToChar(bytes[i]);
                }
            }
            strRet = new string(chars);
            return (strRet.Trim('\0'));
        }
        #endregion
        #region Private Functions
        /// <summary>
        /// Builds the XHTML for one dataset and stores it in ReportContent; online gathers values
        /// by reading the device, while offline copies the stored offline variables except those
        /// returned by GetFilteredItemList.
        /// </summary>
        private string CreateReportContent(DatasetType datasetType, ProgressCallback progress, object asyncState, DtmOperationCancellationToken cancelToken)
        {
            Dictionary<string, ItemValueDataSet> hart_variables = new Dictionary<string, ItemValueDataSet>();
            if (datasetType == DatasetType.Online)
            {
                var tempYDeviceModel = this._DeviceModel as YDeviceModel;
                var yDeviceModel = tempYDeviceModel;
                var funcId = KnownFunctions.OnlineParameters.Id;

                var require = new DeviceDtm.Dtm.Messages.CreateDeviceRequestMessage(funcId);
                var createDeviceResponseMessage = yDeviceModel.ProcessCreateDevice(require);

                // Reads happen only when the create-device request succeeds and communication is
                // allowed; otherwise nothing is cleared and OnlinePrintVariables is reported as it
                // stands.
                if ((createDeviceResponseMessage.result == true) && (this._DeviceModel.GetIsCommunicationAllowed()))
                {
                    /*create list*/
                    List<string> variableList;

                    {
                        List<string> result;
                        this._DeviceModel.GetVariableList(KnownFunctions.OnlineParameters.Id, out result);
                        // Duplicates are removed so that each variable is requested once.
                        variableList = result.Distinct().ToList();
                    }

                    /*get request parameters*/
                    var requireClearStored = new DeviceDtm.Dtm.Messages.ClearStoredListRequestMessage(funcId);

                    // The stored list and the print variables are cleared before the reads, so
                    // earlier entries do not carry into this report.
                    yDeviceModel.ProcessClearStoredList(requireClearStored);

                    var yDataset = this._DeviceModel.Dataset as YDeviceDataset;

                    yDataset.OnlinePrintVariables.Clear();

                    Action action = null;

                    // Progress before each read is 100/count*i: with 4 variables it reports 0, 25,
                    // 50 and 75, and the caller sends 100 after the file is written.
                    for (int i = 0; i < variableList.Count(); i++)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // Raise process
                        progress(new ProgressInfo((int)((float)100 / variableList.Count() * i)), asyncState);

                        var cts = new CancellationTokenSource();

                        // Each variable is read by its own task, one item per request, with
                        // isAlert set to true.
                        var dataGet = Task.Factory.StartNew(action = () =>
                        {
                            List<string> itemList = new List<string>();

                            itemList.Add(variableList[i]);
                            var requireGetItemValue = new DeviceDtm.Dtm.Messages.GetItemValueRequestMessage(funcId, itemList, false);

                            var isAlert = (bool)true;
                            yDeviceModel.GetItemValue(requireGetItemValue, isAlert);
                        }, cts.Token);

                        // Polls every 50 ms until the read finishes, so only one read is in flight
                        // and i stays fixed while the lambda, which captures the loop variable,
                        // uses variableList[i]; on cancellation the wait ends and the next loop
                        // check stops the loop.
                        while (!dataGet.IsCompleted)
                        {
                            if (cancelToken.IsCancellationRequested)
                            {
                                cts.Cancel();
                                break;
                            }

                            Thread.Sleep(50);
                        }
                    }
                }

                // The report rows are the entries of OnlinePrintVariables after the reads.
                var yDataset1 = this._DeviceModel.Dataset as YDeviceDataset;
                hart_variables = yDataset1.OnlinePrintVariables;
            }
            else
            {
                var yDataset = this._DeviceModel.Dataset as YDeviceDataset;
                var tempYDeviceModel = this._DeviceModel as YDeviceModel;

                List<string> filteredItems = null;
                // filteredItems lists the keys to leave out of the offline report.
                tempYDeviceModel.GetFilteredItemList(yDataset.OfflineVariables.Keys.ToList(), out filteredItems);


                // Example: offline keys a, b and c with filteredItems b give rows for a and c, in
                // the dictionary's enumeration order.
                foreach (KeyValuePair<string, ItemValueDataSet> offline in yDataset.OfflineVariables)
                {
                    bool isExistUnknown = false;
                    foreach (var item in filteredItems)
                    {
                        if (offline.Key == item)
                        {
                            isExistUnknown = true;
                        }


                    }
                    if (!isExistUnknown)
                    {
                        hart_variables.Add(offline.Key, offline.Value);
                    }


                }

            }
            /*Create reportContent*/
            // Create Source code
            string htmlFront = @"<HTML><BODY><DIV><H2>""{FunctionName}""</H2>";
            // The placeholder includes its surrounding quotes, so Replace removes them too; the
            // row and footer placeholders use the same pattern.
            htmlFront = htmlFront.Replace(@"""{FunctionName}""", functionName);

            string mainTable = "";
            string mainRow = "";
            // With no variables, the parameter table and its header are left out entirely.
            if (hart_variables.Count > 0)
            {
                mainTable = @"<TABLE class=""param"" width=""100%"" border=""1"" cellspacing=""0"" cellpadding=""3"">" +
         @"<THEAD><TR scope=""col"" bgcolor=""#cccccc"">" +
         @"<TH class=""param"">Name</TH>" +
         @"<TH class=""param"">Value</TH>" +
         @"<TH class=""param"">Unit</TH></TR></THEAD>";


                mainRow = "";

                foreach (KeyValuePair<string, ItemValueDataSet> element in hart_variables)
                {
                    /*reflect table*/
                    string key = element.Key;
                    string label = element.Value.Label;

                    string unit = element.Value.Unit;

                    // Label and unit come straight from the entry, while the value is decoded from
                    // raw bytes; all three are HTML-encoded before insertion.
                    string value = ConvertStrEachType(element.Value);

                    string temp_mainRow = @"<TBODY><TR>" +
         @"<TD class=""param"" width=""33%"">""{LABEL}""<BR /></TD>" +
         @"<TD class=""param"" width=""33%"">""{VALUE}""<BR /></TD>" +
         @"<TD class=""param"" width=""33%"">""{UNIT}""<BR /></TD></TR></TBODY>";

                    temp_mainRow = temp_mainRow.Replace(@"""{LABEL}""", WebUtility.HtmlEncode(label));
                    temp_mainRow = temp_mainRow.Replace(@"""{VALUE}""", WebUtility.HtmlEncode(value));
                    temp_mainRow = temp_mainRow.Replace(@"""{UNIT}""", WebUtility.HtmlEncode(unit));

                    mainRow += temp_mainRow;
                }
            }


            // Holds the device tag and generation time; in the final text this block comes before
            // the parameter table.
            string htmlEnd = @"<TABLE width=""50%"">" +
                @"<THEAD><TD></TD><TD></TD></THEAD>" +
                @"<TBODY><TR><TD>Device Tag</TD><TD>""{TAG}""</TD></TR>" +
                @"<TR><TD>Date &amp; Time</TD><TD>""{DATETIME}""</TD></TR></TBODY></TABLE>" +
                @"<BR clear=""all"" /><HR />";

            // The tag comes from the entry keyed exactly "tag"; without that entry the cell stays
            // blank.
            if (hart_variables.ContainsKey("tag"))
            {
                byte[] tag = hart_variables["tag"].Byte;
                htmlEnd = htmlEnd.Replace(@"""{TAG}""", WebUtility.HtmlEncode(ConvertBytesToStr(ref tag, 1)));
            }
            else
            {
                htmlEnd = htmlEnd.Replace(@"""{TAG}""", "");
            }

            // The timestamp uses local time in the current culture's default format.
            htmlEnd = htmlEnd.Replace(@"""{DATETIME}""", DateTime.Now.ToString());

            //last tags
            string htmlLast = @"</TABLE></DIV></BODY></HTML>";

            // Order: heading, then the tag and time block, then the parameter table header and
            // rows, then the closing tags.
            ReportContent = htmlFront + htmlEnd + mainTable + mainRow + htmlLast;
            return ReportContent;
        }

        /// <summary>
        /// Chooses a decoder from the entry's Type and applies its TypeSize, Scale, Display and
        /// EnumValues; a null Byte or an unhandled type yields an empty string.
        /// </summary>
        internal static string ConvertStrEachType(ItemValueDataSet obj)
        {
            string strVal = "";
            /*check fail*/
            byte[] bytes = obj.Byte;
            if (bytes == null)
            {
                return (strVal);
            }

            UInt32 tmptype = obj.Type;
            UInt32 size = obj.TypeSize;
            double scale = obj.Scale;
            string display = obj.Display;
            var enum_values = obj.EnumValues;


            StringBuilder formatBuffer = new StringBuilder();
            switch (tmptype)
            {
                case (UInt32)DDLBuiltInVariableTypes.FLOAT:
                    // Reads the first four bytes as a float, scales it in double precision and
                    // formats it with display, which defaults to 'g'.
                    double temp_float = BitConverter.ToSingle(bytes, 0) * scale;
                    if (display.Equals(""))
                    {
                        display = "g";
                    }
                    Msvcrt.swprintf(formatBuffer, ('%' + display), temp_float);
                    strVal = formatBuffer.ToString();
                    break;
                case (UInt32)DDLBuiltInVariableTypes.DOUBLE:
                    {
                        var cnv = BitConverter.ToDouble(bytes, 0) * scale;
                        if (display.Equals(""))
                        {
                            display = "g";
                        }
                        Msvcrt.swprintf(formatBuffer, ('%' + display), cnv);
                        strVal = formatBuffer.ToString();
                        break;
                    }
                // Unlike the enumerated branches, INTEGER and UNSIGNED run without a try block, so
                // an overflow in their conversion reaches the caller.
                case (UInt32)DDLBuiltInVariableTypes.INTEGER:
                    strVal = ConvertBytesToInt(size, scale, display, ref bytes);
                    break;
                case (UInt32)DDLBuiltInVariableTypes.UNSIGNED:
                    strVal = ConvertBytesToUint(size, scale, display, ref bytes);
                    break;
                case (UInt32)DDLBuiltInVariableTypes.DATE:
                    strVal = ConvertBytesToDateStr(ref bytes, 1);
                    break;
                case (UInt32)DDLBuiltInVariableTypes.TIME:
                case (UInt32)DDLBuiltInVariableTypes.TIME_VALUE:
                    strVal = ConvertBytesToTimeValueStr(size, scale, display, ref bytes);
                    break;
                // The first EnumValues entry whose value equals the decoded number supplies the
                // text; no match, or any exception, gives an empty string.
                case (UInt32)DDLBuiltInVariableTypes.ENUMERATED:
                    {
                        try
                        {
                            strVal = ConvertBytesToEnum(size, display, ref bytes);
                            int value = Convert.ToInt32(strVal);

                            foreach (var elements in enum_values)
                            {
                                if (elements.value == (ulong)value)
                                {
                                    formatBuffer.AppendFormat("{0}", elements.desc);
                                    break;
                                }
                            }
                            strVal = formatBuffer.ToString().Trim().TrimEnd(',');
                        }
                        catch (Exception)
                        {
                            strVal = "";
                        }
                        break;
                    }
                // Every EnumValues entry that shares a bit with the value is listed, joined by " +
                // "; for example, bytes {0x00, 0x05} reverse to {0x05, 0x00}, decode to 5 and list
                // the descriptions of the entries valued 1 and 4.
                case (UInt32)DDLBuiltInVariableTypes.BIT_ENUMERATED:
                    {
                        try
                        {
                            // The whole array is reversed, so the first size bytes taken
                            // afterwards are the last bytes of the original.
                            byte[] reverse_temp = bytes.Reverse().ToArray();
                            strVal = ConvertBytesToEnum(size, display, ref reverse_temp);
                            int tmpValue = Convert.ToInt32(strVal);

                            foreach (var elements in enum_values)
                            {
                                if ((elements.value & (ulong)tmpValue) != 0)
                                {
                                    formatBuffer.AppendFormat("{0} + ", elements.desc);
                                }
                            }
                            // Trims the trailing " + " left after the last listed entry.
                            strVal = formatBuffer.ToString().Trim().TrimEnd('+', ' ');
                        }
                        catch (Exception)
                        {
                            strVal = "";
                        }
                        break;
                    }
                // ASCII and PASSWORD values both decode as text up to the first zero byte.
                case (UInt32)DDLBuiltInVariableTypes.ASCII:
                case (UInt32)DDLBuiltInVariableTypes.PASSWORD:
                    strVal = ConvertBytesToStr(ref bytes, 1);
                    break;

                default:/*stream の時とかは無視*/
                    break;
            }
            return (strVal);
        }
        #endregion	
    }
}
