/*
 * Serves as the base for each service wizard page view model. It holds the page's ID, the wizard
 * that moves between pages, and the shared function context. Navigation calls go to the wizard.
 * OnNext and OnBack are hooks that subclasses override to react when their page is entered. The
 * context is null until Initialize runs, so members that read FunctionContext need the page
 * provider to call Initialize right after construction.
 */
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// Serviceの基底ViewModelクラス
    /// </summary>
    public abstract class ServiceBaseViewModel : DataErrorInfoObject, IWizardPage
    {
        public abstract string Name { get; }
        public int ID { get; private set; }
        protected Wizard Wizard { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public ServiceBaseViewModel(Wizard wizard, int id)
        {
            this.Wizard = wizard;
            this.ID = id;
        }

        /// <summary>
        /// Service保持情報取得
        /// </summary>
        public ServiceFunctionContext FunctionContext { get; private set; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="functionContext"></param>
        public virtual void Initialize(ServiceFunctionContext functionContext)
        {
            // Every page gets the same context object from the provider, so data a page stores
            // here can be read by later pages.
            this.FunctionContext = functionContext;
        }

        /// <summary>
        /// 指定した次ページへ
        /// </summary>
        /// <param name="nextId"></param>
        public virtual void GoNext(int nextId)
        {
            this.Wizard.GoNext(nextId);
        }
        /// <summary>
        /// 次ページへ
        /// </summary>
        public virtual void GoNext()
        {
            // This moves to the page whose ID is one past this one, so page 0 moves to page 1. It
            // depends on the pages being numbered in order.
            this.Wizard.GoNext(this.ID + 1);
        }

        /// <summary>
        /// 次のページへ進む時に呼ばれる
        /// </summary>
        /// <param name="from"></param>
        public virtual void OnNext(IWizardPage from)
        {
        }

        #region Command

        /// <summary>
        /// 前ページへ
        /// </summary>
        public virtual void GoBack()
        {
            // The wizard chooses the previous page; this page passes no ID.
            this.Wizard.GoBack();
        }
        /// <summary>
        /// 前のページへ戻る時に呼ばれる
        /// </summary>
        /// <param name="from"></param>
        public virtual void OnBack(IWizardPage from)
        {

        }
        /// <summary>
        /// 終了
        /// </summary>
        public virtual void Finish()
        {
            this.Wizard.Finish();
        }
        /// <summary>
        /// キャンセル
        /// </summary>
        public virtual void Cancel()
        {
        }
        #endregion

        private bool isBusy;

        public virtual bool IsBusy
        {
            get
            {
                return isBusy;
            }

            set
            {
                isBusy = value;
                this.RaisePropertyChanged("IsBusy");
                // Forces WPF to ask every command for CanExecute again, so a command gated on
                // IsBusy (such as the uploading page's refresh) is enabled or disabled at once.
                CommandManager.InvalidateRequerySuggested();

            }
        }
    }
}
