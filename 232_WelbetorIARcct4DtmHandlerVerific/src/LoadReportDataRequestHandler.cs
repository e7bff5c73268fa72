/*
 * Handles load-report requests in a chain of DTM handlers, forwarding any other message to its
 * successor. For a load-report request it enters service mode, builds a fixed list of 43 parameter
 * reads, sends them to the device in chunks of seven, and fills device-information and
 * verification-result models from the combined responses. The chosen result slot in
 * currentResultIndex and the two model fields are instance state shared by the read builder and
 * the model builders. So the slot must be set before the reads are built, and the models must be
 * created before building. Failures are logged and reported through IsSuccessed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Handler.Verification.Properties;
using Fdt;
using ProgressInfo = Fdt.ProgressInfo;
using Fdt.Datatypes;


namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Load report data request handler.
    /// </summary>
    public sealed class LoadReportDataRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Zero-based result slot, added to the base ids of the per-result parameters both when
        /// building reads and when looking values up. It lives on the instance, so a request whose
        /// TuHCCurrentResultNumber is outside 1 to 20 reuses the slot left by the previous request,
        /// or 0 for the first one.
        /// </summary>
        int currentResultIndex = 0;
        /// <summary>
        /// Device-side half of the response. A new, empty object replaces it before each set of
        /// results is built, and the MS code, sensor constant and device information builders fill
        /// it.
        /// </summary>
        NewDeviceInfomationItems deviceInfoItems;
        /// <summary>
        /// Verification half of the response. It is created alongside deviceInfoItems and filled by
        /// the alarm, TuHC, tube health check, stiffness deviation and overall status builders.
        /// </summary>
        NewVerificationResultItems verificationResultItems;
        
        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <returns>Response message.</returns>
        /// <param name="requestMessage">Request message.</param>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null when the message is not a load-report request and no successor is set, so
            // the caller then receives null.
            LoadReportDataResponseMessage res = null;
            LoadReportDataRequestMessage req = requestMessage as LoadReportDataRequestMessage;
            if (req == null)
            {
                // Pass request message to successor, ask to process it.
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                // True here means the read failed. It is only ever raised to true, so one failing
                // chunk or one caught exception makes the whole response unsuccessful.
                bool readStatus = false;

                // Raised when any chunk or the service-mode object reports a communication error.
                // It also decides below whether service mode is left.
                bool hasIdcommunicationError = false;

                ServiceModeOperation serviceModeOperation = new ServiceModeOperation(base.Adaptor.DeviceDataAccess);
                try
                {
                    // Maps the one-based result number to the zero-based slot. For example, number
                    // 5 gives index 4, which later selects 7003304, 7002364, 7002404, 7002424,
                    // 7002304 and 7002324. This must run before GenerateReadRequestParameters,
                    // which reads the field.
                    if (req.TuHCCurrentResultNumber >= 1 && req.TuHCCurrentResultNumber <= 20)
                    {
                        currentResultIndex = req.TuHCCurrentResultNumber - 1;
                    }

                    // Reads happen only after service mode is entered. When entering fails,
                    // nothing is read and the response is marked failed, carrying the service-mode
                    // communication flag.
                    if (serviceModeOperation.EnterServiceMode())
                    {
						try
						{
							// One id shared by every read request of this call.
							Guid requestId = Guid.NewGuid();

	                        List<ReadRequestInfo> verificationRequests = new List<ReadRequestInfo>();

	                        this.GenerateReadRequestParameters(requestId, verificationRequests);

	                        // The 43 requests become six chunks of seven and a final chunk of one.
	                        List<List<ReadRequestInfo>> splittedList = GetSplittedList(verificationRequests, 7);

	                        List<TransactionResponseInfo> result = new List<TransactionResponseInfo>();
	                        //progress count start 1
	                        double totalCount = 1;
	                        //verificationリクエストを7件ずつ分割してDtmに送信、Dtmからのレスポンスを受け取る
	                        foreach (List<ReadRequestInfo> verificationRequest in splittedList)
	                        {
	                            // EndRead is called right after BeginRead, so each chunk is read
	                            // and finished before the next one is sent.
	                            IAsyncResult state = base.Adaptor.DeviceDataAccess.BeginRead(verificationRequest, null, null, null);
	                            // Get the read response result
	                            List<TransactionResponseInfo> list = base.Adaptor.DeviceDataAccess.EndRead(state).ToList<TransactionResponseInfo>();

	                            bool localHasCommunicationError;
	                            bool localReadStatus = false;
	                            //check warning
	                            localReadStatus = !list.CheckResponseErrorInfo(out localHasCommunicationError);

	                            if (localReadStatus)
	                            {
	                                readStatus = localReadStatus;
	                            }

	                            if (localHasCommunicationError)
	                            {
	                                hasIdcommunicationError = localHasCommunicationError;
	                            }

	                            // Responses of every chunk are collected, including errored ones;
	                            // GetReadResponseInfo later decides per parameter whether a value
	                            // is usable.
	                            if (list != null && list.Count > 0)
	                            {
	                                result.AddRange(list);
	                            }

	                            totalCount++;
	                        }

	                        // The models are replaced before building so values from an earlier
	                        // request do not leak into this response. If no responses came back,
	                        // they are sent empty.
	                        deviceInfoItems = new NewDeviceInfomationItems();
	                        verificationResultItems = new NewVerificationResultItems();
	                        if (result != null && result.Count > 0)
	                        {
	                            // Exceptions from the builders, such as a failed cast, a missing
	                            // or errored parameter or a non-numeric unit code, land in the
	                            // catch below and mark the read failed, leaving the models partly
	                            // filled.
	                            createResultModel(result, req.IsEnhancedResultEnabled);
	                        }
						}
						catch(Exception ex)
						{
							// Logged and treated as a read failure; flow still continues to the
							// service-mode exit below.
							LoggerUtility.Log(ex.Message,ex.StackTrace);
							readStatus = true;
						}
                        // Service mode is left only when no communication error was seen. The flag
                        // then takes the service-mode object's state after leaving, so a
                        // communication error reported while leaving also fails the response.
                        if (!hasIdcommunicationError)
                        {
                            serviceModeOperation.LeaveServiceMode();
                            hasIdcommunicationError = serviceModeOperation.HasCommunicationError;
                        }
                    }
                    else
                    {
                        hasIdcommunicationError = serviceModeOperation.HasCommunicationError;
                        readStatus = true;
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures outside the inner try, such as entering service mode
                    // throwing, and answers with empty models.
                    LoggerUtility.Log(ex.Message,ex.StackTrace);

                    deviceInfoItems = new NewDeviceInfomationItems();
                    verificationResultItems = new NewVerificationResultItems();
                    readStatus = true;
                }


                res = new LoadReportDataResponseMessage(deviceInfoItems,verificationResultItems);
                // Success needs both no read failure and no communication error.
                res.IsSuccessed = !readStatus && !hasIdcommunicationError;
            }

            return res;
        }
        /// <summary>
        /// Builds the read list in a fixed order, each requesting the value attribute at index 0u:
        /// 7+6+2+1+3+7+6+4+3+2+2 = 43 requests. Six ids are offset by currentResultIndex and the
        /// rest are fixed. Each id a builder looks up must also be requested here. Otherwise
        /// GetReadResponseInfo finds no response for it and the report fails.
        /// </summary>
        private void GenerateReadRequestParameters(Guid requestId, List<ReadRequestInfo> verificationRequests)
        {
            for (int i = 7002001; i <= 7002007; i++)
            {
                verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(i), 0u, DataAttributeType.Value));
            }

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002013), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002014), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002017), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002037), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002235), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002249), 0u, DataAttributeType.Value));

            for (int j = 7002217; j <= 7002218; j++)
            {
                verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(j), 0u, DataAttributeType.Value));
            }

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002215), 0u, DataAttributeType.Value));

            for (int j = 7002222; j <= 7002224; j++)
            {
                verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(j), 0u, DataAttributeType.Value));
            }

            for (int k = 7002226; k <= 7002232; k++)
            {
                verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(k), 0u, DataAttributeType.Value));
            }

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002214), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002070), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002234), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002250), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002251), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002252), 0u, DataAttributeType.Value));

            // Per-result ids are the base plus the slot from ProcessDtmMessage; for example, slot
            // 0 reads 7003300 and slot 19 reads 7003319.
            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7003300 + currentResultIndex), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002360 + currentResultIndex), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002400 + currentResultIndex), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002420 + currentResultIndex), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002236), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002237), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002238), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002300 + currentResultIndex), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002320 + currentResultIndex), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002033), 0u, DataAttributeType.Value));

            verificationRequests.Add(new ReadRequestInfo(requestId, base.Parameter.GetSpecificParameter(7002262), 0u, DataAttributeType.Value));
        }

        /// <summary>
        /// Event handler: Update the progress
        /// </summary>
        /// <param name="progInfo">Progress infomation.</param>
        /// <param name="data">Shared data.</param>
        private void updateProgress(ProgressInfo progInfo, object data)
        {
            // Copies the progress message and percentage into a UI event and hands it to the
            // adaptor.
            ProgressUpdateEventMessage eventMessage = new ProgressUpdateEventMessage();
            eventMessage.Message = progInfo.Message;
            eventMessage.Percentage = progInfo.PercentComplete;
            base.Adaptor.SetUiFunctionEvent(eventMessage);
        }
        
        /// <summary>
        /// Cuts requestList into consecutive chunks of at most splitSize, keeping order. For
        /// example, 43 items with size 7 start chunks at 0, 7, ..., 42, and the last chunk takes
        /// Math.Min(7, 1) = 1 item. An empty list yields no chunks. GetRange builds new lists, so
        /// the chunks are separate from requestList.
        /// </summary>
        List<List<ReadRequestInfo>> GetSplittedList(List<ReadRequestInfo> requestList, int splitSize)
        {
            List<List<ReadRequestInfo>> result = new List<List<ReadRequestInfo>>();

            for (int index = 0; index < requestList.Count(); index += splitSize)
            {
                result.Add(requestList.GetRange(index, Math.Min(splitSize, requestList.Count() - index)));
            }

            return result;
        }

        
        void createResultModel(List<TransactionResponseInfo> result,bool isEnhancedEnabled)
        {
            // Every response must be a ReadResponseInfo, or Cast throws and the caller's catch
            // marks the report failed. The builders below only read the list and write different
            // properties, so their order does not change the values. An exception in one of them
            // does stop the ones after it.
            List<ReadResponseInfo> lstResult = result.Cast<ReadResponseInfo>().ToList<ReadResponseInfo>();

            // EPSILON256.RM001: MS Code
            createMSCodeResult(lstResult);

            // EPSILON256.RM002: Sensor Constant
            createSensorConstantResult(lstResult);

            // EPSILON256.RM003: Device Information
            createDeviceInformationResult(lstResult);

            // EPSILON256.RM004: New Standard Verification Result
            creatStandardVerificationNewResult(lstResult);
            
            // EPSILON256.RM005: TuHC Verification
            creatTuHCNewVerificationDate(lstResult);
            
            // EPSILON256.RM007: Tube Health Check Result
            createTubeHealthCheckResult(lstResult);
            
            // EPSILON256.RM007: Stiffness Deviation Verification Result
            createStiffnessDeviationVerificationResult(lstResult);
            
            // EPSILON256.RM008: Overall Status
            createOverallStatus(lstResult);
        }
       //EPSILON256.RM001: Devices Specifications
        void createMSCodeResult(List<ReadResponseInfo> result)
        {
            // IsRemote comes from the MS code string. When the string has more than 18 characters,
            // the character at index 18 decides, and a digit there means not remote. A shorter
            // string counts as remote; a 20-character code with '3' at index 18 gives false.
            string isRemote = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002001).DataValue);
            if (isRemote.ToCharArray() != null && isRemote.ToCharArray().Count() > 18)
            {
                deviceInfoItems.IsRemote = !Char.IsDigit(Convert.ToChar(isRemote.ToCharArray().GetValue(18)));
            }
            else
            {
                deviceInfoItems.IsRemote = true;
            }
            // Code
            string msCode = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002001).DataValue);
            string msPressure = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002002).DataValue);
            string msSuffix = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002003).DataValue);
            // The model suffix code joins the three parts and strips all whitespace, so "AB 12" +
            // " C" + "D " becomes "AB12CD".
            string MScodestring = msCode + msPressure + msSuffix;
            deviceInfoItems.ModelSuffixCode = this.RemoveWhitespace(MScodestring);
        }

        private string RemoveWhitespace(string str)
        {
            // A null separator array makes Split break on whitespace characters. Dropping empty
            // entries and joining with nothing then removes every run of whitespace, so " a b  c "
            // gives "abc".
            return string.Join("", str.Split(default(string[]), StringSplitOptions.RemoveEmptyEntries));
        }
        void createDeviceInformationResult(List<ReadResponseInfo> result)
        {
            //Tag
            string tag = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002004).DataValue);

            //Device Serial
            string deviceSerial = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002005).DataValue);

            //Main Software Version
            string mainSoftwareRevision = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002006).DataValue);

            //Indicator Software Version
            string indicatorSoftwareVersion = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002249).DataValue);

            //Operation time
            string hourMeter = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002037).DataValue);

            //Second Serial
            string deviceSecondSerial = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002017).DataValue);

            //Sensor Software Version
            string sensorSoftwareRevision = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002235).DataValue);

            // Each item pairs a localized label with the converted string; the sensor serial
            // number comes from 7002017 and the indicator revision from 7002249.
            deviceInfoItems.Tag = new DeviceInformationModel(Resources.Tag, tag);
            deviceInfoItems.TransmitterSerialNumber = new DeviceInformationModel(Resources.TransmitterSerialNumber, deviceSerial);
            deviceInfoItems.MainSoftwareRevision = new DeviceInformationModel(Resources.SoftwareRevision, mainSoftwareRevision);
            deviceInfoItems.IndicatiorSoftwareRevision = new DeviceInformationModel(Resources.IndicatorSoftwareRevision, indicatorSoftwareVersion);
            deviceInfoItems.Operationtime = new DeviceInformationModel(Resources.OperationTime, hourMeter);
            deviceInfoItems.SensorSerialNumber = new DeviceInformationModel(Resources.SensorSerialNumber, deviceSecondSerial);
            deviceInfoItems.SensorSoftwareRevision = new DeviceInformationModel(Resources.SensorSoftwareRevision, sensorSoftwareRevision);

        }

        //EPSILON256.RM002: Sensor Constant
        void createSensorConstantResult(List<ReadResponseInfo> result)
        {
            // Each constant holds a label, the value string as DataConvertor.ProcessValue returns
            // it, and a unit label; no numeric parsing is done.
            deviceInfoItems.SK20 = new SensorConstantModel(Resources.SK20 , DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002007).DataValue), Resources.UnitMHzkgh);
            deviceInfoItems.KD = new SensorConstantModel(Resources.KD, DataConvertor.ProcessValue(GetReadResponseInfo(result,   7002013).DataValue), Resources.UnitKgL);
            deviceInfoItems.Fl20 = new SensorConstantModel(Resources.FL20, DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002014).DataValue), Resources.UnitHz);
        }

        //EPSILON256.RM004: New Standard Verification Result
        void creatStandardVerificationNewResult(List<ReadResponseInfo> result)
        {
            //System Almh incorrect DD Convert
            int systemValue0 = 0;
            int systemValue1 = 0;
            int systemValue2 = 0;
            int systemValue3 = 0;
            int processAlmSts2 = 0;
            int processAlmSts3 = 0;
            int processAlmSts4 = 0;

            int settingValue0 = 0;
            int settingValue1 = 0;
            int settingValue2 = 0;
            int settingValue3 = 0;
            int settingValue4 = 0;
            int settingValue5 = 0;
            
            // Each alarm word is parsed as an integer. A value that fails to parse becomes 0,
            // because TryParse sets the out value to 0 on failure.
            string systemValueString0 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002217).DataValue);
            int.TryParse(systemValueString0, out systemValue0);

            string systemValueString1 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002218).DataValue);
            int.TryParse(systemValueString1, out systemValue1);

            string systemValueString2 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002215).DataValue);
            int.TryParse(systemValueString2, out systemValue2);

            string systemValueString3 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002222).DataValue);
            int.TryParse(systemValueString3, out systemValue3);

            string processAlmValueString2 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002223).DataValue);
            int.TryParse(processAlmValueString2, out processAlmSts2);

            string processAlmValueString3 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002224).DataValue);
            int.TryParse(processAlmValueString3, out processAlmSts3);

            string processAlmValueString4 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002226).DataValue);
            int.TryParse(processAlmValueString4, out processAlmSts4);

            string settingAlmValueString0 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002227).DataValue);
            int.TryParse(settingAlmValueString0, out settingValue0);

            string settingAlmValueString1 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002228).DataValue);
            int.TryParse(settingAlmValueString1, out settingValue1);

            string settingAlmValueString2 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002229).DataValue);
            int.TryParse(settingAlmValueString2, out settingValue2);

            string settingAlmValueString3 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002230).DataValue);
            int.TryParse(settingAlmValueString3, out settingValue3);

            string settingAlmValueString4 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002231).DataValue);
            int.TryParse(settingAlmValueString4, out settingValue4);

            string settingAlmValueString5 = DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002232).DataValue);
            int.TryParse(settingAlmValueString5, out settingValue5);


            // The local names do not match the targets. The actual mapping is 7002217 to
            // SystemAlmSts2, 7002218 to SystemAlmSts3, 7002215 to SystemAlmSts0, and 7002222 to
            // 7002224 to ProcessAlmSts2 to 4. Then 7002226 goes to SettingAlmSts0, and 7002227 to
            // 7002232 go to SettingAlmSts1 to 6.
            verificationResultItems.SystemAlmSts2 = systemValue0;
            verificationResultItems.SystemAlmSts3 = systemValue1;
            verificationResultItems.SystemAlmSts0 = systemValue2;
            verificationResultItems.ProcessAlmSts2 = systemValue3;

            verificationResultItems.ProcessAlmSts3 = processAlmSts2;
            verificationResultItems.ProcessAlmSts4 = processAlmSts3;
            verificationResultItems.SettingAlmSts0 = processAlmSts4;
            verificationResultItems.SettingAlmSts1 = settingValue0;
            verificationResultItems.SettingAlmSts2 = settingValue1;
            verificationResultItems.SettingAlmSts3 = settingValue2;
            verificationResultItems.SettingAlmSts4 = settingValue3;
            verificationResultItems.SettingAlmSts5 = settingValue4;
            verificationResultItems.SettingAlmSts6 = settingValue5;
        }
        
        //EPSILON256.RM005: New TuHC Verification Date
        void creatTuHCNewVerificationDate(List<ReadResponseInfo> result)
        {
            //TuHC Test Counter
            CreatTuHCVerificationItems tuHCModel = new CreatTuHCVerificationItems();
            // The counter, the test result and the operation time are passed to
            // CreatTuHCVerificationItems as whole response objects; the operation time uses the
            // slot-specific id 7003300 plus currentResultIndex.
            verificationResultItems.TuHCTestCounter = tuHCModel.CreatTuhcTestCounter(GetReadResponseInfo(result, 7002070));

            //Stiffness Deviation Result (Verification Stiffness Deviation)
            int tuHCTestResult = tuHCModel.CreatTuHCTestResult(GetReadResponseInfo(result, 7002033));
            // The test result parsed from 7002033 is turned into the stiffness deviation result in
            // a second step.
            verificationResultItems.StiffnessdeviationResult = tuHCModel.CreatStiffnessdeviationResult(tuHCTestResult);
            verificationResultItems.OperationTimeOfResult = tuHCModel.CreateTuHCOperationTime(GetReadResponseInfo(result, 7003300 + currentResultIndex));
        }
        void createTubeHealthCheckResult(List<ReadResponseInfo> result)
        {
            CreatTuHCVerificationItems tuHCModel = new CreatTuHCVerificationItems();
            //EPSILON256.RM006.5: Sensor Unit
            int newValueTemper = int.Parse(DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002236).DataValue));
            UnitDetail tempURegister = UnitDetail.GetTemperatureUnits().Where(d => d.HartUnit == newValueTemper).FirstOrDefault();

            int newValueDensity = int.Parse(DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002237).DataValue));
            UnitDetail densityURegister = UnitDetail.GetDensityUnits().Where(d => d.HartUnit == newValueDensity).FirstOrDefault();

            int newValuePressure = int.Parse(DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002238).DataValue));
            UnitDetail pressureURegister = UnitDetail.GetPressureUnits().Where(d => d.HartUnit == newValuePressure).FirstOrDefault();

            //EPSILON256.RM006.1: Customer Value
            DataValue customerStiffnessDeviationLimitData = GetReadResponseInfo(result, 7002214).DataValue;
            // A null value reads as 0.0. The float is shown with one decimal in the current
            // culture, so 2.46 becomes "2.5".
            float customerStiffnessDeviationLimitValue = 0.0f;
            if (customerStiffnessDeviationLimitData != null)
            {
                customerStiffnessDeviationLimitValue = (float)customerStiffnessDeviationLimitData.Value;
            }
            verificationResultItems.CustomerStiffnessDeviationLimit = new SensorConstantModel(Resources.CustomerStiffnessDeviationLimit, customerStiffnessDeviationLimitValue.ToString("0.0"), Resources.UnitPercentage);
            // Reuses the counter parameter 7002070, already read for TuHCTestCounter, and shows it
            // without a unit.
            verificationResultItems.NumberOfAccomplishedChecks = new SensorConstantModel(Resources.NumberOfAccomplishedChecks, DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002070).DataValue), string.Empty);


            //EPSILON256.RM006.2: Reference 
            DataValue refTemperatureData = GetReadResponseInfo(result, 7002250).DataValue;
            // Reference values come from fixed ids 7002250 to 7002252 and share the unit lookups
            // with the result values below.
            float refTemperatureValue = 0.0f;
            if (refTemperatureData != null)
            {
                refTemperatureValue = (float)refTemperatureData.Value;
            }
            verificationResultItems.ReferenceTemperture = new SensorConstantModel(Resources.SensorTemperature, refTemperatureValue.ToString("0.0"), tempURegister != null ? tempURegister.UnitDescription : "");
           
            verificationResultItems.ReferenceDensity = new SensorConstantModel(Resources.Density, DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002251).DataValue), densityURegister != null ? densityURegister.UnitDescription : "");
            verificationResultItems.ReferencePressure = new SensorConstantModel(Resources.Pressure, DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002252).DataValue), pressureURegister != null ? pressureURegister.UnitDescription : "");
            verificationResultItems.OperationTimeOfReference = tuHCModel.CreateTuHCOperationTime(GetReadResponseInfo(result, 7002234));

            //EPSILON256.RM006.3: Result
            DataValue refIndicatorTemperatureData = GetReadResponseInfo(result, 7002360 + currentResultIndex).DataValue;
            float refIndicatorTemperatureValue = 0.0f;
            if (refIndicatorTemperatureData != null)
            {
                refIndicatorTemperatureValue = (float)refIndicatorTemperatureData.Value;
            }
            verificationResultItems.IndicatorTemperture = new SensorConstantModel(Resources.SensorTemperature, refIndicatorTemperatureValue.ToString("0.0"), tempURegister != null ? tempURegister.UnitDescription : "");
            verificationResultItems.Density = new SensorConstantModel(Resources.Density, DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002400 + currentResultIndex).DataValue), densityURegister != null ? densityURegister.UnitDescription : "");
            verificationResultItems.Pressure = new SensorConstantModel(Resources.Pressure, DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002420 + currentResultIndex).DataValue), pressureURegister != null ? pressureURegister.UnitDescription : "");

        }

        //EPSILON256.RM007: Tube Health Check Result
        void createStiffnessDeviationVerificationResult(List<ReadResponseInfo> result)
        {
            float stiffnessDeviation1 = 0;
            float stiffnessDeviation2 = 0;
            // Both deviations come from the selected slot, 7002300 and 7002320 plus the index.
            // Text that does not parse as a float in the current culture leaves 0.
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002300 + currentResultIndex).DataValue), out stiffnessDeviation1);
            float.TryParse(DataConvertor.ProcessValue(GetReadResponseInfo(result, 7002320 + currentResultIndex).DataValue), out stiffnessDeviation2);
            verificationResultItems.StiffnessDeviation1LastValidValue = stiffnessDeviation1;
            verificationResultItems.StiffnessDeviation2LastValidValue = stiffnessDeviation2;
        }

        //EPSILON256.RM008: Overall Status
        void createOverallStatus(List<ReadResponseInfo> result)
        {
            int value = 0;
            // The status parameter must hold an EnumValue wrapping an EnumEntry. Anything else
            // gives null here, and the member access on the next line throws, failing the report.
            EnumEntry entry = ((GetReadResponseInfo(result, 7002262).DataValue as EnumValue).Value as EnumEntry);
            int.TryParse(entry.Index.ToString(), out value);
            ResultStatus status = ResultStatus.None;
            // Index 0 is Good, 2 is Caution and 3 is Bad; index 1 and every other index fall to
            // None.
            switch (value)
            {
                case 0:
                    status = ResultStatus.Good;
                    break;
                case 2:
                    status = ResultStatus.Caution;
                    break;
                case 3:
                    status = ResultStatus.Bad;
                    break;
                default:
                    status = ResultStatus.None;
                    break;
            }
            verificationResultItems.OverallStatusResult = status;
        }

       
        /// <summary>
        /// Resolves the rcct id to the device parameter and finds the response with the same
        /// parameter ID. A response carrying ErrorInfo yields null, and every caller dereferences
        /// the result at once. So one errored parameter throws and makes the whole report a
        /// failure, and an id that was never requested fails the same way.
        /// </summary>
        ReadResponseInfo GetReadResponseInfo(List<ReadResponseInfo> list, int rcctParameterId)
        {
            Parameter parameter = base.Parameter.GetSpecificParameter(rcctParameterId);
            ReadResponseInfo info = list.Find(delegate(ReadResponseInfo r)
            {
                return r.Parameter.ID == parameter.ID;
            });
            if (info.ErrorInfo == null)
            {
                return info;
            }
            return null;
        }
    }
}
