using System;
using System.Collections.Generic;
using System.Reflection;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct4.Dtm.Handler;
using Welbetor.IA.Rcct4.Dtm.Parameters;
using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;

namespace Welbetor.IA.Rcct4.Dtm.Function.Verification
{
    /// <summary>
    /// Base of the verification DTM functions: runs every request message of a batch through the
    /// RequestHandler chain of the derived class, on a thread-pool thread, and loads the
    /// ParameterConfig resources of the parameters assembly.
    /// </summary>
    public abstract class VerificationDtmFunctionBase : IYDtmFunction
    {
        /// <summary>
        /// The parameters the request handler was built with; set by the derived class.
        /// </summary>
        protected RcctParameterConfiguration parameters;

        /// <summary>
        /// The pipe into the FDT frame; set by Initialize before the first request.
        /// </summary>
        protected IFunctionAdaptor functionAdaptor;

        /// <summary>
        /// The delegate of the latest BeginSendMessages call, ended by EndSendMessages.
        /// </summary>
        protected Func<FdtList<DtmResponseMessage>> funcResult;

        private Assembly assemblyInfo;

        /// <summary>
        /// Gets the handler that processes the request messages of this function.
        /// </summary>
        public abstract DtmRequestHandler RequestHandler { get; }

        /// <summary>
        /// Gets the parameters the request handler is built with.
        /// </summary>
        protected abstract RcctParameterConfiguration GetParameters();

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            var response = new FdtList<DtmResponseMessage>();
            IAsyncResult ret = null;
            if (requestMessages != null && requestMessages.Count > 0)
            {
                // One response per request, in request order.
                funcResult = () =>
                {
                    foreach (DtmRequestMessage requestMessage in requestMessages)
                    {
                        var m = (AdvancedFunctionDtmRequestMessage)requestMessage;
                        response.Add(RequestHandler.ProcessDtmMessage(m));
                    }

                    return response;
                };

                ret = funcResult.BeginInvoke(null, null);
            }

            return ret;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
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
            this.functionAdaptor = functionComponent;
        }

        /// <summary>
        /// The assembly that holds the ParameterConfig resources: the one defining
        /// RcctParameterConfiguration.
        /// </summary>
        protected Assembly GetAssemblyInfo()
        {
            if (assemblyInfo == null)
            {
                assemblyInfo = ParametersConfigUtility.GetAssemblyInfo<RcctParameterConfiguration>();
            }

            return assemblyInfo;
        }

        /// <summary>
        /// The parameters of the configuration embedded as resource fileName; null when the XML
        /// cannot be read.
        /// </summary>
        protected IEnumerable<ParameterInfo> GetParams(string fileName)
        {
            RcctParameterConfiguration configuration = ParametersConfigUtility.GetParams<RcctParameterConfiguration>(fileName);
            return configuration != null ? configuration.Parameters : null;
        }
    }
}
