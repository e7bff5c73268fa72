/*
 * Handles a write-advanced-coefficients request by sending one batch write that sets the entry
 * count, the set name, and every entry's temperature and four coefficients for the set chosen in
 * the request's SetInfo. ProcessDtmMessage stores the request in a field and CreateWriteRequest
 * then reads it, so the builder only works after that assignment. CreateSpecificWriteRequests
 * gives each entry five consecutive parameters. The switch picks the count parameter, the name
 * parameter and the starting block for each set number. Requests of other types go to the
 * successor handler.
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
    public sealed class WriteAdvancedCoefficientsRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Set on each ProcessDtmMessage call and read by CreateWriteRequest; it is null when the
        /// message was of another type.
        /// </summary>
        private WriteAdvancedCoefficientsDtmRequestMessage writeAdvancedCoefficients = null;

        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            WriteAdvancedCoefficientsDtmResponseMessage responseMsg = null;

            // The as-cast gives null for other message types, which sends them down the chain
            // instead of throwing here.
            writeAdvancedCoefficients = requestMessage as WriteAdvancedCoefficientsDtmRequestMessage;

            if (writeAdvancedCoefficients == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                // Thrown outside the try block, so the caller gets the exception rather than an
                // error response.
                throw new Fdt.FdtOperationFailedException("Failed to process request");
            }

            // A single id tags every write in the batch and lets IsValidResponse tie the responses
            // to this call.
            Guid requestId = Guid.NewGuid();

            try
            {
                List<WriteRequestInfo> requests = CreateWriteRequest(requestId);

                // EndWrite follows BeginWrite at once, so this call blocks until the whole batch
                // is answered, and the batch is then judged by a single IsValidResponse check.
                var writeAsyncResult = Adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
                var response = Adaptor.DeviceDataAccess.EndWrite(writeAsyncResult).ToList();

                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, response))
                {
                    responseMsg = new WriteAdvancedCoefficientsDtmResponseMessage(null, false);
                }
                else
                {
                    // The failure carries empty error text, so only the flag tells the caller that
                    // something went wrong.
                    responseMsg = new WriteAdvancedCoefficientsDtmResponseMessage(new ErrorInformation("", ""), true);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                // Unlike the log call, the response keeps only the message and drops the stack
                // trace.
                responseMsg = new WriteAdvancedCoefficientsDtmResponseMessage(new ErrorInformation(ex.Message, ""), true);
            }

            return responseMsg;
        }

        /// <summary>
        /// Builds the full batch for the set selected by SetInfo.SetNumber; any number other than 1
        /// to 4 matches no case and returns an empty list.
        /// </summary>
        private List<WriteRequestInfo> CreateWriteRequest(Guid requestId)
        {
            var requests = new List<WriteRequestInfo>();

            // Convert.ToUInt16 below throws OverflowException for counts above 65535, which
            // ProcessDtmMessage catches and turns into an error response.
            int count = writeAdvancedCoefficients.AdvancedDownload.AdvancedCoefficient.Count();
            SetInfoArgs setInfo = writeAdvancedCoefficients.AdvancedDownload.SetInfo;

            // Whichever case runs uses this one name value object.
            StringValue specificName = new StringValue(setInfo.SetName);

            switch (setInfo.SetNumber)
            {
                case 1:
                    {
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(13001)) { Value = new UIntValue(Convert.ToUInt16(count)) });
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(9020)) { Value = specificName });
                        // Each entry takes five parameters, so the start advances by 5: with three
                        // entries, set 1 writes 13010 to 13014, 13015 to 13019 and 13020 to 13024.
                        int startSet1 = 13010;
                        writeAdvancedCoefficients.AdvancedDownload.AdvancedCoefficient.ToList().ForEach(r =>
                        {
                            requests.AddRange(CreateSpecificWriteRequests(requestId, startSet1, r));
                            // The lambda updates the captured local, so the next entry starts
                            // where this one ended.
                            startSet1 = startSet1 + 5;
                        });
                        break;
                    }

                case 2:
                    {
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(23002)) { Value = new UIntValue(Convert.ToUInt16(count)) });
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(9021)) { Value = specificName });
                        // Set 2's block starts 50 after set 1's, at 13060, which leaves room for
                        // ten entries of five parameters each before the next set's start.
                        int startSet2 = 13060;
                        writeAdvancedCoefficients.AdvancedDownload.AdvancedCoefficient.ToList().ForEach(r =>
                        {
                            requests.AddRange(CreateSpecificWriteRequests(requestId, startSet2, r));
                            startSet2 = startSet2 + 5;
                        });
                        break;
                    }

                case 3:
                    {
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(33003)) { Value = new UIntValue(Convert.ToUInt16(count)) });
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(9022)) { Value = specificName });
                        // Set 3 follows the same layout from 13110, 50 after set 2.
                        int startSet3 = 13110;
                        writeAdvancedCoefficients.AdvancedDownload.AdvancedCoefficient.ToList().ForEach(r =>
                        {
                            requests.AddRange(CreateSpecificWriteRequests(requestId, startSet3, r));
                            startSet3 = startSet3 + 5;
                        });
                        break;
                    }

                case 4:
                    {
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(43004)) { Value = new UIntValue(Convert.ToUInt16(count)) });
                        requests.Add(new WriteRequestInfo(requestId, Parameter.GetSpecificParameter(9023)) { Value = specificName });
                        // Set 4 starts at 13160; entry k, counting from zero, begins at 13160 +
                        // 5k, so the second entry uses 13165 to 13169.
                        int startSet4 = 13160;
                        writeAdvancedCoefficients.AdvancedDownload.AdvancedCoefficient.ToList().ForEach(r =>
                        {
                            requests.AddRange(CreateSpecificWriteRequests(requestId, startSet4, r));
                            startSet4 = startSet4 + 5;
                        });
                        break;
                    }
            }

            return requests;
        }

        /// <summary>
        /// Returns five float writes at startParamNo through startParamNo + 4: temperature, then
        /// coefficients A, B, C and D, in that order.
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
