namespace Welbetor.IA.Rcct4.Dtm.Function.DownloadParameters
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;
    using Fdt;
    using Fdt.Dtm;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common.Utilities;
    using Welbetor.IA.Rcct4.Dtm.Handler;
    using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
    using Welbetor.IA.Rcct4.Dtm.Parameters;
    /// <summary>
    /// Base abstract class with a hidden constructor, as
    /// the interface is only supposed to be loaded by the FdtInstance.
    /// Different function "views" may derive from this class and only implement the 
    /// function specific parameters 
    /// </summary>
    public abstract class DownloadSensorParametersDtmFunctionBase : IYDtmFunction
    {
        #region Protected variables
        /// <summary>
        /// The functionAdaptor is our pipe into fdt, it provides access to the required FdtComponents 
        /// and should hide as much SystemDependencies as possible from the outside world
        /// </summary>
        protected IFunctionAdaptor functionAdaptor;
        /// <summary>
        /// Holds the delegate of the most recent BeginSendMessages call. A second
        /// BeginSendMessages before the first has ended replaces it.
        /// </summary>
        protected Func<FdtList<DtmResponseMessage>> funcResult;
        #endregion
        /// <summary>
        /// Gets the handler that processes the request messages of this function.
        /// </summary>
        public abstract DtmRequestHandler RequestHandler { get; }
        
        /// <summary>
        /// Gets the parameter configuration used to create the request handler.
        /// </summary>
        /// <returns></returns>
        protected abstract RcctConfigParametersConfiguration GetParameters();
        #region Implementation of the IYDtmFunction
        /// <summary>  
        /// The fdt client calls this method to process a message with this function.  
        /// In case that the fdt client wants to process multiple messages it calls 
        /// this method multiple times  
        /// </summary>  
        /// <param name="requestMessages">The message that should be processed by this function</param>  
        /// <param name="progress">Fdt progress callback to report progress</param>
        /// <param name="callback">not used</param>
        /// <param name="asyncState">not used</param> 
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // A new response list is made on every call. The lambda captures it, so each
            // invocation fills only its own list.
            var response = new FdtList<DtmResponseMessage>();
            IAsyncResult ret = null;
            // A null or empty request list starts no work and returns a null IAsyncResult.
            // EndSendMessages then turns that null into a null result.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                // Processing runs on a thread-pool thread through the delegate's BeginInvoke. Both
                // the handler and any exception it throws surface only when EndInvoke is called.
                funcResult = () =>
                                  {
                                      foreach (DtmRequestMessage requestMessage in requestMessages)
                                      {
                                          // This is a hard cast, so a request that is not an
                                          // AdvancedFunctionDtmRequestMessage throws
                                          // InvalidCastException. That exception comes back out of
                                          // EndSendMessages.
                                          var m = (AdvancedFunctionDtmRequestMessage)requestMessage;
                                          // The handler is created lazily on first use, so the
                                          // embedded configuration is loaded on the worker thread.
                                          // Two concurrent calls can each create a handler.
                                          AdvancedFunctionDtmResponseMessage r = RequestHandler.ProcessDtmMessage(m);
                                          // Responses are added in request order, one per request.
                                          // A failure partway stops the loop, and the partial list
                                          // is not returned.
                                          response.Add(r);
                                      }

                                      return response;
                                  };

                // The host's callback and asyncState are passed on, so the callback is invoked
                // when the batch completes.
                ret = funcResult.BeginInvoke(callback, asyncState);
            }

            return ret;
        }
        /// <summary>
        /// Cancels the message processing. 
        /// </summary>
        /// <param name="asyncResult">The result of BeginSendMessages. It is possible to cancel the 
        /// message processing, espacially if message processing is handled asynchronously.  
        /// If the function object does not support that, a NotImplementedException is thrown</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            // Cancellation is not supported. Any call throws, even for a finished or null result.
            throw new NotImplementedException();
        }
        /// <summary>  
        /// After processing the method returns the generated responses
        /// or null in case of an cancel.
        /// If there was an exception in the processing, the method must throw this exception!  
        /// </summary>  
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // Null is returned when asyncResult is null, which matches the empty-request case of
            // BeginSendMessages.
            FdtList<DtmResponseMessage> result = null;

            if (asyncResult != null)
            {
                // EndInvoke blocks until processing finishes and rethrows any exception raised in
                // the handler loop. It runs on the delegate that started the result.
                result = ((Func<FdtList<DtmResponseMessage>>)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }

            return result;
        }
        /// <summary>  
        /// Method to get a description of this function's parameters 
        /// </summary>  
        /// <returns>  
        /// Collection of FunctionParameting with all required descriptions 
        /// </returns>  
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            // This always throws, so hosts must not rely on parameter descriptions from this
            // function.
            throw new NotImplementedException();
        }
        /// <summary>  
        /// This method gets called by the framework as the function's object is fully initialized 
        /// </summary>  
        /// <param name="functionComponent">  
        /// Pointer to the managed version of the unmanaged FunctionAdaptor.  
        /// This interface provides information about the function.  
        /// </param>  
        public void Initialize(IFunctionAdaptor functionComponent)
        {
            // The adaptor is only stored here. The handler reads it later, so Initialize must run
            // before the first request is processed.
            this.functionAdaptor = functionComponent;
        }
        #endregion
    }
    /// <summary>
    /// One of the main functions need not know the FunctionViews and all the 
    /// functionality, only the function id - so the list produces a second 
    /// implementation of the interface (derived from the DownloadSensorParametersDtmFunctionBase)
    /// which only implements the request handler and its parameters.
    /// </summary>
    public class DownloadSensorParametersDtmFunction :DownloadSensorParametersDtmFunctionBase
    {
        /// <summary>
        /// The lazily created request handler.
        /// </summary>
        protected DtmRequestHandler requestHandler;
        /// <summary>
        /// Loads the parameter configuration from the embedded resource.
        /// </summary>
        /// <returns></returns>
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            var configuration = new RcctConfigParametersConfiguration();
            try
            {
                // The resource name is the namespace of RcctConfigParametersConfiguration followed
                // by this file name. The XML must be embedded under exactly that name in the
                // assembly that defines that type.
                const string configFileName = "ParameterConfig.ConfigParameters.xml";
                Type type = typeof(RcctConfigParametersConfiguration);
                Assembly asm = Assembly.GetAssembly(type);
                string resource = string.Format("{0}.{1}", type.Namespace, configFileName);
                // Any failure, such as a missing resource (a null stream) or bad XML, is
                // swallowed. In that case the default-constructed configuration is returned
                // instead.
                configuration = SerializationHelper.DeserializeDataContract<RcctConfigParametersConfiguration>(
                    asm.GetManifestResourceStream(resource)
                    );
            }
            catch (Exception)
            {
            }

            return configuration;
        }
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                if (requestHandler == null)
                {
                    // The configuration is read only once per instance, when the handler is first
                    // created. A broken resource yields a handler built from the empty default
                    // configuration.
                    DtmHandlerCreator creator = new DownloadSensorParametersHandlerCreator(functionAdaptor, GetParameters());
                    requestHandler = creator.GetMessageHandler(null);
                }
                return requestHandler;
            }
        }
    }

    /// <summary>
    /// One of the main functions need not know the FunctionViews and all the 
    /// functionality, only the function id - so the list produces a second 
    /// implementation of the interface (derived from the DownloadSensorParametersDtmFunctionBase)
    /// which only implements the request handler and its parameters.
    /// </summary>
    public class DownloadSensorParametersDtmFunction2 : DownloadSensorParametersDtmFunctionBase
    {
        /// <summary>
        /// The lazily created request handler.
        /// </summary>
        protected DtmRequestHandler requestHandler;
        /// <summary>
        /// Loads the parameter configuration from the embedded resource.
        /// </summary>
        /// <returns></returns>
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            var configuration = new RcctConfigParametersConfiguration();
            try
            {
                // This differs from the first variant only in the resource file and the handler
                // creator type.
                const string configFileName = "ParameterConfig.ConfigParameters2.xml";
                Type type = typeof(RcctConfigParametersConfiguration);
                Assembly asm = Assembly.GetAssembly(type);
                string resource = string.Format("{0}.{1}", type.Namespace, configFileName);
                configuration = SerializationHelper.DeserializeDataContract<RcctConfigParametersConfiguration>(
                    asm.GetManifestResourceStream(resource)
                    );
            }
            catch (Exception)
            {
            }

            return configuration;
        }
        public override DtmRequestHandler RequestHandler
        {
            get
            {
                if (requestHandler == null)
                {
                    // This variant pairs ConfigParameters2.xml with
                    // DownloadSensorParametersHandlerCreator2.
                    DtmHandlerCreator creator = new DownloadSensorParametersHandlerCreator2(functionAdaptor, GetParameters());
                    requestHandler = creator.GetMessageHandler(null);
                }
                return requestHandler;
            }
        }
    }
}
