using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Write density/temp unit select request message handler class
    /// </summary>
    public sealed class RCCT3WriteDensTempUnitRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process write density/temp unit select request.
        /// </summary>
        /// <param name="requestMessage">Message request class (AdvancedFunctionDtmRequestMessage)</param>
        /// <returns>Message response</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null only on the handled path if no branch assigns it; every path through the
            // try and catch below sets it, so a matching request always gets a non-null response.
            WriteDensTempUnitDtmResponseMessage responseMessage = null;

            // Confirm the request object type
            var writeDensTempUnitMessage = requestMessage as WriteDensTempUnitDtmRequestMessage;

            if (writeDensTempUnitMessage != null)
            {
                // Create request id for write paramenter.
                Guid requestIdForWrite = Guid.NewGuid();

                // Create requestInfo list write parameter values to device
                var requestInforList = new List<WriteRequestInfo>();

                try
                {
                    // Create write request for Temperature Unit.
                    if (writeDensTempUnitMessage.TemperatureUnit != EnumUnit.kUnitBlank)
                    {
                        // The unit is mapped by enum member name, so EnumUnit and EnumUnitDDMap
                        // must share member names; a name missing from EnumUnitDDMap makes
                        // Enum.Parse throw, which lands in the catch as an error response.
                        uint unitIndex = (uint)(EnumUnitDDMap)Enum.Parse(typeof(EnumUnitDDMap), writeDensTempUnitMessage.TemperatureUnit.ToString());
                        // FirstOrDefault returns null when the unit is not in the temperature
                        // list, and reading UnitDescription then throws into the catch.
                        string description = UnitDetail.GetTemperatureUnits().FirstOrDefault(a => a.UnitKey == writeDensTempUnitMessage.TemperatureUnit).UnitDescription;
                        // Parameter 9032 carries the temperature unit here, matching the temperature
                        // read in RCCT3ReadDeviceUnitRequestHandler, which reads 9032 as temperature.
                        requestInforList.Add(new WriteRequestInfo(requestIdForWrite, Parameter.GetSpecificParameter(DD4Parameter.TemperatureUnit))
             	          { Value = new EnumValue(new EnumEntry(unitIndex, description))});
                    }
                    // Create write request for Density Unit.
                    if (writeDensTempUnitMessage.DensityUnit != EnumUnit.kUnitBlank)
                    {
                        uint unitIndex = (uint)(EnumUnitDDMap)Enum.Parse(typeof(EnumUnitDDMap), writeDensTempUnitMessage.DensityUnit.ToString());
                        // A density unit that is absent from the density list throws here the same
                        // way as the temperature lookup above.
                        string description = UnitDetail.GetDensityUnits().FirstOrDefault(b => b.UnitKey == writeDensTempUnitMessage.DensityUnit).UnitDescription;
                        // Parameter 9031 carries the density unit; both writes share one request
                        // id so the validity check below covers them together.
                        requestInforList.Add(new WriteRequestInfo(requestIdForWrite, Parameter.GetSpecificParameter(DD4Parameter.DensityUnit))
                        { Value = new EnumValue(new EnumEntry(unitIndex, description)) });
                    }

                    // Async send request to device
                    var asyResult = Adaptor.DeviceDataAccess.BeginWrite(requestInforList, null, null, null);
                    // End device operation
                    var writeResponseInfos = Adaptor.DeviceDataAccess.EndWrite(asyResult).ToList();

                    // Any entry carrying the shared id with error info fails the whole write, so a
                    // partial success is still reported as an error.
                    if (CheckResponseErrorInfoUtility.IsValidResponse(requestIdForWrite, writeResponseInfos))
                    {
                        // Null error information with false marks success.
                        responseMessage = new WriteDensTempUnitDtmResponseMessage(null, false);
                    }
                    else
                    {
                        // A failed device response and an exception below both produce the same
                        // error response, with empty error text.
                        responseMessage = new WriteDensTempUnitDtmResponseMessage(new ErrorInformation("", ""), true);

                    }
                }
                catch (Exception ex)
                {
                    responseMessage = new WriteDensTempUnitDtmResponseMessage(new ErrorInformation("", ""), true);
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }
 
            }

            // If the type of request is not detected, then pass the request to the successor.
            else
            {
                // Chain of responsibility: a request of another type goes to the next handler, and
                // the end of the chain throws.
                if (Successor == null)
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }
                else
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }

            return responseMessage;
        }
    }
}
