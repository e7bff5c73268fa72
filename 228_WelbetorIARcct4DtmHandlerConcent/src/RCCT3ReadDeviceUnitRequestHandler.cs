/*
 * Reads the pressure, temperature and density unit settings from the device in one batched read
 * and returns them as unit codes for the requesting device type. Requests of other types go to the
 * successor, or raise FdtOperationFailedException when there is none. CreateDeviceUnitRequest
 * builds the three read entries under one request id, and the responses are read back by position
 * in that same order. Each raw enumeration index is translated through VersionUtility, using the
 * device type id from the message. Exceptions during the read are logged and yield a null
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    public sealed class RCCT3ReadDeviceUnitRequestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadDeviceUnitDtmResponseMessage responseMessage = null;
            var message = requestMessage as ReadDeviceUnitDtmRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                throw new FdtOperationFailedException("Failed to process request");
            }

            Guid requestId = Guid.NewGuid();
            try
            {
                var requestInfos = CreateDeviceUnitRequest(requestId, message.SetNumber);
                var asyncResult = Adaptor.DeviceDataAccess.BeginRead(requestInfos, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, responses) && responses != null && responses.Count() > 0)
                {
                    // A unit whose entry is null, is not a ReadResponseInfo or carries another id
                    // stays kUnitBlank instead of failing the whole read.
                    EnumUnit pressure = EnumUnit.kUnitBlank;
                    EnumUnit temperature = EnumUnit.kUnitBlank;
                    EnumUnit density = EnumUnit.kUnitBlank;
                    // Positions 0, 1 and 2 follow the entry order in CreateDeviceUnitRequest:
                    // pressure, temperature, density.
                    if (responses[0] != null && responses[0] is ReadResponseInfo && responses[0].ID == requestId)
                    {
                        uint pressureUnit = (((ReadResponseInfo)responses[0]).DataValue.Value as EnumEntry).Index;
                        pressure = GetEnumUnitValue(pressureUnit, message.DeviceTypeId);
                    }
                    if (responses[1] != null && responses[1] is ReadResponseInfo && responses[1].ID == requestId)
                    {
                        uint temperatureUnit = (((ReadResponseInfo)responses[1]).DataValue.Value as EnumEntry).Index;
                        temperature = GetEnumUnitValue(temperatureUnit, message.DeviceTypeId);
                    }
                    if (responses[2] != null && responses[2] is ReadResponseInfo && responses[2].ID == requestId)
                    {
                        uint densityUnit = (((ReadResponseInfo)responses[2]).DataValue.Value as EnumEntry).Index;
                        density = GetEnumUnitValue(densityUnit, message.DeviceTypeId);
                    }
                    // Units are sent as the integer values of EnumUnit, so a unit left blank is
                    // passed as (int)EnumUnit.kUnitBlank.
                    responseMessage = new ReadDeviceUnitDtmResponseMessage((int)pressure, (int)temperature, (int)density, false, null);
                }
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }
            return responseMessage;
        }


        /// <summary>
        /// Delegates to VersionUtility so that the device type id selects the index-to-unit
        /// mapping, rather than a fixed table in this handler.
        /// </summary>
        private static EnumUnit GetEnumUnitValue(uint unitIndex, string devTypeId)
        {
            return VersionUtility.GetEnumUnitValue(unitIndex, devTypeId);
        }

        /// <summary>
        /// All three entries share one request id, which is the id that the per-response checks in
        /// ProcessDtmMessage compare against.
        /// </summary>
        private List<ReadRequestInfo> CreateDeviceUnitRequest(Guid requestId, int setNumber)
        {
            return new List<ReadRequestInfo>() {
                new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(DD4Parameter.PressureUnit)),
                new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(DD4Parameter.TemperatureUnit)),
                new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(DD4Parameter.DensityUnit))
            };
        }
    }
}
