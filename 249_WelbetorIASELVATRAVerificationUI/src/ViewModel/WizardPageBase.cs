using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Rs = Welbetor.IA.SELVATRA.Verification.Resources.Resources;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    /// <summary>
    /// Indicate the base view model for wizard page which had base properties, commands and methods.
    /// </summary>
    public abstract class WizardPageBase : DataErrorInfoObject, IWizardPage, IFunctionProvider
    {
        /// <summary>
        /// Initialize the wizard page with its wizard and ID.
        /// </summary>
        /// <param name="wizard">The wizard of page.</param>
        /// <param name="id">The ID of wizard page.</param>
        public WizardPageBase(Wizard wizard, int id)
        {
            Wizard = wizard;
            ID = id;
        }

        #region Abstract Member

        /// <summary>
        /// Get the name of wizard page.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Get the header of wizard frame(DTM UI).
        /// </summary>
        public abstract string Header { get; }

        #endregion

        #region Public Property

        /// <summary>
        /// Get the context of function
        /// </summary>
        public VerificationFunctionContext Context { get; protected set; }

        #endregion

        #region IWizardPage Members

        /// <summary>
        /// Initialize Verification function context for wizard page.
        /// </summary>
        /// <param name="context">The context of function</param>
        public virtual void Initialize(VerificationFunctionContext context)
        {
            Context = context;
        }

        /// <summary>
        /// Get the ID of wizard page.
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// The wizard of page.
        /// </summary>
        protected Wizard Wizard { get; private set; }

        #endregion

        #region Public Action
        /// <summary>
        /// Method when cancel action is clicked.
        /// </summary>
        public virtual void Cancel()
        {
            // The confirmation runs through BeginInvoke on a thread-pool thread, so Cancel returns
            // at once and Wizard.Finish runs off the calling thread once OK is chosen.
            Action abortAction = new Action(() =>
            {
                if (Context.UIFrame.ShowMessageBox(
                        Rs.Message_Abort, 
                        Rs.Caption_Abort,
                        MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    Wizard.Finish();
                }
            });
            abortAction.BeginInvoke(null, null);
        }

        /// <summary>
        /// Save data when clicked the done button
        /// </summary>
        public virtual void OnDataSaveAction()
        {
            bool isFunctionClosed = false;
            // Completion callback for the save; it decides between finishing the wizard and
            // showing a connection error.
            Action<bool, string> actionResult = new Action<bool, string>((r, message) =>
            {
                Context.EndUIBusy();
                if (r)
                {
                    Finish();
                }
                else
                {
                    // If the function began closing during the save, the close-application error
                    // path is used instead of the wizard-level one.
                    if (isFunctionClosed)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(Context);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcess(Context, Wizard);
                    }
                }
                // IsBusy is cleared only after the result has been handled, so it stays set while
                // the finish or error path runs.
                Context.IsBusy = false;
            });
            // Busy state is set before the closing handler is installed and before the save
            // starts, so any completion always finds it set.
            Context.StartUIBusy();
            Context.IsBusy = true;
            // This replaces any earlier FunctionClosing handler; it only records the close so the
            // callback can choose the right error message.
            Context.FunctionClosing = (sc, ec) =>
            {
                isFunctionClosed = true;
            };
            VerificationResultsAccessUtility.SaveResultToDataset(Context, actionResult);
        }

        #endregion

        #region Wizard & IWizardPage Members / Events

        /// <summary>
        /// Indicates whether wizard can cancel.
        /// </summary>
        /// <returns>True if can cancel; otherwise,false.</returns>
        public virtual bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Wizard is finished.
        /// </summary>
        public virtual void Finish()
        {
            Wizard.Finish();
        }

        /// <summary>
        /// Indicates whether wizard can finish.
        /// </summary>
        /// <returns>True if can finish; otherwise,false.</returns>
        public virtual bool CanFinish()
        {
            return true;
        }

        /// <summary>
        /// Wizard go back to last wizard page.
        /// </summary>
        public virtual void GoBack()
        {
            Wizard.GoBack();
        }

        /// <summary>
        /// Indicates whether wizard can go back.
        /// </summary>
        /// <returns>True if can go back; otherwise,false.</returns>
        public virtual bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Wizard go to next wizard page.
        /// </summary>
        public virtual void GoNext()
        {
            // Assumes the next page has the ID one above this page, for example page 2 moves on to
            // page 3.
            Wizard.GoNext(ID + 1);
        }

        /// <summary>
        /// Indicates whether wizard can go next.
        /// </summary>
        /// <returns>True if can go next; otherwise,false.</returns>
        public virtual bool CanGoNext()
        {
            return true;
        }

        /// <summary>
        /// Check if can go back.
        /// </summary>
        /// <returns>True if can go back; otherwise,false.</returns>
        public virtual bool GoingBack()
        {
            return true;
        }

        /// <summary>
        /// Check if can go back to specified wizard page.
        /// </summary>
        /// <param name="target">Specified wizard page.</param>
        /// <returns>True if can go back to specified wizard page; otherwise,false.</returns>
        public virtual bool GoingBackTo(IWizardPage target)
        {
            return true;
        }

        /// <summary>
        /// Check if can go next.
        /// </summary>
        /// <returns>True if can go next; otherwise,false.</returns>
        public virtual bool GoingNext()
        {
            return true;
        }

        /// <summary>
        /// Method after success to navigate to current wizard page from last wizard page.
        /// </summary>
        /// <param name="from">The last wizard page to navigate current wizard page from.</param>
        public virtual void OnBack(IWizardPage from)
        {
            // Tells the function provider that this page now owns the action buttons after a back
            // navigation.
            FunctionProvider.FunctionProviderChanged(this);
        }

        /// <summary>
        /// Method after success to navigate to current wizard page from last wizard page.
        /// </summary>
        /// <param name="from">The last wizard page to navigate current wizard page from.</param>
        public virtual void OnNext(IWizardPage from)
        {
            // Tells the function provider that this page now owns the action buttons after a
            // forward navigation.
            FunctionProvider.FunctionProviderChanged(this);
        }

        /// <summary>
        /// Step into specified wizard page step.
        /// </summary>
        /// <param name="pageID">The specified wizard page step.</param>
        public virtual void Skip(int pageID)
        {
            Wizard.GoNext(pageID);
        }

        /// <summary>
        /// Check if can step into specified wizard page step.
        /// </summary>
        /// <returns>True if can skip; otherwise,false.</returns>
        public virtual bool CanSkip()
        {
            return true;
        }

        /// <summary>
        /// Step back to specified wizard page.
        /// </summary>
        /// <param name="pageID">The specified wizard page.</param>
        public virtual void GoBackTo(int pageID)
        {
            Wizard.GoBackTo(pageID);
        }

        /// <summary>
        /// Check if can step back to specified wizard page.
        /// </summary>
        /// <returns>True if can go back to; otherwise,false.</returns>
        public virtual bool CanGoBackTo()
        {
            return true;
        }
        #endregion

        #region IFunctionProvider Members / Events

        /// <summary>
        /// Invoke the action of button when it is clicked.
        /// </summary>
        /// <param name="actionId">The action ID of button.</param>
        public virtual void InvokeCustomAction(int actionId)
        {
        }

        /// <summary>
        /// Invoke the standard action of button when it is clicked.
        /// </summary>
        /// <param name="actionId">The standard action ID of button.</param>
        public virtual void InvokeStandardAction(YStandardActionId actionId)
        {
        }

        /// <summary>
        /// Function changed event handler
        /// </summary>
        public event FunctionChangedEventHandler OnFunctionChanged;

        /// <summary>
        /// Method for triggering function changed event
        /// </summary>
        protected void RaiseFunctionChanged()
        {
            if (OnFunctionChanged != null)
            {
                // Subscribers receive the current standard and custom action lists.
                OnFunctionChanged(this, new FunctionChangedEventArgs(StandardActions, CustomActions));
            }

            // The two action-model properties build new collections on each read, so raising these
            // names makes bindings fetch fresh models.
            RaisePropertyChanged("StandardActionModes");
            RaisePropertyChanged("CustomActionModes");

            if (Context != null && Context.Dispatcher != null)
            {
                // Runs synchronously on the context dispatcher so command CanExecute states are
                // queried again on the UI thread.
                Context.Dispatcher.Invoke(new Action(() => { CommandManager.InvalidateRequerySuggested(); }));
            }
        }

        /// <summary>
        /// Gets all standard action.
        /// </summary>
        public virtual IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                return standardActions;
            }
        }

        /// <summary>
        /// Gets all action model from standard action.
        /// </summary>
        public ObservableCollection<ActionModel> StandardActionModes
        {
            get
            {
                // Builds a new collection on each read; each button command calls
                // InvokeStandardAction with its own action ID.
                return new ObservableCollection<ActionModel>(StandardActions.Select(
                    x => new ActionModel
                    {
                        ID = (int)x.ActionId,
                        IsEnabled = x.Enabled,
                        Label = x.Descriptor,
                        Command = new RelayCommand((c) => { InvokeStandardAction(x.ActionId); }),
                    }));
            }
        }

        /// <summary>
        /// Gets all custom button action.
        /// </summary>
        public virtual IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                return customActions;
            }
        }

        /// <summary>
        /// Gets all specific button action.
        /// </summary>
        public virtual IEnumerable<YApplicationSpecificActionItemCustom> SpecificActions
        {
            get
            {
                return specificActions;
            }
        }

        /// <summary>
        /// Gets all action model from custom button action
        /// </summary>
        public ObservableCollection<ActionModel> CustomActionModes
        {
            get
            {
                // Built from SpecificActions, not CustomActions, so only items of the custom type
                // with a visibility flag become buttons.
                return new ObservableCollection<ActionModel>(SpecificActions.Select(
                    x => new ActionModel
                    {
                        ID = x.ID,
                        Label = x.Label,
                        IsEnabled = x.Enabled,
                        IsVisiabled = x.IsVisiabled,
                        Command = new RelayCommand((c) => { InvokeCustomAction(x.ID); }),
                    }));
            }
        }
        #endregion
        /// <summary>
        /// Subclasses fill these lists; the base class only exposes them.
        /// </summary>
        protected List<YStandardActionItem> standardActions = new List<YStandardActionItem>();
        protected List<YApplicationSpecificActionItem> customActions = new List<YApplicationSpecificActionItem>();
        protected List<YApplicationSpecificActionItemCustom> specificActions = new List<YApplicationSpecificActionItemCustom>();
    }
}
