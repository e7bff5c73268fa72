/*
 * Builds a HART function that derives directly from AdvFunctionBaseBL instead of from
 * MaintenanceDtmFunction, and repeats its wiring. A lazily created HartParameterAccessor holds the
 * parameter and command definitions. Initialize gives it parameter and dataset access built on the
 * function adaptor. The message handler manager is constructed over the same accessor, so this
 * function receives the full maintenance handler table. Because the access objects are assigned
 * only in Initialize, handlers that run before it find the accessor without access objects.
 */
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Parameters;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART
{
    /// <summary>
    /// 保守管理DTMファンクション(HART用)
    /// </summary>
    public class WaveformMonitorDtmFunction : AdvFunctionBaseBL
    {
        /// <summary>
        /// HARTパラメータアクセス
        /// </summary>
        private HartParameterAccessor hartParameterAccessor;
        /// <summary>
        /// メッセージハンドル管理
        /// </summary>
        private MessageHandlerManager messageHandlerMananger;

        /// <summary>
        /// HARTパラメータアクセス
        /// </summary>
        public override IFunctionComponentAdaptor FunctionComponentAdaptor
        {
            // Uses the lazy property so the base class always gets the single shared accessor and
            // never a null.
            get { return this.HartParameterAccessor; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="functionComponent">ファンクションアダプター</param>
        public override void Initialize(IFunctionAdaptor functionComponent)
        {
            // 基本機能の親クラスも初期化
            base.Initialize(functionComponent);

            // The first read of HartParameterAccessor here may create it. Each later Initialize
            // call overwrites both access objects with new ones built on the given adaptor.
            this.HartParameterAccessor.ParameterAccess = this.CreateHartParameterAccess(functionComponent);
            this.HartParameterAccessor.DatasetAccess = this.CreateDatasetAccess(functionComponent);
        }

        /// <summary>
        /// HARTパラメータアクセスの作成
        /// </summary>
        /// <param name="functionComponent">ファンクションアダプター</param>
        /// <returns>HARTパラメータアクセス</returns>
        private HartParameterAccess CreateHartParameterAccess(IFunctionAdaptor functionComponent)
        {
            HartParameterAccess hartAccess = new HartParameterAccess(functionComponent);
            // The command tables are rebuilt from their definition classes on every call, and they
            // are not shared with other function instances.
            hartAccess.ReadCommands = new ReadCommands().GetReadCommands();
            hartAccess.WriteCommands = new WriteCommands().GetWriteCommands();
            return hartAccess;
        }

        /// <summary>
        /// データセットアクセスの作成
        /// </summary>
        /// <param name="functionComponent">ファンクションアダプター</param>
        /// <returns>データセットアクセス</returns>
        private DatasetAccess CreateDatasetAccess(IFunctionAdaptor functionComponent)
        {
            // Dataset access uses the same adaptor as parameter access.
            return new DatasetAccess(functionComponent);
        }

        /// <summary>
        /// HartParameterに読み込むParameter定義とコマンド定義をロードしたパラメータアクセサ
        /// </summary>
        public HartParameterAccessor HartParameterAccessor
        {
            get
            {
                // The accessor is created on first read and cached, so its definitions load once
                // for the lifetime of this function object.
                if (null == this.hartParameterAccessor)
                {
                    this.hartParameterAccessor = new HartParameterAccessor();
                    this.hartParameterAccessor.Parameters = new HartParameters().GetParameters();
                    this.hartParameterAccessor.ReadCmdParameters = new ReadCmdParametersDictionary().GetReadCmdParameters();
                    this.hartParameterAccessor.WriteCmdParameters = new WriteCmdParametersDictionary().GetWriteCmdParameters();
                }
                return this.hartParameterAccessor;
            }
        }

        /// <summary>
        /// メッセージハンドラー管理
        /// </summary>
        public override AdvFuncMessageHandlerManager MessageHandlerMananger
        {
            get
            {
                if (null == this.messageHandlerMananger)
                {
                    // The manager is built on first request and shares the accessor, so its
                    // handlers operate on the access objects that Initialize assigns.
                    this.messageHandlerMananger = new MessageHandlerManager(this.HartParameterAccessor);
                }
                return this.messageHandlerMananger;
            }
        }
        
        /// <summary>
        /// DTMリクエストメッセージをAdvFuncDtmRequestMessageにキャストする
        /// </summary>
        /// <param name="request">DTMリクエストメッセージ</param>
        /// <returns>ファンクションに依存したリクエストメッセージ</returns>
        protected override AdvFuncDtmRequestMessage CheckDtmRequestMessage(DtmRequestMessage request)
        {
            // HART方式では必要なキャストはない
            return request as AdvFuncDtmRequestMessage;
        }
        
        /// <summary>
        /// 保守管理DTM専用のレスポンスメッセージを生成する
        /// </summary>
        /// <param name="item">汎用レスポンスメッセージ</param>
        /// <returns>保守管理DTM専用のレスポンスメッセージ</returns>
        protected override AdvFuncDtmResponseMessage CreateDtmResponseMessage(AdvanceFunctionResponseMessage item)
        {
            // The generic response is wrapped as it is in the function's response type.
            return new AdvFuncDtmResponseMessage(item);
        }
    }
}
