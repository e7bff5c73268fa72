using Fdt.Dtm.Functions;
using Welbetor.IA.Fcw.Datatypes.Actions;
using System;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Resource;
using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup;
using Welbetor.IA.ExpandFcw.UI.FlowConfigurationMode;
using Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.UI.Common;

namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    /// <summary>
    /// FCW Wizard View model
    /// </summary>
    public class FcwWizardViewModel : ViewModelBase, IFcwWizardViewModel
    {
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
        /// The function Provider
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
        /// Indicates whether current sequence is first page
        /// </summary>
        private bool isFirst;

        /// <summary>
        /// Indicates whether current sequence is last page
        /// </summary>
        private bool isLast;

        /// <summary>
        /// The sequence manager
        /// </summary>
        private SequenceManager sequenceManager;

        /// <summary>
        /// The sequences
        /// </summary>
        private ObservableCollection<SequenceModel> sequences;

        /// <summary>
        /// The _ui function
        /// </summary>
        private readonly IFcwUiFunction fcwUiFunction;

        /// <summary>
        /// The view
        /// </summary>
        private FrameworkElement view;

        /// <summary>
        /// The wizard context
        /// </summary>
        private FcwWizardContext wizardContext;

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
        /// Initializes a new instance of the <see cref="FcwWizardViewModel" /> class.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">The UI data access proxy agent.</param>
        /// <param name="fcwUiFunction">The UI function.</param>
           public FcwWizardViewModel(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            ProxyAgent = uiDataAccessProxyAgent;
            this.fcwUiFunction = fcwUiFunction;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        internal bool IsBusy { get; set; }

        /// <summary>
        /// Gets the proxy agent.
        /// </summary>
        /// <value>The proxy agent.</value>
        public IUiDataAccessProxyAgent ProxyAgent { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this
        /// <see cref="FcwWizardViewModel" /> is first.
        /// </summary>
        /// <value><c>true</c> if this instance is first; otherwise, <c>false</c>.</value>
        public bool IsFirst
        {
            get
            {
                // With no collection view yet, the wizard reports itself as on the first page.
                isFirst = true;
                if (collectionView != null)
                {
                    isFirst = collectionView.CurrentPosition == 0;
                }
                
                return isFirst;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this 
        /// <see cref="FcwWizardViewModel" /> is last.
        /// </summary>
        /// <value><c>true</c> if this instance is last; otherwise, <c>false</c>.</value>
        public bool IsLast
        {
            get
            {
                // Recomputed on every read because the position and the mode can change between
                // reads.
                CheckForLastSequence();
                return isLast;
            }
        }

        /// <summary>
        /// Gets the FCW context.
        /// </summary>
        /// <value>The FCW context.</value>
        public FcwContext FcwContext
        {
            get
            {
                // Built on first use; the FunctionProvider getter creates the provider if needed.
                return fcwContext ?? (fcwContext = new FcwContext(FunctionProvider, ProxyAgent, fcwUiFunction));
            }
        }

        /// <summary>
        /// The functional provider to handle functional methods.
        /// </summary>
        /// <value>The function provider.</value>
        public FunctionProvider FunctionProvider
        {
            get
            {
                return functionProvider ?? (functionProvider = new FunctionProvider(this));
            }
        }

        /// <summary>
        /// Gets the sequence manager.
        /// </summary>
        /// <value>The sequence manager.</value>
        internal SequenceManager SequenceManager
        {
            get { return sequenceManager ?? (sequenceManager = new SequenceManager(FcwSequenceUtility2.GetFlowConfigurationSequences(), FcwSequenceUtility2.GetSequenceView)); }
        }

        /// <inheritdoc />
        bool IFcwWizardViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        /// <inheritdoc />
        IFcwContext IFcwWizardViewModel.FcwContext => FcwContext;

        /// <inheritdoc />
        SequenceManager IFcwWizardViewModel.SequenceManager => SequenceManager;

        /// <summary>
        /// Gets or sets the current sequence.
        /// </summary>
        /// <value>The current sequence.</value>
        public SequenceModel CurrentSequence
        {
            get
            {
                return currentSequence;
            }

            set
            {
                // Runs before the field changes so ValidateSequence can compare the old and new
                // positions.
                ValidateSequence(currentSequence, value);
                currentSequence = value;
            }
        }

        /// <summary>
        /// Gets the sequences.
        /// </summary>
        /// <value>The sequences.</value>
        public ObservableCollection<SequenceModel> Sequences
        {
            get
            {
                if (sequences != null)
                {
                    return sequences;
                }
                
                // First access builds the list, the filtered view and activates the first page;
                // callers must not rely on this happening until Sequences is read.
                sequences = new ObservableCollection<SequenceModel>(SequenceManager.GetAllSequence().ToList());
                collectionView = CollectionViewSource.GetDefaultView(sequences);
                collectionView.Filter = ModeFilter;

                // Takes index 0 of the unfiltered list, which holds the first Wizard page; this
                // throws if no sequences were loaded.
                currentSequence = sequences[0];
                ActivateSequence();

                return sequences;
            }
        }

        /// <summary>
        /// Checks for iSequence.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        private void CheckForISequence(FrameworkElement sequence)
        {
            var sequenceContext = sequence.DataContext as ISequence;

            if (sequenceContext == null)
            {
                return;
            }

            // Unsubscribe first so a view activated more than once gets a single handler, not a
            // duplicate.
            sequenceContext.OnSequenceChanged -= OnSequenceChanged;
            sequenceContext.OnSequenceChanged += OnSequenceChanged;
        }

        /// <summary>
        /// Validates the sequence.
        /// </summary>
        /// <param name="previous">The previous.</param>
        /// <param name="next">The next.</param>
        private void ValidateSequence(SequenceModel previous, SequenceModel next)
        {
            // sequences is null until Sequences has been read, so this throws if CurrentSequence
            // is set first.
            int currentSequencePos = sequences.IndexOf(previous);
            int nextSequencePos= sequences.IndexOf(next);

            // Navigation through the setter only happens when both pages already have views;
            // otherwise only the field changes.
            if (previous != null && previous.Content != null && next != null && next.Content != null)
            {
                // Equal positions count as forward; gotoNext decides the fallback direction if
                // initialization fails.
                gotoNext = currentSequencePos <= nextSequencePos;
                ActivateSequence(next);
                // The FunctionProvider getter creates functionProvider on first use.
                FunctionProvider.ProcessActions();
            }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <param name="validatedSequence">The validated sequence.</param>
        private void GetView(SequenceModel validatedSequence = null)
        {
            // The manager is only created by the SequenceManager getter, so views cannot load
            // before Sequences has been read.
            if (sequenceManager == null)
            {
                return;
            }

            if (validatedSequence == null)
            {
                if (currentSequence != null)
                {
                    view = sequenceManager.GetSequenceView(currentSequence.PageId);
                }
            }
            else
            {
                view = sequenceManager.GetSequenceView(validatedSequence.PageId);
                currentSequence = validatedSequence;
                collectionView.MoveCurrentTo(validatedSequence);
            }
        }

        /// <summary>
        /// Activates the sequence.
        /// </summary>
        /// <param name="validatedSequence">The validated sequence.</param>
        private void ActivateSequence(SequenceModel validatedSequence = null)
        {
            if (currentSequence != null)
            {
                if (!hasSequenceChange)
                {
                    GetView(validatedSequence);

                    if (view != null)
                    {
                        if (validatedSequence != null)
                        {
                            // Caches the view only when a specific page was requested;
                            // UpdateSequence keeps an existing cached view.
                            sequenceManager.UpdateSequence(CurrentSequence.PageId, view);
                        }

                        wizardContext = null;

                        CheckForISequence(view);
                        wizardContext = view.DataContext as FcwWizardContext;

                        // Clearing then reassigning DataContext forces WPF bindings to refresh
                        // even when the same object is set again.
                        view.DataContext = null;
                        view.DataContext = wizardContext;

                        // This handler is added on every activation without removing the previous
                        // one, so repeated visits add duplicate subscriptions.
                        if (wizardContext is PrimaryDeviceAndPipeSetupViewModel)
                        {
                            (wizardContext as PrimaryDeviceAndPipeSetupViewModel).ImageSourceUpdated += FcwWizardViewModel_ImageSourceUpdated;
                        }

                        if (wizardContext != null)
                        {
                            // Subscribe to OnInitializedCompleted event
                            try
                            {
                                // Removing a handler that was never added does not throw, so the
                                // catch only guards against unexpected failures.
                                wizardContext.OnInitializedCompleted -= OnInitializedCompleted;
                            }
                            catch (Exception) {}
                            wizardContext.OnInitializedCompleted += OnInitializedCompleted;
                            wizardContext.Initialize(FcwContext);
                        }
                    }
                }
                else
                {
                    // After a mode change, the page's view is loaded and stored without
                    // initializing it; the flag is then cleared so the next activation runs
                    // normally.
                    CurrentSequence.Content = sequenceManager.GetSequenceView(currentSequence.PageId);
                    hasSequenceChange = false;
                }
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
                // Subscribe to OnSaveCompleted 
                switch (e.resultCode)
                {
                    case WizardResultCode.Next:
                        if (wizardContext == null)
                        {
                            return;
                        }

                        try
                        {
                            wizardContext.OnSaveCompleted -= OnSaveCompleted;
                        }
                        catch (Exception) { }
                        wizardContext.OnSaveCompleted += OnSaveCompleted;

                        if (CurrentSequence != null)
                        {
                            if (!string.IsNullOrEmpty(wizardContext.ImageSource))
                            {
                                CreateImageUri(wizardContext.ImageSource);
                            }
                            else if (wizardContext is FlowConfigurationModeViewModel)
                            {
                                // The mode-selection page clears the picture instead of keeping
                                // the previous page's image.
                                CreateImageUri(string.Empty);
                            }
                            
                            CurrentSequence.Content = view;

                            var flowCoefficientDischargeCoefficientVmm = wizardContext as FlowCoefficientDischargeCoefficientVM;
                            // Pages other than the coefficient setup get a null header.
                            CurrentSequence.ViewHeader = flowCoefficientDischargeCoefficientVmm?.Header;
                        }

                        OnPropertyChanged("CurrentSequence");

                        break;
                    case WizardResultCode.Skip:
                        if (collectionView == null)
                        {
                            return;
                        }

                        // This local shadows the field; the field is set explicitly with this.
                        // below.
                        var currentSequence = collectionView.CurrentItem as SequenceModel;

                        if (currentSequence != null)
                        {
                            // Drops the cached view of the failed page so it is rebuilt on the
                            // next visit.
                            sequenceManager.UpdateSequence(currentSequence.PageId);
                        }

                        // Steps past the failed page in the direction the user was moving.
                        if (gotoNext)
                        {
                            collectionView.MoveCurrentToNext();
                        }
                        else
                        {
                            collectionView.MoveCurrentToPrevious();
                        }
                        
                        this.currentSequence = collectionView.CurrentItem as SequenceModel;
                        hasSequenceChange = false;
                        // Cleared so the next save is not treated as the last page until IsLast
                        // recomputes it.
                        isLast = false;
                        ActivateSequence();

                        break;

                    case WizardResultCode.Failed:
                        break;
                }

                FunctionProvider.ProcessActions();
            }
            catch (Exception) { }
                        
            // Reached even when the handler throws, because the exception is swallowed above.
            IsBusy = false;
        }

        /// <summary>
        /// Called to recreate ImageSource Uri if updated from inline process
        /// </summary>
        /// <param name="imageSource"></param>
        private void FcwWizardViewModel_ImageSourceUpdated(string imageSource)
        {
            if (!string.IsNullOrEmpty(imageSource))
            {
                CreateImageUri(imageSource);
            }
        }

        /// <summary>
        /// Creates the image URI.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        private void CreateImageUri(string imageSource)
        {
            if (string.IsNullOrEmpty(imageSource))
            {
                // CurrentSequence is assumed non-null here; a null page throws.
                CurrentSequence.ImageSource = null;
                return;
            }

            var uri =
                new Uri(
                    Path.Combine("pack://application:,,,/Welbetor.IA.ExpandFcw.UI;component/Resources",
                                    imageSource), UriKind.Absolute);
            CurrentSequence.ImageSource = new BitmapImage(uri);
        }

        /// <summary>
        /// Called when [save completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The CompletedEventArgs instance containing the event data.</param>
        private void OnSaveCompleted(object sender, Welbetor.IA.Fcw.Interfaces.Delegates.CompletedEventArgs e)
        {
            IsBusy = false;

            // A failed save leaves the wizard on the current page.
            if (e == null || e.Result == null || e.Result.HasError)
            {
                return;
            }

            wizardContext = null;

            if (collectionView != null)
            {
                // On the last page a successful save re-activates the same page instead of
                // advancing.
                if (!isLast)
                {
                    // Moves to next sequence
                    collectionView.MoveCurrentToNext();
                    currentSequence = collectionView.CurrentItem as SequenceModel;
                }
            }

            ActivateSequence();
        }

        /// <summary>
        /// Checks if current sequence is last sequence.
        /// </summary>
        private void CheckForLastSequence()
        {
            // Counts pages of the current mode; for example three Wizard pages give a last index
            // of 2.
            int seqCount =
                Sequences.Count(
                    x =>
                 x.Mode == currentConfigMode) - 1;

            // collectionView is null until Sequences has built it, so this throws if IsLast is
            // read before then.
            isLast = seqCount == collectionView.CurrentPosition;
        }

        /// <summary>
        /// Determines whether the specified item is selected.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>True if sequence is selected</returns>
        private bool ModeFilter(object item)
        {
            var seq = item as SequenceModel;

            return seq != null && seq.Mode == currentConfigMode;
        }

        /// <summary>
        /// Called when [sequence changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SequenceChangedEventArgs" /> instance containing the event data.</param>
        private void OnSequenceChanged(object sender, SequenceChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Set before UpdateSequence so ActivateSequence takes the branch that only loads the
            // view.
            hasSequenceChange = true;
            UpdateSequence(e.mode);
        }

        /// <summary>
        /// Updates the sequence.
        /// </summary>
        /// <param name="mode">The mode.</param>
        private void UpdateSequence(FlowConfigModeType mode)
        {
            currentConfigMode = mode;
            if (collectionView != null)
            {
                // Refresh re-applies ModeFilter with the new mode, and the current item moves to a
                // page of that mode.
                collectionView.Refresh();
                currentSequence = collectionView.CurrentItem as SequenceModel;
                ActivateSequence();
                OnPropertyChanged("CurrentSequence");
            }
        }

        /// <summary>
        /// Moves sequence back.
        /// </summary>
        public void Back()
        {
            // Needs both the context and the view to be missing before it returns early; a null
            // view with a live context throws inside the dispatched action.
            if (wizardContext == null && (collectionView == null))
            {
                IsBusy = false;

                return;
            }

            // With no wizard context nothing is queued and IsBusy stays set.
            wizardContext?.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
            {
                try
                {
                    gotoNext = false;
                    collectionView.MoveCurrentToPrevious();
                    currentSequence = collectionView.CurrentItem as SequenceModel;
                    ActivateSequence();
                }
                catch (Exception)
                {
                    IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Moves sequence next.
        /// </summary>
        public void Next()
        {
            // With no context there is nothing to save, so the busy flag is cleared. The check
            // inside the action only covers a context cleared while the action is queued.
            if (wizardContext == null)
            {
                IsBusy = false;
                return;
            }

            wizardContext.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
                {
                    if (wizardContext == null)
                    {
                        IsBusy = false;
                        return;
                    }

                    gotoNext = true;
                    try
                    {
                        // Save only starts the save; navigation happens later in OnSaveCompleted.
                        wizardContext.Save();
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                    }
                }));
        }
    }
}
