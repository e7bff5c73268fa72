/*
 * Builds and drives a multi-step wizard: steps of every configuration mode are loaded once from a
 * SequenceManager, and a collection view filtered by the current mode marks the active step by its
 * current position. Activating a step fetches its view, takes its FcwWizardContext and initializes
 * it with the shared FcwContext. The result arrives in OnInitializedCompleted, which either shows
 * the step or skips it in the direction of travel. Next asks the context to save and
 * OnSaveCompleted advances once the save has no error, while Back moves straight to the previous
 * step. A step can switch the mode through OnSequenceChanged, which refilters the steps and
 * reloads the current one. Reading Sequences builds the collection view that Back and the skip and
 * save paths depend on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Fdt.Dtm.Functions;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Interfaces.Delegates;
using Welbetor.IA.Fcw.UI.Common;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.Fcw.UI.Wizard
{
    public class FcwWizardViewModel : ViewModelBase
    {
        #region private members

        /// <summary>
        /// Created lazily by the SequenceManager property; GetView and ActivateSequence use this
        /// field directly, so no view is fetched until Sequences or SequenceManager has been read.
        /// </summary>
        private SequenceManager sequenceManager;
        /// <summary>
        /// Holds the steps of all modes, so IndexOf on it gives positions across every mode rather
        /// than within the filtered view.
        /// </summary>
        private ObservableCollection<SequenceModel> sequences;
        private SequenceModel currentSequence;
        private FunctionProvider functionProvider;
        private FcwContext fcwContext;
        /// <summary>
        /// Default view over sequences, filtered by ModeFilter; its CurrentItem and CurrentPosition
        /// define which step is active.
        /// </summary>
        private ICollectionView collectionView;
        private FlowConfigModeType currentConfigMode;
        /// <summary>
        /// Last view fetched by GetView; ActivateSequence initializes its context and
        /// OnInitializedCompleted later shows this same view as the step's content.
        /// </summary>
        private FrameworkElement view;
        /// <summary>
        /// DataContext of the active view when it is an FcwWizardContext; null before activation or
        /// after a successful save, which makes Next and Back return early.
        /// </summary>
        private FcwWizardContext wizardContext;
        /// <summary>
        /// Set by OnSequenceChanged so that the next ActivateSequence only reloads the current
        /// step's content instead of reinitializing it; cleared afterwards.
        /// </summary>
        private bool hasSequenceChange;
        private bool isLast = false;
        private bool isFirst = false;
        private bool isBusy = false;
        private IFcwUiFunction fcwUiFunction;
        /// <summary>
        /// Direction of the last navigation, true for forward; a step whose initialization reports
        /// Skip is left in this direction.
        /// </summary>
        private bool gotoNext = false;
        private IUiDataAccessProxyAgent proxyAgent;
        /// <summary>
        /// Both action lists are replaced as a whole by SetCurrentActions, never edited in place.
        /// </summary>
        private List<StandardActionItem> currentStandardActions = new List<StandardActionItem>();
        private List<FcwApplicationSpecificActionItem> currentCustomActions = new List<FcwApplicationSpecificActionItem>();

        #endregion private members

        #region public properties

        internal bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; }

        }

        public IUiDataAccessProxyAgent ProxyAgent
        {
            get { return proxyAgent; }
        }

        /// <summary>
        /// Standard actions offered to the frame at the last function change
        /// </summary>
        public IEnumerable<StandardActionItem> CurrentStandardActions
        {
            get { return currentStandardActions; }
        }

        /// <summary>
        /// Custom actions offered to the frame at the last function change
        /// </summary>
        public IEnumerable<FcwApplicationSpecificActionItem> CurrentCustomActions
        {
            get { return currentCustomActions; }
        }

        /// <summary>
        /// Whether this is the First wizard sequence
        /// </summary>
        public bool IsFirst
        {
            get
            {
                // Before Sequences has been read there is no collection view, and the wizard
                // counts as being on its first step.
                isFirst = true;
                if (collectionView != null)
                {
                    isFirst = (collectionView.CurrentPosition == 0);
                }
                return isFirst;
            }
        }

        /// <summary>
        /// Whether this is the End wizard sequence
        /// </summary>
        public bool IsLast
        {
            get
            {
                // isLast is recomputed on every read, so it follows mode changes and navigation
                // without extra bookkeeping.
                CheckForLastSequence();
                return isLast;
            }
        }

        public FcwContext FcwContext
        {
            get
            {
                if (fcwContext == null)
                {
                    // Created once; every step's wizard context is initialized with this same
                    // instance, built from the lazy FunctionProvider and the constructor
                    // arguments.
                    fcwContext = new FcwContext(FunctionProvider, proxyAgent, fcwUiFunction);
                }
                return fcwContext;

            }
        }

        public FunctionProvider FunctionProvider
        {
            get
            {
                if (functionProvider == null)
                {
                    functionProvider = new FunctionProvider(this);
                }
                return functionProvider;
            }
        }

        internal SequenceManager SequenceManager
        {
            get
            {
                if (sequenceManager == null)
                {
                    sequenceManager = new SequenceManager();
                }
                return sequenceManager;
            }
        }

        /// <summary>
        /// Current SequenceContent displayed
        /// </summary>
        public SequenceModel CurrentSequence
        {
            get
            {
                return currentSequence;
            }
            set
            {
                // Runs before the field changes, so ValidateSequence still sees the old step as
                // previous.
                ValidateSequence(currentSequence, value);
                currentSequence = value;
                OnPropertyChanged("CurrentSequence");
            }
        }

        /// <summary>
        /// List of Sequences for Current Mode
        /// </summary>
        public ObservableCollection<SequenceModel> Sequences
        {
            get
            {
                if (sequences == null)
                {
                    // Works on a copy of the manager's list, in which Auto steps come before Basic
                    // ones.
                    sequences = new ObservableCollection<SequenceModel>(this.SequenceManager.GetAllSequence().ToList());
                    collectionView = CollectionViewSource.GetDefaultView(sequences);
                    collectionView.Filter = ModeFilter;
                    // Set through the field so the CurrentSequence setter and its validation are
                    // not triggered during setup.
                    currentSequence = sequences[0];
                    // Called without an argument, so the view for the first step is fetched
                    // without moving the collection view's position.
                    ActivateSequence();
                }
                return sequences;
            }
        }
        #endregion public properties

        #region private methods

        /// <summary>
        /// Designed to check if the sequence implements the interface ISequence
        /// </summary>
        /// <param name="sequence"></param>
        private void CheckForISequence(FrameworkElement sequence)
        {
            // Removing the handler before adding it keeps a single subscription when the same view
            // is activated again.
            ISequence isequence = sequence.DataContext as ISequence;
            if (isequence != null)
            {
                isequence.OnSequenceChanged -= OnSequenceChanged;
                isequence.OnSequenceChanged += OnSequenceChanged;
            }
        }

        /// <summary>
        /// Validate previous sequence
        /// </summary>
        /// <param name="previous"></param>
        /// <param name="next"></param>
        private void ValidateSequence(SequenceModel previous, SequenceModel next)
        {
            // Positions are taken in the unfiltered list; a value not in the list yields -1.
            int prevIndex = sequences.IndexOf(previous);
            int nextIndex = sequences.IndexOf(next);

            //Perform initialize only if switching between sequences
            if (previous != null && previous.Content != null && next != null && next.Content != null)
            {
                // Example: moving from index 2 to 4 sets gotoNext to true, from 4 to 2 to false;
                // equal indexes count as forward.
                gotoNext = (prevIndex > nextIndex) ? false : true;
                // Passing next makes GetView move the collection view to it, so a step chosen
                // through the binding also becomes the navigation position.
                ActivateSequence(next);
                // The FunctionProvider getter creates functionProvider on first use, so it is not
                // null here.
                FunctionProvider.ProcessActions();
            }
        }

        /// <summary>
        /// Get view based on current selected Sequence
        /// </summary>
        private void GetView(SequenceModel validatedSequence = null)
        {
            // Returns without touching view while the manager is not built, so the previous view
            // stays in place.
            if (sequenceManager == null)
            {
                return;
            }

            if (validatedSequence == null)
            {
                if (currentSequence != null)
                {
                    // This branch leaves the collection view's position as it is.
                    view = sequenceManager.GetSequenceView(currentSequence.PageId);
                }
            }
            else
            {
                view = sequenceManager.GetSequenceView(validatedSequence.PageId);
                // Set through the field to avoid the CurrentSequence setter and another round of
                // validation.
                currentSequence = validatedSequence;
                collectionView.MoveCurrentTo(validatedSequence);
            }
        }

        private void ActivateSequence(SequenceModel validatedSequence = null)
        {
            if (currentSequence == null)
            {
                return;
            }

            // After a mode switch only the content is reloaded below; the normal path refetches
            // the view and reinitializes its context.
            if (!hasSequenceChange)
            {
                GetView(validatedSequence);
                if (view != null)
                {
                    if (validatedSequence != null)
                    {
                        // Caches the view for the step; UpdateSequence only fills a step whose
                        // content is still null.
                        sequenceManager.UpdateSequence(CurrentSequence.PageId, view);
                    }
                    // Cleared first so a view whose DataContext is not an FcwWizardContext leaves
                    // no stale context behind.
                    wizardContext = null;
                    CheckForISequence(view);
                    wizardContext = view.DataContext as FcwWizardContext;
                    //Do not remove context(forceful update refresh in case view is being shared is done)
                    view.DataContext = null;
                    view.DataContext = wizardContext;

                    if (wizardContext != null)
                    {
                        try
                        {
                            // Removed before being added so a reused context raises completion
                            // into this handler once.
                            wizardContext.OnInitializedCompleted -= OnInitializedCompleted;
                        }
                        catch (Exception ex)
                        {
                        }

                        wizardContext.OnInitializedCompleted += OnInitializedCompleted;

                        // The outcome of initialization is reported through
                        // OnInitializedCompleted.
                        wizardContext.Initialize(FcwContext);
                    }
                }
            }
            else
            {
                // Takes the view from the manager's cache or loads it, without initializing a
                // context.
                CurrentSequence.Content = sequenceManager.GetSequenceView(currentSequence.PageId);
                hasSequenceChange = false;
            }
            OnPropertyChanged("CurrentSequence");
        }

        /// <summary>
        /// Initialization of the wizard sequence completed.
        /// </summary>
        private void OnInitializedCompleted(object sender, InitializeCompletedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            try
            {
                // Next shows the step, Skip moves past it, and Failed leaves everything as it is.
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
                        catch (Exception ex)
                        {
                        }

                        wizardContext.OnSaveCompleted += OnSaveCompleted;

                        if (CurrentSequence != null)
                        {
                            if (!string.IsNullOrEmpty(wizardContext.ImageSource))
                            {
                                // The image name is joined under the assembly's Resources folder
                                // as an absolute pack URI.
                                Uri uri = new Uri(Path.Combine(@"pack://application:,,,/Welbetor.IA.Fcw.UI;component/Resources", wizardContext.ImageSource), UriKind.Absolute);
                                CurrentSequence.ImageSource = new BitmapImage(uri);
                            }

                            // The view becomes the step's visible content only after
                            // initialization reports Next.
                            CurrentSequence.Content = view;
                        }
                        break;
                    case WizardResultCode.Skip:
                        if (collectionView == null)
                        {
                            return;
                        }

                        SequenceModel seqModel = collectionView.CurrentItem as SequenceModel;
                        if (seqModel != null)
                        {
                            // Drops the skipped step's cached view, so a later visit loads it
                            // again.
                            sequenceManager.UpdateSequence(seqModel.PageId, null);
                        }
                        // After Back, a skipped step continues backwards; after Next or a forward
                        // selection it continues forwards.
                        if (gotoNext)
                        {
                            collectionView.MoveCurrentToNext();
                        }
                        else
                        {
                            collectionView.MoveCurrentToPrevious();
                        }
                        // Set through the field, so the new step is activated only once below.
                        currentSequence = collectionView.CurrentItem as SequenceModel;
                        // Clearing the flag makes the activation below do a full initialization;
                        // isLast is recomputed on the next IsLast read.
                        hasSequenceChange = false;
                        isLast = false;
                        ActivateSequence();
                        break;
                    case WizardResultCode.Failed:
                        break;
                }

                // Runs for every handled result code, including Failed.
                FunctionProvider.ProcessActions();
            }
            catch (Exception ex)
            {
            }

            // Reached on every path except the early returns in the Next and Skip branches.
            isBusy = false;
        }

        /// <summary>
        /// Navigate to next wizard sequence.
        /// </summary>
        private void OnSaveCompleted(object sender, CompletedEventArgs e)
        {
            // Busy is cleared even for a failed save; an error or missing result keeps the wizard
            // on the same step.
            isBusy = false;
            if (e == null || e.Result == null || e.Result.HasError)
            {
                return;
            }

            // Cleared so the next step's context is taken from its view during activation.
            wizardContext = null;
            // On the last step the position stays, so the same step is reactivated.
            if (collectionView != null && !isLast)
            {
                collectionView.MoveCurrentToNext();
                currentSequence = collectionView.CurrentItem as SequenceModel;
            }
            ActivateSequence();
        }

        /// <summary>
        /// Check if current sequence is last
        /// </summary>
        private void CheckForLastSequence()
        {
            // Steps in the current mode minus one is the last filtered position; for example 4
            // Basic steps give 3. Reading Sequences builds the collection view if needed.
            int total = Sequences.Where(x => x.Mode == currentConfigMode).Count() - 1;
            isLast = (total == collectionView.CurrentPosition) ? true : false;
        }

        private bool ModeFilter(object item)
        {
            SequenceModel wizardPage = item as SequenceModel;
            if (wizardPage == null)
            {
                return false;
            }
            // Steps of other modes are hidden from the view and from navigation.
            return (wizardPage.Mode == currentConfigMode);
        }

        private void OnSequenceChanged(object sender, SequenceChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            // The flag is set before UpdateSequence so the activation it triggers only reloads
            // content.
            hasSequenceChange = true;
            UpdateSequence(e.mode);
        }

        private void UpdateSequence(FlowConfigModeType mode)
        {
            currentConfigMode = mode;
            if (collectionView != null)
            {
                // Refresh reapplies ModeFilter for the new mode before the current item is read.
                collectionView.Refresh();
                currentSequence = collectionView.CurrentItem as SequenceModel;
                ActivateSequence();
            }
        }
        #endregion private methods

        #region public methods

        /// <summary>
        /// Navigate to previous wizard sequence.
        /// </summary>
        public void Back()
        {
            if (wizardContext == null || collectionView == null)
            {
                IsBusy = false;
                return;
            }

            // Navigation is queued on the context's dispatcher at background priority rather than
            // run immediately.
            wizardContext.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                try
                {
                    gotoNext = false;
                    // Back does not save; the previous step is fetched and initialized again.
                    collectionView.MoveCurrentToPrevious();
                    currentSequence = collectionView.CurrentItem as SequenceModel;
                    ActivateSequence();
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Move to next sequence of FCW Sequence
        /// </summary>
        public void Next()
        {
            // With no active context there is nothing to save, so the busy flag is cleared. The
            // check inside the callback only catches a context cleared while the call is queued.
            if (wizardContext == null)
            {
                IsBusy = false;
                return;
            }
            wizardContext.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (wizardContext == null)
                {
                    IsBusy = false;
                    return;
                }
                gotoNext = true;
                try
                {
                    // The save result arrives in OnSaveCompleted, which does the actual move
                    // forward.
                    wizardContext.Save();
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                }
            }));
        }

        /// <summary>
        /// Keeps a copy of the actions currently offered to the frame, so the wizard shows the same
        /// state.
        /// </summary>
        public void SetCurrentActions(IEnumerable<StandardActionItem> standardActions, IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {
            // New lists are built from the arguments, so later changes to the caller's collections
            // do not reach the stored actions.
            currentStandardActions = new List<StandardActionItem>(standardActions);
            currentCustomActions = new List<FcwApplicationSpecificActionItem>(customActions);
            OnPropertyChanged("CurrentStandardActions");
            OnPropertyChanged("CurrentCustomActions");
        }

        /// <summary>
        /// Nothing is loaded here; the steps are built on the first read of Sequences.
        /// </summary>
        public FcwWizardViewModel(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            proxyAgent = uiDataAccessProxyAgent;
            this.fcwUiFunction = fcwUiFunction;
        }
        #endregion public methods
    }
}
