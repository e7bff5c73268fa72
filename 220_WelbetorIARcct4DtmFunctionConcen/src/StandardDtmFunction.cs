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
    /// Standard Concentration Calculator DTM Advance Function 
    /// </summary>  
    public class StandardDtmFunction : IYDtmFunction
    {
        /// <summary>
        /// For implement by advance function  
        /// </summary>
        IFunctionAdaptor adaptor;

        /// <summary>
        /// The func result offset. 
        /// </summary>
        Func<FdtList <DtmResponseMessage>> funcResult = null;
       
        private RcctParameterConfiguration parameters = null;

        private DtmRequestHandler requestHandler = null;

        private DtmRequestHandler RequestHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Built once, lazily, on the worker thread of the first batch, and reused
                // afterwards. One caller at a time runs this, so overlapping batches share it.
                if (this.requestHandler == null)
                {
                    this.parameters = new RcctParameterConfiguration();
                    var paramResult = new List<ParameterInfo>();
                    // The device-generation key for this class, used for the resource names and
                    // passed to the handler.
                    var deviceVersion = "0x3760";
                                        
                    // Get Standard Observation Method Params 
                    var standardParamFileName = VersionUtility.GetStdConcParameterResourceName(deviceVersion);

                    // Get Common Params 
                    var commonParamFileName = VersionUtility.GetCommonConcParameterResourceName(deviceVersion);

                    // Resource name pattern: assembly name, "ParameterConfig", file name. For
                    // example, "A" and "B.xml" give "A.ParameterConfig.B.xml".
                    var standardPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, standardParamFileName);
                    paramResult.AddRange(this.GetParams(standardPath));


                    var commonPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, commonParamFileName);
                    // Common parameters follow the standard-method ones, which fixes the order the
                    // handler receives.
                    paramResult.AddRange(this.GetParams(commonPath));

                    this.parameters.Parameters = paramResult;
                    // Needs the adaptor stored by Initialize, so Initialize must run first.
                    DtmHandlerCreator creator = new StandardHandlerCreator(this.adaptor, this.parameters, deviceVersion);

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
            // One list per batch, captured by the delegate and filled in request order.
            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();         

            IAsyncResult ar = null;

            // A null or empty batch starts nothing and returns null, and funcResult keeps its
            // earlier delegate.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                funcResult = () =>
                {
                    foreach (var message in requestMessages)
                    {
                        // Other message types throw InvalidCastException inside the delegate, and
                        // EndSendMessages rethrows it.
                        AdvancedFunctionDtmRequestMessage request = (AdvancedFunctionDtmRequestMessage)message;                                        
                                            
                        var resp = this.RequestHandler.ProcessDtmMessage(request);                                              
                                            
                        response.Add(resp);                                                                
                    }

                    return response;
                };

                // The callback and asyncState arguments are forwarded to the asynchronous call.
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
        /// Deal with response to the device that has been obtained with BeginSendMessage as a FDX response message
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous explicit interface</param>
        /// <returns>The response collection with FDX response message</returns>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<DtmResponseMessage> result = null;

            if (asyncResult != null)
            {
                // Completes the delegate that started this result, so Begin/End pairs may
                // overlap. A null result returns null.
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
            return null;
        }

        /// <summary>
        /// FDT frame provides function adapter, gives DTM advance function a calling entry
        /// </summary>
        /// <param name="functionAdaptor">Function calling entry for DTM advance function</param>
        public void Initialize(IFunctionAdaptor functionAdaptor)
        {
            this.adaptor = functionAdaptor;
            // Subscribes for the object's lifetime. Each online/offline change becomes one UI
            // event carrying a flag.
            this.adaptor.DtmOnlineState.OnDtmOnlineStateChanged += OnDtmOnlineStateChanged;
        }

        private void OnDtmOnlineStateChanged(object sender, DtmOnlineStateChangedEventArgs e)
        {
            this.adaptor.SetUiFunctionEvent(new OnlineStateChangedEventMessage(e.DtmOnlineState == DtmOnlineState.Online));
        }
       
        /// <summary>
        /// Gets assembly information .
        /// </summary>
        /// <returns>assembly information</returns>
        private Assembly GetAssemblyInfo()
        {
            if (this.assemblyInfo == null)
            {
                Type type = typeof(RcctParameterConfiguration);
                // Resources are read from the assembly that defines RcctParameterConfiguration.
                this.assemblyInfo = Assembly.GetAssembly(type);
            }

            return this.assemblyInfo;
        }
       
        private IEnumerable<ParameterInfo> GetParams(string fileName)
        {
            IEnumerable<ParameterInfo> list = null;

            try
            {
                // Returns null when no resource has this exact name.
                Stream devConfigDataStream1 = GetAssemblyInfo().GetManifestResourceStream(fileName);
                RcctParameterConfiguration configDataCollection2 = SerializationHelper.DeserializeDataContract<RcctParameterConfiguration>(devConfigDataStream1);
                list = configDataCollection2.Parameters;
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
