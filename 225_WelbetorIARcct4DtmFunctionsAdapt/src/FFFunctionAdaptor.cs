/*
 * Wraps a host function component so that an inner function sees the same services, but with FF
 * data access swapped in. Every service property and SetUiFunctionEvent forward to the wrapped
 * component. InstanceDataAccess and DeviceDataAccess instead return FF data access objects built
 * in the constructor, and these share one AdvanceFunctionAdaptor and the caller's parameter info
 * builder.
 */
namespace Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF
{
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Fdt.Frame;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Frame.Ui;
    using Welbetor.IA.AdvFunc.FF;
    using Welbetor.IA.AdvFunc.FF.Interfaces;
    using Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF;
    using Fdt.Dtm;
    using Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions;
    using IDtmRuntimeInformation = Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation;

    public class FFFunctionAdaptor : IFunctionAdaptor
    {
        /// <summary>
        /// The host component passed in; all forwarded members read it.
        /// </summary>
        IFunctionAdaptor adaptedFunctionAdaptor = null;
        FFInstanceDataAccess instanceDataAccess;
        FFDeviceDataAccess deviceDataAccess;

        /// <summary>
        /// Builds fresh DeviceDataAccess and InstanceDataAccess objects and wraps them; the
        /// wrappers' constructors initialize the inner objects, so both are ready when this
        /// constructor returns.
        /// </summary>
        public FFFunctionAdaptor(IFunctionAdaptor functionComponent, IParameterInfoBuilder parameterInfoBuilder)
        {
            this.adaptedFunctionAdaptor = functionComponent;
            var adaptedDeviceDataAccess = new DeviceDataAccess();
            var adaptedInstanceDataAccess = new InstanceDataAccess();

            // One adaptor instance is shared by both wrappers, so they are initialized against the
            // same object.
            var advFunctionAdaptor = new AdvanceFunctionAdaptor();
            this.instanceDataAccess = new FFInstanceDataAccess(adaptedInstanceDataAccess, parameterInfoBuilder, advFunctionAdaptor);
            this.deviceDataAccess = new FFDeviceDataAccess(adaptedDeviceDataAccess, parameterInfoBuilder, advFunctionAdaptor);
        }

        public IAdvanceDataAccess AdvanceDataAccess
        {
            get { return this.adaptedFunctionAdaptor.AdvanceDataAccess; }
        }

        public IAuditTrail AuditTrail
        {
            get { return this.adaptedFunctionAdaptor.AuditTrail; }
        }

        public IFunctionDirectCommunication Communication
        {
            get { return this.adaptedFunctionAdaptor.Communication; }
        }

        public IDtmLogger DtmLogger
        {
            get { return this.adaptedFunctionAdaptor.DtmLogger; }
        }

        public IDtmOnlineState DtmOnlineState
        {
            get { return this.adaptedFunctionAdaptor.DtmOnlineState; }
        }

        public IDtmOperationController DtmOperation
        {
            get { return this.adaptedFunctionAdaptor.DtmOperation; }
        }

        public IDtmRuntimeInformation DtmRuntimeInformation
        {
            get { return this.adaptedFunctionAdaptor.DtmRuntimeInformation; }
        }

        public IFrameUi FrameUi
        {
            get { return this.adaptedFunctionAdaptor.FrameUi; }
        }

        public void SetUiFunctionEvent(DtmEventMessage message)
        {
            this.adaptedFunctionAdaptor.SetUiFunctionEvent(message);
        }

        public ITrace Trace
        {
            get { return this.adaptedFunctionAdaptor.Trace; }
        }

        public Fdt.UserInfo UserInfo
        {
            get { return this.adaptedFunctionAdaptor.UserInfo; }
        }


        /// <summary>
        /// Returns the FF wrapper, not the host component's own instance data access.
        /// </summary>
        public IInstanceDataAccess InstanceDataAccess
        {
            get { return this.instanceDataAccess; }
        }

        /// <summary>
        /// Likewise returns the FF device wrapper built in the constructor rather than the host's.
        /// </summary>
        public IDeviceDataAccess DeviceDataAccess
        {
            get { return this.deviceDataAccess; }
        }
    }
}
