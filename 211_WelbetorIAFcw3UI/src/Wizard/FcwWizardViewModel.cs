using Fdt.Dtm.Functions;
using Welbetor.IA.Fcw.Datatypes.Actions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Interfaces.Delegates;
using Welbetor.IA.ExpandFcw.UI.Wizard;

namespace Welbetor.IA.Fcw3.UI.Wizard
{
    /// <summary>
    /// Sequence view model
    /// </summary>
    public class FcwWizardViewModel : ViewModelBase, IFcwWizardViewModel
    {
        /// <summary>
        /// The fcw ui function
        /// </summary>
        private readonly IFcwUiFunction fcwUiFunction;

        /// <summary>
        /// The collection view
        /// </summary>
        private ICollectionView collectionView;

        /// <summary>
        /// The current configuration mode
        /// </summary>
        private FlowConfigModeType currentConfigMode;

        /// <summary>
        /// The current sequence
        /// </summary>
        private SequenceModel currentSequence;

        /// <summary>
        /// The FCW context
        /// </summary>
        private FcwContext fcwContext;

        /// <summary>
        /// The function provider
        /// </summary>
        private FunctionProvider functionProvider;

        /// <summary>
        /// The goto next
        /// </summary>
        private bool gotoNext;

        /// <summary>
        /// The has sequence change
        /// </summary>
        private bool hasSequenceChange;

        /// <summary>
        /// Is first screen
        /// </summary>
        private bool isFirst;

        /// <summary>
        /// Is Last screen
        /// </summary>
        private bool isLast;

        /// <summary>
        /// The sequence manager
        /// </summary>
        private SequenceManager sequenceManager = null;

        /// <summary>
        /// The sequences
        /// </summary>
        private ObservableCollection<SequenceModel> sequences;

        /// <summary>
        /// The view
        /// </summary>
        private FrameworkElement view;

        /// <summary>
        /// The wizard context
        /// </summary>
        private FcwWizardContext wizardContext = null;

        private System.Collections.Generic.List<StandardActionItem> currentStandardActions = new System.Collections.Generic.List<StandardActionItem>();
        private System.Collections.Generic.List<FcwApplicationSpecificActionItem> currentCustomActions = new System.Collections.Generic.List<FcwApplicationSpecificActionItem>();

        /// <summary>
        /// Standard actions offered to the frame at the last function change
        /// </summary>
        public System.Collections.Generic.IEnumerable<StandardActionItem> CurrentStandardActions
        {
            get { return currentStandardActions; }
        }

        /// <summary>
        /// Custom actions offered to the frame at the last function change
        /// </summary>
        public System.Collections.Generic.IEnumerable<FcwApplicationSpecificActionItem> CurrentCustomActions
        {
            get { return currentCustomActions; }
        }

        /// <summary>
        /// Keeps a copy of the actions currently offered to the frame, so the wizard shows the same
        /// state.
        /// </summary>
        public void SetCurrentActions(System.Collections.Generic.IEnumerable<StandardActionItem> standardActions, System.Collections.Generic.IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {
            currentStandardActions = new System.Collections.Generic.List<StandardActionItem>(standardActions);
            currentCustomActions = new System.Collections.Generic.List<FcwApplicationSpecificActionItem>(customActions);
            OnPropertyChanged("CurrentStandardActions");
            OnPropertyChanged("CurrentCustomActions");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwWizardViewModel"/> class.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">Ui Data access proxy agent.</param>
        /// <param name="fcwUiFunction">Fcw user interface function.</param>
        public FcwWizardViewModel(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            this.ProxyAgent = uiDataAccessProxyAgent;
            this.fcwUiFunction = fcwUiFunction;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value>
        ///  <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        internal bool IsBusy { get; set; }

        /// <summary>
        /// Gets Ui Data access proxy agent.
        /// </summary>
        /// <value>
        /// Ui Data access proxy agent.
        /// </value>
        public IUiDataAccessProxyAgent ProxyAgent
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is first.
        /// </summary>
        /// <value>
        ///  <c>true</c> if this instance is first screen; otherwise,  <c>false</c>.
        /// </value>
        public bool IsFirst
        {
            get
            {
                // With no collection view yet, the wizard reports that it is on the first page.
                this.isFirst = true;
                if (this.collectionView != null)
                {
                    // Position 0 is counted in the filtered view, so it is the first page of the
                    // current mode, not of the full list.
                    this.isFirst = this.collectionView.CurrentPosition == 0;
                }

                return this.isFirst;
            }
        }

        /// <summary>Gets a value indicating whether this instance is last.</summary>
        /// <value> <c>true</c> if this instance is is last screen; otherwise, <c>false</c>.</value>
        public bool IsLast
        {
            get
            {
                // Reading this has a side effect: it refreshes isLast, which OnSaveCompleted uses
                // to decide whether to move on.
                this.CheckForLastSequence();
                return this.isLast;
            }
        }

        /// <summary>
        /// Gets the FCW context.
        /// </summary>
        /// <value>
        /// The FCW context.
        /// </value>
        public FcwContext FcwContext
        {
            get
            {
                // Built on first use; the FunctionProvider getter creates the provider if needed.
                return this.fcwContext ?? (this.fcwContext = new FcwContext(this.FunctionProvider, this.ProxyAgent, this.fcwUiFunction));
            }
        }

        /// <summary>
        /// Gets the function provider.
        /// </summary>
        /// <value>
        /// The function provider.
        /// </value>
        public FunctionProvider FunctionProvider
        {
            get
            {
                // The provider gets this view model, so it can call back into navigation.
                return this.functionProvider ?? (this.functionProvider = new FunctionProvider(this));
            }
        }

        /// <summary>
        /// Gets the sequence manager.
        /// </summary>
        /// <value>
        /// The sequence manager.
        /// </value>
        internal SequenceManager SequenceManager
        {
            get { return this.sequenceManager ?? (this.sequenceManager = new SequenceManager(FcwSequenceUtility.GetFlowConfigurationSequences(), FcwSequenceUtility.GetSequenceView)); }
        }

        /// <inheritdoc />
        bool IFcwWizardViewModel.IsBusy
        {
            get { return this.IsBusy; }
            set { this.IsBusy = value; }
        }

        /// <inheritdoc />
        IFcwContext IFcwWizardViewModel.FcwContext => this.FcwContext;

        /// <inheritdoc />
        SequenceManager IFcwWizardViewModel.SequenceManager => this.SequenceManager;

        /// <summary>
        /// Gets or sets the current sequence.
        /// </summary>
        /// <value>
        /// The current sequence.
        /// </value>
        public SequenceModel CurrentSequence
        {
            get
            {
                return this.currentSequence;
            }

            set
            {
                // Runs before the field changes, so the validation still sees the old sequence as
                // the previous one.
                this.ValidateSequence(this.currentSequence, value);
                this.currentSequence = value;
            }
        }

        /// <summary>
        /// Gets the sequences.
        /// </summary>
        /// <value>
        /// The sequences.
        /// </value>
        public ObservableCollection<SequenceModel> Sequences
        {
            get
            {
                if (this.sequences != null)
                {
                    return this.sequences;
                }

                // On first read this builds the list, the filtered view and the first page. An
                // empty list throws at index 0, and the exception is not caught here.
                this.sequences = new ObservableCollection<SequenceModel>(this.SequenceManager.GetAllSequence().ToList());
                this.collectionView = CollectionViewSource.GetDefaultView(this.sequences);
                this.collectionView.Filter = this.ModeFilter;
                // Item 0 of the unfiltered list is chosen even if its mode does not match the
                // filter.
                this.currentSequence = this.sequences[0];
                this.ActivateSequence();

                return this.sequences;
            }
        }

        /// <summary>
        /// Checks for i sequence.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        private void CheckForISequence(FrameworkElement sequence)
        {
            // Pages whose view model does not implement ISequence cannot change the mode.
            var sequenceContext = sequence.DataContext as ISequence;
            if (sequenceContext == null)
            {
                return;
            }

            // Removing first keeps at most one subscription when the same view model is activated
            // more than once.
            sequenceContext.OnSequenceChanged -= this.OnSequenceChanged;
            sequenceContext.OnSequenceChanged += this.OnSequenceChanged;
        }

        /// <summary>
        /// Validates the sequence.
        /// </summary>
        /// <param name="previous">The previous.</param>
        /// <param name="next">The next.</param>
        private void ValidateSequence(SequenceModel previous, SequenceModel next)
        {
            // Both must be in the list for this to work; IndexOf returns -1 for a sequence that is
            // not in it.
            int previousIndex = this.sequences.IndexOf(previous);
            int nextIndex = this.sequences.IndexOf(next);

            // A page whose content has not loaded yet is switched to without activation or
            // provider actions.
            if (previous == null || previous.Content == null ||
                next == null || next.Content == null)
            {
                return;
            }

            // Equal indexes count as forward, so a Back result during initialization moves forward
            // again.
            this.gotoNext = previousIndex <= nextIndex;
            this.ActivateSequence(next);
            // The FunctionProvider getter creates the field on first use.
            this.FunctionProvider.ProcessActions();
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="validatedSequence">The validated sequence.</param>
        private void GetView(SequenceModel validatedSequence = null)
        {
            // Until Sequences has been read the manager does not exist, so no view is built.
            if (this.sequenceManager == null)
            {
                return;
            }

            if (validatedSequence == null)
            {
                if (this.currentSequence != null)
                {
                    this.view = this.sequenceManager.GetSequenceView(this.currentSequence.PageId);
                }
            }
            else
            {
                this.view = this.sequenceManager.GetSequenceView(validatedSequence.PageId);
                // The field is set directly so the CurrentSequence setter does not run validation
                // again.
                this.currentSequence = validatedSequence;

                // Keeps the collection view's position in step with the page shown, which IsFirst
                // and IsLast depend on.
                this.collectionView.MoveCurrentTo(validatedSequence);
            }
        }

        /// <summary>
        /// Activates the sequence.
        /// </summary>
        /// <param name="validatedSequence">The validated sequence.</param>
        private void ActivateSequence(SequenceModel validatedSequence = null)
        {
            if (this.currentSequence == null)
            {
                return;
            }

            // After a mode change, only the page content is rebuilt and the flag is cleared; the
            // context is not initialized again on that pass.
            if (!this.hasSequenceChange)
            {
                this.GetView(validatedSequence);

                if (this.view != null)
                {
                    if (validatedSequence != null)
                    {
                        this.sequenceManager.UpdateSequence(this.CurrentSequence.PageId, this.view);
                    }

                    // Cleared first so that a view without a wizard context leaves no stale
                    // context for Next, Back or the event handlers.
                    this.wizardContext = null;

                    this.CheckForISequence(this.view);

                    // Works around since DataContext is not working properly
                    this.wizardContext = this.view.DataContext as FcwWizardContext;

                    // remove dependency for every switch
                    this.view.DataContext = null;

                    // again set the wizardcontext
                    this.view.DataContext = this.wizardContext;

                    // Each activation of this page adds another handler, because this event is
                    // never unsubscribed.
                    if (this.wizardContext is Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceAndPipeSetupViewModel)
                    {
                        (this.wizardContext as Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceAndPipeSetupViewModel).ImageSourceUpdated += this.FcwWizardViewModel_ImageSourceUpdated;
                    }

                    if (this.wizardContext != null)
                    {
                        try
                        {
                            // Unsubscribing first keeps OnInitializedCompleted from running twice
                            // for a context that is reused.
                            this.wizardContext.OnInitializedCompleted -= this.OnInitializedCompleted;
                        }
                        catch (Exception)
                        {
                        }

                        this.wizardContext.OnInitializedCompleted += this.OnInitializedCompleted;

                        // Navigation goes on in OnInitializedCompleted; IsBusy is cleared there,
                        // not here.
                        this.wizardContext.Initialize(this.FcwContext);
                    }
                }
            }
            else
            {
                // The content is set from the manager straight away; no image, header or
                // initialization runs on this path.
                this.CurrentSequence.Content = this.sequenceManager.GetSequenceView(this.currentSequence.PageId);
                this.hasSequenceChange = false;
            }
        }

        /// <summary>
        /// Called when [initialized completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="InitializeCompletedEventArgs"/> instance containing the event data.</param>
        private void OnInitializedCompleted(object sender, InitializeCompletedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            try
            {
                // Next attaches the save handler and shows the page; Skip skips the page in the
                // direction of travel; Failed only processes actions.
                var resultCode = e.resultCode;
                switch (resultCode)
                {
                    case WizardResultCode.Next:
                    {
                        if (this.wizardContext == null)
                        {
                            // This exits before IsBusy is cleared, so the wizard stays busy.
                            return;
                        }

                        try
                        {
                            this.wizardContext.OnSaveCompleted -= this.OnSaveCompleted;
                        }
                        catch (Exception)
                        {
                        }

                        // Save results are handled only after initialization has succeeded, so
                        // Next cannot move on from a page that failed to load.
                        this.wizardContext.OnSaveCompleted += this.OnSaveCompleted;

                        if (this.CurrentSequence != null)
                        {
                            if (!string.IsNullOrEmpty(this.wizardContext.ImageSource))
                            {
                                this.CreateImageUri(this.wizardContext.ImageSource);
                            }
                            else if (this.wizardContext is Welbetor.IA.ExpandFcw.UI.FlowConfigurationMode.FlowConfigurationModeViewModel)
                            {
                                // Restoring default image
                                this.CreateImageUri(string.Empty);
                            }

                            this.CurrentSequence.Content = this.view;

                            // Get Header View.
                            var flowCoefficientDischargeCoefficientVM = this.wizardContext as Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup.FlowCoefficientDischargeCoefficientVM;
                            // Only the flow and discharge coefficient page has a header; other
                            // pages clear it.
                            this.CurrentSequence.ViewHeader = flowCoefficientDischargeCoefficientVM?.Header;
                        }

                        this.OnPropertyChanged("CurrentSequence");
                        break;
                    }

                    case WizardResultCode.Skip:
                    {
                        if (this.collectionView == null)
                        {
                            // This exits before IsBusy is cleared.
                            return;
                        }

                        if (this.collectionView.CurrentItem is SequenceModel previousSequence)
                        {
                            // The cached view for the skipped page is cleared, so the page is
                            // rebuilt the next time it is shown.
                            this.sequenceManager.UpdateSequence(previousSequence.PageId, null);
                        }

                        // The page asked to be skipped, so the wizard keeps moving the way it was
                        // going: forward after Next, backward after Back.
                        if (this.gotoNext)
                        {
                            this.collectionView.MoveCurrentToNext();
                        }
                        else
                        {
                            this.collectionView.MoveCurrentToPrevious();
                        }

                        this.currentSequence = this.collectionView.CurrentItem as SequenceModel;
                        this.hasSequenceChange = false;
                        // Cleared so that the next save can move forward; IsLast recomputes it
                        // when read.
                        this.isLast = false;
                        this.ActivateSequence();

                        break;
                    }

                    case WizardResultCode.Failed:
                    {
                        break;
                    }
                }

                this.FunctionProvider.ProcessActions();
            }
            catch (Exception)
            {
            }

            // Runs after every handled result, including caught failures, except the early returns
            // above.
            this.IsBusy = false;
        }

        /// <summary>
        /// Fcws the wizard view model image source updated.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        private void FcwWizardViewModel_ImageSourceUpdated(string imageSource)
        {
            if (!string.IsNullOrEmpty(imageSource))
            {
                this.CreateImageUri(imageSource);
            }
        }

        /// <summary>
        ///  Create image source uri.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        private void CreateImageUri(string imageSource)
        {
            // Null or empty image removes the page image.
            if (string.IsNullOrEmpty(imageSource))
            {
                this.CurrentSequence.ImageSource = null;
                return;
            }

            // Path.Combine joins with a backslash on Windows; the pack URI must still parse as an
            // absolute URI, or this throws UriFormatException.
            var defaultImageSource = new System.Uri(System.IO.Path.Combine("pack://application:,,,/Welbetor.IA.Fcw3.UI;component/Resources", imageSource), System.UriKind.Absolute);
            this.CurrentSequence.ImageSource = new System.Windows.Media.Imaging.BitmapImage(defaultImageSource);
        }

        /// <summary>
        /// Called when [save completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CompletedEventArgs"/> instance containing the event data.</param>
        private void OnSaveCompleted(object sender, CompletedEventArgs e)
        {
            // Cleared before the result is checked, so a failed save returns control to the user
            // and keeps the current page.
            this.IsBusy = false;
            if (e?.Result == null || e.Result.HasError)
            {
                return;
            }

            // Dropped so that Next cannot save the old page again while the next one is being
            // activated.
            this.wizardContext = null;

            // isLast is whatever IsLast computed when it was last read; on the last page the
            // current page is activated again instead of moving on.
            if (this.collectionView != null && !this.isLast)
            {
                this.collectionView.MoveCurrentToNext();
                this.currentSequence = this.collectionView.CurrentItem as SequenceModel;
            }

            this.ActivateSequence();
        }

        /// <summary>
        /// Checks for last sequence.
        /// </summary>
        private void CheckForLastSequence()
        {
            // Example: four sequences in the current mode give lastIndex 3, so position 3 in the
            // filtered view is the last page.
            int lastIndex = this.Sequences.Count(x => x.Mode == this.currentConfigMode) - 1;
            this.isLast = lastIndex == this.collectionView.CurrentPosition;
        }

        /// <summary>
        /// Modes the filter.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>Is enable or not</returns>
        private bool ModeFilter(object item)
        {
            // A non-SequenceModel item gives null, which never equals a mode, so it is filtered
            // out.
            FlowConfigModeType? sequenceMode = (item as SequenceModel)?.Mode;

            if (sequenceMode == this.currentConfigMode)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when [sequence changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SequenceChangedEventArgs"/> instance containing the event data.</param>
        private void OnSequenceChanged(object sender, SequenceChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // The flag makes the next ActivateSequence rebuild only the page content and not
            // initialize it again.
            this.hasSequenceChange = true;
            this.UpdateSequence(e.mode);
        }

        /// <summary>
        /// Updates the sequence.
        /// </summary>
        /// <param name="mode">The mode.</param>
        private void UpdateSequence(FlowConfigModeType mode)
        {
            this.currentConfigMode = mode;

            if (this.collectionView == null)
            {
                return;
            }

            // After the refresh, the current item may move to another sequence of the new mode; it
            // can be null if no sequence matches.
            this.collectionView.Refresh();
            this.currentSequence = this.collectionView.CurrentItem as SequenceModel;
            this.ActivateSequence();

            this.OnPropertyChanged("CurrentSequence");
        }

        /// <summary>
        /// Functions this instance.
        /// </summary>
        public void Back()
        {
            // Neither a context nor a view exists, so there is nothing to navigate.
            if (this.wizardContext == null &&
                this.collectionView == null)
            {
                this.IsBusy = false;
                return;
            }

            // With a null context nothing is queued and IsBusy stays as it is.
            this.wizardContext?.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                try
                {
                    this.gotoNext = false;
                    // Moving before the first item leaves the current item null, and
                    // ActivateSequence then does nothing.
                    this.collectionView.MoveCurrentToPrevious();
                    this.currentSequence = this.collectionView.CurrentItem as SequenceModel;
                    this.ActivateSequence();
                }
                catch (Exception)
                {
                    this.IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Functions this instance.
        /// </summary>
        public void Next()
        {
            // With no context there is nothing to save, so the busy flag is cleared. The null check
            // inside only covers the context being cleared before the queued action runs.
            if (this.wizardContext == null)
            {
                this.IsBusy = false;
                return;
            }

            this.wizardContext.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (this.wizardContext == null)
                {
                    this.IsBusy = false;
                    return;
                }

                this.gotoNext = true;

                try
                {
                    // Moving forward happens only when OnSaveCompleted gets a result without an
                    // error.
                    this.wizardContext.Save();
                }
                catch (Exception)
                {
                    this.IsBusy = false;
                }
            }));
        }
    }
}
