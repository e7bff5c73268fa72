using System.Windows.Threading;
using System.Collections.Generic;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Interfaces.Delegates;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// Abstract class to be inherited by each wizard
    /// </summary>
    public abstract class FcwWizardContext : ViewModelBase
    {
        #region - Variables -
        /// <summary>
        /// Delegate variable for setting OnInitializeCompleted function
        /// </summary>
        private InitializedSequenceCompleted onInitializeCompleted;

        /// <summary>
        /// Delegate variable for setting OnSaveCompleted function
        /// </summary>
        private CompletedArgs onSaveCompleted;
        #endregion

        #region - Properties -
        /// <summary>
        /// Dispatcher to be used when trying to access properties/method related to UiThread
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Image source for displaying the customized image on FCW
        /// </summary>
        public string ImageSource { get; private set; }
        #endregion

        #region - Protected Properties -
        /// <summary>
        /// FCW context passed to the wizard on initialization
        /// </summary>
        protected IFcwContext Context { get; private set; }
        #endregion

        #region - Events -
        /// <summary>
        /// Event handler for registering listening to OnInitializedCompleted events
        /// </summary>
        public event InitializedSequenceCompleted OnInitializedCompleted
        {
            // Explicit accessors let the private field be invoked directly by the handler methods
            // below.
            add { this.onInitializeCompleted += value; }
            remove { this.onInitializeCompleted -= value; }
        }

        /// <summary>
        /// Callback event handler used to notify when the process has completed
        /// </summary>
        public event CompletedArgs OnSaveCompleted
        {
            add { this.onSaveCompleted += value; }
            remove { this.onSaveCompleted -= value; }
        }
        #endregion

        #region - Public Methods -
        /// <summary>
        /// Method called only once to initialize the wizard before it is displayed
        /// </summary>
        /// <param name="fcwContext">FCW context</param>
        public void Initialize(IFcwContext fcwContext)
        {
            // The context must be stored before the calls below, since SetCustomActions and
            // SetStandardActions are called on it. A null fcwContext throws NullReferenceException
            // here, before any wizard hook runs.
            this.Context = fcwContext;
            // Custom actions are handed over before standard actions, and both before
            // InitViewModel, so the view model is built after the host already knows the action
            // lists.
            this.Context.SetCustomActions(this.GetCustomActions());
            this.Context.SetStandardActions(this.GetStandardActions());
            // ImageSource has a private setter, so it is set only here; it stays null until
            // Initialize has run.
            this.ImageSource = this.GetImageSource();
            // InitViewModel runs last, after Context and ImageSource are both set.
            this.InitViewModel();
        }

        /// <summary>
        /// Passes the OnSaveCompleted callback to Fcw Application
        /// </summary>
        /// <param name="result">Result of the save operation</param>
        protected virtual void OnSaveCompleted_Handler(Result result)
        {
            // With no subscribers the result is dropped without notice.
            if (this.onSaveCompleted != null)
            {
                onSaveCompleted(this, new CompletedEventArgs { Result = result });
            }
        }

        /// <summary>
        /// Override function for handling OnInitializeCompleted callback
        /// </summary>
        /// <param name="resultCode">Result code from developer's Initialize method</param>
        protected virtual void OnInitializeCompleted_Handler(WizardResultCode resultCode)
        {
            // With no subscribers the result code is dropped without notice.
            if (this.onInitializeCompleted != null)
            {
                this.onInitializeCompleted(this, new InitializeCompletedEventArgs(resultCode));
            }
        }

        /// <summary>
        /// Calls the ProcessData function within a try-catch block, reports an error via
        /// the OnSaveCompleted callback event
        /// </summary>
        public void Save()
        {
            // Only exceptions report through OnSaveCompleted here; a ProcessData that returns
            // normally raises no event from this method.
            try
            {
                this.ProcessData();
            }
            catch (System.Exception e)
            {
                // The failure is reported with only the exception message, so the stack trace and
                // inner exceptions are not passed on.
                this.OnSaveCompleted_Handler(new Result() { HasError = true, Message = e.Message });
            }
        }
        #endregion

        #region - Protected Methods -
        /// <summary>
        /// Method containing setup logic for the wizard
        /// </summary>
        protected abstract void ProcessData();

        /// <summary>
        /// Returns custom application actions implemented by the wizard
        /// </summary>
        /// <returns>Custom applicaiton actions implemented by the wizard</returns>
        protected abstract IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions();

        /// <summary>
        /// Returns standard actions implemented by the wizard
        /// </summary>
        /// <returns>Standard actions implemented by the wizard</returns>
        protected abstract IEnumerable<FcwStandardActionItem> GetStandardActions();

        /// <summary>
        /// Initializes the ViewModel layer of the wizard
        /// </summary>
        protected abstract void InitViewModel();

        /// <summary>
        /// Returns WPF resource link of the image that is displayed in the FCW
        /// </summary>
        /// <returns>WPF resource link of the image</returns>
        protected abstract string GetImageSource();
        #endregion
    }
}
