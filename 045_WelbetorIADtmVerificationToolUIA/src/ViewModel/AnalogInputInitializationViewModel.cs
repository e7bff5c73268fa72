/*
 * Wizard page view model for the analog input check. It lets the user either mark the function as
 * not available or start the check, and keeps the shared AnalogInputVerificationResult in step
 * with that choice. CheckedNA swaps the stored result for a NotAvailable record and back, stashing
 * the previous record so that unchecking restores it. AIVerificationResult builds the list the
 * view shows and caches it, and HasError inspects only that cache. The start command first
 * releases write protection and moves to the AnalogInput step only when the release completes.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// AI Initialization ViewModel
    /// </summary>
    public class AnalogInputInitializationViewModel : EnhancedWizardPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wizard">Wizard</param>
        /// <param name="id">Wizard page ID</param>
        public AnalogInputInitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // RefreshButton in the output page finds its own copy of the Back button by this same
            // ID, so keep the IDs in step.
            specificActions = new List<YApplicationSpecificActionItemCustom>
                                  {
                                      new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Label_Back, Resources.Label_Back, true, true)
                                  };
        }

        /// <summary>
        /// Create verification result for NA
        /// </summary>
        /// <returns>Verification result for NA</returns>
        private AnalogInputItemResult CreateVerificationResultNA()
        {
            // Result stored while the function is marked NA; LastTime is stamped with the moment
            // NA was chosen.
            return new AnalogInputItemResult
            {
                Name = Resources.Label_Enhanced_AI,
                SettingValue = 0.0f,
                Result = VerificationResults.NotAvailable,
                LastTime = DateTime.Now
            };
        }

        /// <summary>
        /// Create initialize verification result
        /// </summary>
        /// <returns>Verification result for initializing</returns>
        private AnalogInputItemResult CreateInitializeVerificationResult()
        {
            // Used when NA is cleared and there is no stashed result to restore: the result is
            // NotTested and LastTime is DateTime.MinValue.
            return new AnalogInputItemResult
            {
                Name = Resources.Label_Enhanced_AI,
                SettingValue = 0.0f,
                Result = VerificationResults.NotTested,
                LastTime = DateTime.MinValue
            };
        }

        /// <summary>
        /// Indicates if current AI function is not available
        /// </summary>
        public bool CheckedNA
        {
            get
            {
                // Reads the shared result rather than the checkedNA field, so the page shows
                // whatever IsNA the shared result holds, even if it was set elsewhere.
                return AIResult.IsNA;
            }
            set
            {
                // The field must be set before OnCheckedNAChanged, which copies it into the shared
                // result; the notifications that follow make the view re-read the rebuilt list and
                // re-evaluate the start command's CanExecute.
                checkedNA = value;
                OnCheckedNAChanged();
                RaisePropertyChanged("AIVerificationResult");
                RaisePropertyChanged("CheckedNA");
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private void OnCheckedNAChanged()
        {
            AIResult.IsNA = checkedNA;
            if (checkedNA)
            {
                // The current result is stashed so that clearing NA later can restore it.
                currentResult = AIResult.Result;
                AIResult.Result = CreateVerificationResultNA();

                // Dropping the cached list makes HasError ignore the old rows until
                // AIVerificationResult is read again.
                this.aiVerificationResult = null;
            }
            else
            {
                // Example: a tested result is stashed when NA is checked, and unchecking puts that
                // same record back instead of a new NotTested one.
                if (null != currentResult)
                {
                    AIResult.Result = currentResult;

                    this.aiVerificationResult = null;
                }
                else
                {
                    AIResult.Result = CreateInitializeVerificationResult();

                    this.aiVerificationResult = null;
                }
            }
        }

        #region Command
        /// <summary>
        /// Start AI command
        /// </summary>
        public ICommand StartAICommand
        {
            get
            {
                if (startAICommand == null)
                {
                    // Created once, on first read; its CanExecute is re-evaluated whenever WPF
                    // requeries, which the CheckedNA setter forces.
                    startAICommand = new RelayCommand(p => OnStartAICommand(p),
                                                      p => OnCanStartAICommand(p));
                }
                return startAICommand;
            }
        }

        private void OnStartAICommand(object parameter)
        {
            // Not move it to other functions. Make sure sequence start is called after button click to make sure it is handled by button clik.
            FunctionContext.StartBusy();
            // Busy stays on until the release callback runs, and every branch of that callback
            // ends it first.
            FunctionContext.WriteProtect.ReleaseWriteProtect(isReleased =>
                                                        {
                                                            FunctionContext.EndBusy();
                                                            if (isReleased.Result == SequenceResultType.Completed)
                                                            {
                                                                // Only a completed release moves the wizard on;
                                                                // Cancel leaves the user on this page with nothing
                                                                // changed.
                                                                Wizard.GoNext((int)VerificationSteps.AnalogInput);
                                                            }
                                                            else if (isReleased.Result == SequenceResultType.Cancel)
                                                            {

                                                            }
                                                            else
                                                            {
                                                                // Any other result ends the wizard; IsOnlyReaded
                                                                // then decides between returning to the initial UI
                                                                // and running the check that may close the tool.
                                                                Finish();
                                                                if (isReleased.IsOnlyReaded)
                                                                {
                                                                    ConnectionErrorMessageUtility.ReturnInitailezedUI();
                                                                }
                                                                else
                                                                {
                                                                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                                                                }
                                                                
                                                            }
                                                        });
        }

        private bool OnCanStartAICommand(object parameter)
        {
            // Disabled while NA is set or any cached display row has an error.
            return !CheckedNA && !HasError;
        }
        #endregion

        private AnalogInputOverallResult AIResult
        {
            get
            {
                // Shared singleton result, so changes made here are seen by every other page that
                // reads it.
                return VerificationToolResult.Instance.AnalogInputVerificationResult;
            }
        }

        public List<AIItemDisplayResult> AIVerificationResult
        {
            get
            {
                // Each read builds a new one-row list around the current shared result and keeps
                // it in the field for HasError.
                aiVerificationResult = new List<AIItemDisplayResult>();
                AIItemDisplayResult result = new AIItemDisplayResult();
                result.ResultData = AIResult.Result;
                aiVerificationResult.Add(result);
                return aiVerificationResult;
            }
        }

        public override bool HasError
        {
            get
            {
                bool hasAIError = false;
                // A null or empty cache adds no error, so only the base check counts.
                if (null != aiVerificationResult && aiVerificationResult.Count > 0)
                {
                    foreach (var itemResult in aiVerificationResult)
                    {
                        if (itemResult.HasError)
                        {
                            hasAIError = true;
                            break;
                        }
                    }
                }
                return base.HasError || hasAIError;
            }
        }

        /// <summary>
        /// Working copy of the NA choice; CheckedNA returns the shared result's IsNA instead.
        /// </summary>
        public bool checkedNA;

        /// <summary>
        /// Result stashed when NA is set and restored when it is cleared; null until NA has been
        /// set once.
        /// </summary>
        private AnalogInputItemResult currentResult;

        private WPF.Toolkit.MVVM.Commands.RelayCommand startAICommand;

        /// <summary>
        /// Last list built by AIVerificationResult; null after an NA change until the next read.
        /// </summary>
        public List<AIItemDisplayResult> aiVerificationResult;
    }
}
