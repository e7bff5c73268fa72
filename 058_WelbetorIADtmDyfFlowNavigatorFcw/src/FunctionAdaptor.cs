namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    using System;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.FlowNavigator.FF;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Frame;
    using Fdt.Frame.Ui;
    using Welbetor.IA.FlowNavigator.FF.Interfaces;
    using UserInfo = Fdt.UserInfo;
    using FF = Welbetor.IA.FlowNavigator.FF.Datatypes;
    using IDtmRuntimeInformation = Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation;

    /// <summary>
    /// This class implements the IFunctionAdaptor interface
    /// </summary>
    public class FunctionAdaptor : IFunctionAdaptor
    {
        /// <summary>
        /// The device data access
        /// </summary>
        private DeviceDataAccess deviceDataAccess;

        /// <summary>
        /// The instance data access
        /// </summary>
        private InstanceDataAccess instanceDataAccess = null;

        /// <summary>
        /// The user information
        /// </summary>
        private UserInfo userInfo = null; // User level information.

        /// <summary>
        /// Both fields stay null until Initialize runs. The lazy properties below pass them on as
        /// they are at first access.
        /// </summary>
        private IParameterInfoBuilder parameterInfoBuilder;
        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Gets the user information.
        /// </summary>
        /// <value>
        /// The user information.
        /// </value>
        public UserInfo UserInfo
        {
            get
            {
                // The built UserInfo is cached for the lifetime of this object. If the adaptor or
                // its user info is still null, null is returned and the lookup is retried on the
                // next call.
                if (null == this.userInfo)
                {
                    if (null == this.advanceFunctionAdaptor)
                    {
                        return userInfo;
                    }

                    FF.UserInfo ffUserInfo = this.advanceFunctionAdaptor.UserInfo;
                    if (null != ffUserInfo)
                    {
                        // Role mapping: "operator" and "maintenance" become Operator, and
                        // "planningEngineer" becomes Engineer. Any other value, including null,
                        // stays Observer.
                        UserInfo.UserLevel level = UserInfo.UserLevel.Observer;
                        // Ordinal comparison is case-sensitive, so "Operator" or "Maintenance"
                        // fall through to Observer.
                        bool isOperator = string.Equals(ffUserInfo.Level, "operator", StringComparison.Ordinal) || string.Equals(ffUserInfo.Level, "maintenance", StringComparison.Ordinal);
                        if (isOperator)
                        {
                            level = UserInfo.UserLevel.Operator;
                        }
                        else if (string.Equals(ffUserInfo.Level, "planningEngineer", StringComparison.Ordinal))
                        {
                            level = UserInfo.UserLevel.Engineer;
                        }

                        // Built only once, so later changes to the host user's role or project are
                        // not reflected here.
                        this.userInfo = new UserInfo(ffUserInfo.Name, level, ffUserInfo.Project);
                    }
                }

                return userInfo;
            }
        }

        /// <summary>
        /// Gets the information about the DTM its runtime environment.
        /// </summary>
        /// <returns>Information about the DTMs runtime environment.</returns>
        public IDtmRuntimeInformation DtmRuntimeInformation
        {
            get
            {
                // Members the wizard does not use throw NotSupportedException, so callers must
                // never read these properties.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the information about the online state of the IO-FBCluster corresponding to the FB DTM (state flags).
        /// </summary>
        /// <returns>Information about the IO-FBCluster's online state.</returns>
        public IDtmOnlineState DtmOnlineState
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the direct communication function.
        /// </summary>
        /// <returns>Direct communication function.</returns>
        public IFunctionDirectCommunication Communication
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the usage of the Logger.
        /// </summary>
        /// <returns>
        /// Not supported by this adaptor.
        /// </returns>
        public IDtmLogger DtmLogger
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the DTM operation control part of the function block DTM.
        /// </summary>
        /// <returns>Controller used by the function block DTM.</returns>
        public IDtmOperationController DtmOperation
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the FrameUi.
        /// </summary>
        /// <returns>FrameUi interface, usually implemented by the FrontEnd.</returns>
        public IFrameUi FrameUi
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets a Trace-Interface for the FunctionBlock-DTM.
        /// The Trace-Interface gives the possibility to record user inputs, executed commands, verifications and more.
        /// </summary>
        /// <returns>A reference to ITrace, an interface defined in Backend RIs for tracing and logging and more</returns>
        public ITrace Trace
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the AdvanceDataAccess interface.
        /// </summary>
        /// <value>
        /// The AdvanceDataAccess interface.
        /// </value>
        public IAdvanceDataAccess AdvanceDataAccess
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the AuditTrail of the FrontEnd.
        /// </summary>
        /// <returns>The IAuditTrail interface as implemented by the FrontEnd.</returns>
        public IAuditTrail AuditTrail
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the device data access interface.
        /// </summary>
        /// <value>
        /// The DeviceDataAccess interface.
        /// </value>
        public IDeviceDataAccess DeviceDataAccess
        {
            get
            {
                // Created on first access and kept, so it is initialized with whatever builder and
                // adaptor exist at that moment. Access it only after Initialize.
                if (null == this.deviceDataAccess)
                {
                    this.deviceDataAccess = new DeviceDataAccess();
                    this.deviceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }

                return this.deviceDataAccess;
            }
        }

        /// <summary>
        /// Gets the instance data access interface.
        /// </summary>
        /// <value>
        /// The InstanceDataAccess interface.
        /// </value>
        public IInstanceDataAccess InstanceDataAccess
        {
            get
            {
                // Same lazy pattern as DeviceDataAccess. An instance created before Initialize
                // keeps null dependencies.
                if (null == this.instanceDataAccess)
                {
                    this.instanceDataAccess = new InstanceDataAccess();
                    this.instanceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }

                return this.instanceDataAccess;
            }
        }

        /// <summary>
        /// Notifies the DTM about an event raised by the user interface function.
        /// </summary>
        /// <param name="message">The DTM event message.</param>
        public void SetUiFunctionEvent(Fdt.Dtm.DtmEventMessage message)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Must be called before UserInfo, DeviceDataAccess or InstanceDataAccess are used. Calling
        /// it again replaces the adaptor and builder but leaves the already cached user info and
        /// data access objects untouched.
        /// </summary>
        public void Initialize(IAdvanceFunctionAdaptor adaptor)
        {
            if (null == adaptor)
            {
                throw new ArgumentNullException("adaptor");
            }

            this.advanceFunctionAdaptor = adaptor;
            // The region check is evaluated once here. The builder keeps that result even if the
            // region changes later.
            this.parameterInfoBuilder = new Welbetor.IA.FlowNavigator.FF.DYF.ParameterInfoBuilder(Welbetor.IA.Dyf.Fcw.Common.Utility.SystemUtil.IsJapanCurrentRegion());
        }
    }
}
