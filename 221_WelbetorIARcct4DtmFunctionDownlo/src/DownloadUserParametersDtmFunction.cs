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
    public abstract class DownloadUserParametersDtmFunctionBase : IYDtmFunction
    {
        #region Protected variables
        /// <summary>
        /// The functionAdaptor is our pipe into fdt, it provides access to the required FdtComponents 
        /// and should hide as much SystemDependencies as possible from the outside world
        /// </summary>
        protected IFunctionAdaptor functionAdaptor;
        /// <summary>
        /// Holds the delegate of the most recent BeginSendMessages call. An overlapping call
        /// replaces it; EndSendMessages ends each result on the delegate that started it.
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
            // A fresh list is made per call and captured by the lambda, so each invocation returns
            // its own responses.
            var response = new FdtList<DtmResponseMessage>();
            IAsyncResult ret = null;
            // No requests means no work, and the method returns null. EndSendMessages maps that
            // null to a null result.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                // This runs on a thread-pool thread via BeginInvoke. Handler exceptions are
                // rethrown by EndInvoke in EndSendMessages.
                funcResult = () =>
                {
                    foreach (DtmRequestMessage requestMessage in requestMessages)
                    {
                        // A request of any other message type causes an InvalidCastException,
                        // which is surfaced at EndSendMessages.
                        var m = (AdvancedFunctionDtmRequestMessage)requestMessage;
                        // The first access builds the handler and loads the configuration on the
                        // worker thread. This is not synchronized.
                        AdvancedFunctionDtmResponseMessage r = RequestHandler.ProcessDtmMessage(m);
                        response.Add(r);
                    }

                    return response;
                };

                // The host's callback and asyncState are passed on, so completion is also
                // reported to the callback.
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
            // Cancelling is not supported and always throws.
            throw new NotImplementedException();
        }
        /// <summary>  
        /// After processing the method returns the generated responses
        /// or null in case of an cancel.
        /// If there was an exception in the processing, the method must throw this exception!  
        /// </summary>  
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<DtmResponseMessage> result = null;

            if (asyncResult != null)
            {
                // This blocks until done and rethrows any processing exception. The result is
                // ended on the delegate that started it.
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
            // This always throws, and no parameter descriptions are provided.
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
            // The adaptor passed to the handler creator is stored here. It must be set before the
            // handler is first built.
            this.functionAdaptor = functionComponent;
        }
        #endregion
    }
    /// <summary>
    /// One of the main functions need not know the FunctionViews and all the 
    /// functionality, only the function id - so the list produces a second 
    /// implementation of the interface (derived from the DownloadUserParametersDtmFunctionBase)
    /// which only implements the request handler and its parameters.
    /// </summary>
    public class DownloadUserParametersDtmFunction : DownloadUserParametersDtmFunctionBase
    {
        /// <summary>
        /// The lazily created request handler.
        /// </summary>
        private DtmRequestHandler requestHandler;
        /// <summary>
        /// Loads the parameter configuration from the embedded resource.
        /// </summary>
        /// <returns></returns>
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            var configuration = new RcctConfigParametersConfiguration();
            try
            {
                // The resource is resolved as the namespace of RcctConfigParametersConfiguration
                // plus this name, inside that type's assembly.
                const string configFileName = "ParameterConfig.ConfigParameters.xml";
                Type type = typeof(RcctConfigParametersConfiguration);
                Assembly asm = Assembly.GetAssembly(type);
                string resource = string.Format("{0}.{1}", type.Namespace, configFileName);
                // A missing resource or a deserialization error is swallowed, and the empty
                // default configuration is used.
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
                    // The handler is created once per instance. Later configuration changes are
                    // not picked up.
                    DtmHandlerCreator creator = new DownloadUserParametersHandlerCreator(functionAdaptor, GetParameters());
                    requestHandler = creator.GetMessageHandler(null);
                }
                return requestHandler;
            }
        }
    }

    /// <summary>
    /// One of the main functions need not know the FunctionViews and all the 
    /// functionality, only the function id - so the list produces a second 
    /// implementation of the interface (derived from the DownloadUserParametersDtmFunctionBase)
    /// which only implements the request handler and its parameters.
    /// </summary>
    public class DownloadUserParametersDtmFunction2 : DownloadUserParametersDtmFunctionBase
    {
        /// <summary>
        /// The lazily created request handler.
        /// </summary>
        private DtmRequestHandler requestHandler;
        /// <summary>
        /// Loads the parameter configuration from the embedded resource.
        /// </summary>
        /// <returns></returns>
        protected override RcctConfigParametersConfiguration GetParameters()
        {
            var configuration = new RcctConfigParametersConfiguration();
            try
            {
                // This matches the first variant except for ConfigParameters2.xml and
                // DownloadUserParametersHandlerCreator2.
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
                    DtmHandlerCreator creator = new DownloadUserParametersHandlerCreator2(functionAdaptor, GetParameters());
                    requestHandler = creator.GetMessageHandler(null);
                }
                return requestHandler;
            }
        }
    }
}
