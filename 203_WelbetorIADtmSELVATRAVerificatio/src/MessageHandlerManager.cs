/*
 * Builds the table that maps each incoming request message type to the HART handler object that
 * serves it. The constructor fills a private dictionary keyed by the message's runtime Type, and
 * the overridden RequestHandlers property returns that same dictionary, so the entries added here
 * are exactly what callers of the property see. Every handler is given the same parameter accessor
 * instance. The activate handler also receives the license key and a registry helper, and the VF
 * parameter read handler also receives the parameter provider. Dictionary.Add throws
 * ArgumentException on a duplicate key, so each message type can be registered only once per
 * manager.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART
{
    #region Namespace Referances
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.SELVATRA.Verification.BL;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.BL;
    using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    #endregion

    /// <summary>
    /// Message handler manager
    /// </summary>
    public class MessageHandlerManager : Dtm.Device.AdvFunc.BL.AdvFuncMessageHandlerManager
    {
        /// <summary>
        /// Dictionary mapping between message and it's handler object.
        /// </summary>
        private Dictionary<Type, AdvFuncMessageRequestHandler> requestHandlers = new Dictionary<Type,AdvFuncMessageRequestHandler>();

        /// <summary>
        /// Dictionary mapping between message and it's handler object.
        /// </summary>
        public override Dictionary<Type, AdvFuncMessageRequestHandler> RequestHandlers
        {
            get
            {
                // Returns the field itself, not a copy, so entries added through the property, as
                // the constructor does, go straight into requestHandlers.
                return this.requestHandlers;
            }
        }

        /// <summary>
        /// Initializes a new instance of the MessageHandlerManager class
        /// </summary>
        /// <param name="parameterAccessor">Parameter accessor object to be used by message handlers.</param>
        /// <param name="hartParameterProviderIns">Parameter provider used by the VF parameter read handler.</param>
        public MessageHandlerManager(Device.AdvFunc.DA.HART.HartParameterAccessor parameterAccessor, HartParameterProvider hartParameterProviderIns)
        {
            // The field initializer has already created the dictionary before this body runs, so
            // adding through the overridden property here is valid.
            this.RequestHandlers.Add(typeof(ReadParameterRequestMessage), new ReadParameterRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(WriteParameterRequestMessage), new WriteParameterRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(SaveToDatasetRequestMessage), new SaveToDatasetRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(LoadFromDatasetRequestMessage), new LoadFromDatasetRequestHandler(parameterAccessor));
            // Only this handler gets the static LicenseKeyDefinition.LicenseKey and a
            // RegistryUtilility instance created once per manager.
            this.RequestHandlers.Add(typeof(ActivateRequestMessage), new MessageHandlers.HartActivateDtmRequestHandler(parameterAccessor, LicenseKeyDefinition.LicenseKey, new RegistryUtilility()));
            this.RequestHandlers.Add(typeof(GetOnlineStateRequestMessage), new GetOnlineStateRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(WriteBuiltInVFRequestMessage), new MessageHandlers.HartWriteBuintInVFRequestHandler(parameterAccessor));
            // The third argument is the enum convertor; passing null leaves
            // EnmuConvertor unset for this handler.
            this.RequestHandlers.Add(typeof(ReadVFParameterRequestMessage), new MessageHandlers.HartReadVFParameterRequestHandler(parameterAccessor,hartParameterProviderIns, null));
            // The execute, open/close, display test and VF switch handlers each take only the
            // shared accessor.
            this.RequestHandlers.Add(typeof(WriteExecuteNoExecuteRequestMessage), new MessageHandlers.HartWriteExecuteNoExecuteRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(WriteOpenCloseRequestMessage), new MessageHandlers.HartWriteOpenCloseRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(WriteDisplayTestRequestMessage), new MessageHandlers.HartWriteDisplayTestRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(WriteBuiltInVFSwitchRequestMessage), new MessageHandlers.HartWriteBuiltInVFSwitchRequestHandler(parameterAccessor));
            // These five handlers are fully qualified from the
            // SELVATRA.AdvFunc.BL.HART.MessageHandlers namespace rather than this assembly's
            // MessageHandlers namespace.
            this.RequestHandlers.Add(typeof(EnterServiceModeRequestMessage), new SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartEnterServiceModeRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(LeaveServiceModeRequestMessage), new SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartLeaveServiceModeRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(ReadWriteProtectRequestMessage), new SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartReadWriteProtectRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(ReleaseWriteProtectRequestMessage), new SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartReleaseWriteProtectRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(GetConfigInformationRequestMessage), new SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartGetConfigInformationRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(GetDeviceInfoFromDeviceRequestMessage), new MessageHandlers.HartGetDeviceInfoFromDeviceRequestHandler(parameterAccessor));

            // The verification option, current role and PIN handlers complete the table; a message
            // type with no entry here has no handler in this dictionary.
            this.RequestHandlers.Add(typeof(WriteBuiltinVerificationOptionRequestMessage), new MessageHandlers.HartWriteBuiltinVerificationOptionRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(ReadVerificationCurrentRoleRequestMessage), new MessageHandlers.HartReadVerificationCurrentRoleRequestHandler(parameterAccessor));
            this.RequestHandlers.Add(typeof(WriteVerificationPINRequestMessage), new MessageHandlers.HartWriteVerificationPINRequestHandler(parameterAccessor));
        }
    }
}
