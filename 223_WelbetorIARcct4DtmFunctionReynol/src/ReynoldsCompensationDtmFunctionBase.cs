/*
 * Provides asynchronous message sending for the function. BeginSendMessages wraps a loop that
 * passes each request to RequestHandler in a delegate, keeps it in funcResult and starts it with
 * BeginInvoke. EndSendMessages calls EndInvoke on that same stored delegate, so each End must pair
 * with the most recent Begin. Parameter resources are read from the assembly that defines
 * RcctParameterConfiguration, which is cached after the first lookup.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;
using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;
using SerializationException = System.Runtime.Serialization.SerializationException;

namespace Welbetor.IA.Rcct4.Dtm.Function.ReynoldsCompensation
{
    public abstract class ReynoldsCompensationDtmFunctionBase : IYDtmFunction
    {
        protected RcctParameterConfiguration parameters;
        protected IFunctionAdaptor functionAdaptor;
        /// <summary>
        /// Holds the delegate from the latest BeginSendMessages call, and EndSendMessages completes
        /// that same delegate.
        /// </summary>
        protected Func<FdtList<DtmResponseMessage>> funcResult = null;
              
        protected Assembly assemblyInfo = null;

        public abstract DtmRequestHandler RequestHandler { get; }

        protected abstract RcctParameterConfiguration GetParameters();
        
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, Fdt.ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();
            IAsyncResult asyncResult = null;

            // For a null or empty list no work starts and null is returned, which EndSendMessages
            // then maps back to a null result.
            if (requestMessages != null && requestMessages.Count > 0)
            {
                funcResult = () =>
                {
                    foreach(DtmRequestMessage dtmRequest in requestMessages)
                    {
                        // Every message must be an AdvancedFunctionDtmRequestMessage. Any other
                        // type throws an InvalidCastException inside the delegate, and EndInvoke
                        // raises it to the caller.
                        AdvancedFunctionDtmRequestMessage request = (AdvancedFunctionDtmRequestMessage)dtmRequest;
                        AdvancedFunctionDtmResponseMessage result = this.RequestHandler.ProcessDtmMessage(request);
                        // The responses are added in request order to one list that is created
                        // fresh for each Begin call.
                        response.Add(result);
                    }
                    return response;
                };

                asyncResult = funcResult.BeginInvoke(callback, asyncState);
            }

            return asyncResult;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            FdtList<DtmResponseMessage> result = null;

            if (asyncResult != null)
            {
                result = funcResult.EndInvoke(asyncResult);
            }

            return result;
        }

        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            throw new NotImplementedException();
        }

        public void Initialize(IFunctionAdaptor functionComponent)
        {
            functionAdaptor = functionComponent;
        }
        
        /// <summary>
        /// The assembly is looked up on the first call and reused afterwards.
        /// </summary>
        protected Assembly GetAssemblyInfo()
        {
            if (assemblyInfo == null)
            {
                Type type = typeof(RcctParameterConfiguration);
                assemblyInfo = Assembly.GetAssembly(type);
            }
            return assemblyInfo;
        }
        
        protected IEnumerable<ParameterInfo> GetParams(string fileName)
        {
            IEnumerable<ParameterInfo> parameters = null;
            try
            {
                // The whole RcctParameterConfiguration document is deserialized from the named
                // manifest resource, and only its Parameters list is returned.
                parameters = (SerializationHelper.DeserializeDataContract<RcctParameterConfiguration>(GetAssemblyInfo().GetManifestResourceStream(fileName)).Parameters);
            }
            catch (SerializationException se)
            {
                // Only serialization errors are caught. They are logged and the method returns
                // null, while other exceptions still reach the caller.
                LoggerUtility.Log(se.Message, se.StackTrace);
            }

            return parameters;
        }
    }
}
