/*
 * Writes a block of UI parameters, given as one binary value, to the instance dataset only.
 * PrepareRequestInfos splits the binary value into parameter descriptors through DRSParameters and
 * makes a write request from each. ProcessMessage sends the batch with a Begin/End pair, and
 * ParseResponceInfos reduces the replies to one succeeded flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    using DRS = Welbetor.IA.DRS.Datatypes.DataTypes.DRSParameters;

    /// <summary>
    /// UI Parameters Write Handler
    /// </summary>
    class UIParametersWriteRequestHandler : DtmParameterAccessRequestHandler
    {
        #region Constructor

        public UIParametersWriteRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }
        #endregion Constructor

        #region Method
        #region Public Method

        /// <summary>
        /// Processes the request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>Returns the response message.</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Without an adaptor null is returned, not a failed response.
            if (functionAdaptor == null)
            {
                return null;
            }

            // Built outside the try, so an exception from the factory reaches the caller; a null
            // list goes on to ProcessMessage as it is.
            var requests = PrepareRequestInfos(requestMessage);          
            try
            {
                var responseInfo = ProcessMessage(requests);
                return ParseResponceInfos(responseInfo);
            }
            catch
            {
                // Exceptions while writing or parsing become IsSucceed = false instead of
                // propagating.
                var response = new UIParametersWriteResponseMessage() { IsSucceed = false };
                return response;
            }
        }
        #endregion Public Method

        #region Protected Method
        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <param name="requests">The write requests.</param>
        /// <returns>Returns the response infos.</returns>
        protected virtual List<TransactionResponseInfo> ProcessMessage(List<WriteRequestInfo> requests)
        {
            // There is no device path here; the as cast gives null for any other result type,
            // which counts as a failure below.
            var ar = this.functionAdaptor.InstanceDataAccess.BeginWrite(requests, null, null, null);
            return this.functionAdaptor.InstanceDataAccess.EndWrite(ar) as List<TransactionResponseInfo>;
        }
        /// <summary>
        /// Parse Response Infos
        /// </summary>
        /// <param name="responseInfos">Response Infos</param>
        /// <returns> Parse Responce Infos</returns>
        protected virtual AdvanceFunctionResponseMessage ParseResponceInfos(List<TransactionResponseInfo> responseInfos)
        {
            var response = new UIParametersWriteResponseMessage() { IsSucceed = false };

            // Null or empty replies stay failed; with 5 replies of which one has ErrorInfo,
            // results is 1 and the write fails.
            if (responseInfos != null && responseInfos.Count() > 0)
            {
                var results = responseInfos.Count(
                    p => p.ErrorInfo != null);
                response.IsSucceed = results == 0;
            }

            return response;
        }


        /// <summary>
        /// Prepares the request infos.
        /// </summary>
        /// <param name="requestMessage">The message.</param>
        /// <returns>Prepare request infos</returns>
        protected virtual List<WriteRequestInfo> PrepareRequestInfos(
            AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as UIParametersWriteRequestMessage;
            // Null is returned for a message of another type or one without a binary value, so no
            // requests are built.
            if (message == null || message.BinaryValue == null)
            {
                return null;
            }

            // Create parameter data
            var parameters = DRS.CreateTankUIParametersDatasetParameterDatas(
                message.BinaryValue);

            // Create requests
            var requests = new List<WriteRequestInfo>();
            // Null descriptors are skipped, so there can be fewer requests than descriptors.
            foreach (var parameter in parameters)
            {
                if (parameter == null)
                {
                    continue;
                }

                // Each request has a new Guid and the descriptor's id with an empty second
                // argument, and takes the descriptor's value as it is.
                var request = new WriteRequestInfo(
                   Guid.NewGuid(), 
                   new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter(parameter.Parameter.ID, ""));
                request.Value = parameter.Value;
                requests.Add(request);
            }

            return requests;
        }
        #endregion Protected Method
        #endregion Method
    }
}
