/*
 * Handles a write-advanced-coefficients request by writing each coefficient entry to the device in
 * two steps: first an enum write to parameter 13009 built from the entry's ID, then five float
 * values to parameters 13010 through 13014. Requests of other types are handed to the successor
 * handler. Each write calls BeginWrite and then EndWrite at once, so it blocks until the device
 * answers. Any failed or empty response marks the whole request as failed, but the remaining
 * entries are still written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    public sealed class RCCT3WriteAdvancedCoefficientsRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Holds the cast request from the latest ProcessDtmMessage call; it is null when the
        /// message was of another type.
        /// </summary>
        private WriteAdvancedCoefficientsDtmRequestMessage writeAdvancedCoefficients = null;

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {

            WriteAdvancedCoefficientsDtmResponseMessage responseMsg = null;

            // The as-cast gives null for other message types rather than throwing, which is what
            // routes them down the chain.
            writeAdvancedCoefficients = requestMessage as WriteAdvancedCoefficientsDtmRequestMessage;

            if (writeAdvancedCoefficients == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                // This throw sits outside the try block, so it reaches the caller instead of
                // becoming an error response.
                throw new Fdt.FdtOperationFailedException("Failed to process request");
            }
            {
                // One id tags every write in this call and is passed to IsValidResponse to match
                // the responses to it.
                Guid requestId = Guid.NewGuid();

                try
                {
                    var hasError = false;
                    // Entries are processed in order and hasError is only ever set to true, so one
                    // bad entry fails the whole result even if the others succeed.
                    writeAdvancedCoefficients.AdvancedDownload.AdvancedCoefficient.ToList().ForEach(r =>
                    {
                        List<WriteRequestInfo> temperatureCreate = new List<WriteRequestInfo>();
                        // The enum entry's value is the ID minus one and its label is the ID as
                        // text; for an ID of 3 this writes value 2 labelled "3".
                        temperatureCreate.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(13009)) { Value = new EnumValue(new Fdt.Datatypes.EnumEntry((uint)(r.ID.ID - 1), r.ID.ID.ToString())) });
                        var writeAsyncResult = Adaptor.DeviceDataAccess.BeginWrite(temperatureCreate, null, null, null);
                        // A failed selection skips the value write for this entry.
                        var response = Adaptor.DeviceDataAccess.EndWrite(writeAsyncResult).ToList();
                        if (response.Count == 0 || !CheckResponseErrorInfoUtility.IsValidResponse(requestId, response))
                        {
                            hasError = true;
                            // This return leaves only the lambda for the current entry; ForEach
                            // moves on to the next one.
                            return;
                        }

                        List<WriteRequestInfo> requests = new List<WriteRequestInfo>();
                        // The start number is fixed, so every entry writes to the same parameters
                        // 13010 to 13014, right after its own write to 13009.
                        var startSet1 = 13010;
                        requests.AddRange(CreateSpecificWriteRequests(requestId, startSet1, r));
                        var writeAsync = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
                        var responseData = Adaptor.DeviceDataAccess.EndWrite(writeAsync).ToList();

                        // A null or empty response counts as failure, as does one that
                        // IsValidResponse rejects.
                        if (responseData != null && responseData.Count > 0)
                        {
                            if (!CheckResponseErrorInfoUtility.IsValidResponse(requestId, responseData))
                            {
                                hasError = true;
                                return;
                            }
                        }
                        else
                        {
                            hasError = true;
                        }

                    });

                    if (!hasError)
                    {
                        responseMsg = new WriteAdvancedCoefficientsDtmResponseMessage(null, false);
                    }
                    else
                    {
                        // The failure carries an ErrorInformation with empty text, so the caller
                        // gets only the error flag and no reason.
                        responseMsg = new WriteAdvancedCoefficientsDtmResponseMessage(new ErrorInformation("", ""), true);
                    }
                }
                catch (Exception ex)
                {
                    // An exception from any write, even after earlier entries succeeded, ends the
                    // loop and becomes an error response with the exception's message and stack
                    // trace.
                    LoggerUtility.Log(ex.ToString(), ex.StackTrace);
                    responseMsg = new WriteAdvancedCoefficientsDtmResponseMessage(new ErrorInformation(ex.Message, ex.StackTrace), true);
                }
            }

            return responseMsg;
        }

        /// <summary>
        /// Builds five float writes at consecutive parameter numbers from startParamNo:
        /// temperature, then coefficients A, B, C and D; with 13010 they land on 13010 to 13014.
        /// </summary>
        private List<WriteRequestInfo> CreateSpecificWriteRequests(Guid requestId, int startParamNo, AdvancedCoefficientArgs args)
        {
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>() 
            {
                new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(startParamNo)) { Value = new FloatValue(args.ID.TemperatureValue) },
                new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(startParamNo + 1)) { Value = new FloatValue(args.CoefficientA) },
                new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(startParamNo + 2)) { Value = new FloatValue(args.CoefficientB) },
                new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(startParamNo + 3)) { Value = new FloatValue(args.CoefficientC) },
                new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(startParamNo + 4)) { Value = new FloatValue(args.CoefficientD) }
            };

            return requests;
        }

    }
}
