/*
 * Reports whether concentration density set 1, 2, 3 or 4 exists on the device. ProcessDtmMessage
 * forwards other message types to its successor. For its own type it reads the single parameter
 * that GetReadRequestInfo picks for the set number. The set counts as existing when that float
 * value is neither NaN nor zero. Results that fail validation, an empty result, a first result
 * with another id, or any exception all leave the response null, so callers must handle a null
 * return.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Linq;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Class that handles request instances of <see cref="ReadCoefficientDtmRequestMessage"/>
    /// </summary>
    public class ReadAdvancedCoefficientsRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Dtms the process message.
        /// </summary>
        /// <param name="requestMessage">Request message</param>
        /// <returns></returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // This stays null unless a matching read result is decoded below.
            ReadCoefficientDtmResponseMessage response = null;

            ReadCoefficientDtmRequestMessage readCoefferequest = requestMessage as ReadCoefficientDtmRequestMessage;
            //Check next hadler if the request is not this handle's
            if (null == readCoefferequest)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }
            }

            // The id tags the read item so that the reply can be checked against this request.
            Guid requestId = Guid.NewGuid();
            
            try
            {
                //Get read request information
                var readRequests = GetReadRequestInfo(readCoefferequest.SetNumber, requestId);

                //Begin read values from field device
                var transaction = ((Welbetor.IA.Dtm.AdvanceFunction.Interface.IDataAccess)this.Adaptor.DeviceDataAccess).BeginRead(readRequests, null, null, null);
                // BeginRead is followed at once by EndRead, so the read completes within this
                // call, and its results are materialised once.
                var readResults = ((Welbetor.IA.Dtm.AdvanceFunction.Interface.IDataAccess)this.Adaptor.DeviceDataAccess).EndRead(transaction).ToList();

                //Check response information
                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, readResults))
                {
                    // An empty result list returns null.
                    if (readResults == null || readResults.Count<TransactionResponseInfo>() <= 0)
                    {
                        return response;
                    }

                    // Cast throws InvalidCastException if any result is not a ReadResponseInfo.
                    // The exception is caught below, and null is returned.
                    var readResponse = readResults.Cast<ReadResponseInfo>().ToList();

                    // Only the first result is inspected, and it must carry this call's id.
                    if (null != readResponse && readResponse.Count > 0 && readResponse[0].ID == requestId)
                    {
                        bool isExistedDensitySet = false;
                        // If the data value is not a FloatValue, `as` yields null and reading
                        // Value throws a NullReferenceException, which is logged below.
                        float coefficientA = ((DataValue<float>)(readResponse[0].DataValue as FloatValue)).Value;

                        //Return status that this set number is existed
                        if (!float.IsNaN(coefficientA) && coefficientA != 0.0f)
                        {
                            // For example, a value of 0.0f or NaN gives false, while 1.5f gives
                            // true.
                            isExistedDensitySet = true;
                        }

                        response = new ReadCoefficientDtmResponseMessage(isExistedDensitySet, false, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged. No error response is built, so the method returns
                // null.
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return response;
        }

        /// <summary>
        /// This method is used get read request information from parameter info
        /// </summary>
        /// <param name="setNumber"> Set number </param>
        /// <param name="requestId"> Request id </param>
        /// <returns> List of ReadRequestInfo instance </returns>
        private List<ReadRequestInfo> GetReadRequestInfo(int setNumber, Guid requestId)
        {
            var readRequest = new List<ReadRequestInfo>();
            // Each set maps to one parameter, 50 apart: set 1 reads 13011, set 2 reads 13061, set
            // 3 reads 13111 and set 4 reads 13161. Any other set number, including 0, returns an
            // empty list, which is still passed to BeginRead.
            switch (setNumber)
            {
                case 1:
                    readRequest.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(13011), 0, DataAttributeType.Value));
                    break;
                case 2:
                    readRequest.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(13061), 0, DataAttributeType.Value));
                    break;
                case 3:
                    readRequest.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(13111), 0, DataAttributeType.Value));
                    break;
                case 4:
                    readRequest.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(13161), 0, DataAttributeType.Value));
                    break;
            }

            return readRequest;
        }
    }
}
