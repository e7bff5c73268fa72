/*
 * Builds a dispatch table that maps each request message type to a handler instance, all
 * constructed over one shared HartParameterAccessor. The constructor fills the table, and the
 * overridden RequestHandlers property exposes it to the base manager for lookup by message type.
 * Each handler is created once per manager and then reused for every request of its type.
 * Dictionary.Add throws ArgumentException on a duplicate key, so each message type can be
 * registered only once, and a second registration makes the constructor fail.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART
{
    /// <summary>
    /// オーバーライドして、HART用のMessageHandlerManager
    /// </summary>
    public class MessageHandlerManager : AdvFuncMessageHandlerManager
    {
        /// <summary>
        /// MessageHandlerを使いやすいようにKeyValuePairコレクションとして管理
        /// </summary>
        private Dictionary<Type, AdvFuncMessageRequestHandler> requestHandlers = new Dictionary<Type, AdvFuncMessageRequestHandler>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parameterAccessor">HARTパラメータアクセサ</param>
        public MessageHandlerManager(HartParameterAccessor parameterAccessor) :
            base()
        {
            // ここでParameterにアクセスするMessageHandlerをアダプターに差し替える
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.ReadParameterRequestMessage), new Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers.ReadParameterRequestHandler(parameterAccessor));
            // Writes go through the shared generic write handler over the accessor, in the same
            // way as the read registration above.
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.WriteParameterRequestMessage), new Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers.WriteParameterRequestHandler(parameterAccessor));
            // The dataset save and load handlers depend on the accessor's DatasetAccess, which the
            // owning function sets in Initialize.
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.SaveToDatasetRequestMessage), new Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers.SaveToDatasetRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.LoadFromDatasetRequestMessage), new Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers.LoadFromDatasetRequestHandler(parameterAccessor));

            // Activation is handled by the HART-specific handler, which is given the fixed license
            // key and a new registry helper. That handler casts the accessor back to
            // HartParameterAccessor.
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.ActivateRequestMessage), new HartActivateDtmRequestHandler(parameterAccessor, LicenseKeyDefinition.LicenseKey, new RegistryUtilility()));
            // ActivateRequestMessageを受け取ったときにHART通信管理DTMで呼び出すライセンスの有効化用ActivateDtmRequestHandlerをHART通信管理用ActivateDtmRequestHandlerに

            RequestHandlers.Add(typeof(DeviceInformationRequestMessage), new HartDeviceInformationRequestHandler(parameterAccessor));
            // From here on, the message and handler types without qualification are resolved
            // through the using directives. The fully qualified entries name their namespaces
            // explicitly.
            RequestHandlers.Add(typeof(ReadTLARequestMessage), new HartReadTLARequestMessageHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadNoiseRatioInfoRequestMessage), new HartReadNoiseRatioInfoRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadSensorDataRequestMessage), new HartReadSensorDataResponseHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadSignalLevelRequestMessage), new HartReadSignalLevelRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadTP2AndPWaveDatasRequestMessage), new HartReadTP2AndPWaveDatasRequestHandler(parameterAccessor));
            // The latch switch write is registered here, and the latch execute write is registered
            // separately further down under its own message type.
            RequestHandlers.Add(typeof(WriteLatchSwitchRequestMessage), new HartWriteLatchSwitchRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WriteNoiseRatioInfoRequestMessage), new HartWriteNoiseRatioInfoRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WriteTLARequestMessage), new HartWriteTLARequestMessageHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WriteTuneatZeroRequestMessage), new HartWriteTuneatZeroRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WriteSignalLevelRequestMessage), new HartWriteSignalLevelRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadSignalStrengthDataRequestMessage), new HartReadSignalStrengthDataRequestHandler(parameterAccessor));
            // The service-mode, write-protect and configuration-information handlers come from the
            // SELVATRA AdvFunc HART handler namespace, not the maintenance one.
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.EnterServiceModeRequestMessage), new Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartEnterServiceModeRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.LeaveServiceModeRequestMessage), new Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartLeaveServiceModeRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.ReadWriteProtectRequestMessage), new Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartReadWriteProtectRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.SetWriteProtectRequestMessage), new Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartSetWriteProtectRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.ReleaseWriteProtectRequestMessage), new Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartReleaseWriteProtectRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WriteLatchExecuteRequestMessage), new HartWriteLatchExecuteRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadNoiseRatioAutoRequestMessage), new HartReadNoiseRatioAutoRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(Welbetor.IA.Device.AdvFunc.Datatypes.Message.GetConfigInformationRequestMessage), new Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers.HartGetConfigInformationRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadTuningAtZeroStatusRequestMessage), new HartReadTuningAtZeroStatusRequestHandler(parameterAccessor));
            // Select, period, level and alarm time each have a write handler in this block and a
            // matching read handler in the block below, keyed by separate message types.
            RequestHandlers.Add(typeof(WritePrognosisSelectRequestMessage), new HartWritePrognosisSelectRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WritePrognosisPeriodRequestMessage), new HartWritePrognosisPeriodRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WritePrognosisLevelRequestMessage), new HartWritePrognosisLevelRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WritePrognosisAlarmTimeRequestMessage), new HartWritePrognosisAlarmTimeRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisSelectRequestMessage), new HartReadPrognosisSelectRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisPeriodRequestMessage), new HartReadPrognosisPeriodRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisLevelRequestMessage), new HartReadPrognosisLevelRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisAlarmTimeRequestMessage), new HartReadPrognosisAlarmTimeRequestHandler(parameterAccessor));
            // Logging data and prognosis data are read by dedicated handlers, distinct from the
            // per-setting prognosis reads above.
            RequestHandlers.Add(typeof(ReadLoggingDataRequestMessage), new HartReadLoggingDataRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisDataRequestMessage), new HartReadPrognosisDataRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisTimeParamtersRequestMessage), new HartReadPrognosisTimeParamtersRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisResultParamtersRequestMessage), new HartReadPrognosisResultParamtersRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisTypeRequestMessage), new HartReadPrognosisTypeRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WritePrognosisTypeRequestMessage), new HartWritePrognosisTypeRequestHandler(parameterAccessor));
            // The current-role status request is dispatched to a handler named after reading the
            // current role.
            RequestHandlers.Add(typeof(ReadCurrentRoleStatusRequestMessage), new HartReadCurrentRoleRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WriteMaintenancePINRequestMessage), new HartWriteMaintenancePINRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadPrognosisInfoRequestMessage), new HartReadPrognosisInfoRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(WritePrognosisExecutionRequestMessage), new HartWritePrognosisExecutionRequestHandler(parameterAccessor));
            // This is the last entry. Supporting a new message type means adding one more line
            // here with a key not used before.
            RequestHandlers.Add(typeof(ReadSubBandConditionInfoRequestMessage), new HartReadSubBandConditionInfoRequestHandler(parameterAccessor));
        }

        /// <summary>
        /// リクエストメッセージの型ごとのハンドラー
        /// </summary>
        public override Dictionary<Type, AdvFuncMessageRequestHandler> RequestHandlers
        {
            // Returns this instance's field, so the base manager sees only the handlers added in
            // this constructor. Field initializers run before the base constructor, so the
            // dictionary already exists if the base constructor reads this property.
            get { return requestHandlers; }
        }
    }
}
