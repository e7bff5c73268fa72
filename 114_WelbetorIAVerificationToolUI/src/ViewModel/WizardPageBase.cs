/*
 * Serves as the base for the verification wizard pages: it ties each page to its wizard and id,
 * supplies default navigation that accepts every move, and turns the page's action lists into
 * bindable button models. Navigation calls go to the Wizard; GoNext picks the page with id plus
 * one, and OnBack and OnNext announce the page as the current function provider. Cancel runs a
 * chain of asynchronous steps: confirmation, parameter rollback, saving results, setting write
 * protection and finally canceling the wizard, with busy state started at the rollback and ended
 * in each branch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public abstract class WizardPageBase : DataErrorInfoObject, IWizardPage, IFunctionProvider
    {
        public abstract string Name { get; }
        /// <summary>
        /// Every page reads the same shared instance, so busy state and write protection are common
        /// to all pages.
        /// </summary>
        public FunctionContext FunctionContext { get { return IA.VerificationTool.UI.FunctionContext.Instance; } }

        public int ID { get; private set; }

        protected Wizard Wizard { get; private set; }

        public WizardPageBase(Wizard wizard, int id)
        {
            this.Wizard = wizard;
            this.ID = id;

        }

        /// <summary>
        /// The context of the wizard this page belongs to; null until Initialize runs.
        /// </summary>
        public VerificationFunctionContext VerificationContext { get; protected set; }

        /// <summary>
        /// Called by the wizard's page provider right after the page is made.
        /// </summary>
        public virtual void Initialize(VerificationFunctionContext verifiContext)
        {
            this.VerificationContext = verifiContext;
        }

        /// <summary>
        /// The result of the wizard this page belongs to.
        /// </summary>
        public VerificationToolResult VerificationResult
        {
            // Reading this or ReadWriteUtility before Initialize throws, because
            // VerificationContext is still null.
            get { return this.VerificationContext.VerificationResult; }
        }

        /// <summary>
        /// The read write utility of the wizard this page belongs to.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get { return this.VerificationContext.ReadWriteUtility; }
        }
        public virtual void Cancel()
        {
            // The confirmation runs on a thread-pool thread through Delegate.BeginInvoke, so
            // Cancel returns at once; choosing Cancel in the box leaves everything as it is.
            Action cancel = () =>
            {
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Abort, Resources.Resources.Caption_Abort, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                {
                    ProcessCancel();
                }
            };
            cancel.BeginInvoke(null, null);
        }


        private void OnDataSaveAction(bool result, string error)
        {
            // A failed save ends busy and runs the connection error check, yet the method still
            // goes on to set write protection.
            if (!result)
            {
                FunctionContext.EndBusy();
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }
            // The callback's v reports whether write protection was set; either way busy ends and
            // the wizard is canceled as the last step of the cancel sequence.
            FunctionContext.WriteProtect.SetWriteProtect((v) =>
                {
                    FunctionContext.EndBusy();
                    if (!v)
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                    this.Wizard.Cancel();
                });
        }

        VerificationResultsAccess resultAccess;
        protected void SaveToDataset()
        {
            resultAccess = new VerificationResultsAccess();
            resultAccess.SaveToDataset(OnDataSaveAction);
        }

        public ParameterRollBackManager RollBackManager { get { return ParameterRollBackManager.Instance; } }
        public void ProcessCancel()
        {
            FunctionContext.StartBusy();
            // The handler is assigned, not added, on the shared rollback manager, so it replaces
            // any earlier one, and it must be in place before StartRollBackParameter can report
            // completion.
            RollBackManager.RollbackCompleted = (s, e) =>
            {
                switch (e.Result)
                {
                    // True continues to the save; Cancel only ends busy and stays on the page; any
                    // other result ends busy and runs the connection error check.
                    case SequenceResultType.True:
                        SaveToDataset();
                        break;
                    case SequenceResultType.Cancel:
                        FunctionContext.EndBusy();
                        break;
                    default:
                        FunctionContext.EndBusy();
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                        break;
                }
            };
            RollBackManager.StartRollBackParameter();
        }

        /// <summary>
        /// The Can and Going methods accept every move by default; pages override them to refuse
        /// one.
        /// </summary>
        public virtual bool CanCancel()
        {
            return true;
        }
        public virtual void Finish()
        {
            Wizard.Finish();
        }

        public virtual bool CanFinish()
        {
            return true;
        }

        public virtual void GoBack()
        {
            Wizard.GoBack();
        }

        public virtual bool CanGoBack()
        {
            return true;
        }

        public virtual void GoNext()
        {
            // For example, page 3 moves to page 4, so page ids are expected to be consecutive.
            Wizard.GoNext(this.ID + 1);
        }

        public virtual bool CanGoNext()
        {
            return true;
        }
        public virtual bool GoingBack()
        {
            return true;
        }

        public virtual bool GoingBackTo(IWizardPage target)
        {
            return true;
        }

        public virtual bool GoingNext()
        {
            return true;
        }

        public virtual void OnBack(IWizardPage from)
        {
            // Makes this page the provider the surrounding UI takes its actions from; overrides
            // keep the buttons in step only if they still call this.
            FunctionProvider.FunctionProviderChanged(this);
        }

        public virtual void OnNext(IWizardPage from)
        {
            FunctionProvider.FunctionProviderChanged(this);
        }

        public virtual void Skip(int pageID)
        {
            // Unlike GoNext, goes straight to the given page id, passing over any in between.
            Wizard.GoNext(pageID);
        }

        public virtual bool CanSkip()
        {
            return true;
        }
        public virtual void GoBackTo(int pageID)
        {
            Wizard.GoBackTo(pageID);
        }

        public virtual bool CanGoBackTo()
        {
            return true;
        }

        public virtual void InvokeCustomAction(int actionId)
        {
        }
        public virtual void InvokeStandardAction(YStandardActionId actionId)
        {
        }

        public event FunctionChangedEventHandler OnFunctionChanged;
        protected void RaiseFunctionChanged()
        {
            if (OnFunctionChanged != null)
            {
                // Listeners receive StandardActions and CustomActions, then both mode properties
                // are flagged so bound button rows rebuild from the current lists.
                OnFunctionChanged(this, new FunctionChangedEventArgs(this.StandardActions, this.CustomActions));
            }
            this.RaisePropertyChanged("StandardActionModes");
            this.RaisePropertyChanged("CustomActionModes");
        }

        protected List<YStandardActionItem> standardActions = new List<YStandardActionItem>();
        public virtual IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                return standardActions;
            }

        }
        public ObservableCollection<ActionModel> StandardActionModes
        {
            get
            {
                // Each read builds a new collection with new ActionModel and RelayCommand objects;
                // each command captures its own item and calls InvokeStandardAction with that
                // item's id.
                var models = StandardActions.Select(x => new ActionModel()
                {
                    ID = (int)x.ActionId,
                    IsEnabled = x.Enabled,
                    Label = x.Descriptor,
                    Command = new RelayCommand((c) => { InvokeStandardAction(x.ActionId); })
                });
                return new ObservableCollection<ActionModel>(models);
            }
        }
        /// <summary>
        /// CustomActions is what RaiseFunctionChanged sends out, while CustomActionModes is built
        /// from the separate specificActions list.
        /// </summary>
        protected List<YApplicationSpecificActionItem> customActions = new List<YApplicationSpecificActionItem>();
        public virtual IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                return customActions;
            }

        }
        protected List<YApplicationSpecificActionItemCustom> specificActions = new List<YApplicationSpecificActionItemCustom>();
        public virtual IEnumerable<YApplicationSpecificActionItemCustom> SpecificActions
        {
            get
            {
                return specificActions;
            }

        }

        public ObservableCollection<ActionModel> CustomActionModes
        {
            get
            {
                // Reads the virtual SpecificActions, so an override such as ChildWizardViewModel's
                // decides which buttons appear; each button calls InvokeCustomAction with its own
                // ID.
                var models = this.SpecificActions.Select(x => new ActionModel()
                {
                    ID = x.ID,
                    Label = x.Label,
                    IsEnabled = x.Enabled,
                    IsVisiabled = x.IsVisiabled,
                    Command = new RelayCommand((c) => { InvokeCustomAction(x.ID); })
                });
                return new ObservableCollection<ActionModel>(models);
            }
        }
    }
}
