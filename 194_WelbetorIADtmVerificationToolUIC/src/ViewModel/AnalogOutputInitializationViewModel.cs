/*
 * Backs the analog output step: the page model owns two group models, one for AO1 and one for AO2,
 * and each group reads and writes its own overall result in the shared verification result. A
 * group shows its 4, 12 and 20 mA items, can be marked N/A, and starts its check; AO1 first reads
 * the loop current mode and then releases write protection, while AO2 releases it at once. The
 * page's IsStartAO flag is shared by both groups, so a running start disables both Start commands
 * and the Back action until the callback clears it.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Welbetor.IA.WPF.Toolkit.Navigation;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.Resources;

    using Welbetor.IA.VerificationTool.UI;
    using Welbetor.IA.VerificationTool.UI.ViewModel;
    using Welbetor.IA.VerificationTool.UI.ResultModel;
    using Welbetor.IA.VerificationTool.UI.Model;
        
    using System.Windows.Input;
    using System.Globalization;
    using System.Threading;

    #region Class AnalogOutputGroupModel
    public class AnalogOutputGroupModel : VerificationModelBase
    {
        
        /// <summary>
        /// Kept in a field so the sequence started by AO1 stays referenced while its read is
        /// pending; replaced on every AO1 start.
        /// </summary>
        private AnalogOutputSequence analogOutputSequence;
        public AOTypes AOType
        {
            get;
            private set;
        }

        /// <summary>
        /// The owning page; groups use it for the shared IsStartAO flag, the page-level HasError,
        /// navigation and Finish.
        /// </summary>
        public AnalogOutputInitializationViewModel ViewModel
        {
            get;
            private set;
        }

        public AnalogOutputGroupModel(
            AOTypes type,
            AnalogOutputInitializationViewModel viewModel,
          
            VerificationFunctionContext context) : base(context)
        {
            this.AOType = type;
            this.ViewModel = viewModel;
        }


        public string Name
        {
            get
            {
                return AOType == AOTypes.AO1 ? Welbetor.IA.VerificationTool.Resources.Resources.Label_AO1 : Welbetor.IA.VerificationTool.Resources.Resources.Label_AO2;
            }
        }

        /// <summary>
        /// Chooses the AO1 or AO2 overall result by AOType; any type other than AO1 maps to the AO2
        /// result in both get and set.
        /// </summary>
        private AnalogOutputOverallResult AOResult
        {
            get
            {
                return AOType == AOTypes.AO1 ? this.VerificationResult.AnalogOutput1VerificationResult
                                     : this.VerificationResult.AnalogOutput2VerificationResult;
            }

            set
            {
                if (AOType == AOTypes.AO1)
                {
                    this.VerificationResult.AnalogOutput1VerificationResult = value;
                }
                else
                {
                    this.VerificationResult.AnalogOutput2VerificationResult = value;
                }
            }
        }

        /// <summary>
        /// The same AO1-or-else-AO2 choice, applied to the device IO type flag that IOTypeValid
        /// reads.
        /// </summary>
        public bool GetDeviceIOTypeValid()
        {
            return AOType == AOTypes.AO1 ? this.VerificationResult.IsIOTypeAO1Valid
                        : this.VerificationResult.IsIOTypeAO2Valid;
        }

        /// <summary>
        /// Last list handed to the view; HasError reads it and the N/A toggle sets it to null.
        /// </summary>
        private List<AOVerificationDisplayResult> displayResults;
        public List<AOVerificationDisplayResult> DisplayResults
        {
            get
            {
                // Wraps every item in a new display object on each read, so raising DisplayResults
                // gives the view fresh objects.
                displayResults = AOResult.Results.Select(
                    item => new AOVerificationDisplayResult{ ResultData = item})
                    .ToList();

                return displayResults;
            }
        }

        public override bool HasError
        {
            get
            {
                bool itemHasError = false;
                // No list yet, or one just cleared by an N/A toggle, counts as no item error.
                if (displayResults != null && displayResults.Count > 0)
                {
                    foreach (var item in displayResults)
                    {
                        if (item.HasError)
                        {
                            itemHasError = true;
                            break;
                        }
                    }
                }

                return base.HasError || itemHasError;
            }
        }

        
        /// <summary>
        /// Last value assigned to CheckedNA; the getter reads AOResult.IsNA instead.
        /// </summary>
        public bool checkedNA;

        /// <summary>
        /// The measurement status of the current mode.
        /// </summary>

        public bool CheckedNA
        {
            get
            {
                return this.AOResult.IsNA;
            }
            set
            {
                // OnCheckedNAChanged runs first so the DisplayResults and CheckedNA notifications
                // read the updated results; the requery then refreshes StartCommand.
                this.checkedNA = value;
                this.OnCheckedNAChanged();
                this.RaisePropertyChanged("DisplayResults");
                this.RaisePropertyChanged("CheckedNA");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Set the AOResult's IsNA to new value and update the AOResult's results accordingly.
        /// </summary>
        private void OnCheckedNAChanged()
        {
            this.AOResult.IsNA = this.checkedNA;
            if (this.checkedNA)
            {
                // Example: after a check AO1 holds three verified items; checking N/A keeps that
                // list here and shows three NA items, and unchecking puts the verified list back.
                this.currentResults = this.AOResult.Results;
                this.AOResult.Results = CreateVerificationResultNA();                
                this.displayResults = null;
            }
            else
            {
                if (currentResults != null)
                {
                    this.AOResult.Results = this.currentResults;
                    this.displayResults = null;
                }
                else
                {
                    // Reached when N/A is cleared before it was ever checked in this group.
                    this.AOResult.Results = this.CreateInitializeVerificationResult();
                    this.displayResults = null;
                }
            }
        }

        /// <summary>
        /// The same three set points as the initial list, all marked NA and stamped with the
        /// current time.
        /// </summary>
        private List<AnalogOutputItemResult> CreateVerificationResultNA()
        {
           return new List<AnalogOutputItemResult> 
            {
                new AnalogOutputItemResult
                {
                    Name = Resources.AO_Result_Name_4mA,
                    SettingValue = 4,
                    Result = VerificationResults.NA,
                    LastTime = DateTime.Now,
                },

                new AnalogOutputItemResult
                {
                    Name = Resources.AO_Result_Name_12mA,
                    SettingValue = 12,
                    Result = VerificationResults.NA,
                    LastTime = DateTime.Now,
                },

                new AnalogOutputItemResult
                {
                    Name = Resources.AO_Result_Name_20mA,
                    SettingValue = 20,
                    Result = VerificationResults.NA,
                    LastTime = DateTime.Now,
                }
            };
        }


        private List<AnalogOutputItemResult> currentResults;

        /// <summary>
        /// Three NotVerified items at 4, 12 and 20 mA; LastTime is not set here.
        /// </summary>
        private List<AnalogOutputItemResult> CreateInitializeVerificationResult()
        {
           return new List<AnalogOutputItemResult> 
            {
                new AnalogOutputItemResult
                {
                    Name = Resources.AO_Result_Name_4mA,
                    SettingValue = 4,
                    Result = VerificationResults.NotVerified,
                },

                new AnalogOutputItemResult
                {
                    Name = Resources.AO_Result_Name_12mA,
                    SettingValue = 12,
                    Result = VerificationResults.NotVerified,
                },

                new AnalogOutputItemResult
                {
                    Name = Resources.AO_Result_Name_20mA,
                    SettingValue = 20,
                    Result = VerificationResults.NotVerified,
                }
            };
        }

        RelayCommand startCommand;
        public System.Windows.Input.ICommand StartCommand
        {
            get
            {
                if (!(this.startCommand is RelayCommand))
                {
                    this.startCommand = new RelayCommand(p => this.OnStartCommand(p), p => this.OnCanStartCommand(p));
                }

                return this.startCommand;
            }
        }

        private void OnStartCommand(object parameter)
        {
            // A type other than AO1 or AO2 matches neither branch, so the command does nothing.
            if (this.AOType == AOTypes.AO1)
            {
                this.VerificationContext.StartBusy();
                // Set before any device access so both groups' Start and the Back action are
                // disabled while the sequence runs.
                this.ViewModel.IsStartAO = true;
                this.analogOutputSequence = new AnalogOutputSequence(this.VerificationContext);
                this.analogOutputSequence.SelectAO = this.AOType;
                // The handler is attached before ReadLoopCurrentMode is called, so the completion
                // has a handler to reach.
                this.analogOutputSequence.ReadLoopCurrentModeCompleted = (s1, e1) =>
                {
                    // Only a successful mode read goes on to release write protection; otherwise
                    // busy and IsStartAO are cleared and the page stays put.
                    if (e1.Result)
                    {
                        this.VerificationContext.WriteProtect.ReleaseWriteProtect(isReleased =>
                        {
                            // For the rest of the handler the current thread uses the dispatcher
                            // thread's UI culture, covering navigation and the error paths; its
                            // own culture is restored at the end.
                            System.Globalization.CultureInfo threadCultureInfo = Thread.CurrentThread.CurrentUICulture;
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                            // Busy and IsStartAO are cleared before the outcome is checked, so
                            // after a Cancel the page is idle and can start again.
                            this.VerificationContext.EndBusy();
                            this.ViewModel.IsStartAO = false;
                            if (isReleased.Result == Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Success)
                            {
                                this.ViewModel.GoNextPage(this.AOType);
                            }
                            else if (isReleased.Result != Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Cancel)
                            {
                                // Any result other than Success or Cancel finishes the page;
                                // IsOnlyReaded selects ReturnInitailezedUI or
                                // CheckAndCloseVerificationTool.
                                this.ViewModel.Finish();
                                if (isReleased.IsOnlyReaded)
                                {
                                    ConnectionErrorMessageUtility.ReturnInitailezedUI(this.VerificationContext);
                                }
                                else
                                {
                                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
                                }
                            }
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(threadCultureInfo.Name);
                        });
                    }
                    else
                    {
                        this.ViewModel.IsStartAO = false;
                        this.VerificationContext.EndBusy();
                    }
                };
                this.analogOutputSequence.ReadLoopCurrentMode();
            }
            
            if (this.AOType == AOTypes.AO2)
            {
                // AO2 skips the loop current mode read; the callback otherwise matches the AO1
                // one.
                this.VerificationContext.StartBusy();
                this.ViewModel.IsStartAO = true;
                this.VerificationContext.WriteProtect.ReleaseWriteProtect((isReleased) =>
                {
                System.Globalization.CultureInfo threadCultureInfo = Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                    this.VerificationContext.EndBusy();
                    this.ViewModel.IsStartAO = false;
                    if (isReleased.Result == Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Success)
                    {
                        this.ViewModel.GoNextPage(this.AOType);
                    }
                    else if (isReleased.Result != Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Cancel)
                    {
                        this.ViewModel.Finish();
                        if (isReleased.IsOnlyReaded)
                        {
                            ConnectionErrorMessageUtility.ReturnInitailezedUI(this.VerificationContext);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(this.VerificationContext);
                        }
                    }
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(threadCultureInfo.Name);
                });
            }
        }

        private bool OnCanStartCommand(object parameter)
        {
            // Example: while AO1 runs IsStartAO is true, so AO2's Start is disabled too; an item
            // error in either group, through the page HasError, also disables both.
            return !this.CheckedNA && !this.ViewModel.IsStartAO && !this.ViewModel.HasError;
        }

        public bool IOTypeValid
        {
            get
            {
                // Reading this has a side effect: if the device IO type is not valid, or a start
                // is running, and the group is not yet N/A, the group is switched to N/A and its
                // items become NA items. Example: AO2 reported invalid means the first binding
                // read marks AO2 N/A and returns false.
                bool valid = this.GetDeviceIOTypeValid();
                if ((!valid || this.ViewModel.IsStartAO) && !this.CheckedNA)
                {
                    this.CheckedNA = true;
                    this.RaisePropertyChanged("CheckedNA");
                }

                return valid;
            }
        }
    }
    #endregion

    #region Class AnalogOutputInitializationViewModel
    public class AnalogOutputInitializationViewModel : EnhancedWizardPage
    {
        /// <summary>
        /// Created on first access with this page and the page's verification context, then reused
        /// for the page's lifetime.
        /// </summary>
        private AnalogOutputGroupModel ao1;
        public AnalogOutputGroupModel AO1
        {
            get
            {
                if (this.ao1 == null)
                {
                    this.ao1 = new AnalogOutputGroupModel(AOTypes.AO1, this, base.VerificationContext);
                }

                return this.ao1;
            }
        }

        private AnalogOutputGroupModel ao2;
        public AnalogOutputGroupModel AO2
        {
            get
            {
                if (this.ao2 == null)
                {
                    this.ao2 = new AnalogOutputGroupModel(AOTypes.AO2, this, base.VerificationContext);
                }

                return this.ao2;
            }
        }

        public override bool HasError
        {
            get
            {
                bool error = false;
                // Covers the base state and both groups, so an item error in AO2 also disables
                // AO1's Start and the Back action.
                error = base.HasError || this.AO1.HasError || this.AO2.HasError;

                return error;
            }
        }

        private bool isStartAO;
        public bool IsStartAO
        {
            get { return isStartAO; }
            set
            {
                // RefreshButton runs after every assignment, so the Back action follows the
                // running state.
                isStartAO = value;
                this.RaisePropertyChanged("IsStartAO");
                this.RefreshButton();
            }
        }

        public AnalogOutputInitializationViewModel(Wizard wizard, int id) : base(wizard, id)
        {
            // Only a Back action is offered; RefreshButton enables or disables it.
            specificActions = new List<YApplicationSpecificActionItemCustom> 
                { 
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back
                                               , Resources.Label_Back
                                               , Resources.Label_Back
                                               , true
                                               , true)
                };
        }

        /// <summary>
        /// AO1 continues to the AO1 verification page; every other output goes to the AO2
        /// verification page.
        /// </summary>
        public void GoNextPage(AOTypes aoType)
        {
            if (aoType == AOTypes.AO1)
            {
                this.Wizard.GoNext((int)VerificationSteps.AnalogOutput1);
            }
            else
            {
                this.Wizard.GoNext((int)VerificationSteps.AnalogOutput2);
            }
        }

        public void RefreshButton()
        {
            // Looks up the Back action by its ID; if it is not found only RaiseFunctionChanged
            // runs.
            var aoStartBtn = specificActions.Find(item => item.ID == (int)CustomActionIds.Back);
            
            if(aoStartBtn != null)
            {
                // Back is enabled only when no start is running and the page has no error.
                aoStartBtn.Enabled = !this.IsStartAO && !this.HasError;
            }

            base.RaiseFunctionChanged();
        }
    }
    #endregion
}
