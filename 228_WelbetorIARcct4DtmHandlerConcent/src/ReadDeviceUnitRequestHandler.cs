/*
 * Reads the unit selections for a concentration set from the device and answers a
 * ReadDeviceUnitDtmRequestMessage, passing any other message type along the handler chain.
 * CreateDeviceUnitRequest builds two or three read requests that share one Guid. They go through a
 * single BeginRead/EndRead pair, and the response list is decoded by position into temperature,
 * density and ext units through GetEnumUnitValue. A failed, rejected or throwing read yields a
 * null response rather than an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Read devide unit request message handler class
    /// </summary>
    public sealed class ReadDeviceUnitRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process read devide unit request.
        /// </summary>
        /// <param name="requestMessage">Message request class (AdvancedFunctionDtmRequestMessage)</param>
        /// <returns>Message response</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null unless the read succeeds; the invalid-response path and the catch both
            // return it unchanged.
            AdvancedFunctionDtmResponseMessage responseMessage = null;

            // Confirm the request object type
            var readRccXBasicParameterRequestMessage = requestMessage as ReadDeviceUnitDtmRequestMessage;

            // If the type of request is not detected, then pass the request to the successor.
            if (readRccXBasicParameterRequestMessage == null)
            {
                // With no successor the chain has run out of handlers for this type, so it fails
                // here instead of returning null.
                if (Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }
                else
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }

            // Create request id for read paramenter/set info
           Guid requestIdForRead = Guid.NewGuid();

            try
            {
                // Create read request (temperature/density/ext unit)
                List<ReadRequestInfo> readParaDukeDeviceRequest = CreateDeviceUnitRequest(requestIdForRead, readRccXBasicParameterRequestMessage.SetNumber);

                // Async send request to device
                var asyResult = Adaptor.DeviceDataAccess.BeginRead(readParaDukeDeviceRequest, null, null, null);

                // End device operation
                var responseInfos = Adaptor.DeviceDataAccess.EndRead(asyResult).ToList();

                // IsValidResponse already rejects a null or empty list and any response with this
                // request's ID that carries ErrorInfo; when it fails no response is built and null
                // is returned.
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestIdForRead, responseInfos) && responseInfos != null && responseInfos.Count() > 0)
                {
                    // Each unit starts as kUnitBlank and keeps that value when its slot is null,
                    // is not a ReadResponseInfo, or carries another ID.
                    EnumUnit temperatureUnit = EnumUnit.kUnitBlank;
                    EnumUnit densityUnit = EnumUnit.kUnitBlank;
                    EnumUnit extUnit = EnumUnit.kUnitBlank;

                    // Responses are decoded by position in the order CreateDeviceUnitRequest added
                    // them: the first is stored as temperature and the second as density.
                    if (responseInfos[0] != null && responseInfos[0] is ReadResponseInfo)
                    {
                        if (responseInfos[0].ID == requestIdForRead)
                        {
                            // If the value is not an EnumEntry, the cast yields null and reading
                            // Index throws; the catch logs this and null is returned.
                            uint unitIndex = ((responseInfos[0] as ReadResponseInfo).DataValue.Value as EnumEntry).Index;
                            temperatureUnit = GetEnumUnitValue(unitIndex, readRccXBasicParameterRequestMessage.DeviceTypeId);
                        }
                    }

                    // Index 1 has no count guard, so a single-element result throws here and ends
                    // in the catch with a null response.
                    if (responseInfos[1] != null && responseInfos[1] is ReadResponseInfo)
                    {
                        if (responseInfos[1].ID == requestIdForRead)
                        {
                            uint unitIndex = ((responseInfos[1] as ReadResponseInfo).DataValue.Value as EnumEntry).Index;
                            densityUnit = GetEnumUnitValue(unitIndex, readRccXBasicParameterRequestMessage.DeviceTypeId);
                        }
                    }

                    // The third slot exists only when the set number was 1 to 4, hence the count
                    // guard; for set 0 extUnit stays kUnitBlank.
                    if (responseInfos.Count > 2 && responseInfos[2] != null && responseInfos[2] is ReadResponseInfo)
                    {
                        if (responseInfos[2].ID == requestIdForRead)
                        {
                            uint unitIndex = ((responseInfos[2] as ReadResponseInfo).DataValue.Value as EnumEntry).Index;
                            extUnit = GetEnumUnitValue(unitIndex, readRccXBasicParameterRequestMessage.DeviceTypeId);
                        }
                    }

                    responseMessage = new ReadDeviceUnitDtmResponseMessage((int)temperatureUnit, (int)densityUnit, (int)extUnit, false, null);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return responseMessage;
        }

        /// <summary>
        /// Get EnumUnit from unit's index and device type id
        /// </summary>
        /// <param name="unitIndex">unit index</param>
        /// <param name="devTypeId">Device type id</param>
        /// <returns>Enum unit's value</returns>
        private static EnumUnit GetEnumUnitValue(uint unitIndex, string devTypeId)
        {
            // Passes the device type id along with the index, so VersionUtility resolves the
            // mapping for that device type.
            return VersionUtility.GetEnumUnitValue(unitIndex, devTypeId);
        }

        

        /// <summary>
        /// Create device read unit request 
        /// </summary>
        /// <param name="requestId">Request Id</param>
        /// <param name="setNumber">set number: 0 -> Standard density/temp, 1 ~4 -> Conc conditions 1~4</param>
        /// <returns>List of request information</returns>
        private List<ReadRequestInfo> CreateDeviceUnitRequest(Guid requestId, int setNumber)
        {
            List<ReadRequestInfo> requestList = new List<ReadRequestInfo>();
            requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(9031), 0, DataAttributeType.Value));
            requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(9032), 0, DataAttributeType.Value));
            // Set 0 reads only the two standard parameters. Sets 1 to 4 add a third at 9032 +
            // setNumber, so set 3 reads 9035. Any other number is ignored and still yields two
            // requests.
            if (setNumber > 0 && setNumber < 5)
            {
                requestList.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(9032 + setNumber), 0, DataAttributeType.Value));
            }
            return requestList;
        }
    }
}
