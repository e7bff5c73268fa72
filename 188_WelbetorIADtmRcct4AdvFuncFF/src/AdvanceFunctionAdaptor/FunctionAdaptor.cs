/*
 * Adapts the host-supplied advance function adaptor to the IFunctionAdaptor contract used by the
 * advanced-function container. Several members are not offered and throw NotSupportedException
 * when read. The online state wrapper and the device and instance data access objects are built
 * lazily on first read and then cached. The operation controller and frame UI are created fresh on
 * each read, all over one shared context. Initialize must store the adaptor before any lazy member
 * is first read, and SetDtmUiMessaging must be called before SetUiFunctionEvent can forward
 * anything.
 */
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.Functions;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Ui;
using System;
using System.Windows;
using Welbetor.IA.AdvFunc.FF;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using DtmOperation = Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation;
using DtmOperationExecutionType = Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType;
using DtmOperationThreadType = Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationThreadType;
using IFrameUi = Fdt.Frame.Ui.IFrameUi;
using UserInfo = Fdt.UserInfo;
using IDtmRuntimeInformation = Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation;
using IProgressUi = Fdt.Frame.Ui.IProgressUi;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Welbetor.IA.Dtm.AdvFunc.Function.Adaptor;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    public class FunctionAdaptor : IFunctionAdaptor
    {
        private InstanceDataAccess instanceDataAccess;
        private DeviceDataAccess deviceDataAccess;
        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;
        private IParameterInfoBuilder parameterInfoBuilder;

        private DtmUiMessaging DtmUiMessaging;

        /// <summary>
        /// Shared by every DtmOperationController and FrameUi the getters below create, so state
        /// kept in the context outlives any single one of those objects.
        /// </summary>
        AdvancedFunctionContext context = new AdvancedFunctionContext();

        public UserInfo UserInfo
        {
            get { throw new NotSupportedException(); }
        }

        public IDtmRuntimeInformation DtmRuntimeInformation
        {
            get { throw new NotSupportedException(); } 
        }

        private IDtmOnlineState dtmOnlineState;
        public IDtmOnlineState DtmOnlineState
        {
            get
            {
                // The wrapper is built once, and only when the adaptor and its OnlinState are both
                // present; before Initialize, or if OnlinState is null, the getter returns null
                // and tries again on the next read.
                if (this.dtmOnlineState == null && this.advanceFunctionAdaptor != null && this.advanceFunctionAdaptor.OnlinState != null)
                {
                    this.dtmOnlineState = new FFDtmOnlineState(this.advanceFunctionAdaptor.OnlinState);
                    // Subscribed only once, together with the wrapper, so each OnlineStateChanged
                    // raises OnDtmOnlineStateChanged a single time, carrying the state read at
                    // that moment.
                    this.advanceFunctionAdaptor.OnlinState.OnlineStateChanged += () => { (this.dtmOnlineState as FFDtmOnlineState).DTMOnlineStateChanged(); };
                }
                return this.dtmOnlineState;
            }
        }

        public IFunctionDirectCommunication Communication
        {
            get { throw new NotSupportedException(); }
        }

        public IDtmLogger DtmLogger
        {
            get { throw new NotSupportedException(); }
        }

        public IDtmOperationController DtmOperation
        {
            // Each read returns a new controller, but all of them share the same context field.
            get { return new DtmOperationController(context); }
        }

        public IFrameUi FrameUi
        {
            get { return new FrameUi(context); } 
        }

        public ITrace Trace
        {
            get { throw new NotSupportedException(); }
        }

        public IAdvanceDataAccess AdvanceDataAccess
        {
            get { throw new NotSupportedException(); }
        }

        public IAuditTrail AuditTrail
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets the device data access. 
        /// </summary>
        /// <value>
        /// The device data access.
        /// </value>
        public IDeviceDataAccess DeviceDataAccess
        {
            get
            {
                if (this.deviceDataAccess == null)
                {
                    // Created on first read with whatever builder and adaptor are stored at that
                    // moment; the cached object keeps them, so a later Initialize does not reach
                    // it.
                    this.deviceDataAccess = new DeviceDataAccess();
                    this.deviceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }
                return this.deviceDataAccess;
            }
        }

        /// <summary>
        /// Gets the instance data access.
        /// </summary>
        /// <value>
        /// The instance data access.
        /// </value>
        public IInstanceDataAccess InstanceDataAccess
        {
            get
            {
                if (this.instanceDataAccess == null)
                {
                    // Same lazy rule as DeviceDataAccess: the builder and adaptor are captured at
                    // first read and not refreshed afterwards.
                    this.instanceDataAccess = new InstanceDataAccess();
                    this.instanceDataAccess.Initialize(this.parameterInfoBuilder, this.advanceFunctionAdaptor);
                }
                return this.instanceDataAccess;
            }
        }

        /// <summary>
        /// Sets the UI function event : Send event message to "AdvFuncContainerViewModel"
        /// </summary>
        /// <param name="message">The message.</param>
        public void SetUiFunctionEvent(DtmEventMessage message)
        {
            // Messages are dropped silently until SetDtmUiMessaging has supplied an instance.
            if(DtmUiMessaging != null)
            {
                // The raise call takes a list, so the single message is wrapped in a one-element
                // FdtList.
                DtmUiMessaging.RaiseDtmSpecificEventOccured(new FdtList<DtmEventMessage>() { message});
            }
        }

        public void Initialize(IAdvanceFunctionAdaptor adaptor)
        {
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }

            this.advanceFunctionAdaptor = adaptor;
            // Both data access objects therefore receive a null builder when they are created.
            this.parameterInfoBuilder = null;   // FF has not parameter informations.
        }

        /// <summary>
        /// Set DTM UI messaging Object
        /// </summary>
        /// <param name="DtmUiMessaging"></param>
        public void SetDtmUiMessaging(DtmUiMessaging DtmUiMessaging)
        {
            this.DtmUiMessaging = DtmUiMessaging;
        }

    }
}
