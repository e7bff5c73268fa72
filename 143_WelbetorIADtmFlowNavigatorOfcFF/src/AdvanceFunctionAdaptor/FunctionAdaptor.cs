namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.AdvanceFunctionAdaptor
{
    using System;
    using AdvanceFunction = Welbetor.IA.Dtm.AdvanceFunction;
    using Welbetor.IA.FlowNavigator.FF;
    using Interface = Welbetor.IA.Dtm.AdvanceFunction.Interface;

    /// <summary>
    /// class for function adaptor
    /// </summary>
    public class FunctionAdaptor : Interface::IFunctionAdaptor
    {
        #region Private Variable

        /// <summary>
        /// variable for instance data access.
        /// </summary>
        private InstanceDataAccess instanceDataAccess;

        /// <summary>
        /// variable for device data access.
        /// </summary>
        private DeviceDataAccess deviceDataAccess;

        /// <summary>
        /// variable for hold adaptor
        /// </summary>
        private Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// variable for hold Index Builder.
        /// </summary>
        private Welbetor.IA.FlowNavigator.FF.Interfaces.IParameterInfoBuilder parameterInfoBuilder;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets UserInfo (Fdt.UserInfo)
        /// </summary>
        public Fdt.UserInfo UserInfo { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets DtmRuntimeInformation (Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation)
        /// </summary>
        public AdvanceFunction::Interface.IDtmRuntimeInformation DtmRuntimeInformation { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets DtmOnlineState (Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmOnlineState)
        /// </summary>
        public AdvanceFunction::Interface.IDtmOnlineState DtmOnlineState { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets Communication (Welbetor.IA.Dtm.AdvanceFunction.Interface.IFunctionDirectCommunication)
        /// </summary>
        public AdvanceFunction::Interface.IFunctionDirectCommunication Communication { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets DtmLogger (Fdt.Dtm.CommonComponent.Contract.IDtmLogger)
        /// </summary>
        public Fdt.Dtm.CommonComponent.Contract.IDtmLogger DtmLogger { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets DtmOperation (Fdt.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController)
        /// </summary>
        public Fdt.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController DtmOperation { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets FrameUi (Fdt.Frame.Ui.IFrameUi)
        /// </summary>
        public Fdt.Frame.Ui.IFrameUi FrameUi { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets Trace (Fdt.Frame.ITrace)
        /// </summary>
        public Fdt.Frame.ITrace Trace { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets AdvanceDataAccess (Welbetor.IA.Dtm.AdvanceFunction.Interface.IAdvanceDataAccess)
        /// </summary>
        public AdvanceFunction::Interface.IAdvanceDataAccess AdvanceDataAccess { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets AuditTrail (Fdt.Frame.IAuditTrail)
        /// </summary>
        public Fdt.Frame.IAuditTrail AuditTrail { get { throw new NotSupportedException(); } }

        /// <summary>
        /// Gets DeviceDataAccess (Welbetor.IA.Dtm.AdvanceFunction.Interface.IDeviceDataAccess)
        /// </summary>
        public AdvanceFunction::Interface.IDeviceDataAccess DeviceDataAccess
        {
            // Created on first read and kept for the life of this adaptor, so every caller shares
            // one instance. Reading this before Initialize passes null builder and adaptor into
            // the new object, and it keeps them even after a later Initialize.
            get
            {
                // The check is not locked, so two threads reading together on first use can each
                // create and initialize an instance, and one of them is dropped.
                if (this.deviceDataAccess == null)
                {
                    this.deviceDataAccess = new DeviceDataAccess();
                    // The builder and adaptor set by Initialize are handed over here, so
                    // Initialize must run before the first read of this property.
                    this.deviceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }

                return this.deviceDataAccess;
            }
        }

        /// <summary>
        /// Gets InstanceDataAccess (Welbetor.IA.Dtm.AdvanceFunction.Interface.IInstanceDataAccess)
        /// </summary>
        public AdvanceFunction::Interface.IInstanceDataAccess InstanceDataAccess
        {
            // Same lazy pattern as DeviceDataAccess: one instance per adaptor, created on first
            // read with whatever builder and adaptor Initialize has stored by then.
            get
            {
                if (this.instanceDataAccess == null)
                {
                    this.instanceDataAccess = new InstanceDataAccess();
                    // Shares the same parameter info builder as device data access, so both views
                    // resolve parameters the same way.
                    this.instanceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }

                return this.instanceDataAccess;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// (public Void )
        /// </summary>
        /// <param name="message">Fdt.Dtm.DtmEventMessage</param>
        public void SetUiFunctionEvent(Fdt.Dtm.DtmEventMessage message)
        {
        }
        #endregion

        #region IFunctionAdaptor Interface
        /// <summary>
        /// Initialize the function adaptor
        /// </summary>
        /// <param name="adaptor">IAdvanceFunctionAdaptor</param>
        public void Initialize(Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor adaptor)
        {
            // A null adaptor is rejected here rather than surfacing later inside the data access
            // objects that depend on it.
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            this.advanceFunctionAdaptor = adaptor;
            // The builder is chosen by whether the system region is Japan, and that choice is
            // fixed for this adaptor. Calling Initialize again replaces the builder, but data
            // access objects already created keep the old one.
            this.parameterInfoBuilder = new Welbetor.IA.FlowNavigator.FF.Ejx910.ParameterInfoBuilder(Welbetor.IA.Ofc.Common.Utility.SystemUtil.IsJapanCurrentRegion());
        }
        #endregion
    }
}
