/*
 * Backs the analog input step of the wizard: it shows the single AI result kept in the shared
 * verification result, lets the user mark the step N/A, and starts the AI check. Marking N/A
 * stores the current result and swaps in an NA result; clearing it restores the stored one or
 * creates a NotVerified one. The start command first releases write protection, and on success
 * moves the wizard to the AnalogInput step. HasError reads the display list built by the last read
 * of AIVerificationResult.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    using System;
    using System.Collections.Generic;

    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.Resources;
    using Welbetor.IA.VerificationTool.UI.ResultModel;
    using Welbetor.IA.VerificationTool.UI.ViewModel;
    using Welbetor.IA.VerificationTool.UI.Model;

    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// The view model of AI indication.
    /// </summary>
    public class AnalogInputInitializationViewModel : EnhancedWizardPage
    {
        /// <summary>
        /// Last value written through CheckedNA; reads of CheckedNA go to AIResult.IsNA instead.
        /// </summary>
        public bool checkedNA;

        /// <summary>
        /// The result that was in AIResult before N/A was checked, so unchecking N/A can restore
        /// it; null until N/A has been checked once.
        /// </summary>
        private AnalogInputItemResult currentResult;
        /// <summary>
        /// For starting AI command.
        /// </summary>
        RelayCommand startAICommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogInputInitializationViewModel"/> class.
        /// </summary>
        public AnalogInputInitializationViewModel(
            Welbetor.IA.WPF.Toolkit.Navigation.Wizard wizard,
            int id)
            : base(wizard, id)
        {
            // Only the Back action is offered; CustomActionIds.Back routes it to the rollback and
            // save in the base page.
            specificActions = new List<YApplicationSpecificActionItemCustom> 
                { 
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back
                                               , Resources.Label_Back
                                               , Resources.Label_Back
                                               , true
                                               , true)
                };
        }

        #region NA
        /// <summary>
        /// NA result stamped with DateTime.Now, so the shown last time is the moment N/A was
        /// checked.
        /// </summary>
        private AnalogInputItemResult CreateVerificationResultNA()
        {
            return new AnalogInputItemResult()
            {
                Name = Resources.Label_Enhanced_AI,
                SettingValue = 0,
                Result = VerificationResults.NA,
                LastTime = DateTime.Now,
            };
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Fresh NotVerified result; its LastTime is DateTime.MinValue, unlike the DateTime.Now of
        /// the NA result.
        /// </summary>
        private AnalogInputItemResult CreateInitializeVerificationResult()
        {
            return new AnalogInputItemResult()
            {
                Name = Resources.Label_Enhanced_AI,
                SettingValue = 0,
                Result = VerificationResults.NotVerified,
                LastTime = DateTime.MinValue
            };
        }
        #endregion

        #region Property Definition
        /// <summary>
        /// The measurement status of the current mode.
        /// </summary>

        public bool CheckedNA
        {
            get
            {
                return this.AIResult.IsNA;
            }
            // OnCheckedNAChanged runs before the change events, so bindings that re-read
            // AIVerificationResult and CheckedNA see the updated result and IsNA.
            set
            {
                this.checkedNA = value;
                this.OnCheckedNAChanged();
                this.RaisePropertyChanged("AIVerificationResult");
                this.RaisePropertyChanged("CheckedNA");

                 
                // Makes WPF re-query CanExecute, so StartAICommand follows the new N/A state.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Set the AIResult's IsNA to new value and update the AIResult's result accordingly.
        /// </summary>
        private void OnCheckedNAChanged()
        {
            this.AIResult.IsNA = this.checkedNA;

            if (this.checkedNA)
            {
                // Example: a result verified earlier is saved here and replaced by the NA result;
                // unchecking later puts the same object back.
                this.currentResult = this.AIResult.Result;
                this.AIResult.Result = this.CreateVerificationResultNA();
                // The cached display list is dropped in every branch, so HasError ignores old
                // items until AIVerificationResult is read again.
                this.aiVerificationResult = null;
            }
            else
            {
                if (this.currentResult != null)
                {
                    this.AIResult.Result = this.currentResult;
                    this.aiVerificationResult = null;
                }
                else
                {
                    // Reached when N/A is cleared without having been checked on this page.
                    this.AIResult.Result = this.CreateInitializeVerificationResult();
                    this.aiVerificationResult = null;
                }
            }
        }

        /// <summary>
        /// Gets the start AI command.
        /// </summary>
        public System.Windows.Input.ICommand StartAICommand
        {
            get
            {
                // Created on first read; its CanExecute delegate reads CheckedNA and HasError on
                // each re-query.
                if (!(this.startAICommand is RelayCommand))
                {
                    this.startAICommand = new RelayCommand(p => this.OnStartAICommand(p), p => this.OnCanStartAICommand(p));
                }

                return this.startAICommand;
            }
        }

        /// <summary>
        /// Realize the start AI command.
        /// </summary>
        /// <param name="parameter">the parameter.</param>
        private void OnStartAICommand(object parameter)
        {
            this.VerificationContext.StartBusy();
            this.VerificationContext.WriteProtect.ReleaseWriteProtect(isReleased =>
                {
                    this.VerificationContext.EndBusy();
                    // Busy has already ended here for every outcome. The UI culture of the current
                    // thread is switched to the dispatcher thread's culture only for the GoNext
                    // call, then restored.
                    if (isReleased.Result == Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Success)
                    {
                        System.Globalization.CultureInfo threadCultureInfo = Thread.CurrentThread.CurrentUICulture;
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
                        this.Wizard.GoNext((int)VerificationSteps.AnalogInput);
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(threadCultureInfo.Name);
                    }
                    else if (isReleased.Result != Welbetor.IA.VerificationTool.UI.Model.SequenceResultType.Cancel)
                    {
                        // Any result other than Success or Cancel finishes the page; IsOnlyReaded
                        // selects ReturnInitailezedUI or CheckAndCloseVerificationTool. A Cancel
                        // only ends busy.
                        base.Finish();
                        if (isReleased.IsOnlyReaded)
                        {
                            ConnectionErrorMessageUtility.ReturnInitailezedUI(base.VerificationContext);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.CheckAndCloseVerificationTool(base.VerificationContext);
                        }
                    }
                });
        }


        /// <summary>
        /// Decide whether can start AI.
        /// </summary>
        /// <param name="parameter">the parameter.</param>
        /// <returns>the bool value.</returns>
        private bool OnCanStartAICommand(object parameter)
        {
            // Start is allowed only when the step is not N/A and neither the page nor a displayed
            // AI item reports an error.
            return !this.CheckedNA && !this.HasError;
        }

        /// <summary>
        /// Gets the AIResult.
        /// </summary>
        private AnalogInputOverallResult AIResult
        {
            get
            {
                return this.VerificationResult.AnalogInputVerificationResult;
            }
        }
        public List<AIItemDisplayResult> aiVerificationResult;
        /// <summary>
        /// Gets the AIVerificationResult.
        /// </summary>
        public List<AIItemDisplayResult> AIVerificationResult
        {
            get
            {
                // Rebuilt on every read as a one-item list wrapping the current AIResult.Result,
                // and cached for HasError.
                this.aiVerificationResult = new List<AIItemDisplayResult>();
                AIItemDisplayResult aiResult = new AIItemDisplayResult();                
                aiResult.ResultData = AIResult.Result;
                this.aiVerificationResult.Add(aiResult);

                return this.aiVerificationResult;
            }
        }

        public override bool HasError
        {
            get
            {
                bool itemHasError = false;
                // A null or empty list, before the first read or just after an N/A toggle, adds no
                // item error.
                if (this.aiVerificationResult != null && this.aiVerificationResult.Count > 0)
                {
                    foreach (var item in this.aiVerificationResult)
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
        #endregion
    }
}
