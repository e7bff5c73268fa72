/*
 * A wizard page for choosing how verification data is loaded: the default way, from the database,
 * or neither. On arrival through OnNext, it reads two FunctionContext flags that decide which
 * choices are enabled. It then preselects one choice and enables the Next action only when at
 * least one choice is possible. Invoking Next copies SelectedDataLoadOption into
 * VerificationResult.DataLoadOption before moving on. The two select commands write
 * VerificationResult directly, and their CanExecute follows the enabled flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    public class DataLoadOptionViewModel : WizardPageBase
    {
        private RelayCommand onSelectDefaultCommand;
        private RelayCommand onSelectLoadDBCommand;
        private bool isDefaultEnabeld=true;
        private bool isLoadDbEnabeld=false;
        /// <summary>
        /// Starts as Default; OnNext replaces it each time the page is entered forward.
        /// </summary>
        private EnumDataLoadOptionType selectedDataLoadOption = EnumDataLoadOptionType.Default;
		public DataLoadOptionViewModel(Wizard wizard, int id)
            : base(wizard, id)
		{
            // Next is the page's only action; OnNext sets whether it is enabled through
            // EnableDisableButton.
            wizardActions = new List<WizardActionItem> { new WizardActionItem((int)WizardActionId.Next, Properties.Resources.Label_Next, Properties.Resources.Label_Next, true, true, ActionItemPostion.Right) };
		}

		public override string Name
		{
			get
            {
                return string.Empty;
            }
		}

        /// <summary>
        /// Only Next is handled here and returns early; every other id goes to the base class.
        /// </summary>
        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case (int)WizardActionId.Next:
                    {
                        // Stored before GoNext so the pages that follow see the chosen option.
                        this.VerificationResult.DataLoadOption = SelectedDataLoadOption;
                        GoNext();
                    }
                    return;
            }
            base.InvokeWizardAction(actionId);
        }
        /// <summary>
        /// Finds the action with a matching id; when no action matches, nothing changes.
        /// </summary>
        private void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            WizardActionItem item = wizardActions.Find(delegate(WizardActionItem wizardActionItem)
            {
                return wizardActionItem.ID == (int)actionId;
            });

            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        #region Presentation
        public bool IsDefaultEnabeld
        {
            get { return isDefaultEnabeld; }
            set { isDefaultEnabeld = value; RaisePropertyChanged("IsDefaultEnabeld"); }
        }
        public bool IsLoadDbEnabeld
        {
            get { return isLoadDbEnabeld; }
            set { isLoadDbEnabeld = value; RaisePropertyChanged("IsLoadDbEnabeld"); }
        }
        public EnumDataLoadOptionType SelectedDataLoadOption 
        {
            get
            {
                switch (selectedDataLoadOption)
                {
                    case EnumDataLoadOptionType.Default:
                        selectedDataLoadOption = EnumDataLoadOptionType.Default;
                        break;
                    case EnumDataLoadOptionType.LoadFromDB:
                        selectedDataLoadOption = EnumDataLoadOptionType.LoadFromDB;
                        break;
                }
                return selectedDataLoadOption;
            }
            // DataLoadOptionTypeDescription is built from this value, so its change is announced
            // too. InvalidateRequerySuggested makes WPF ask the commands' CanExecute again.
            set
            {
                selectedDataLoadOption = value;
                RaisePropertyChanged("SelectedDataLoadOption");
                RaisePropertyChanged("DataLoadOptionTypeDescription");
                CommandManager.InvalidateRequerySuggested();
            }
        }
        public ICommand OnSelectDefaultCommand
        {
            get
            {
                if (onSelectDefaultCommand == null)
                {
                    onSelectDefaultCommand = new RelayCommand(p => this.OnSelectDefault(p), p => this.OnCanSelectDefault(p));
                }
                return this.onSelectDefaultCommand;
            }
        }
        /// <summary>
        /// Writes only VerificationResult and leaves SelectedDataLoadOption unchanged, so invoking
        /// Next later replaces this with SelectedDataLoadOption.
        /// </summary>
        private void OnSelectDefault(object p)
        {
            this.VerificationResult.DataLoadOption = EnumDataLoadOptionType.Default;
        }
        private Boolean OnCanSelectDefault(object p)
        {
            return IsDefaultEnabeld;
        }

        public ICommand OnSelectLoadDBCommand
        {
            get
            {
                if (onSelectLoadDBCommand == null)
                {
                    onSelectLoadDBCommand = new RelayCommand(p => this.OnSelectLoadDB(p), p => this.OnCanSelectedDB(p));
                }
                return this.onSelectLoadDBCommand;
            }
        }
        private Boolean OnCanSelectedDB(object p)
        {
            return IsLoadDbEnabeld;
        }
        /// <summary>
        /// Like OnSelectDefault, this is replaced by SelectedDataLoadOption when Next is invoked.
        /// </summary>
        private void OnSelectLoadDB(object p)
        {
            this.VerificationResult.DataLoadOption = EnumDataLoadOptionType.LoadFromDB;
        }
        /// <summary>
        /// Returns an empty string for NAN or any option other than the two labelled ones.
        /// </summary>
        public string DataLoadOptionTypeDescription
        {
            get
            {

                string description = string.Empty;
                if (SelectedDataLoadOption == EnumDataLoadOptionType.Default)
                {
                    description = Properties.Resources.Label_Default;
                }
                else if (SelectedDataLoadOption == EnumDataLoadOptionType.LoadFromDB)
                {
                    description = Properties.Resources.Label_Load_From_DB;
                }
                return description;
            }
        }

        #endregion Presentation

        /// <summary>
        /// Default wins when both flags are true, so being online with a dataset result preselects
        /// Default. When neither flag is set, NAN is chosen and Next is disabled.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            IsDefaultEnabeld = FunctionContext.IsOnlineState;
            IsLoadDbEnabeld = FunctionContext.IsResultFromDataset;

            if (IsDefaultEnabeld)
            {
                SelectedDataLoadOption = EnumDataLoadOptionType.Default;
            }
            else if (IsLoadDbEnabeld)
            {
                SelectedDataLoadOption = EnumDataLoadOptionType.LoadFromDB;
            }
            else
            {
                SelectedDataLoadOption = EnumDataLoadOptionType.NAN;
            }

            RaisePropertyChanged("SelectedDataLoadOption");

            // For example, if IsOnlineState is false and IsResultFromDataset is true, LoadFromDB
            // is preselected and Next stays enabled.
            EnableDisableButton(WizardActionId.Next,IsLoadDbEnabeld || IsDefaultEnabeld);

            RaiseFunctionChanged();
        }

		/// <summary>
		/// Refreshes no flags; after the base handling, GoBack is called at once.
		/// </summary>
		public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            GoBack();
        }

        public override string Header
        {
            get
            {
                return string.Empty;
            }
        }

    }
}
