/*
 * Hosts the condensed-status configuration and observe views inside a DTM function and serves
 * their shared model as its ICondensedStatusFunction, turning model requests into numbered device
 * commands. OnDtmFunctionInit must run first: it builds the model, fills it from a synchronous UI
 * message, and creates both views, which the online-permission handler later initializes with the
 * model. The mapping moves in parts. Normally these are four 48-wide parts starting at 0, 48, 96
 * and 144, plus a last part at 192 whose width depends on the device type. When the communication
 * setting says so, the parts come from the command list's transactions instead. Several methods
 * block by polling a flag that a callback sets, and closing stops the view models' timers.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Media.Animation;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.DtmMessages;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

using Welbetor.Dtm.CondensedStatus.Infrastructure;
using CondensedStatus.Infrastructure;
using CondensedStatus.UI;
using CondensedStatus.BL;
using DeviceDtm.Dtm.Messages;

namespace DeviceDtm.Gui
{
    /// <summary>
    /// Interaction logic for CondensedStatusConfigurationControl.xaml
    /// </summary>
    public partial class CondensedStatusConfigurationControl : YWpfFunction, ICondensedStatusFunction
    {
        /// <summary>
        /// Number of fixed 48-wide parts before the last part, so the last part's start of 192
        /// equals MaxIndex times 48.
        /// </summary>
        private readonly UInt32 MaxIndex = 4;
        private CondensedStatusView condensedStatusView;
        private CondensedStatusModel model;
        private CondensedStatusObserveView condensedStatusObserveView;

        /// <summary>
        /// Set while the leave-configuration-tab question is pending, so that selection changes
        /// raised by the handler's own tab switching return at once instead of asking again.
        /// </summary>
        private bool dialogCheckFlg = false;

        public CondensedStatusConfigurationControl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends one config-data request through a synchronous DTM operation and unpacks the first
        /// response. Every failure path sets both outputs to null instead of throwing: a cancelled
        /// operation, a cancellation exception, a first response of another type, or any other
        /// exception. An exception from EndSendMessages yields a null result, so First() then
        /// throws and the outer catch also turns that into nulls.
        /// </summary>
        private void GetCondensedStatusConfigData(out ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> item, out CondensedStatusCommunicationSetting commSetting)
        {
            try
            {
                var request = new GetCondensedStatusConfigDataRequestMessage();

                // The async result is added to the shared handles collection before the blocking
                // EndSendMessages and removed in finally, so it is listed only while the wait is
                // in progress; both updates lock the collection because other methods change it
                // too.
                var op = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                  "DeviceModel.ProcessUiMessage", (context, cancelToken) =>
                  {
                      var asyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage> { request });
                      lock (handles) { handles.Add(asyncResult); }
                      FdtList<DtmResponseMessage> responseMessages = null;

                      try
                      {
                          responseMessages = DtmUiMessaging.EndSendMessages(asyncResult);
                      }
                      catch (Exception ex)
                      {
                      }
                      finally
                      {
                          lock (handles) { handles.Remove(asyncResult); }
                      }
                      return responseMessages;
                  });

                // Started as synchronous, so the operation has finished or been cancelled before
                // IsCancelled and GetResult are checked below.
                DtmOperation.Start("UiMessage", op, DtmOperationExecutionType.Synchronous);

                IEnumerable<DtmResponseMessage> responseMessages = new List<DtmResponseMessage>();

                try
                {
                    if (op.IsCancelled == false)
                    {
                        responseMessages = op.GetResult();
                    }
                    else
                    {
                        item = null;
                        commSetting = null;
                        return;
                    }
                }
                catch (FdtOperationCancelledException)
                {
                    // No need to do anything when the operation gets cancelled
                    item = null;
                    commSetting = null;
                    return;
                }

                // Only the first response message is looked at; an empty or null sequence makes
                // First() throw, which lands in the outer catch.
                if (responseMessages.First() is GetCondensedStatusConfigDataResponseMessage)
                {
                    GetCondensedStatusConfigDataResponseMessage response = (GetCondensedStatusConfigDataResponseMessage)responseMessages.First();
                    item = response.CondensedStatusData;

                    commSetting = response.CommunicationSetting;
                }
                else
                {
                    item = null;
                    commSetting = null;
                }
            }
            catch (Exception ex)
            {
                item = null;
                commSetting = null;
            }
        }

        /// <summary>
        /// Writes the mapping bytes to the device with command 524, one request per part, and
        /// reports each part's outcome through model.SetApplyState with the same start and width
        /// that were sent. Each request is two header bytes, start and width, followed by a slice
        /// of requestData. The slice starts at start/2 and is width/2 bytes long, so header values
        /// are twice the byte index into requestData. Failures show a message through the
        /// configuration view model and are still passed to SetApplyState as not succeeded.
        /// </summary>
        public void ApplyConfig(ref List<byte> requestData)
        {
            ClearStoredList();
            if (model.CommunicationSetting.IsBasedOnFCGSample)
            {
                // Without a command 524 entry the method returns before any request is sent and
                // before any apply state is set.
                var command = model.CommunicationSetting.CommandList.FirstOrDefault(c => c.Number == 524);
                if (command == null)
                {
                    return;
                }

                foreach (var item in command.Transactions)
                {
                    var itemRequestData = item.RequestData;
                    // The transaction's own first two bytes give start and width, and its bytes
                    // stay in front of the appended slice, so the header is sent unchanged. For
                    // example, header [48, 48] appends requestData[24..47].
                    int startIdx = (int)itemRequestData[0];
                    int count = (int)itemRequestData[1];

                    // Concat builds a new array, so the transaction's stored RequestData is left
                    // as it was.
                    itemRequestData = itemRequestData.Concat(requestData.Skip(startIdx / 2).Take(count / 2)).ToArray();

                    CommunicationDevice(524, itemRequestData, (response, responseCode, deviceStatus, commError) =>
                    {
                        var isSucceeded = responseCode == 0;

                        if (!isSucceeded)
                        {
                            var message = string.Format(
                                "Communcation Failed.\nCheck communication condition and relaunch this function.");

                                var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                                if (dataContext != null)
                                {
                                    dataContext.ShowMessage(message);
                                }
                        }

                        // startIdx and count are declared inside the loop body, so each callback
                        // sees its own part's values.
                        model.SetApplyState(startIdx, count, isSucceeded);

                    });
                }
            }
            else
            {
                // Apply the first four parts
                for (int i = 0; i < MaxIndex; i++)
                {
                    var reqByte = new byte[2];
                    // Starts are 0, 48, 96 and 144. Each fits in a byte, which byte.Parse of the
                    // decimal text requires.
                    var startIdx = i * 48;
                    reqByte[0] = byte.Parse(startIdx.ToString());
                    reqByte[1] = 48;

                    // For i = 2 the request is [96, 48] followed by requestData[48..71]; together
                    // the four parts cover requestData[0..95].
                    reqByte = reqByte.Concat(requestData.GetRange(startIdx / 2, 24)).ToArray();
                    
                    CommunicationDevice(524, reqByte, (response, responseCode, deviceStatus, commError) =>
                        {
                            var isSucceeded = responseCode == 0;

                            if (!isSucceeded)
                            {
                                var message = string.Format(
                                    "Communcation Failed.\nCheck communication condition and relaunch this function.");

                                    var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                                    if (dataContext != null)
                                    {
                                        dataContext.ShowMessage(message);
                                    }
                            }

                            // The width passed here is always 48; startIdx is a fresh local per
                            // iteration, so each callback reports its own part.
                            model.SetApplyState(startIdx, (int)reqByte[1], isSucceeded);

                        });
                }

                var reqByteLast = new byte[2];
                // The last part starts where the four fixed parts end, at 4 × 48 = 192, which maps
                // to requestData index 96.
                reqByteLast[0] = byte.Parse("192");

                string str, devTypeId, devRevId, vendorId;
                // Only the device type ID decides the last part's width; the other outputs are
                // read but discarded into str.
                ReadDeviceInformation(out str, out str, out devTypeId, out devRevId, out str, out vendorId);

                // Device type "0x3755" gets a width of 8, which appends 4 bytes; every other type,
                // listed or not, gets 16, which appends 8 bytes.
                switch (devTypeId)
                {
                    case "0x3755":
                        reqByteLast[1] = 8;
                        break;

                    case "0x3760":
                    case "0x375F":
                        reqByteLast[1] = 16;
                        break;

                    default:
                        reqByteLast[1] = 16;
                        break;
                }

                // This appends half the last-part length in bytes from requestData index 96, so
                // requestData needs at least 96 plus that many bytes or GetRange throws.
                reqByteLast = reqByteLast.Concat(requestData.GetRange(96, reqByteLast[1] / 2)).ToArray();

                    CommunicationDevice(524, reqByteLast, ((response, responseCode, deviceStatus, commError) =>
                    {
                        var isSucceeded = responseCode == 0;

                        if (!isSucceeded)
                        {
                            var message = string.Format(
                                "Communcation Failed.\nCheck communication condition and relaunch this function.");

                                var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                                if (dataContext != null)
                                {
                                    dataContext.ShowMessage(message);
                                }
                        }

                        // The start and width reported here are read back from the request header,
                        // 192 and 8 or 16.
                        model.SetApplyState((int)reqByteLast[0], (int)reqByteLast[1], isSucceeded);

                    }));
            }
        }

        /// <summary>
        /// Sends one command 527 request per dictionary entry. Each request holds the key and the
        /// first byte of the value; no result is returned, and a failing response only shows the
        /// communication message.
        /// </summary>
        public void ApplySimulation(ref Dictionary<uint, byte[]> requestData)
        {
            byte[] reqByte;
            foreach (var item in requestData)
            {
                reqByte = new byte[2];
                // byte.Parse of the key's text throws OverflowException for keys above 255, which
                // stops the loop before later entries are sent.
                reqByte[0] = byte.Parse(item.Key.ToString());
                // An empty value array makes First() throw.
                reqByte[1] = item.Value.First();

                CommunicationDevice(527, reqByte, (response, responseCode, deviceStatus, commError) =>
                    {
                        if (responseCode != 0)
                        {
                            var message = string.Format(
                                "Communcation Failed.\nCheck communication condition and relaunch this function.");

                                var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                                if (dataContext != null)
                                {
                                    dataContext.ShowMessage(message);
                                }
                        }
                    });
            }
        }

        /// <summary>
        /// Reads the mapping with command 523 using the same part layout as ApplyConfig, but the
        /// requests carry only the start and width. The bytes after the first six of each response
        /// are appended to one list in callback order. The response is appended even when the
        /// response code is nonzero.
        /// </summary>
        public void ReadMapping(ref List<byte> resultData)
        {
            ClearStoredList();
            var tmpData = new List<byte>();

            if (model.CommunicationSetting.IsBasedOnFCGSample)
            {
                var command = model.CommunicationSetting.CommandList.FirstOrDefault(c => c.Number == 523);
                if (command == null)
                {
                    // Returning here leaves resultData as the caller passed it in.
                    return;
                }

                foreach (var item in command.Transactions)
                {
                    var reqByte = item.RequestData;

                    CommunicationDevice(523, reqByte, (response, responseCode, deviceStatus, commError) =>
                    {
                        if (responseCode != 0)
                        {
                            var message = string.Format(
                                "Communcation Failed.\nCheck communication condition and relaunch this function.");

                                var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                                if (dataContext != null)
                                {
                                    dataContext.ShowMessage(message);
                                }
                        }

                        // The first six response bytes are dropped before the data bytes are
                        // appended, so the list holds only the mapping payload.
                        tmpData.AddRange(response.Skip(6).ToArray());
                    });
                }
            }

            else
            {
                // Get values from the first four parts
                for (int i = 0; i < MaxIndex; i++)
                {
                    var reqByte = new byte[2];
                    var startIdx = i * 48;
                    reqByte[0] = byte.Parse(startIdx.ToString());
                    reqByte[1] = 48;

                    CommunicationDevice(523, reqByte, (response, responseCode, deviceStatus, commError) =>
                    {
                        if (responseCode != 0)
                        {
                            var message = string.Format(
                                "Communcation Failed.\nCheck communication condition and relaunch this function.");

                                var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                                if (dataContext != null)
                                {
                                    dataContext.ShowMessage(message);
                                }
                        }

                        tmpData.AddRange(response.Skip(6).ToArray());
                    });
                }

                // Get values from last-part
                var reqByteLast = new byte[2];
                // Same last-part start and width as in ApplyConfig, so a read and an apply address
                // the same range.
                reqByteLast[0] = byte.Parse("192");

                string str, devTypeId, devRevId, vendorId;
                ReadDeviceInformation(out str, out str, out devTypeId, out devRevId, out str, out vendorId);

                switch (devTypeId)
                {
                    case "0x3755":
                        reqByteLast[1] = 8;
                        break;

                    case "0x3760":
                    case "0x375F":
                        reqByteLast[1] = 16;
                        break;

                    default:
                        reqByteLast[1] = 16;
                        break;
                }

                CommunicationDevice(523, reqByteLast, (response, responseCode, deviceStatus, commError) =>
                {
                    if (responseCode != 0)
                    {
                        var message = string.Format(
                            "Communcation Failed.\nCheck communication condition and relaunch this function.");

                            var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                            if (dataContext != null)
                            {
                                dataContext.ShowMessage(message);
                            }
                    }

                    tmpData.AddRange(response.Skip(6).ToArray());
                });

            }

            // The caller gets the same list object the callbacks fill; it holds whatever parts had
            // been appended by this point.
            resultData = tmpData;
        }

        /// <summary>
        /// Reads the device status with command 48 and an empty request. The result is true only if
        /// the callback ran and copied the response; otherwise the output is a zeroed 26-byte
        /// array.
        /// </summary>
        public bool ReadStatus(ref byte[] resultData)
        {
            var reqByte = new byte[0];

            var strErr = "";
            byte[] tmpData = new byte[26];
            bool result = false;

            ClearStoredList();
            // The literal 048 is decimal 48 in C#; a leading zero does not make it octal.
            CommunicationDevice(048, reqByte, (response, responseCode, deviceStatus, commError) =>
            {
                try
                {
                    // The first response byte is skipped. A 27-byte response fills all 26 bytes,
                    // while a longer or null response throws here and resets the buffer with
                    // result left false.
                    Array.Copy(response, 1, tmpData, 0, response.Length - 1);
                    strErr = commError.CommunicationErrorMessage;
                    result = true;
                }
                catch (Exception)
                {
                    tmpData = new byte[26];
                }
            });
            resultData = tmpData;
            return result;
        }

        /// <summary>
        /// Sends command 525 with no payload and then reads the mapping again, so resultData holds
        /// the device's mapping after the default setting was requested.
        /// </summary>
        public void SetDefaultSetting(ref List<byte> resultData)
        {
            var reqByte = new byte[0];

            ClearStoredList();
            CommunicationDevice(525, reqByte, (response, responseCode, deviceStatus, commError) =>
            {
                if (responseCode != 0)
                {
                    var message = string.Format(
                        "Communcation Failed.\nCheck communication condition and relaunch this function.");

                        var dataContext = condensedStatusView.DataContext as CondensedStatusViewModel;
                        if (dataContext != null)
                        {
                            dataContext.ShowMessage(message);
                        }
                }

            });

            ReadMapping(ref resultData);
        }


        /// <summary>
        /// The process of changing simulation bit through the button click etc.
        /// </summary>
        /// <param name="simulationMode"></param>
        public void ChangeSimulationBit(int simulationMode, ref byte[] resultData)
        {
            ClearStoredList();
            var reqByte = new byte[1];
            var tmpByte = new byte[255];

            // Only modes 0 to 255 parse into the single request byte; other values throw before
            // anything is sent.
            reqByte[0] = byte.Parse(simulationMode.ToString());
            
            CommunicationDevice(526, reqByte, (response, responseCode, deviceStatus, commError) =>
            {
                // The first four response bytes are dropped; if the callback does not run, the
                // caller receives the initial 255 zero bytes.
                tmpByte = response.Skip(4).ToArray();
            });
            resultData = tmpByte;
        }
        /// <summary>
        /// The process of getting the device information 
        /// </summary>
        /// <param name="vendorId"></param>
        /// <param name="devTypeId"></param>
        /// <param name="devRevId"></param>
        /// <param name="deviceTag"></param>
        /// <param name="descriptor"></param>
        /// <param name="message"></param>
        /// <param name="deviceId"></param>
        /// <param name="longTag"></param>
        public void GetDeviceInformation(out string vendorId, out string devTypeId, out string devRevId, out string deviceTag, out string descriptor, out string message, out string deviceId, out string longTag)
        {
            String str;
            // Vendor, device type and revision IDs come from ReadDeviceInformation; the remaining
            // outputs are read from device variables below.
            ReadDeviceInformation(out str, out str, out devTypeId, out devRevId, out str, out vendorId);

            var variableList = new List<string>()
            {
                "tag",
                "descriptor",
                "message",
                "write_protect",
                "device_id",
                "longTag",
            };

            string DeviceTag = "";
            string Descriptor = "";
            string Message = "";
            string DeviceID = "";
            string LongTag = "";

            // After callback, true is set.
            bool isCallback = false;

            // The variable read runs on a pool task while this thread polls isCallback. The flag
            // is set when the callback runs, when GetItemValue returns false, or when it throws,
            // so each path ends the wait.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (!this.GetItemValue(variableList, (response, responseCodes, deviceStatuses, commError) =>
                    {

                        // Values are copied only when the response has exactly one entry per
                        // requested name; otherwise every output stays an empty string.
                        if (variableList.Count == response.Count)
                        {
                            DeviceTag = ConvertBytesToStr(response["tag"], response["tag"].Length);

                            Descriptor = ConvertBytesToStr(response["descriptor"], response["descriptor"].Length);
                            Message = ConvertBytesToStr(response["message"], response["message"].Length);
                            // The "X6" format pads to at least six hex digits; device_id bytes
                            // {0x12, 0x34, 0x56} become "563412" on a little-endian machine.
                            DeviceID = ConvertBytesToUint(response["device_id"], response["device_id"].Length, "X6");
                            LongTag = ConvertBytesToStr(response["longTag"], response["longTag"].Length);
                        }

                        isCallback = true;
                    }))
                    {
                        isCallback = true;
                    }
                }
                catch (Exception)
                {
                    isCallback = true;
                }
            });

           

            // Polls every millisecond until one of the three isCallback paths sets it.
            while (isCallback == false)
            {
                Thread.Sleep(1);
            }

            deviceTag = DeviceTag;
            descriptor = Descriptor;
            message = Message;
            deviceId = DeviceID;
            longTag = LongTag;
        }

        public void ShowMessage(string message)
        {
            ShowMessageBox(message);
        }

        /// <summary>
        /// Shows an OK/Cancel box and blocks by polling until the button callback runs. It returns
        /// true only for OK, so any other result gives false.
        /// </summary>
        public bool ShowMessageOKCancel(string message, string caption)
        {
            bool result = false;
            bool callbackFlg = false;
            Action<MessageBoxResult> onButtonClicked = (mbResult) =>
            {
                callbackFlg = true;
                if (mbResult == MessageBoxResult.OK)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            };

            base.ShowMessageBox(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.None, onButtonClicked);
            while (callbackFlg == false)
            {
                Thread.Sleep(1);
            }
            return result;
        }
        /// <summary>
        /// Reads process variables with a synchronous UI message tagged with this function's ID. A
        /// cancelled operation returns with processVariables unchanged. An exception from GetResult
        /// is swallowed and leaves an empty list, so First() then throws and the outer catch passes
        /// that exception to the caller.
        /// </summary>
        public void ReadProcessVariables(ref ObservableCollection<CondensedStatusProcessVariables> processVariables)
        {
            try
            {
                ClearStoredList();
                var request = new ReadCondensedStatusProcessVariablesRequestMessage(this.FunctionId);

                var op = new DtmOperation<IEnumerable<DtmResponseMessage>>(
                  "DeviceModel.ProcessUiMessages", (context, cancelToken) =>
                  {
                      var asyncResult = DtmUiMessaging.BeginSendMessages(new FdtList<DtmRequestMessage> { request });
                      FdtList<DtmResponseMessage> responseMessages = null;
                      lock (handles) { handles.Add(asyncResult); }

                      try
                      {
                          responseMessages = DtmUiMessaging.EndSendMessages(asyncResult);
                      }
                      catch (Exception ex)
                      {
                      }
                      lock (handles) { handles.Remove(asyncResult); }
                      return responseMessages;
                  });

                DtmOperation.Start("UiMessage", op, DtmOperationExecutionType.Synchronous);

                IEnumerable<DtmResponseMessage> responseMessages = new List<DtmResponseMessage>();

                try
                {
                    if (op.IsCancelled == false)
                    {
                        responseMessages = op.GetResult();
                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                }

                // A first response of another type also leaves processVariables unchanged.
                if (responseMessages.First() is ReadCondensedStatusProcessVariablesResponseMessage)
                {
                    var response = (ReadCondensedStatusProcessVariablesResponseMessage)responseMessages.First();
                    processVariables = response.ProcessVariables;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        
        /// <summary>
        /// Creates the model, links it back to this control, loads the config data into it and then
        /// creates the views. If the config data comes back null, the foreach throws and the catch
        /// swallows it, so UiInit never runs and both views stay null.
        /// </summary>
        public override void OnDtmFunctionInit()
        {
            base.OnDtmFunctionInit();

            try
            {
                model = new CondensedStatusModel();
                model.CondensedStatusFunction = this;

                ObservableCollection<Welbetor.Dtm.CondensedStatus.Infrastructure.CondensedStatus> item;
                CondensedStatusCommunicationSetting commSetting = null; ;
                GetCondensedStatusConfigData(out item, out commSetting);

                foreach (var tmp in item)
                {
                    model.CondensedStatusList.Add(tmp);
                }

                // The setting may be null here; ApplyConfig and ReadMapping read its
                // IsBasedOnFCGSample without a check.
                model.CommunicationSetting = commSetting;

                // Initialize of UI
                UiInit();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stops the configuration view model's alarm and simulation timers and the observe view
        /// model's alarm, map and process-variable timers, then nulls each one. After the timers
        /// are stopped, the device's simulation bit is switched off if simulation was on. Any
        /// exception, including one from views that UiInit never created, is swallowed so the close
        /// goes ahead.
        /// </summary>
        public override void OnDtmFunctionClose(ProgressCallback progress, object asyncState)
        {
            try
            {
                var viewModel = condensedStatusView.DataContext as CondensedStatusViewModel;
                if (viewModel != null)
                {
                    viewModel.alarmUpdateTimer.Stop();
                    viewModel.alarmUpdateTimer = null;

                    viewModel.simulateUpdateTimer.Stop();
                    viewModel.simulateUpdateTimer = null;
                }

                var observeViewModel = condensedStatusObserveView.DataContext as CondensedStatusObserveViewModel;
                if (observeViewModel != null)
                {
                    observeViewModel.alarmUpdateTimer.Stop();
                    observeViewModel.alarmUpdateTimer = null;

                    observeViewModel.mapUpdateTimer.Stop();
                    observeViewModel.mapUpdateTimer = null;

                    observeViewModel.processVariableUpdateTimer.Stop();
                    observeViewModel.processVariableUpdateTimer = null;
                }

                if (viewModel.SimulationMode == SimulationStatusEnum.ON)
                {
                    model.WriteStatusSimulationBit(SimulationStatusEnum.OFF);
                }


            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only the Close action is handled; it asks the function to close, and every other action
        /// is ignored.
        /// </summary>
        public override void InvokeStandardAction(StandardActionId action)
        {
            if (action == StandardActionId.Close)
            {
                Function.SendCloseRequest();
            }
        }

        public override void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult)
        {
            // UI Update
            base.OnUseOfOnlineFunctionAllowedChanged(allowed, errorMessage, DeviceTypeCheckResult.Match);

            // The base call always gets DeviceTypeCheckResult.Match, whatever check result
            // arrived. Each time communication is allowed, both views are initialized again with
            // the same model.
            if (this.IsCommunicationAllowed == true)
            {
                if (condensedStatusObserveView != null)
                {
                    condensedStatusObserveView.Initialize(model);
                }
                if (condensedStatusView != null)
                {
                    condensedStatusView.Initialize(model);
                }
            }
        }
        /// <summary>
        /// UIs are added to grid.
        /// </summary>
        private void UiInit()
        {
            // Both views are added to grids declared in the XAML, so InitializeComponent must have
            // run first.
            condensedStatusObserveView = new CondensedStatusObserveView();
            CondensedStatusMainObserveGrid.Children.Add(condensedStatusObserveView);

            condensedStatusView = new CondensedStatusView();
            CondensedStatusConfigurationMainGrid.Children.Add(condensedStatusView);
        }

        /// <summary>
        /// Converts each byte to the character with the same code. Everything from the first zero
        /// byte onward becomes '\0' and is trimmed off, so {0x41, 0x42, 0x00, 0x43} gives "AB".
        /// </summary>
        private string ConvertBytesToStr(byte[] bytes, int byteSize)
        {
            var chars = new char[bytes.Length];
            var endFlg = false;
            for (int idx = 0; idx < bytes.Length; idx++)
            {
                if (bytes[idx] == 0)
                {
                    endFlg = true;
                }
                if (endFlg == true)
                {
                    chars[idx] = Convert.ToChar(0);
                }
                else
                {
                    chars[idx] = Convert.ToChar(bytes[idx]);
                }
            }
            string str = new string(chars);
            return str.Trim('\0');
        }

        private string ConvertBytesToUint(byte[] bytes, int byteSize, string format = "X")
        {
            // Rounds byteSize up to a multiple of four, for example 3 to 4 and 5 to 8.
            // BitConverter then reads only the first four bytes, and the zero padding fills the
            // high bytes of a shorter value.
            UInt32 targetByteSize = (UInt32)(byteSize - 1) / 4 * 4 + 4;
            var targetBytes = new byte[byteSize];
            Array.Copy(bytes, 0, targetBytes, 0, byteSize);
            Array.Resize(ref targetBytes, (int)targetByteSize);
            var value = System.BitConverter.ToUInt32(targetBytes, 0);
            var ret = Convert.ToUInt32(value);
            // A null or empty format falls back to plain uppercase hex.
            if (string.IsNullOrEmpty(format))
            {
                format = "X";
            }
            return ret.ToString(format);
        }


        /// <summary>
        /// Handles the tab selection change.
        /// When the observe tab is selected while bits are being edited in the configuration tab,
        /// the user is asked whether to leave the configuration tab.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only a switch to the observe tab with unsaved bit edits is intercepted; every other
            // selection change passes through untouched.
            if (dialogCheckFlg == true)
            {
                return;
            }
            if (condensedStatusView != null && observeTab.IsSelected == true)
            {
                var viewModel = condensedStatusView.DataContext as CondensedStatusViewModel;
                if (viewModel.GetChangeBitFlg() == false)
                {
                    return;
                }
                // The flag is set before the tabs are switched back, so the SelectionChanged
                // events raised by that switch return at the guard above.
                dialogCheckFlg = true;
                observeTab.IsSelected = false;
                configurationTab.IsSelected = true;
                // The question is asked on a pool task, and each tab change is marshalled back
                // through the dispatcher. Dispatcher.Invoke waits for each change, so the flag is
                // cleared only after both tab changes have been applied.
                Task.Factory.StartNew(() =>
                {
                    const string message = "Any bits are editng in Configuration Tab.";
                    const string caption = "Warning";
                    bool result = false;
                    result = viewModel.ShowMessageOKCancel(message, caption);
                    if (result == true)
                    {
                        observeTab.Dispatcher.Invoke(new Action(() =>
                        {
                            observeTab.IsSelected = true;
                        }));
                        configurationTab.Dispatcher.Invoke(new Action(() =>
                        {
                            configurationTab.IsSelected = false;
                        }));
                    }
                    else if (result == false)
                    {
                        observeTab.Dispatcher.Invoke(new Action(() =>
                        {
                            observeTab.IsSelected = false;
                        }));
                        configurationTab.Dispatcher.Invoke(new Action(() =>
                        {
                            configurationTab.IsSelected = true;
                        }));
                    }
                    dialogCheckFlg = false;
                });
            }
        }
    }
}
