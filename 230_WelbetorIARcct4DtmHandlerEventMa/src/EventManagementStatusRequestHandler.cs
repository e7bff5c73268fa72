/*
 * Answers an event status request by reading each distinct status variable once from the device
 * and setting every event parameter's Status from one bit of the value read. Requests of other
 * types go to the successor handler. ProcessDtmMessage builds the read list with
 * createAllStatusReadRequestList, reads through GetEventStatusValues, which writes Status back
 * into the request's own parameter list, and returns that list in the response. IsBitValueHit
 * tests the parameter's hex mask against the value read.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.EventManagement
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Fdt.Datatypes;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Request;
    using Welbetor.IA.Rcct.Dtm.Message.EventManagement.Response;
    using Welbetor.IA.Rcct.ResourceLibrary.Properties;
    using Welbetor.IA.Rcct4.Dtm.Handler;

    /// <summary>
    /// Represents the EventManagementStatusRequestHandler Class.
    /// </summary>
    public class EventManagementStatusRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Overriden Method used for process the required dtm message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>returns the response message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage responseMessage = null;
            var eventStatusRequestMessage = requestMessage as EventStatusRequestMessage;

            // A request of another type goes to the successor; with no successor the method
            // returns null.
            if (eventStatusRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                try
                {
                    var eventParameterInfo = eventStatusRequestMessage.ParameterList;
                    var statusReadStatus = true;

                    // For a null or empty list no device read is made, statusReadStatus stays true
                    // and the response reports no error.
                    if (eventParameterInfo != null && eventParameterInfo.Count > 0)
                    {
                        statusReadStatus = this.GetEventStatusValues(eventParameterInfo);
                    }
                    
                    // The second argument is an error flag, so a failed read (false) becomes true
                    // here.
                    responseMessage = new EventStatusResponseMessage(eventParameterInfo, !statusReadStatus, string.Empty);
                }
                catch (Exception e)
                {
                    LoggerUtility.Log(e.Message, e.StackTrace);
                    // Status values already set before the exception stay in the returned list.
                    responseMessage = new EventStatusResponseMessage(eventStatusRequestMessage.ParameterList, true, e.Message);
                }
            }

            return responseMessage;
        }

        private bool GetEventStatusValues(List<RCCTEventParametersInfo> eventParameters)
        {
            bool status = true;
            // BeginRead is followed at once by EndRead, so the read blocks until the device
            // answers.
            var result = this.Adaptor.DeviceDataAccess.BeginRead(this.createAllStatusReadRequestList(eventParameters), null, null, null);
            var responseData = this.Adaptor.DeviceDataAccess.EndRead(result).ToList();
            
            if (responseData != null)
            {
                var readResponseData = responseData.Cast<ReadResponseInfo>().ToList();
                // One failed item makes the result false, but the loop below still sets Status
                // from every response.
                status = !readResponseData.Exists(t => t.ErrorInfo != null);
                foreach (var item in readResponseData)
                {
                    // Several event parameters can share one status variable, each testing its own
                    // bit of the same value.
                    List<RCCTEventParametersInfo> foundEventParameter = eventParameters.FindAll(a => a.EventStatusDDVariable == item.Parameter.ID);

                    if (foundEventParameter != null && foundEventParameter.Count > 0)
                    {
                        foreach (RCCTEventParametersInfo eventParamItem in foundEventParameter)
                        {
                            var index = eventParameters.IndexOf(eventParamItem);
                            eventParameters[index].Status = this.IsBitValueHit(item.DataValue.Value as BitArray, eventParamItem.StatusBitValue);
                        }
                    }
                }
            }

            return status;
        }

        private bool IsBitValueHit(BitArray bitArray, string bitValue)
        {
            // At least four bytes are allocated so BitConverter.ToInt32 can read a full int even
            // when the BitArray has fewer than 32 bits.
            byte[] bytes = new byte[Math.Max((bitArray.Length + 7) / 8, 4)];
            // CopyTo puts bit 0 of the array into the lowest bit of byte 0; with only bit 2 set,
            // bytes[0] is 0x04 and the int is 4.
            bitArray.CopyTo(bytes, 0);
            int bArray_AsInt = BitConverter.ToInt32(bytes, 0);
            // The first two characters are dropped before hex parsing, so "0x04" gives 4, and 4 &
            // 4 = 4 counts as a hit.
            int tempBitValue = int.Parse(bitValue.Remove(0, 2), NumberStyles.HexNumber);

            if ((bArray_AsInt & tempBitValue) <= 0)
            {
                return false;
            }

            return true;
        }

        private IEnumerable<ReadRequestInfo> createAllStatusReadRequestList(List<RCCTEventParametersInfo> eventParameters)
        {
            List<ReadRequestInfo> listToRead = new List<ReadRequestInfo>();

            foreach (var parameter in eventParameters)
            {
                if (!string.IsNullOrEmpty(parameter.EventStatusDDVariable))
                {
                    Guid requestReadId = Guid.NewGuid();

                    ReadRequestInfo statusReadRequest = new ReadRequestInfo(requestReadId, new Parameter(parameter.EventStatusDDVariable, string.Empty), 0, DataAttributeType.Value);
                    
                    // Only the first request per status variable is kept, so each variable is read
                    // once however many parameters use it.
                    if (listToRead.Find(a => a.Parameter.ID == parameter.EventStatusDDVariable) == null)
                    {
                        listToRead.Add(statusReadRequest);
                    }
                }
            }
            
            return listToRead;
        }
    }
}
