namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    using System;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Frame;
    using Fdt.Frame.Ui;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.FlowNavigator.FF;
    using Welbetor.IA.FlowNavigator.FF.Ejx910;
    using Welbetor.IA.FlowNavigator.FF.Interfaces;
    using IDtmRuntimeInformation = Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation;

    /// <summary>
    /// Function Adaptor
    /// </summary>
    public class FunctionAdaptor : IFunctionAdaptor
    {
        /// <summary>
        /// The device data access
        /// </summary>
        private Welbetor.IA.FlowNavigator.FF.DeviceDataAccess deviceDataAccess;

        /// <summary>
        /// The instance data access
        /// </summary>
        private Welbetor.IA.FlowNavigator.FF.InstanceDataAccess instanceDataAccess;

        /// <summary>
        /// The user information
        /// </summary>
        private UserInfo userInfo;

        /// <summary>
        /// The parameter information builder
        /// </summary>
        private IParameterInfoBuilder parameterInfoBuilder;

        /// <summary>
        /// The advance function adaptor
        /// </summary>
        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionAdaptor" /> class.
        /// </summary>
        public FunctionAdaptor()
        {
        }

        /// <summary>
        /// Gets the user information.
        /// </summary>
        /// <value>User information</value>
        public UserInfo UserInfo
        {
            get
            {
                // The user is read once and then cached. Until Initialize has supplied an adaptor
                // that returns a user, this returns null and tries again on the next read.
                if (this.userInfo == null)
                {
                    if (this.advanceFunctionAdaptor != null)
                    {
                        var user = this.advanceFunctionAdaptor.UserInfo;
                        if (user != null)
                        {
                            // Role names are compared ordinally, so case must match exactly. An
                            // unrecognised or null level leaves the default Operator.
                            UserInfo.UserLevel level = UserInfo.UserLevel.Operator;
                            if (string.Compare(user.Level, "operator", StringComparison.Ordinal) == 0 || string.Compare(user.Level, "maintenance", StringComparison.Ordinal) == 0)
                            {
                                level = UserInfo.UserLevel.Maintenance;
                            }
                            else if (string.Compare(user.Level, "planningEngineer", StringComparison.Ordinal) == 0)
                            {
                                level = UserInfo.UserLevel.Engineer;
                            }

                            this.userInfo = new UserInfo(user.Name, level, user.Project);
                        }
                    }
                }

                return this.userInfo;
            }
        }

        /// <summary>
        /// Gets the DTM runtime information.
        /// </summary>
        /// <value>The DTM runtime information.</value>
        public IDtmRuntimeInformation DtmRuntimeInformation
        {
            // Only UserInfo, DeviceDataAccess and InstanceDataAccess are served by this adaptor.
            // Every other member throws NotSupportedException, so code reached through this
            // adaptor must not touch them.
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the DTM online state manage.
        /// </summary>
        /// <value>The DTM online state manage.</value>
        public IDtmOnlineState DtmOnlineState
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the direct communication.
        /// </summary>
        /// <value>The direct communication.</value>
        public IFunctionDirectCommunication Communication
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the DTM logger.
        /// </summary>
        /// <value>The DTM logger.</value>
        public IDtmLogger DtmLogger
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the DTM operation.
        /// </summary>
        /// <value>The DTM operation.</value>
        public IDtmOperationController DtmOperation
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the frame UI of Asset Management Framework.
        /// </summary>
        /// <value>The frame UI</value>
        public IFrameUi FrameUi
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the trace interface.
        /// </summary>
        /// <value>The trace</value>
        public ITrace Trace
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the advance data access.
        /// </summary>
        /// <value>The advance data access</value>
        public IAdvanceDataAccess AdvanceDataAccess
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the audit trail of Asset Management Framework.
        /// </summary>
        /// <value>The audit trail</value>
        /// <remarks>For FF, currently IAuditTrail is not available on IFunctionAdaptor. Therefore, an exception will be thrown.</remarks>
        public IAuditTrail AuditTrail
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the device data access.
        /// </summary>
        /// <value>The device data access.</value>
        public IDeviceDataAccess DeviceDataAccess
        {
            get
            {
                // Created on first read from the builder and adaptor set by Initialize. A read
                // before Initialize passes nulls into the new object, and that object is then kept
                // for all later reads.
                if (this.deviceDataAccess == null)
                {
                    this.deviceDataAccess = new DeviceDataAccess();
                    this.deviceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }

                return this.deviceDataAccess;
            }
        }

        /// <summary>
        /// Gets the instance data access.
        /// </summary>
        /// <value>The instance data access.</value>
        public IInstanceDataAccess InstanceDataAccess
        {
            get
            {
                // Same lazy pattern as DeviceDataAccess, with the same need for Initialize to have
                // run first.
                if (this.instanceDataAccess == null)
                {
                    this.instanceDataAccess = new InstanceDataAccess();
                    this.instanceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }

                return this.instanceDataAccess;
            }
        }

        /// <summary>
        /// Sets the UI function event.
        /// </summary>
        /// <param name="message">The message.</param>
        public void SetUiFunctionEvent(DtmEventMessage message)
        {
        }

        /// <summary>
        /// Initializes the specified advance function adaptor.
        /// </summary>
        /// <param name="adaptor">The advance function adaptor.</param>
        /// <exception cref="System.ArgumentNullException">adaptor is null.</exception>
        public void Initialize(IAdvanceFunctionAdaptor adaptor)
        {
            // Must run before UserInfo, DeviceDataAccess or InstanceDataAccess is read, since all
            // three depend on the fields set here.
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            this.advanceFunctionAdaptor = adaptor;

            // The builder is told once whether the current region is Japan. A region change after
            // this point is not picked up.
            this.parameterInfoBuilder = new ParameterInfoBuilder(Welbetor.IA.Fcw.Common.Utility.SystemUtil.IsJapanCurrentRegion());
        }
    }
}
