/*
 * Wraps an inner DTM function and forwards every call to it. Subclasses pick the inner function in
 * their constructors and supply a parameter info builder, which only Initialize uses.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Fdt;
    using Fdt.Dtm;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.AdvFunc.FF.Interfaces;
    using ParameterInfo = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.ParameterInfo;

    public abstract class BaseDtmFunctionAdaptor : IYDtmFunction
    {
        /// <summary>
        /// Set by each subclass constructor; all forwarding members read it with no null check.
        /// </summary>
        protected IYDtmFunction adaptedFunction;

        protected abstract IParameterInfoBuilder GetParameterInfoBuilder();

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            return this.adaptedFunction.BeginSendMessages(requestMessages, progress, callback, asyncState);
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            this.adaptedFunction.CancelSendMessages(asyncResult);
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            return this.adaptedFunction.EndSendMessages(asyncResult);
        }

        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return this.adaptedFunction.GetParameterInfoCollection();
        }

        public void Initialize(IFunctionAdaptor functionComponent)
        {
            // The inner function gets an FF wrapper instead of the raw component, so its device
            // and instance data access go through the FF data access classes.
            this.adaptedFunction.Initialize(new FFFunctionAdaptor(functionComponent, GetParameterInfoBuilder()));
        }
    }
}
