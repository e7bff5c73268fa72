namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Threading;
    using Datatypes;
    using Datatypes.Actions;
    using Welbetor.IA.Dyf.Fcw.Interfaces.Delegates;

    /// <summary>
    /// The FCW wizard context class.
    /// </summary>
    public abstract class FcwWizardContext : ViewModelBase
    {
        #region Properties

      /// <summary>
      /// Gets or sets dispatcher.
      /// </summary>
      public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Occurs when on Save completed.
        /// </summary>
        public event CompletedArgs OnSaveCompleted;

        /// <summary>
        /// Event for checking if ever finish initializing
        /// </summary>
        public event InitializedSequenceCompleted OnInitializedCompleted;

        /// <summary>
        /// Gets an image source.
        /// </summary>
        public string ImageSource { get; private set; }

        /// <summary>
        /// Gets context
        /// </summary>
        protected IFcwContext Context { get; private set; }
        #endregion

        #region public or internal methods

        /// <summary>
        /// Initialize function for FM.
        /// </summary>
        /// <param name="fcwContext">
        /// The FCW Context.
        /// </param>
        public void Initialize(IFcwContext fcwContext)
        {
            // The context is stored first because the calls below go through it; a null context
            // fails here before any abstract member runs.
            this.Context = fcwContext;
            // Actions are handed to the context before InitViewModel, so view-model setup can
            // already rely on the context holding them.
            this.Context.SetCustomActions(this.GetCustomActions());
            this.Context.SetStandardActions(this.GetStandardActions());
            // Resolved once per Initialize call; the getter is private, so only a later Initialize
            // changes it.
            this.ImageSource = this.GetImageSource();
            // Runs last, when Context and ImageSource are both set.
            this.InitViewModel();
        }

        /// <summary>
        /// Save the UI Data.
        /// </summary>
        public void Save()
        {
            // Any exception from ProcessData is swallowed, so Save always returns normally and
            // callers cannot tell a failed save from a successful one.
            try
            {
                this.ProcessData();
            }
            catch (Exception)
            {
                /* Given Exception is not concern, save process is still done */
            }
        }

        /// <summary>
        /// Processes the UI data.
        /// </summary> 
        protected abstract void ProcessData();
        #endregion

        /// <summary>Gets custom action items.
        /// </summary> 
        /// <returns>
        /// The Welbetor.IA.Dyf.Fcw.Datatypes.Actions.FcwApplicationSpecificActionItem collection.
        /// </returns>
        protected abstract IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions();

        /// <summary>
        /// Gets standard action items.
        /// </summary>
        /// <returns>
        /// Standard action items.
        /// </returns>
        protected abstract IEnumerable<FcwStandardActionItem> GetStandardActions();

        /// <summary>
        /// Initializes the View Model.
        /// </summary>
        protected abstract void InitViewModel();

        /// <summary>
        /// Abstract method to get image source.
        /// </summary>
        /// <returns>
        /// Image source URI.
        /// </returns>
        protected abstract string GetImageSource();

        /// <summary>
        /// The on save completed handler.
        /// </summary>
        /// <param name="result">
        /// A value indicating whether the save completed.
        /// </param>
        protected virtual void OnSaveCompleted_Handler(Result result)
        {
            // Subscribers hear only of saves that produced a result without an error; a null
            // result or HasError set raises nothing.
            if (this.OnSaveCompleted != null && result != null && !result.HasError)
            {
                this.OnSaveCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// The on Initialize completed handler.
        /// </summary>
        /// <param name="resultCode">
        /// The initialization result code.
        /// </param>
        protected virtual void OnInitializeCompleted_Handler(WizardResultCode resultCode)
        {
            // Unlike the save handler, this one raises for every result code, including Failed and
            // Skip.
            if (this.OnInitializedCompleted != null)
            {
                this.OnInitializedCompleted(this, new InitializeCompletedEventArgs(resultCode));
            }
        }

    }
}
