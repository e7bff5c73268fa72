using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.DRS.DataTypes;

namespace Welbetor.IA.Dtm.DRS.BL.MessageHandlers
{
    using DRS = Welbetor.IA.DRS.Datatypes.DataTypes.DRSParameters;

    /// <summary>
    /// Tank Result Request Handler
    /// </summary>
    partial class TankResultsReadRequestHandler : DtmParameterAccessRequestHandler
    {
        #region Constructor

        public TankResultsReadRequestHandler(IFunctionAdaptor functionAdaptor)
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
            // Both a missing adaptor and a message of the wrong type return null rather than a
            // failed read response.
            if (functionAdaptor == null)
            {
                return null;
            }

            var message = requestMessage as TankResultsReadRequestMessage;

            if (message == null)
            {
                return null;
            }
            
            // Built outside the try, so an exception while creating the parameter list is not
            // caught here.
            var requests = PrepareRequestInfos(message.IsFromDevice);
            try
            {
                // isFromDevice picks the source: the device when true, the stored instance dataset
                // when false.
                var responseInfo = ProcessMessage(requests, message.IsFromDevice);
                return ParseResponceInfos(responseInfo);
            }
            catch
            {
                var response = new TankResultsReadResponseMessage() { IsSucceed = false };
                return response;
            }
        }
        #endregion Public Method

        #region Protected Method
        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <param name="requests">The read requests.</param>
        /// <param name="isFromDevice">Whether to read from the device.</param>
        /// <returns>Returns the response infos.</returns>
        protected virtual List<TransactionResponseInfo> ProcessMessage(List<ReadRequestInfo> requests, bool isFromDevice)
        {
            List<TransactionResponseInfo> responseInfo = null;
            if (isFromDevice)
            {
                var ar = this.functionAdaptor.DeviceDataAccess.BeginRead(requests, null, null, null);
                responseInfo = this.functionAdaptor.DeviceDataAccess.EndRead(ar) as List<TransactionResponseInfo>;
            }
            else
            {
                var ar = this.functionAdaptor.InstanceDataAccess.BeginRead(requests, null, null, null);
                responseInfo = this.functionAdaptor.InstanceDataAccess.EndRead(ar) as List<TransactionResponseInfo>;
            }
            
            return responseInfo;
        }

        /// <summary>
        /// Prepares the request infos.
        /// </summary>
        /// <returns>Returns the request infos.</returns>
        protected virtual List<ReadRequestInfo> PrepareRequestInfos(bool isFromDevice)
        {
            IEnumerable<ParameterData> parameters;
            if (isFromDevice)
            {
                // Null results with MaxNumOfPoints produces the full set of parameter IDs so one
                // read covers every possible point; the empty memo is only a placeholder for
                // building IDs.
                parameters = DRS.CreateTankResultsDeviceParameterDatas(
                    String.Empty, DRS.MaxNumOfPoints, null);
            }
            else
            {
                parameters = DRS.CreateTankResultsDatasetParameterDatas(
                    String.Empty, DRS.MaxNumOfPoints, null);
            }
            
            var requests = new List<ReadRequestInfo>();
            foreach (var parameter in parameters)
            {
                if (parameter == null)
                {
                    continue;
                }

                var request = new ReadRequestInfo(
                    Guid.NewGuid(),
                    new Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter(parameter.Parameter.ID, ""),
                    0,
                    DataAttributeType.Value);

                request.DataAttributeType = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataAttributeType.Value;
                requests.Add(request);
            }
            return requests;
        }

        #endregion Protected Method
        #endregion Method
    }
}
