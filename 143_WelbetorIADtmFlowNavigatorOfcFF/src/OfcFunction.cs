/*
 * Runs host requests for the flow-navigator OFC function through a handler chain on a background
 * delegate call. The constructor loads parameter and request descriptions from XML resources
 * embedded in this assembly. Initialize then wraps the host adaptor and the request descriptions
 * in the nested OfcFunctionAdaptor and builds an OfcHandlerManager from it. BeginSendMessages
 * starts a delegate that unwraps each OfcDtmRequestMessage, lets the manager's entry handler
 * answer it and wraps the answer, and EndSendMessages collects that list. Initialize must run
 * before any send starts, because the worker reads the handler manager.
 */
using System;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
using System.Reflection;
using Welbetor.IA.Ofc.Datatypes.Request;
using Welbetor.IA.Ofc.Common.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using System.Collections.Generic;
using Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    /// <summary>
    /// Implementation for OFC function exposed to host
    /// </summary>
    public class OfcFunction : IYDtmFunction
    {
        #region Private Members

        private IFunctionAdaptor ifunctionAdaptor;
        /// <summary>
        /// Built in the constructor from the embedded FFParameters resource and returned by
        /// GetParameterInfoCollection.
        /// </summary>
        private ParameterConfiguration parameters;
        /// <summary>
        /// Request descriptions looked up by id through OfcFunctionAdaptor; RequestInfos stays null
        /// when the resource cannot be deserialized.
        /// </summary>
        private RequestInfoConfiguration requestParameters;
        /// <summary>
        /// Null until Initialize runs; the send worker dereferences it.
        /// </summary>
        private OfcHandlerManager ofcHandlerManager;
        private Func<FdtList<DtmResponseMessage>> funcResult;
        /// <summary>
        /// Assigned first in the constructor, since both resource loaders read from it.
        /// </summary>
        private Assembly parameterAssembly;

        #endregion Private Members

        #region Constructor

        public OfcFunction()
        {
            //This initializes the parameter infos to be requested
            parameterAssembly = Assembly.GetExecutingAssembly();

            parameters = new ParameterConfiguration();
            parameters.Parameters = GetParameters();

            requestParameters = new RequestInfoConfiguration();
            requestParameters.RequestInfos = GetRequestParameters();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Starts an asynchronous request
        /// </summary>
        /// <param name="requestMessages"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        /// <param name="progress">Not Implemented</param> 
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // Stays null when the request list is null or empty, so nothing is started and
            // callback is never invoked.
            IAsyncResult result = null;
            // Created once per call and filled by the worker; EndInvoke hands back this same list.
            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();

            if (requestMessages != null && requestMessages.Count > 0)
            {
                // The delegate is kept in a field. EndSendMessages calls EndInvoke on the
                // delegate instance that started the call, read from its result.
                this.funcResult =
                () =>
                {
                    // The foreach casts each element to OfcDtmRequestMessage, so any other type
                    // throws InvalidCastException in the worker, which EndSendMessages rethrows.
                    foreach (OfcDtmRequestMessage requestMessage in requestMessages)
                    {
                        // All requests go to the same entry handler, one after another in list
                        // order.
                        var responseMessage = this.ofcHandlerManager.GetMessageHandler().ProcessDtmMessage(requestMessage.OfcRequestMessage);
                        var dtmResponseMessage = new OfcDtmResponseMessage(responseMessage);
                        response.Add(dtmResponseMessage);
                    }
                    return response;
                };

                // BeginInvoke runs the lambda on a thread-pool thread and calls callback with
                // asyncState when it finishes.
                result = this.funcResult.BeginInvoke(callback, asyncState);
            }

            return result;
        }

        /// <summary>
        /// Cancels the currently processed asynchronous request
        /// </summary>
        /// <param name="asyncResult"></param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Ends an asynchronous function request
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns>An FDT list containing the collection of DTM response messages</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // Takes only an IAsyncResult from BeginSendMessages: it is cast to the remoting
            // AsyncResult to reach the delegate, and EndInvoke blocks until the worker has
            // finished.
            FdtList<DtmResponseMessage> dtmResponseMessages = null;
            try
            {
                // Any exception from the worker surfaces here and is passed on to the caller.
                dtmResponseMessages = ((Func<FdtList<DtmResponseMessage>>)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }
            catch (Exception ex)
            { throw; }
            return dtmResponseMessages;
        }

        /// <summary>
        /// Initializes the function
        /// </summary>
        /// <param name="ifunctionAdaptor">Provides access to FDT interfaces</param>
        /// <remarks>IFunctionAdaptor.RootLogger must be used for host logging</remarks>
        public void Initialize(IFunctionAdaptor ifunctionAdaptor)
        {
            this.ifunctionAdaptor = ifunctionAdaptor;
            // The adaptor gets the request descriptions loaded in the constructor; calling
            // Initialize again replaces the manager and its handler chain.
            this.ofcHandlerManager = new OfcHandlerManager(new OfcFunctionAdaptor(ifunctionAdaptor, requestParameters));
        }

        #endregion Public Methods

        #region Interface Methods

        /// <summary>
        /// Gets parameter info collection item where each item describes the parameter's display name, access mode, data type, and default value
        /// </summary>
        /// <returns>collection of parameter info</returns>
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return this.parameters.Parameters;
        }

        #endregion Interface Methods

        #region Private Methods

        private IEnumerable<ParameterInfo> GetParameters()
        {
            // GetManifestResourceStream returns null when no embedded resource has exactly this
            // name.
            var parameterInfoResource = parameterAssembly.GetManifestResourceStream("Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.Resources.FFParameters.xml");

            // No try block here, so any exception from deserializing the parameters propagates out
            // of the constructor.
            return SerializationUtil.DeserializeDataContractFromFile<ParameterConfiguration>(parameterInfoResource).Parameters;
        }

        private IEnumerable<RequestInfo> GetRequestParameters()
        {
            var requestParameterInfoResource = parameterAssembly.GetManifestResourceStream("Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.Resources.FFRequestParameters.xml");
            IEnumerable<RequestInfo> requestParameters = null;

            // Any deserialization failure is swallowed and null is returned.
            try
            {
                requestParameters = SerializationUtil.DeserializeDataContractFromFile<RequestInfoConfiguration>(requestParameterInfoResource).RequestInfos;
            }
            catch (Exception ex)
            {
            }
            return requestParameters;
        }

        #endregion Private Methods
       
        #region Inner Class

        /// <summary>
        /// Bridges the handlers to the host: device reads and writes go through the host's
        /// DeviceDataAccess, and request ids are resolved against the request configuration.
        /// </summary>
        private class OfcFunctionAdaptor : IOfcFunctionAdaptor
        {
            private IFunctionAdaptor functionAdaptor;
            private RequestInfoConfiguration requestParameters;

            public OfcFunctionAdaptor(IFunctionAdaptor functionAdaptor, RequestInfoConfiguration requestParameters)
            {
                this.functionAdaptor = functionAdaptor;
                this.requestParameters = requestParameters;
            }

            /// <summary>
            /// Completes synchronously: EndRead is called directly on the result of BeginRead, so
            /// the caller blocks until the device answers and gets the responses back.
            /// </summary>
            public IEnumerable<TransactionResponseInfo> BeginRead(IEnumerable<ReadRequestInfo> readRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
            {
                return this.functionAdaptor.DeviceDataAccess.EndRead(this.functionAdaptor.DeviceDataAccess.BeginRead(readRequests, progress, callback, asyncState));
            }

            /// <summary>
            /// Same blocking pattern as BeginRead, for writes.
            /// </summary>
            public IEnumerable<TransactionResponseInfo> BeginWrite(IEnumerable<WriteRequestInfo> writeRequests, ProgressCallback<IEnumerable<TransactionResponseInfo>> progress, AsyncCallback callback, object asyncState)
            {
                return this.functionAdaptor.DeviceDataAccess.EndWrite(this.functionAdaptor.DeviceDataAccess.BeginWrite(writeRequests, progress, callback, asyncState));
            }

            /// <summary>
            /// Cast is deferred, so a parameter that is not a ReadRequestInfo throws only when the
            /// result is enumerated.
            /// </summary>
            public IEnumerable<ReadRequestInfo> GetReadRequestInfo(string requestId)
            {
                return this.requestParameters.GetSpecificRequestInfo(requestId).Parameters.Cast<ReadRequestInfo>();
            }

            /// <summary>
            /// Same lookup as GetReadRequestInfo, with each parameter cast to WriteRequestInfo.
            /// </summary>
            public IEnumerable<WriteRequestInfo> GetWriteRequestInfo(string requestId)
            {
                return this.requestParameters.GetSpecificRequestInfo(requestId).Parameters.Cast<WriteRequestInfo>();
            }
        }

        #endregion Inner Classes
    }
}
