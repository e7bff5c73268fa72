/*
 * Writes the device behavior, event setting and acknowledge behavior of each event parameter to
 * the device as enumeration values and reports whether any write failed. Requests of other types
 * go to the successor handler. ProcessDtmMessage shows a progress window, builds the write list
 * with createAllParameterWriteRequestList, writes it in one blocking BeginWrite/EndWrite pair and
 * then closes the progress window. Errors from building or writing the list are logged and
 * returned in the response instead of being thrown.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.EventManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Fdt.Datatypes;
    using Fdt.Frame.Ui;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
    using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
    using Welbetor.IA.Rcct.ResourceLibrary.Properties;
    using Welbetor.IA.Rcct4.Dtm.Handler;

    /// <summary>
    /// Handler for event parameters write request message.
    /// </summary>
    public class EventParametersWriteRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Overriden Method used for process the required dtm message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>returns the response message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage responseMessage = null;
            var eventWriteData = requestMessage as EventParametersWriteRequest;

            // Other request types are passed on; with no successor the result is null.
            if (eventWriteData == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else if (requestMessage is EventParametersWriteRequest)
            {
                var progressUi = this.Adaptor.FrameUi.ShowProgress(Resources.PROGRESS_MESSAGE_LOADING, null);
                responseMessage = new EventParametersWriteResponse();

                try
                {
                    // The list is built before BeginWrite is called, so a parse failure while
                    // building it means nothing is written; every request carries the request's
                    // InvokeId.
                    var result = this.Adaptor.DeviceDataAccess.BeginWrite(
                        this.createAllParameterWriteRequestList((requestMessage as EventParametersWriteRequest).Parameters, requestMessage.InvokeId), null, null, null);
                    var responseData = this.Adaptor.DeviceDataAccess.EndWrite(result).ToList();
                    (responseMessage as EventParametersWriteResponse).HasError = responseData.Exists(t => t.ErrorInfo != null);
                }
                catch (Exception e)
                {
                    (responseMessage as EventParametersWriteResponse).HasError = true;
                    (responseMessage as EventParametersWriteResponse).ErrorDetails = e.ToString();
                    // ErrorDetails holds the full exception text, including its stack trace.
                    LoggerUtility.Log(e.Message, e.StackTrace);
                }

                // The progress window is set to 100 and closed after both the success and the
                // error path, since exceptions are caught above.
                if (progressUi != null)
                {
                    progressUi.UpdateProgress(new Fdt.ProgressInfo(100));
                    progressUi.Dispose();
                    progressUi = null;
                }
            }

            return responseMessage;
        }

        private IEnumerable<WriteRequestInfo> createAllParameterWriteRequestList(List<RCCTEventParametersInfo> parameters, Guid invokeID)
        {
            List<WriteRequestInfo> listToWrite = new List<WriteRequestInfo>();

            // Each parameter adds up to three writes, one for each of its settings that is present
            // with a non-empty variable name.
            foreach (var parameter in parameters)
            {
                if (parameter.DeviceBehavior != null && !string.IsNullOrEmpty(parameter.DeviceBehavior.DDVariable))
                {
                    WriteRequestInfo deviceBehaviorWriteRequest = new WriteRequestInfo(invokeID, new Parameter(parameter.DeviceBehavior.DDVariable, string.Empty));
                    // The setting value is turned into a string and parsed as uint, so a value of
                    // 2 becomes enumeration entry 2, while a non-numeric or negative value throws
                    // and fails the whole request.
                    deviceBehaviorWriteRequest.Value = new EnumValue(new EnumEntry(uint.Parse(parameter.DeviceBehavior.Value.ToString()), parameter.DeviceBehavior.DDVariable));

                    // When several parameters name the same variable, only the first one's value
                    // is written and later values are dropped.
                    if (listToWrite.Find(a => a.Parameter.ID == parameter.DeviceBehavior.DDVariable) == null)
                    {
                        listToWrite.Add(deviceBehaviorWriteRequest);
                    }
                }

                if (parameter.EventSetting != null && !string.IsNullOrEmpty(parameter.EventSetting.DDVariable))
                {
                    WriteRequestInfo eventSettingWriteRequest = new WriteRequestInfo(invokeID, new Parameter(parameter.EventSetting.DDVariable, string.Empty));
                    eventSettingWriteRequest.Value = new EnumValue(new EnumEntry(uint.Parse(parameter.EventSetting.Value.ToString()), parameter.EventSetting.DDVariable));

                    if (listToWrite.Find(a => a.Parameter.ID == parameter.EventSetting.DDVariable) == null)
                    {
                        listToWrite.Add(eventSettingWriteRequest);
                    }
                }

                if (parameter.AckBehavior != null && !string.IsNullOrEmpty(parameter.AckBehavior.DDVariable))
                {
                    WriteRequestInfo ackBehaviorWriteRequest = new WriteRequestInfo(invokeID, new Parameter(parameter.AckBehavior.DDVariable, string.Empty));
                    ackBehaviorWriteRequest.Value = new EnumValue(new EnumEntry(uint.Parse(parameter.AckBehavior.Value.ToString()), parameter.AckBehavior.DDVariable));

                    if (listToWrite.Find(a => a.Parameter.ID == parameter.AckBehavior.DDVariable) == null)
                    {
                        listToWrite.Add(ackBehaviorWriteRequest);
                    }
                }
            }

            return listToWrite;
        }
    }
}
