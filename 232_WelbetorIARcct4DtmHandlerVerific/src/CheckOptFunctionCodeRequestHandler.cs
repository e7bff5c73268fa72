namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Rcct.Common;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
    using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
    using Welbetor.IA.Rcct4.Dtm.Handler;

    /// <summary>
    /// Being is a class of check optional function code request handler
    /// </summary>
    public sealed class CheckOptFunctionCodeRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Optional function code of the device (bit array, one bit per optional function).
        /// </summary>
        private const int OptionalFunctionCodeId = 7002023;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckOptFunctionCodeRequestHandler"/> class
        /// </summary>
        public CheckOptFunctionCodeRequestHandler()
        {
        }

        /// <summary>
        /// Reads the optional function code; the tube health check counts as enabled when an
        /// optional function bit is set. A failed read gives an error response.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            if (!(requestMessage is CheckOptFunctionCodeRequestMessage))
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            try
            {
                var requestId = Guid.NewGuid();
                var requests = new List<ReadRequestInfo>() { new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(OptionalFunctionCodeId), 0, DataAttributeType.Value) };
                var asyncResult = Adaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                var responses = Adaptor.DeviceDataAccess.EndRead(asyncResult).ToList();
                bool hasCommunicationError;
                if (ResponseExtentsions.CheckResponseErrorInfo(responses, out hasCommunicationError))
                {
                    var bits = responses.Cast<ReadResponseInfo>().First().DataValue.Value as BitArray;
                    bool isTuhcEnabled = bits != null && bits.Cast<bool>().Any(b => b);
                    return new CheckOptFunctionCodeResponseMessage(isTuhcEnabled);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return new CheckOptFunctionCodeResponseMessage(false, true, null);
        }
    }
}
