using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Reflection;
using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;
using SerializationException = System.Runtime.Serialization.SerializationException;
using System.IO;
using System.Collections.Generic;

using Fdt;
using Fdt.Dtm;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.HandlerCreator;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;

namespace Welbetor.IA.Rcct4.Dtm.Function.Concentration
{
    /// <summary>
    /// RCCT3 Standard Concentration Calculator DTM Advance Function 
    /// </summary>  
    public class RCCT3StandardDtmFunction : IYDtmFunction
    {
        /// <summary>
        /// For implement by advance function  
        /// </summary>
        IFunctionAdaptor adaptor;

        /// <summary>
        /// The func result offset. 
        /// </summary>
        Func<FdtList <DtmResponseMessage>> funcResult = null;
       
        /// <summary>
        /// Assigned only when RequestHandler is first read, so it holds null until then.
        /// </summary>
        private RcctParameterConfiguration parameters = null;

        private DtmRequestHandler requestHandler = null;

        private DtmRequestHandler RequestHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                // Built once, on the first message, and on the thread that runs the
                // BeginSendMessages delegate rather than in Initialize. Every later request reuses
                // this handler; one caller at a time runs this, so overlapping batches share it.
                if (this.requestHandler == null)
                {
                    this.parameters = new RcctParameterConfiguration();
                    var paramResult = new List<ParameterInfo>();
                    // The device-generation key for this class. The resource names and the handler
                    // both derive from it, so changing it switches which parameter files are
                    // loaded.
                    var deviceVersion = "0x0042";


                    // Get Standard Observation Method Params 
                    var standardParamFileName = VersionUtility.GetStdConcParameterResourceName(deviceVersion);

                    // Get Common Params 
                    var commonParamFileName = VersionUtility.GetCommonConcParameterResourceName(deviceVersion);

                    // Manifest resource names are the assembly name, then "ParameterConfig", then
                    // the file name. For example, assembly "A" and file "B.xml" give
                    // "A.ParameterConfig.B.xml".
                    var standardPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, standardParamFileName);
                    // The method-specific parameters go in first and the common ones after, so
                    // this order is the order the handler receives.
                    paramResult.AddRange(this.GetParams(standardPath));


                    var commonPath = string.Format("{0}.ParameterConfig.{1}", this.GetAssemblyInfo().GetName().Name, commonParamFileName);
                    paramResult.AddRange(this.GetParams(commonPath));

                    this.parameters.Parameters = paramResult;
                    // The handler receives the adaptor captured in Initialize, so Initialize must
                    // run before the first message.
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
            // Shared across the whole batch and captured by the delegate. Responses are appended
            // in the same order as the requests.
            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();         

            IAsyncResult ar = null;

            // A null or empty batch starts no work and returns null, and funcResult keeps whatever
            // delegate it held before.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                funcResult = () =>
                {
                    foreach (var message in requestMessages)
                    {
                        // Every message must be an AdvancedFunctionDtmRequestMessage. Any other
                        // type throws InvalidCastException inside the delegate, and
                        // EndSendMessages rethrows it.
                        AdvancedFunctionDtmRequestMessage request = (AdvancedFunctionDtmRequestMessage)message;                                        
                                            
                        var resp = this.RequestHandler.ProcessDtmMessage(request);                                              
                                            
                        response.Add(resp);                                                                
                    }

                    return response;
                };

                // The callback and asyncState arguments are forwarded, so the caller is notified
                // when the batch completes.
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
                // EndInvoke runs on the delegate that started this result, so an End call need
                // not pair with the most recent Begin. A null result returns null, matching an
                // empty batch.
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
            // Forwards every online/offline transition to the UI as a single flag for the rest of
            // this object's life.
            this.adaptor.DtmOnlineState.OnDtmOnlineStateChanged += OnDtmOnlineStateChanged;
        }

        private void OnDtmOnlineStateChanged(object sender, DtmOnlineStateChangedEventArgs e)
        {
            this.adaptor.SetUiFunctionEvent(new OnlineStateChangedEventMessage(e.DtmOnlineState == DtmOnlineState.Online));
        }
       
        private Assembly GetAssemblyInfo()
       {
            if (this.assemblyInfo == null)
            {
                Type type = typeof(RcctParameterConfiguration);
                // Resources are looked up in the assembly that defines RcctParameterConfiguration,
                // not necessarily in the assembly that holds this class.
                this.assemblyInfo = Assembly.GetAssembly(type);
            }

            return this.assemblyInfo;
        }
       
        private IEnumerable<ParameterInfo> GetParams(string fileName)
        {
            IEnumerable<ParameterInfo> list = null;

            try
            {
                // GetManifestResourceStream returns null when no resource has this exact name.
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

        private Assembly assemblyInfo = null;
    }
}
