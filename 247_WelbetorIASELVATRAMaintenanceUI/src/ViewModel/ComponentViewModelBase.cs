/*
 * Base for the screen's component view models: a derived class supplies a data updater and
 * Dispose, and Initialize attaches the parent maintenance context. After Initialize, busy changes
 * raised by the context are copied into IsBusy through the context's UI-thread dispatch.
 * AsyncRaisePropertyChanged posts change notifications the same way, and raises them directly
 * while no context has been received yet.
 */
using System;
using System.Windows;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// 画面コンポーネント共通クラス
    /// </summary>
    public abstract class ComponentViewModelBase : DataErrorInfoObject
    {

        #region データプロバイダ

        /// <summary>
        /// データ取得担当
        /// </summary>
        abstract public IDataUpdater DataUpdater { get;  }
        #endregion

        #region 破棄

        public abstract void Dispose();

        #endregion

        #region プロパティ
        /// <summary>
        /// データ更新中かどうか。
        /// 外部からわざわざ設定する必要はない。コンテキスト上の値が自動で反映される。
        /// </summary>
        private bool isBusy = false;
        /// <summary>
        /// Every set raises a change notification, even when the value is unchanged.
        /// </summary>
        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                this.isBusy = value;
                this.RaisePropertyChanged("IsBusy");
            }
        }
        /// <summary>
        /// 親のメンテナンス機能のコンテキスト。
        /// 未受け取りの時はnullになるから注意
        /// </summary>
        public MaintenanceFunctionContext Context
        {
            get;
            protected set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// Contextを受け取りと所定の初期化を行う
        /// </summary>
        /// <param name="context"></param>
        public virtual void Initialize(MaintenanceFunctionContext context)
        {
            this.Context = context;
            // The context must be non-null here. This subscription is what keeps IsBusy in step
            // with the context.
            this.Context.IsBusyChanged += this.Context_IsBusyEventHandler;

        }

        #endregion

        #region イベント
        protected virtual void Context_IsBusyEventHandler(object sender, IsBusyEventArgs e)
        {
            // The assignment is posted through the context's UI-thread dispatch rather than made
            // on the thread that raised the event.
            this.Context.UIThreadBeginInvoke(()=>
            {
                this.IsBusy = e.IsBusy;
            });
        }
        #endregion

        /// <summary>
        /// Before Initialize has run, Context is null, so the notification is raised at once on the
        /// calling thread.
        /// </summary>
        public void AsyncRaisePropertyChanged(string property)
        {
            if(this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(() =>
                {
                    this.RaisePropertyChanged(property);
                });
            }
            else
            {
                this.RaisePropertyChanged(property);
            }
        }

        protected void OnCommunicationHasError()
        {
            // Requires Initialize to have run, since Context is used without a null check.
            this.Context.OnCommunicationHasError();
        }

        /// <summary>
        /// Example: currentNumber 1.25 with decimals 1 rounds away from zero to 1.3, which equals a
        /// displayValue of 1.3f. Going through decimal lets Math.Round apply MidpointRounding.
        /// Math.Round throws for decimals outside 0 to 28, and the cast to decimal throws for NaN
        /// or infinity.
        /// </summary>
        public virtual bool ValueIsEqual(float currentNumber, float displayValue, int decimals)
        {
            //指定桁数で丸め、値が等しければtrue。
            if ((float)Math.Round((decimal)currentNumber, decimals, MidpointRounding.AwayFromZero) == displayValue)
            {
                return true;
            }
            return false;
        }

    }
}
