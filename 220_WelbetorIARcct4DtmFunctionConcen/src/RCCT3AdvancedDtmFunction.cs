using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;
using SerializationException = System.Runtime.Serialization.SerializationException;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using Fdt;
using Fdt.Dtm;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Function.Concentration
{
    /// <summary>
    /// RCCT3 Advanced Concentration Calculator DTM Advance Function 
    /// </summary>  
    public class RCCT3AdvancedDtmFunction : IYDtmFunction
    {
        /// <summary>
        /// Adaptor object to forward data to client 
        /// </summary>
        private IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// Offset of the function result. 
        /// </summary>
        private Func<FdtList<DtmResponseMessage>> funcResult = null;
        
        /// <summary>
        ///  Parameter configuration of the device. 
        /// </summary>
        private RcctParameterConfiguration parameters = null;

        /// <summary>
        /// Object of the DTM Request Handler class.
        /// </summary>
        private DtmRequestHandler requestHandler = null;

        private DtmRequestHandler RequestHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Created once, on first use, and then reused for all requests. One caller at a
                // time runs this, so overlapping batches share one handler.
                if (this.requestHandler == null)
                {
                    // The parameter field is assigned only here, so GetParameterInfoCollection
                    // builds the handler first.
                    this.parameters = new RcctParameterConfiguration();
                    var paramResult = new List<ParameterInfo>();
                    // The device-generation key for this class. It selects the resource files and
                    // is also passed to the handler.
                    var deviceVersion = "0x0042";
                                        
                    // Get advanced Observation Method Params 
                    var advancedParamFileName = VersionUtility.GetAdvConcParameterResourceName(deviceVersion);

                    // Get Common Params 
                    var commonParamFileName = VersionUtility.GetCommonConcParameterResourceName(deviceVersion);

                    // Create paths of the devices parameter file.
                    var advancedPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, advancedParamFileName);

                    // To get parameters
                    paramResult.AddRange(this.GetParams(advancedPath));

                    var commonPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, commonParamFileName);
                    // Common parameters are appended after the advanced ones, which preserves that
                    // order for the handler.
                    paramResult.AddRange(this.GetParams(commonPath));

                    this.parameters.Parameters = paramResult;
                    // Relies on the adaptor stored by Initialize.
                    DtmHandlerCreator creator = new AdvancedHandlerCreator(this.functionAdaptor, this.parameters, deviceVersion);

                    this.requestHandler = creator.GetMessageHandler(null);      
                }
                   
                return this.requestHandler;
            }
        }

        /// <summary>
        /// Transfer the request message to the device and returns the response as a FDX response message
        /// </summary>
        /// <param name="requestMessages">The request message</param>
        /// <param name="progress">The progress callback</param>
        /// <param name="callback">The client callback</param>
        /// <param name="asyncState">The cliend state</param>
        /// <returns>An IAsyncResult that references the asynchronous explicit interface</returns>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            // Captured by the delegate. Responses are collected in request order for this batch
            // only.
            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();         

            IAsyncResult ar = null;

            // A null or empty batch returns null, and the previous funcResult stays in place.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                funcResult = () =>
                {
                    foreach (var message in requestMessages)
                    {
                        // Any message that is not an AdvancedFunctionDtmRequestMessage throws on
                        // the worker, and EndSendMessages rethrows it.
                        AdvancedFunctionDtmRequestMessage request = (AdvancedFunctionDtmRequestMessage)message;                                        
                                            
                        var resp = this.RequestHandler.ProcessDtmMessage(request);                                              
                                            
                        response.Add(resp);                                                                
                    }

                    return response;
                };

                // The callback and asyncState arguments are passed on to the invocation.
                ar = funcResult.BeginInvoke(callback, asyncState);
            }

            return ar;
        }

        /// <summary>
        /// To cancel call of DtmAdvanceFunct.BeginSendMessage
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous explicit interface</param>
        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            

        }

        /// <summary>
        /// Deal with response to the device that has been obtained with BeginSendMessage as a FDX response message.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous explicit interface.</param>
        /// <returns>The response collection with FDX response message.</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<DtmResponseMessage> result = null;

            if (asyncResult != null)
            {
                // Uses the delegate that started this result, so an End need not match the
                // latest Begin. A null result returns null.
                result = ((Func<FdtList<DtmResponseMessage>>)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate).EndInvoke(asyncResult);
            }

            return result;
        }

        /// <summary>
        /// Gets info of parameter defined by DTM advance function
        /// </summary>
        /// <returns>The parameter information defined in DTM advance function</returns>
        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            // Parameters exist only after RequestHandler has been built, so build it here if needed.
            var handler = this.RequestHandler;
            return this.parameters.Parameters;
        }

        /// <summary>
        /// FDT frame provides function adapter, gives DTM advance function a calling entry
        /// </summary>
        /// <param name="functionAdaptor">Function calling entry for DTM advance function</param>
        public void Initialize(IFunctionAdaptor functionAdaptor)
        {
            this.functionAdaptor = functionAdaptor;
            // Every online/offline change is pushed to the UI as one boolean event.
            this.functionAdaptor.DtmOnlineState.OnDtmOnlineStateChanged += OnDtmOnlineStateChanged;
        }

        /// <summary>
        /// To send online state changed event message to UI.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The online state event data.</param>
        private void OnDtmOnlineStateChanged(object sender, DtmOnlineStateChangedEventArgs e)
        {
            this.functionAdaptor.SetUiFunctionEvent(new OnlineStateChangedEventMessage(e.DtmOnlineState == DtmOnlineState.Online));
        }
       
        private Assembly GetAssemblyInfo()
       {
            if (this.assemblyInfo == null)
            {
                Type type = typeof(RcctParameterConfiguration);
                // Resources are taken from the assembly that defines RcctParameterConfiguration.
                this.assemblyInfo = Assembly.GetAssembly(type);
            }

            return this.assemblyInfo;
        }

        /// <summary>
        ///  To get the parameter.
        /// </summary>
        /// <param name="fileName">File path </param>
        /// <returns>To return the desrialized output</returns>
        private IEnumerable<ParameterInfo> GetParams(string fileName)
        {
            IEnumerable<ParameterInfo> list = null;

            try
            {
                // Yields null if no resource has this exact name.
                Stream devConfigDataStream = GetAssemblyInfo().GetManifestResourceStream(fileName);
                RcctParameterConfiguration configDataCollection = SerializationHelper.DeserializeDataContract<RcctParameterConfiguration>(devConfigDataStream);
                list = configDataCollection.Parameters;
            }
            catch(SerializationException sEx)
            {
                LoggerUtility.Log(sEx.Message, sEx.StackTrace);             
            }                      

            return list;
        }

        /// <summary>
        /// Assembly holding the parameter resources.
        /// </summary>
        private Assembly assemblyInfo = null; 
    }
}
