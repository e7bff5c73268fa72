using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.UI.Common;
using Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.Dyf.Fcw.UI.Wizard
{
    /// <summary>
    /// View model of Wizard
    /// </summary>
    public class FcwWizardViewModel : ViewModelBase
    {
        #region Private variables

        /// <summary>
        /// Manages all the Sequence Registration and Pages for FCW
        /// </summary>
        private SequenceManager sequenceManager;

        /// <summary>
        /// List of Sequences
        /// </summary>
        private ObservableCollection<SequenceModel> sequences;

        /// <summary>
        /// Current Sequence displaying to the user
        /// </summary>
        private SequenceModel currentSequence;

        /// <summary>
        /// Maintains the Function provider for FCW
        /// </summary>
        private FunctionProvider functionProvider;

        /// <summary>
        /// Instance of FcwContext
        /// </summary>
        private FcwContext fcwContext;

        /// <summary>
        /// Sequence view
        /// </summary>
        private FrameworkElement view;

        /// <summary>
        /// Wizard context
        /// </summary>
        private FcwWizardContext wizardContext;

        /// <summary>
        /// Validate sequence change
        /// </summary>
        private bool hasSequenceChange;

        /// <summary>
        /// is last sequence
        /// </summary>
        private bool isLast;

        /// <summary>
        /// is first sequence
        /// </summary>
        private bool isFirst;

        /// <summary>
        /// Identify whether the user wants to change the sequence
        /// </summary>
        private bool gotoNext;

        /// <summary>
        /// Flow Calculation function passed by wizard
        /// </summary>
        private IFcwUiFunction fcwUiFunction;

        private ICollectionView collectionView;

        /// <summary>
        /// Current displaying mode
        /// </summary>
        private FlowConfigModeType currentConfigMode;

        /// <summary>
        /// Data access proxy for FCW
        /// </summary>
        private readonly IUiDataAccessProxyAgent proxyAgent;

        /// <summary>
        /// Data access proxy set at construction and handed to the FcwContext.
        /// </summary>
        public IUiDataAccessProxyAgent ProxyAgent
        {
            get { return this.proxyAgent; }
        }

        /// <summary>
        /// Check whether it displays first sequence
        /// </summary>
        public bool IsFirst
        {
            // Stays false until the Sequences getter has created the collection view.
            get
            {
                if (this.collectionView != null)
                {
                    this.isFirst = this.collectionView.CurrentPosition == 0 ? true : false;
                }

                return isFirst;
            }
        }

        /// <summary>
        /// Check whether last sequence is displaying
        /// </summary>
        public bool IsLast
        {
            get
            {
                // Reads Sequences, so this also builds the sequence list on first use.
                this.CheckForLastSequence();

                return isLast;
            }
        }

        /// <summary>
        /// Context giving the sequences access to FCW functions and data
        /// </summary>
        public FcwContext FcwContext
        {
            // Built once at first access; the FunctionProvider getter creates the provider if
            // needed.
            get
            {
                if (fcwContext == null)
                {
                    this.fcwContext = new FcwContext(this.FunctionProvider, this.proxyAgent, this.fcwUiFunction);
                }
                return fcwContext;
            }
        }
        
        /// <summary>
        /// Function provider to provide access to FCW common function
        /// </summary>
        public FunctionProvider FunctionProvider
        {
            get
            {
                if (functionProvider == null)
                {
                    this.functionProvider = new FunctionProvider(this);
                }
                return functionProvider;
            }
        }
        
        /// <summary>
        /// Sequence manager to register dynamic sequences
        /// </summary>
        internal SequenceManager SequenceManager
        {
            get
            {
                if (this.sequenceManager == null)
                {
                    this.sequenceManager = new SequenceManager();
                }

                return this.sequenceManager;
            }
        }
        
        /// <summary>
        /// Current sequence
        /// </summary>
        public SequenceModel CurrentSequence
        {
            get { return currentSequence; }
            // Validation runs with the old value still current, and may switch views before the
            // new value is stored.
            set
            {
                this.ValidateSequence(this.currentSequence, value);

                this.currentSequence = value;

                OnPropertyChanged("CurrentSequence");
            }
        }

        /// <summary>
        /// Returns or sets the Sequence navigators to show in wizard UI
        /// </summary>
        public ObservableCollection<SequenceModel> Sequences
        {
            get
            {
                // First access builds the list, filters it by the current mode, selects the first
                // step and shows it; with no registered steps, indexing item 0 throws.
                if (this.sequences == null)
                {
                    this.sequences = new ObservableCollection<SequenceModel>(this.SequenceManager.GetAllSequence().ToList());

                    this.collectionView = CollectionViewSource.GetDefaultView(this.sequences);

                    this.collectionView.Filter = ModeFilter;

                    this.currentSequence = this.sequences[0];

                    this.ActivateSequence(validatedSequence: null);
                    
                }

                return this.sequences;
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uiDataAccessProxyAgent"></param>
        /// <param name="fcwUiFunction"></param>
        public FcwWizardViewModel(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            this.proxyAgent = uiDataAccessProxyAgent;

            this.fcwUiFunction = fcwUiFunction;
        }

        /// <summary>
        /// Check for ISequence
        /// </summary>
        /// <param name="sequence">Sequence view</param>
        /// <exception cref="ArgumentNullException">Throws exception</exception>
        private void CheckForISequence(FrameworkElement sequence)
        {
            // Subscribes the view model's handler to a step that raises OnSequenceChanged;
            // removing first keeps one subscription on repeated calls.
            if (sequence == null)
            {
                throw new ArgumentNullException("sequence");
            }

            var seq = sequence.DataContext as ISequence;

            if (!ReferenceEquals(seq, null))
            {
                try
                {
                    seq.OnSequenceChanged -= OnSequenceChanged;
                    seq.OnSequenceChanged += OnSequenceChanged;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Validates sequence while changing
        /// </summary>
        /// <param name="previous">Previous sequence model</param>
        /// <param name="next">Next sequence model</param>
        /// <exception cref="ArgumentNullException">Throws exception</exception>
        private void ValidateSequence(SequenceModel previous, SequenceModel next)
        {
            if (previous == null)
            {
                throw new ArgumentNullException("ValidateSequence: previousSequenceModel");
            }
            if (next == null)
            {
                throw new ArgumentNullException("ValidateSequence: nextSequenceModel");
            }

            // Moving to a lower index counts as going back, which decides the direction taken if
            // the next step fails to initialize.
            int previousIndex = this.sequences.IndexOf(previous);
            int nextIndex = this.sequences.IndexOf(next);

            // Only switches when both steps already hold views.
            if (previous.Content != null && !ReferenceEquals(next, null) && next.Content != null)
            {
                this.gotoNext = previousIndex > nextIndex ? false : true;

                this.ActivateSequence(validatedSequence: next);

                // The FunctionProvider property creates functionProvider on first use.
                this.FunctionProvider.ProcessActions();
            } 
        }

        /// <summary>
        /// Get the view to change or to revert
        /// </summary>
        /// <param name="validatedSequence"></param>
        private void GetView(SequenceModel validatedSequence = null)
        {
            // Without a validated sequence, the view of the current sequence is loaded; otherwise
            // that sequence becomes current and the collection view follows.
            if (validatedSequence == null)
            {
                if (this.currentSequence != null && this.sequenceManager != null)
                {
                    this.view = this.sequenceManager.GetSequenceView(this.currentSequence.PageId);
                }
            }
            else
            {
                //Updates the current sequence to content
                if (this.sequenceManager != null)
                {
                    this.view = this.sequenceManager.GetSequenceView(validatedSequence.PageId);
                }

                this.currentSequence = validatedSequence;

                this.collectionView.MoveCurrentTo(validatedSequence);
            }
        }

        /// <summary>
        /// Activates selected sequences
        /// </summary>
        /// <param name="validatedSequence"></param>
        private void ActivateSequence(SequenceModel validatedSequence = null)
        {
            // Runs synchronously on the UI dispatcher, since views and bindings are touched.
            this.fcwUiFunction.Dispatcher.Invoke(new Action(() =>
            {
                if (this.sequenceManager == null)
                {
                    // The manager is only created by the SequenceManager property, so nothing is
                    // shown before it is read.
                    return;
                }

                // After an inner step change the content is just reloaded, with no new
                // initialization.
                if (!this.hasSequenceChange)
                {
                    this.GetView(validatedSequence);

                    if (this.view != null)
                    {
                        if (validatedSequence != null)
                        {
                            // Stores the view as the cached content of the page.
                            this.sequenceManager.UpdateSequence(this.CurrentSequence.PageId, view: this.view);
                        }

                        this.wizardContext = null;

                        this.wizardContext = this.view.DataContext as FcwWizardContext;

                        //Initializing again - [To solve the freeze issue on async bindings]
                        this.view.DataContext = null;
                        this.view.DataContext = this.wizardContext;

                        if (wizardContext != null)
                        {
                            try
                            {
                                // Removing before adding keeps one handler when the same context
                                // is initialized again.
                                this.wizardContext.OnInitializedCompleted -= OnInitializedCompleted;
                                this.wizardContext.OnInitializedCompleted += OnInitializedCompleted;

                                this.wizardContext.Initialize(this.FcwContext);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                else
                {
                    this.CurrentSequence.Content = this.sequenceManager.GetSequenceView(this.currentSequence.PageId);
                    this.hasSequenceChange = false;
                }

                this.OnPropertyChanged("CurrentSequence");
            }));
        }

        /// <summary>
        /// Invoked when IInitialize has OnInitializeCompleted after completion of Initialize function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInitializedCompleted(object sender, InitializeCompletedEventArgs e)
        {
            try
            {
                // Next shows the step and waits for its save; Skip discards the step's view and
                // moves on in the last direction.
                switch (e.resultCode)
                {
                    case WizardResultCode.Next:

                        this.wizardContext.OnSaveCompleted -= OnSaveCompleted;
                        this.wizardContext.OnSaveCompleted += OnSaveCompleted;

                        if (this.CurrentSequence != null)
                        {
                            if (!string.IsNullOrEmpty(this.wizardContext.ImageSource))
                            {
                                // Image names are taken relative to the Resources folder of the UI
                                // assembly.
                                Uri resourceLocationUri = new Uri(Path.Combine("pack://application:,,,/Welbetor.IA.Dyf.Fcw.UI;component/Resources",
                                                            this.wizardContext.ImageSource), UriKind.Absolute);

                                this.CurrentSequence.ImageSource = new System.Windows.Media.Imaging.BitmapImage(resourceLocationUri);
                            }

                            this.CurrentSequence.Content = this.view;
                        }

                        break;

                    case WizardResultCode.Skip:

                        var currentItem = this.collectionView.CurrentItem as SequenceModel;

                        this.sequenceManager.UpdateSequence(currentItem.PageId);

                        if (this.gotoNext)
                        {
                            this.collectionView.MoveCurrentToNext();
                        }
                        else
                        {
                            this.collectionView.MoveCurrentToPrevious();
                        }
                        
                        // Set through the field, so the new step is activated only once below.
                        this.currentSequence = (this.collectionView.CurrentItem as SequenceModel);

                        this.hasSequenceChange = false;
                        this.isLast = false;
                        this.ActivateSequence();
                        break;

                    case WizardResultCode.Failed:
                        break;
                }

                this.FunctionProvider.ProcessActions();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Executes after completing wizard context save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveCompleted(object sender, EventArgs e)
        {
            // Cleared so that Back and Next do nothing until the next step's context is set.
            this.wizardContext = null;

            if (this.collectionView != null)
            {
                // A successful save always advances by one step.
                this.collectionView.MoveCurrentToNext();
                this.currentSequence = (this.collectionView.CurrentItem as SequenceModel);
                this.ActivateSequence();
            }
        }

        /// <summary>
        /// Check whether last sequence is displaying
        /// </summary>
        private void CheckForLastSequence()
        {
            // Index of the last visible step; for example, with 4 steps in the current mode the
            // last one sits at position 3.
            var count = this.Sequences.Where(x => x.Mode == currentConfigMode).Count() - 1;
            this.isLast = count == collectionView.CurrentPosition ? true : false;
        }

        /// <summary>
        /// Call back function for collectionview to filter currentflow alone
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool ModeFilter(object item)
        {
            // Items that are not SequenceModel cause a NullReferenceException here.
            var model = item as SequenceModel;
            return model.Mode == currentConfigMode;
        }

        /// <summary>
        /// Invoked when inner sequence changed its content
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSequenceChanged(object sender, SequenceChangedEventArgs e)
        {
            // The flag makes the next activation only reload content instead of initializing
            // again.
            this.hasSequenceChange = true;

            this.collectionView.Refresh();

            this.currentSequence = (this.collectionView.CurrentItem as SequenceModel);

            this.ActivateSequence(null);
        }

        /// <summary>
        /// Goto back sequence
        /// </summary>
        public void Back()
        {
            if (this.wizardContext != null)
            {
                // Runs at background priority, after pending work on the step's dispatcher.
                this.wizardContext.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new Action(() =>
                    {
                        try
                        {
                            this.gotoNext = false;
                            this.collectionView.MoveCurrentToPrevious();
                            this.currentSequence = (this.collectionView.CurrentItem as SequenceModel);
                            this.ActivateSequence(null);
                        }
                        catch (Exception) { }
                    }));
            }
        }

        /// <summary>
        /// Goto next sequence
        /// </summary>
        public void Next()
        {
            // Moving forward happens only through OnSaveCompleted after Save succeeds.
            if (this.wizardContext != null)
            {
                try
                {
                    this.gotoNext = true;
                    this.wizardContext.Save();                
                }
                catch (Exception) { }
            }
        }
    }
}
