/*
 * Saves a tank result set, optionally to the device first and then to the instance dataset. For
 * each target, the memo, point count and points go through a DRSParameters factory and become one
 * write request per parameter. The requests are written with a Begin/End pair on the matching data
 * access, and ParseResponceInfos reduces the replies to one succeeded flag. The dataset is written
 * only after the device accepted the results, or when no device write was asked for.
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
    /// Tank Results Write Request Handler
    /// </summary>
    class TankResultsWriteRequestHandler : DtmParameterAccessRequestHandler
    {
        #region Constructor

        public TankResultsWriteRequestHandler(IFunctionAdaptor functionAdaptor)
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
        /// <returns>The response message.</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Without an adaptor null is returned, not a failed response.
            if (functionAdaptor == null)
            {
                return null;
            }

            try
            {
                // A request of another type leaves message null, so reading IsWriteToDevice throws
                // and the catch returns a failed response.
                var message = requestMessage as TankResultsWriteRequestMessage;
                AdvanceFunctionResponseMessage response = null;


                // Write To Device
                if (message.IsWriteToDevice)
                {
                    response = WriteToDevice(requestMessage);
                    var result = response as TankResultsWriteResponseMessage;

                    // If failed to write to device, directionly return
                    if (result.IsSucceed == false)
                    {
                        return response;
                    }
                }

                // Write to Dataset
                response = WriteToDataset(requestMessage);
                // After a device write this returns only the dataset result, which is reached only
                // if the device write succeeded, so success here means both writes succeeded.
                return response;
            }
            catch
            {
                // Any exception while building, sending or parsing either write gives IsSucceed =
                // false.
                var  response = new TankResultsWriteResponseMessage() { IsSucceed = false };
                return response;
            }
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Processes the write message.
        /// </summary>
        /// <param name="requestMessage">The message.</param>
        /// <returns>Returns the response message.</returns>
        private AdvanceFunctionResponseMessage WriteToDataset(AdvanceFunctionRequestMessage requestMessage)
        {
            // Create File save data
            var requestInfo = requestMessage as TankResultsWriteRequestMessage;
            // The dataset form uses its own factory, the one whose stored raw bytes the read
            // handler decodes, rather than the device form.
            var parameters = DRS.CreateTankResultsDatasetParameterDatas(
                requestInfo.TankMemo, requestInfo.NumOfPoints, requestInfo.Results);

            // Prepare Request Infos
            var requests = PrepareRequestInfos(parameters);
            var ar = this.functionAdaptor.InstanceDataAccess.BeginWrite(requests, null, null, null);
            var result = this.functionAdaptor.InstanceDataAccess.EndWrite(ar) as List<TransactionResponseInfo>;

            return ParseResponceInfos(result);
        }

        /// <summary>
        /// Processes the write message.
        /// </summary>
        /// <param name="requestMessage">The message.</param>
        /// <returns>Returns the response message.</returns>
        private AdvanceFunctionResponseMessage WriteToDevice(AdvanceFunctionRequestMessage requestMessage)
        {
            // Create Device save data
            var requestInfo = requestMessage as TankResultsWriteRequestMessage;
            var parameters = DRS.CreateTankResultsDeviceParameterDatas(
                requestInfo.TankMemo, requestInfo.NumOfPoints, requestInfo.Results);

            // Prepare Request Infos
            var requests = PrepareRequestInfos(parameters);
            // The device write sends the same request shape as the dataset write; only the factory
            // and the data access differ, and the as cast gives null for any other result type.
            var ar = this.functionAdaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);
            var result = this.functionAdaptor.DeviceDataAccess.EndWrite(ar) as List<TransactionResponseInfo>;

            return ParseResponceInfos(result);
        }

        /// <summary>
        /// Parse Response Infos
        /// </summary>
        /// <param name="responseInfos">Response Infos</param>
        /// <returns> Operation Succ or Not</returns>
        protected virtual AdvanceFunctionResponseMessage ParseResponceInfos(List<TransactionResponseInfo> responseInfos)
        {
            var response = new TankResultsWriteResponseMessage() { IsSucceed = false };

            // Null or empty replies stay failed, so writing zero parameters never counts as
            // success; with 12 replies and one ErrorInfo the whole write fails.
            if (responseInfos != null && responseInfos.Count() > 0)
            {
                response.IsSucceed = responseInfos.Count(
                    p => p.ErrorInfo != null) == 0;
            }
            
            return response;
        }

        /// <summary>
        /// Prepares the request infos.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Return the request info.</returns>
        protected virtual List<WriteRequestInfo> PrepareRequestInfos(
            IEnumerable<ParameterData> parameters)
        {
            // Null descriptors are skipped, so there can be fewer requests than descriptors.
            var requests = new List<WriteRequestInfo>();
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
                  new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter(parameter.Parameter.ID, string.Empty));
                request.Value = parameter.Value;
                requests.Add(request);
            }
            return requests;
        }
        #endregion Private Method
        #endregion Method
    }
}
