/*
 * Answers requests for a list of event parameters by reading their current values from the device
 * and returning them in a response. It is one link in a chain of request handlers: any other
 * request type is passed to the next handler. For a matching request it gets the event list for
 * the requested type, then fills it in with three device reads in turn: event status bits, NE107
 * status, and then behaviour and setting values. Each read builds its own request list, runs it,
 * and writes the results back into the same list objects. Any failed read marks the response as
 * having an error.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.EventManagement
{
    using Fdt;
    using Fdt.Datatypes;
    using Fdt.Frame.Ui;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
    using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
    using Welbetor.IA.Rcct.ResourceLibrary;
    using Welbetor.IA.Rcct4.Dtm.Handler;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Handles only EventParameterListRequest and hands every other request to the next handler in
    /// the chain.
    /// </summary>
    public class EventManagementRequestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage message = null;
            // A request of another type goes to the successor; with no successor the result is
            // null.
            if (!(requestMessage is EventParameterListRequest))
            {
                if (base.Successor != null)
                {
                    return base.Successor.ProcessDtmMessage(requestMessage);
                }
                return message;
            }
            // A progress window stays open during the device reads and is closed on both the
            // success path and the exception path.
            IProgressUi progressUi = base.Adaptor.FrameUi.ShowProgress(Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.PROGRESS_MESSAGE_LOADING, null);
            try
            {
                // This list is filled in place by the three reads below and then passed into the
                // response.
                List<RCCTEventParametersInfo> specificEventTypeList = base.EventParameter.GetSpecificEventTypeList((requestMessage as EventParameterListRequest).EventType);
                // The && chain stops early: if the status read fails, the NE107 and behaviour
                // reads are not made, and those fields keep whatever values the list already had.
                bool allReadsSucceeded = this.GetEventStatusValues(specificEventTypeList);
                allReadsSucceeded = allReadsSucceeded && this.GetNAMURStatusValues(specificEventTypeList);
                allReadsSucceeded = allReadsSucceeded && this.GetEventsAndBehaviorSettings(requestMessage, specificEventTypeList);
                message = new EventParameterListResponse(specificEventTypeList, false, "") {
                    HasError = !allReadsSucceeded
                };
                // Completes the progress bar before disposing it, and clears the reference so it
                // is not closed twice.
                if (progressUi != null)
                {
                    progressUi.UpdateProgress(new Fdt.ProgressInfo(100));
                    progressUi.Dispose();
                    progressUi = null;
                }
            }
            catch (Exception exception)
            {
                if (progressUi != null)
                {
                    progressUi.UpdateProgress(new Fdt.ProgressInfo(100));
                    progressUi.Dispose();
                    progressUi = null;
                }
                // After an exception the response carries no event list, only the error flag and
                // the full exception text.
                message = new EventParameterListResponse(null, false, "") {
                    HasError = true,
                    ErrorDetails = exception.ToString()
                };
                LoggerUtility.Log(exception.Message, exception.StackTrace);
            }
            return message;
        }

        /// <summary>
        /// Builds up to three reads per event, for its device-behaviour, event-setting and
        /// acknowledge-behaviour variables, all tagged with the caller's invoke ID. A variable
        /// already in the list is not added again, so events that share a variable cause only one
        /// read. For example, two events that both use the same device-behaviour variable produce
        /// one request, not two.
        /// </summary>
        private IEnumerable<ReadRequestInfo> createAllParameterReadRequestList(List<RCCTEventParametersInfo> parameters, Guid invokeID)
        {
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>();
            foreach (RCCTEventParametersInfo parameter in parameters)
            {
                ReadRequestInfo deviceBehaviorRequest;
                ReadRequestInfo eventSettingRequest;
                ReadRequestInfo ackBehaviorRequest;
                // An event with no behaviour object or with an empty variable name adds no request
                // for that field.
                if ((parameter.DeviceBehavior != null) && !string.IsNullOrEmpty(parameter.DeviceBehavior.DDVariable))
                {
                    deviceBehaviorRequest = new ReadRequestInfo(invokeID, new Parameter(parameter.DeviceBehavior.DDVariable, ""), 0, DataAttributeType.Value);
                    if (requests.Find(delegate (ReadRequestInfo a) {
                        return a.Parameter.ID == parameter.DeviceBehavior.DDVariable;
                    }) == null)
                    {
                        requests.Add(deviceBehaviorRequest);
                    }
                }
                if ((parameter.EventSetting != null) && !string.IsNullOrEmpty(parameter.EventSetting.DDVariable))
                {
                    eventSettingRequest = new ReadRequestInfo(invokeID, new Parameter(parameter.EventSetting.DDVariable, ""), 0, DataAttributeType.Value);
                    if (requests.Find(delegate (ReadRequestInfo a) {
                        return a.Parameter.ID == parameter.EventSetting.DDVariable;
                    }) == null)
                    {
                        requests.Add(eventSettingRequest);
                    }
                }
                if ((parameter.AckBehavior != null) && !string.IsNullOrEmpty(parameter.AckBehavior.DDVariable))
                {
                    ackBehaviorRequest = new ReadRequestInfo(invokeID, new Parameter(parameter.AckBehavior.DDVariable, ""), 0, DataAttributeType.Value);
                    if (requests.Find(delegate (ReadRequestInfo a) {
                        return a.Parameter.ID == parameter.AckBehavior.DDVariable;
                    }) == null)
                    {
                        requests.Add(ackBehaviorRequest);
                    }
                }
            }
            return requests;
        }

        /// <summary>
        /// Builds one read per distinct event-status variable, and gives each read its own new
        /// invoke ID. Several events can share one status variable and differ only in the bit they
        /// test, so one read serves all of them.
        /// </summary>
        private IEnumerable<ReadRequestInfo> createAllStatusReadRequestList(List<RCCTEventParametersInfo> eventParameters)
        {
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>();
            foreach (RCCTEventParametersInfo info in eventParameters)
            {
                if (!string.IsNullOrEmpty(info.EventStatusDDVariable))
                {
                    Guid invokeId = Guid.NewGuid();
                    ReadRequestInfo item = new ReadRequestInfo(invokeId, new Parameter(info.EventStatusDDVariable, ""), 0, DataAttributeType.Value);
                    if (requests.Find(delegate (ReadRequestInfo a) {
                        return a.Parameter.ID == info.EventStatusDDVariable;
                    }) == null)
                    {
                        requests.Add(item);
                    }
                }
            }
            return requests;
        }

        /// <summary>
        /// Builds the NE107 status reads the same way: one read per distinct NamurStatusDDVariable,
        /// each with a new invoke ID, and events with an empty name are skipped.
        /// </summary>
        private IEnumerable<ReadRequestInfo> createNamurStatusReadRequestList(List<RCCTEventParametersInfo> parameters)
        {
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>();
            foreach (RCCTEventParametersInfo info in parameters)
            {
                if (!string.IsNullOrEmpty(info.NamurStatusDDVariable))
                {
                    Guid invokeId = Guid.NewGuid();
                    ReadRequestInfo item = new ReadRequestInfo(invokeId, new Parameter(info.NamurStatusDDVariable, ""), 0, DataAttributeType.Value);
                    if (requests.Find(a => a.Parameter.ID == info.NamurStatusDDVariable) == null)
                    {
                        requests.Add(item);
                    }
                }
            }
            return requests;
        }

        /// <summary>
        /// Reads the behaviour and setting variables, stores each result's enum index as an int on
        /// the matching event, and copies that value down to child events. Returns false if any
        /// response carries error info; the responses are still applied.
        /// </summary>
        private bool GetEventsAndBehaviorSettings(AdvancedFunctionDtmRequestMessage requestMessage, List<RCCTEventParametersInfo> eventParameters)
        {
            bool succeeded = true;
            IEnumerable<ReadRequestInfo> request = this.createAllParameterReadRequestList(eventParameters,requestMessage.InvokeId);

            IDataAccess dataAccess = base.Adaptor.DeviceDataAccess;
            // EndRead straight after BeginRead makes the read synchronous: the method waits here
            // until the device answers.
            IAsyncResult result = dataAccess.BeginRead(request, null, null, null);
            List<TransactionResponseInfo> responses = dataAccess.EndRead(result).ToList();
            if (responses != null)
            {
                // Each transaction response is expected to be a ReadResponseInfo; any other type
                // makes the cast throw, and the caller's catch block handles it.
                List<ReadResponseInfo> readResponses = responses.Cast<ReadResponseInfo>().ToList();
                succeeded = !readResponses.Exists(delegate (ReadResponseInfo t)
                {
                    return t.ErrorInfo != null;
                });
                foreach (ReadResponseInfo responseData in readResponses)
                {
                    // Find returns only the first event whose device-behaviour variable matches
                    // this response, and only that event gets the value directly.
                    if(eventParameters.Find(a => a.DeviceBehavior != null && a.DeviceBehavior.DDVariable == responseData.Parameter.ID) is RCCTEventParametersInfo devBehavParameter)
                    {
                        int index = eventParameters.IndexOf(devBehavParameter);

                        // The value is stored as the selected enum entry's index, not its text.
                        devBehavParameter.DeviceBehavior.Value = (int)((EnumEntry)responseData.DataValue.Value).Index;
                        // RemoveAt and Insert at the same index put the same object back, so the
                        // order of the list stays the same.
                        eventParameters.RemoveAt(index);
                        eventParameters.Insert(index, devBehavParameter);

                        // FindAll never returns null, so the pattern match always succeeds, and
                        // the Count check decides whether there are children. Events whose
                        // ParentAlarmID equals this event's AlarmID take the parent's value.
                        if (eventParameters
                            .FindAll(a => a.DeviceBehavior != null && a.DeviceBehavior.ParentAlarmID == devBehavParameter.AlarmID) is List<RCCTEventParametersInfo> childEvents &&
                            childEvents.Count > 0)
                        {
                            foreach (RCCTEventParametersInfo childEvent in childEvents)
                            {
                                int childIndex = eventParameters.IndexOf(childEvent);
                                eventParameters[childIndex].DeviceBehavior.Value = devBehavParameter.DeviceBehavior.Value;
                            }
                        }
                    }

                    // Acknowledge behaviour follows the same steps as device behaviour: first
                    // match, store the index, then pass it on to children.
                    if(eventParameters.Find(a => a.AckBehavior != null && a.AckBehavior.DDVariable == responseData.Parameter.ID) is RCCTEventParametersInfo ackBehavParameter)
                    {
                        int index = eventParameters.IndexOf(ackBehavParameter);

                        ackBehavParameter.AckBehavior.Value = (int)((EnumEntry)responseData.DataValue.Value).Index;
                        eventParameters.RemoveAt(index);
                        eventParameters.Insert(index, ackBehavParameter);

                        if (eventParameters
                            .FindAll(a => a.AckBehavior != null && a.AckBehavior.ParentAlarmID == ackBehavParameter.AlarmID) is List<RCCTEventParametersInfo> childEvents &&
                            childEvents.Count > 0)
                        {
                            foreach (RCCTEventParametersInfo childEvent in childEvents)
                            {
                                int childIndex = eventParameters.IndexOf(childEvent);
                                eventParameters[childIndex].AckBehavior.Value = ackBehavParameter.AckBehavior.Value;
                            }
                        }
                    }

                    // The event setting follows the same steps, using the EventSetting variable
                    // and its ParentAlarmID links.
                    if (eventParameters.Find(a => a.EventSetting != null && a.EventSetting.DDVariable == responseData.Parameter.ID) is RCCTEventParametersInfo evtSettingParameter)
                    {
                        int index = eventParameters.IndexOf(evtSettingParameter);

                        evtSettingParameter.EventSetting.Value = (int)((EnumEntry)responseData.DataValue.Value).Index;
                        eventParameters.RemoveAt(index);
                        eventParameters.Insert(index, evtSettingParameter);

                        if (eventParameters
                            .FindAll(a => a.EventSetting != null && a.EventSetting.ParentAlarmID == evtSettingParameter.AlarmID) is List<RCCTEventParametersInfo> childEvents &&
                            childEvents.Count > 0)
                        {
                            foreach (RCCTEventParametersInfo childEvent in childEvents)
                            {
                                int childIndex = eventParameters.IndexOf(childEvent);
                                eventParameters[childIndex].EventSetting.Value = evtSettingParameter.EventSetting.Value;
                            }
                        }
                    }
                }
            }

            return succeeded;
        }

        /// <summary>
        /// Fills NE107Status on every event whose NamurStatusDDVariable matches a response, and
        /// returns false if any response has error info.
        /// </summary>
        private bool GetNAMURStatusValues(List<RCCTEventParametersInfo> eventParameters)
        {
            // Create a request including the NE107 Status values of all the events configured
            bool succeeded = true;
            IEnumerable<ReadRequestInfo> request = this.createNamurStatusReadRequestList(eventParameters);

            IDataAccess dataAccess = base.Adaptor.DeviceDataAccess;
            IAsyncResult result = dataAccess.BeginRead(request, null, null, null);
            List<TransactionResponseInfo> responses = dataAccess.EndRead(result).ToList();
            if (responses != null)
            {
                List<ReadResponseInfo> readResponses = responses.Cast<ReadResponseInfo>().ToList();
                succeeded = !readResponses.Exists(delegate (ReadResponseInfo t)
                {
                    return t.ErrorInfo != null;
                });
                foreach (ReadResponseInfo responseData in readResponses)
                {
                    if (eventParameters.FindAll(a => a.NamurStatusDDVariable == responseData.Parameter.ID) is List<RCCTEventParametersInfo> parameters)
                    {
                        foreach (RCCTEventParametersInfo parameter in parameters)
                        {
                            int index = eventParameters.IndexOf(parameter);
                            // The enum index is turned into a numeric string and parsed, so an
                            // index of 2 becomes the NE107Statuses member whose underlying value
                            // is 2.
                            eventParameters[index].NE107Status = (NE107Statuses)Enum.Parse(typeof(NE107Statuses), ((EnumEntry)responseData.DataValue.Value).Index.ToString());
                        }
                    }
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Sets each event's Status flag from the bit pattern read from its status variable, and
        /// returns false if any response has error info.
        /// </summary>
        private bool GetEventStatusValues(List<RCCTEventParametersInfo> eventParameters)
        {
            bool succeeded = true;
            IEnumerable<ReadRequestInfo> request = this.createAllStatusReadRequestList(eventParameters);

            IDataAccess dataAccess = base.Adaptor.DeviceDataAccess;
            IAsyncResult result = dataAccess.BeginRead(request, null, null, null);
            List<TransactionResponseInfo> responses = dataAccess.EndRead(result).ToList();
            if (responses != null)
            {
                List<ReadResponseInfo> readResponses = responses.Cast<ReadResponseInfo>().ToList();
                succeeded = !readResponses.Exists(delegate (ReadResponseInfo t)
                {
                    return t.ErrorInfo != null;
                });

                foreach (ReadResponseInfo responseData in readResponses)
                {
                    // Every event that shares this status variable is checked against the same bit
                    // array, each with its own StatusBitValue mask.
                    if (eventParameters.FindAll(a => a.EventStatusDDVariable == responseData.Parameter.ID) is List<RCCTEventParametersInfo> parameters)
                    {
                        foreach (RCCTEventParametersInfo parameter in parameters)
                        {
                            int index = eventParameters.IndexOf(parameter);
                            eventParameters[index].Status = this.IsBitValueHit(responseData.DataValue.Value as BitArray, parameter.StatusBitValue);
                        }
                    }
                }
            }

            return succeeded;
        }

        /// <summary>
        /// Turns the device bit array into an integer and tests it against a hex mask. Bit 0 of the
        /// array becomes the lowest bit of the first byte, the bytes are padded with zeros to four,
        /// and the first four bytes are read as an Int32. For example, 16 bits with bit 3 set give
        /// bytes 08 00, which become 08 00 00 00 and the value 8. The mask "0x0008" parses to 8,
        /// and 8 &amp; 8 &gt; 0 returns true.
        /// </summary>
        private bool IsBitValueHit(BitArray bitArray, string bitValue)
        {
            byte[] source = new byte[bitArray.Length / 8];
            bitArray.CopyTo(source, 0);
            List<byte> bytes = new List<byte>();
            bytes.AddRange(source);
            // Padding lets arrays shorter than 32 bits be read as an Int32; for longer arrays,
            // bits past the fourth byte are ignored.
            while (bytes.Count < 4)
            {
                bytes.Add(0);
            }
            source = bytes.ToArray();
            int deviceValue = BitConverter.ToInt32(source, 0);

            // The first two characters of the mask text, such as a "0x" prefix, are removed before
            // the rest is parsed as hex.
            int mask = int.Parse(bitValue.Remove(0, 2), NumberStyles.HexNumber);
            // The result is true only when the masked value is greater than zero, that is, when at
            // least one selected bit is set.
            if ((deviceValue & mask) <= 0)
            {
                return false;
            }
            return true;
        }
    }
}
