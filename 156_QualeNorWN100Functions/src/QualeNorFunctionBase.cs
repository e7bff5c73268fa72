using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using QualeNor.WN100.Interface;
using QualeNor.WN100.Functions.Common;

namespace QualeNor.WN100.Functions
{
    /// <summary>
    /// WN100 AdvancedUI基底クラス
    /// </summary>
    public abstract class QualeNorFunctionBase : IAdvInterface2
    {
        /// <summary>
        /// AdvancedUIの機能ID
        /// </summary>
        abstract protected uint FunctionId { get; }

        /// <summary>
        /// デバイスの機種コード
        /// </summary>
        protected virtual uint DeviceTypeID
        {
            get { return DeviceSettingsConst.DeviceTypeID; }
        }

        /// <summary>
        /// デバイスのリビジョン
        /// </summary>
        protected virtual uint Revision
        {
            get;
            set;
        }

        /// <summary>
        /// 表示するAdevanced UIのアセンブリ名
        /// </summary>
        virtual protected string AssemblyName { get; }

        /// <summary>
        /// 表示するAdevanced UIの型名
        /// </summary>
        virtual protected string ViewTypeName { get; }

        /// <summary>
        /// 表示するAdevanced UIのViewModelの型名
        /// </summary>
        virtual protected string ViewModelTypeName { get; }

        /// <summary>
        /// 表示するAdevanced UIのアドレスを提供するメソッド
        /// </summary>
        /// <returns></returns>
        virtual protected string GetQualeNorModulePath()
        {
            // Base path stops at the model folder, e.g. DeviceTypeID 0x3000 formats as "3000";
            // subclasses add the revision folder.
            return DevicePathUtility.GetDeviceDir(DevicePathUtility.GetWelbetorCode(), DeviceTypeID.ToString("X4"));
        }

        /// <summary>
        /// 表示するAdvancedUIを提供するメソッド
        /// </summary>
        /// <returns></returns>
        virtual protected UserControl GetView()
        {
            // Base returns no view, so a subclass must override this for anything to display.
            return null;
        }

        /// <summary>
        /// インタフェースIFunctionAdaptor
        /// </summary>
        public IFunctionAdaptor FunctionAdaptor
        {
            get;
            set;
        }

        /// <summary>
        /// Never assigned; SetFunctionAdaptor uses its parameter instead.
        /// </summary>
        private IAdvAdaptor adaptor { get; set; }

        /// <summary>
        /// AdvancedUIの終了処理
        /// </summary>
        /// <returns>常にtrue</returns>
        public bool CloseQualeNor(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // Undoes the subscription made in IsSupport; each IsSupport call adds one handler, so
            // calls must stay paired.
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // OnClose is only set by whoever receives FunctionAdaptor, so both may be null when no
            // view was loaded.
            if (FunctionAdaptor != null && FunctionAdaptor.OnClose != null)
            {
                FunctionAdaptor.OnClose();
            }
            return true;
        }

        /// <summary>
        /// 装置へのオンライン状態を返す
        /// </summary>
        /// <returns>オンライン:true</returns>
        public bool GetOnlineState()
        {
            bool ret;

            CommInterface.IsConnected(out ret);
            return ret;
        }

        /// <summary>
        /// AdvancedUIの画面を生成する
        /// </summary>
        /// <returns>表示するAdvancedUI</returns>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // Returns null when the module cannot be found or loaded; callers must handle that.
            return GetView();
        }

        /// <summary>
        /// ユーザー認証が必要かどうかを返す
        /// </summary>
        /// <returns>常にfalse</returns>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return false;
        }

        /// <summary>
        /// サポート可否を返し、デバイスのリビジョンを保持する
        /// </summary>
        /// <returns>常にtrue</returns>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // Added on every call with no check for an existing subscription, so repeated calls
            // stack handlers until CloseQualeNor removes one.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // Must run before CreateQualeNorWindow, because subclasses build the module path from
            // this revision.
            Revision = devRev;
            return true;
        }

        /// <summary>
        /// オンライン状態の監視を登録する
        /// </summary>
        /// <param name="adaptor">インタフェースIAdvAdaptor</param>
        /// <returns>常にtrue</returns>
        public bool SetFunctionAdaptor(IAdvAdaptor adaptor)
        {
            // A new watcher is registered on every call; earlier watchers stay attached.
            OnlineStateWatcher watcher = new OnlineStateWatcher();
            watcher.OnOnlineStateChanged += new OnOnlineStateChangedEventHandler(OnOnlineStateChanged);
            adaptor.GetOnlineState().AddOnlineStateWatcher(watcher);
            return true;
        }

        /// <summary>
        /// OnlineStateWatcherのOnlineStateChangedに登録するメソッド
        /// </summary>
        /// <param name="state">online/offline</param>
        /// <returns></returns>
        private bool OnOnlineStateChanged(bool state)
        {
            // State changes arriving before a view is loaded are dropped, since FunctionAdaptor is
            // still null.
            if (FunctionAdaptor != null && FunctionAdaptor.OnOnlineStateChanged != null)
            {
                FunctionAdaptor.OnOnlineStateChanged(state);
            }
            return true;
        }

        /// <summary>
        /// このDLLを実行中にUnHandled例外がスローされた時に呼び出されるメソッド
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // 何もしないことにした
        }
    }
}
