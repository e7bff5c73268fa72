using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fdt;

namespace Welbetor.IA.Dtm.Ofc.Functions.Hart.OfcDtmFunction
{
    using System.Reflection;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Ofc.Common.Utility;
    using Welbetor.IA.Ofc.Datatypes.Request;

    /// <summary>
    /// IYDtmFunction function for the device.
    /// </summary>
    public partial class OfcDtmFunction : IYDtmFunction
    {
        /// <summary>
        /// Function information
        /// </summary>
        private RequestInfoConfiguration requestParameters;

        /// <summary>
        /// The OFC handler manager
        /// </summary>
        private Ofc.Functions.MessageHandlers.OfcHandlerManager ofcHandlerManager;

        /// <summary>
        /// The function result
        /// </summary>
        private Func<FdtList<Fdt.Dtm.DtmResponseMessage>> funcResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfcDtmFunction" /> class.
        /// </summary>
        public OfcDtmFunction()
        {
            // The request definitions are loaded once per instance from the embedded resource and
            // shared with the adaptor created in Initialize.
            this.requestParameters = new RequestInfoConfiguration();
            this.requestParameters.RequestInfos = GetRequestParameters();
        }

        /// <summary>
        /// Function for the device to send a request for data access upto the device.
        /// </summary>
        /// <param name="requestMessages">Device request messages.</param>
        /// <param name="progress">Progress callback to notified progress/partial response.</param>
        /// <param name="callback">Asynchronous callback.</param>
        /// <param name="asyncState">Asynchronous state.</param>
        /// <returns>
        /// Asynchronous result, or null if there are no request messages.
        /// </returns>
        public IAsyncResult BeginSendMessages(FdtList<Fdt.Dtm.DtmRequestMessage> requestMessages, Fdt.ProgressCallback<FdtList<Fdt.Dtm.DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncResult result = null;
            // A null or empty batch starts no work and returns null, which EndSendMessages maps
            // back to a null response.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                // The delegate is kept in a field. EndSendMessages ends each result on the
                // delegate that started it, so a second BeginSendMessages before the first ends
                // does not affect the earlier result.
                this.funcResult = () =>
                {
                    var response = new FdtList<Fdt.Dtm.DtmResponseMessage>();
                    // Responses are added in request order, one per request, so the nth response
                    // matches the nth request.
                    foreach (Fdt.Dtm.DtmRequestMessage requestMessage in requestMessages)
                    {
                        // Every request in the batch must be an OfcDtmRequestMessage; any other
                        // DtmRequestMessage throws InvalidCastException inside the delegate, and
                        // the exception surfaces from EndSendMessages.
                        var dtmRequestMessage = (Ofc.Functions.Datatypes.Messages.OfcDtmRequestMessage)requestMessage;
                        // The handler manager is created only in Initialize, so Initialize must
                        // have run before any batch starts, or this line throws when the delegate
                        // runs in the background.
                        var ofcResponseMessage = this.ofcHandlerManager.LoadMessageHandler().ProcessDtmMessage(dtmRequestMessage.OfcRequestMessage);

                        // Load the response message
                        var dtmResponseMessage = new Ofc.Functions.Datatypes.Messages.OfcDtmResponseMessage(ofcResponseMessage);

                        // Add message to the response
                        response.Add(dtmResponseMessage);
                    }

                    return response;
                };
              
                // Call the delegate
                result = this.funcResult.BeginInvoke(callback, asyncState);
            }

            return result;
        }

        /// <summary>
        /// Ends SendMessages method and collect successful response messages.
        /// </summary>
        /// <param name="asyncResult">Asynchronous result.</param>
        /// <returns>Successful response messages.</returns>
        public FdtList<Fdt.Dtm.DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<Fdt.Dtm.DtmResponseMessage> response = null;
            // A null result means no batch was started, so there is nothing to end and null is
            // returned.
            if (asyncResult != null)
            {
                // EndInvoke blocks until the batch finishes and rethrows any exception raised
                // while processing a message.
                var startedFunc = (Func<FdtList<Fdt.Dtm.DtmResponseMessage>>)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate;
                response = startedFunc.EndInvoke(asyncResult);
            }

            return response;
        }

        /// <summary>
        /// The Cancel Send Messages method cancels a SendMessages.
        /// </summary>
        /// <param name="asyncResult">The AsyncResult object of SendMessages.</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // Cancelling is not supported. A started batch always runs to completion.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the Collection of function input parameter information.
        /// </summary>
        /// <returns>Collection of function input parameter information.</returns>
        public IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo> GetParameterInfoCollection()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initialize function adaptor.
        /// </summary>
        /// <param name="ifunctionAdaptor">Function adaptor.</param>
        public void Initialize(IFunctionAdaptor ifunctionAdaptor)
        {
            // Each call replaces the handler manager, so later batches use the most recently
            // supplied function adaptor.
            this.ofcHandlerManager = new Functions.MessageHandlers.OfcHandlerManager(new OfcFunctionAdaptor(ifunctionAdaptor, this.requestParameters));
        }

        #region private methods

        /// <summary>
        /// Gets the request parameters. The information of the Request is taken from the embedded request parameters resource.
        /// </summary>
        /// <returns>List of Request Information</returns>
        private static IEnumerable<RequestInfo> GetRequestParameters()
        {
            // Get the Request/Response instructions from embedded resource
            Stream memStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Welbetor.IA.Dtm.Ofc.Functions.Resources.HartRequestParameters.xml");
            // The stream comes from the manifest resource; if the resource name does not match an
            // embedded file, it is null and deserialization fails in the constructor.
            var requestInfoConfig = SerializationUtil.DeserializeDataContractFromFile<RequestInfoConfiguration>(memStream);
            return requestInfoConfig.RequestInfos;
        }

        /// <summary>
        /// OfcFunctionAdaptor for the OfcHandlerManager 
        /// </summary>
        private class OfcFunctionAdaptor : Functions.MessageHandlers.IOfcFunctionAdaptor
        {
            /// <summary>
            /// The function adaptor from DTM FW
            /// </summary>
            private IFunctionAdaptor functionAdaptor;

            /// <summary>
            /// The request parameters
            /// </summary>
            private RequestInfoConfiguration requestParameters;

            /// <summary>
            /// Initializes a new instance of the <see cref="OfcFunctionAdaptor"/> class.
            /// </summary>
            /// <param name="functionAdaptor">The function adaptor.</param>
            /// <param name="requestParameters">The request parameters.</param>
            public OfcFunctionAdaptor(IFunctionAdaptor functionAdaptor, RequestInfoConfiguration requestParameters)
            {
                this.functionAdaptor = functionAdaptor;
                this.requestParameters = requestParameters;
            }

            /// <summary>
            /// Begin Read (Pass through)
            /// </summary>
            /// <param name="readRequests">The read requests.</param>
            /// <param name="progress">The progress.</param>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the asynchronous.</param>
            /// <returns>
            /// result
            /// </returns>
            public IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo> BeginRead(
                IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo> readRequests,
                Fdt.ProgressCallback<IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo>> progress = null,
                AsyncCallback callback = null,
                object asyncState = null)
            {
                // Despite the name, this blocks: EndRead is called straight after BeginRead, so
                // the caller receives completed responses and the callback may also fire.
                var asyncResultRead = this.functionAdaptor.DeviceDataAccess.BeginRead(readRequests, progress, callback, asyncState);
                return this.functionAdaptor.DeviceDataAccess.EndRead(asyncResultRead);
            }

            /// <summary>
            /// Begin Write (Pass through)
            /// </summary>
            /// <param name="writeRequests">The write requests.</param>
            /// <param name="progress">The progress.</param>
            /// <param name="callback">The callback.</param>
            /// <param name="asyncState">State of the asynchronous.</param>
            /// <returns>
            /// result
            /// </returns>
            public IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo> BeginWrite(
                IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo> writeRequests,
                Fdt.ProgressCallback<IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.TransactionResponseInfo>> progress = null,
                AsyncCallback callback = null,
                object asyncState = null)
            {
                // Like BeginRead, this waits on EndWrite before returning, so the write is
                // finished when the method returns.
                var asyncResultWrite = this.functionAdaptor.DeviceDataAccess.BeginWrite(writeRequests, progress, callback, asyncState);
                return this.functionAdaptor.DeviceDataAccess.EndWrite(asyncResultWrite);
            }

            /// <summary>
            /// Function of conversion from OfcRequestInstruction to ReadRequestInfo (COLLECTED from Resource file)
            /// </summary>
            /// <param name="requestId">Request Ids string</param>
            /// <returns>
            /// ReadRequestInfo
            /// </returns>
            public IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo> GetReadRequestInfo(string requestId)
            {
                // The request id must exist in the loaded definitions, and every parameter must be
                // a ReadRequestInfo; Cast is lazy, so a wrong type only throws when the result is
                // enumerated.
                return this.requestParameters.GetSpecificRequestInfo(requestId).Parameters.Cast<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ReadRequestInfo>();
            }

            /// <summary>
            /// Function of conversion from OfcRequestInstruction to WriteRequestInfo (COLLECTED from Resource file)
            /// </summary>
            /// <param name="requestId">Request Ids string</param>
            /// <returns>
            /// WriteRequestInfo
            /// </returns>
            public IEnumerable<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo> GetWriteRequestInfo(string requestId)
            {
                // Every parameter for this id must be a WriteRequestInfo; the cast is checked
                // lazily on enumeration.
                return this.requestParameters.GetSpecificRequestInfo(requestId).Parameters.Cast<Welbetor.IA.Dtm.AdvanceFunction.DataTypes.WriteRequestInfo>();
            }
        }

        #endregion private methods
    }
}
