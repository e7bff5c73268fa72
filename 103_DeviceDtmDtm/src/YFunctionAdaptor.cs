/*
 * Implements IFunctionAdaptor over a single YDeviceModel so that advanced-function code reaches
 * the DTM's services through one object. The constructor builds six helpers once: instance data,
 * device data, direct communication, advance data, runtime information and online state. Their
 * properties return those same instances on every read. Frame-related members (audit trail, frame
 * UI, logger, user info and level, operation controller, identity info and UI function events) are
 * not cached. Each access walks the device model's component chain at that moment, so it reflects
 * the current state and throws if a link in the chain is null. Trace always returns null.
 */
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace DeviceDtm.Dtm
{
    /// <summary>
    /// FDTP用のアダプタクラス
    /// IFunctionAdaptorインタフェースを実装し、DeviceModelからDTMコンポーネントへの参照を行います。
    /// </summary>
    public class YFunctionAdaptor : IFunctionAdaptor
    {
        /// <summary>
        /// Root of every pass-through member; set once by the constructor and never null-checked.
        /// </summary>
        private YDeviceModel deviceModel;
        /// <summary>
        /// Created once with the model and returned by both DtmOnlineState and YDtmOnlineState, so
        /// both properties expose the same object.
        /// </summary>
        private YDtmOnlineState yDtmOnlineState;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_deviceModel"></param>
        public YFunctionAdaptor(YDeviceModel _deviceModel)
        {
            deviceModel = _deviceModel;
            InstanceDataAccess = new YInstanceDataAccess(_deviceModel);
            DeviceDataAccess = new YDeviceDataAccess(_deviceModel); //1. 実機データ、2. ドキュメントデータを切り替えアクセス可能
            // The communication, advance data and runtime information helpers are built without
            // the model, unlike the other three.
            Communication = new YFunctionDirectCommunication();
            AdvanceDataAccess = new YAdvanceDataAccess();
            DtmRuntimeInformation = new YDtmRuntimeInformation();
            yDtmOnlineState = new YDtmOnlineState(_deviceModel);
        }

        /// <summary>
        /// ユーティリティ用データアクセス機能
        /// </summary>
        public IAdvanceDataAccess AdvanceDataAccess { get;private set; }
        
        /// <summary>
        /// AuditTrail機能
        /// </summary>
        public IAuditTrail AuditTrail
        {
            // Read through the frame application on every access rather than cached.
            get { return deviceModel.DtmComponent.FrameApplication.AuditTrail; }
        }

        /// <summary>
        /// 通信機能
        /// </summary>
        public IFunctionDirectCommunication Communication { get; private set; }

        /// <summary>
        /// デバイスデータアクセス機能
        /// </summary>
        public IDeviceDataAccess DeviceDataAccess { get; private set; }

        /// <summary>
        /// ログオプション
        /// </summary>
        public IDtmLogger DtmLogger
        {
            get
            {
                // Uses the device model's own logger, not one from the frame application.
                return this.deviceModel.Logger;
            }
        }

        /// <summary>
        /// 操作者ユーザ機能
        /// </summary>
        public IFrameUi FrameUi
        {
            get
            {
                return this.deviceModel.DtmComponent.FrameApplication.FrameUi;
            }
        }

        /// <summary>
        /// DTM構成データへのアクセス
        /// </summary>
        public IInstanceDataAccess InstanceDataAccess { get; private set;}
        
        /// <summary>
        /// DTM UIFunctionエリアにイベントを送信する
        /// </summary>
        /// <param name="message"></param>
        public void SetUiFunctionEvent(Fdt.Dtm.DtmEventMessage message)
        {
            // Forwards the message unchanged and accepts any Fdt.Dtm.DtmEventMessage, such as a
            // method contents update.
            this.deviceModel.DtmComponent.Functions.SendUiFunctionEvent(message);
        }
        
        /// <summary>
        /// トレース機能
        /// </summary>
        public ITrace Trace
        {
            // No trace service is provided, so callers must check for null before use.
            get { return null; }
        }

        /// <summary>
        /// デバイスの基本情報機能
        /// </summary>
        public IdentityInfo DeviceIdentityInfo
        {
            get
            {
                // Queries the configuration item data on each read instead of keeping the result.
                return this.deviceModel.DtmConfigurationItemData.GetIdentityInfo();
            }
        }
        
        /// <summary>
        /// DTMの動作状態機能
        /// </summary>
        public IDtmOnlineState DtmOnlineState
        {
            get { return yDtmOnlineState; }
        }

        /// <summary>
        /// ユーザレベル（権限）情報
        /// </summary>
        public Fdt.UserInfo.UserLevel UserLevel
        {
            // Follows the same chain as UserInfo and reduces it to the level, so it throws when
            // the runtime information or user info is null.
            get { return deviceModel.DtmComponent.RuntimeInformation.UserInfo.Level; }
        }

        /// <summary>
        /// DTM操作機能
        /// </summary>
        public IDtmOperationController DtmOperation
        {
            get
            {
                // Returned directly from the component, so operations go through the DTM's own
                // controller.
                return this.deviceModel.DtmComponent.DtmOperation;
            }
        }

        /// <summary>
        /// DTMコンポーネント設定値へのアクセス
        /// </summary>
        public Welbetor.IA.Dtm.AdvanceFunction.Interface.IDtmRuntimeInformation DtmRuntimeInformation { get; private set; }

        /// <summary>
        /// ユーザ情報
        /// </summary>
        public Fdt.UserInfo UserInfo
        {
            get
            {
                return this.deviceModel.DtmComponent.RuntimeInformation.UserInfo;
            }
        }
        
        /// <summary>
        /// DTMの動作状態
        /// </summary>
        public YDtmOnlineState YDtmOnlineState
        {
            get
            {
                return this.yDtmOnlineState;
            }
        }
    }
}
