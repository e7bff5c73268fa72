/*
 * Binds one insulation resistance measurement, picked by ResistanceType, to its page. Every read
 * and write goes straight to the matching EXC, AC or BC result held by the VerificationToolResult
 * singleton, so this model keeps no copy of that result itself. The NA and open loop checkboxes
 * exclude each other. Each checkbox change first snapshots the current measured result, then
 * rewrites the shared result's flags, Result and LastTime, so clearing both boxes brings back the
 * last measured values. The Start command is enabled only while neither box is checked and the
 * owning page has no error, and it asks that page to move to the verification step for this type.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// Property model for Insulation Resistance
    /// </summary>
    public class InsResistanceGroupModel : DataErrorInfoObject
    {
        /// <summary>
        /// Wrapper handed out by DisplayResult. It is created on the first read and stays null
        /// until then, which HasError depends on.
        /// </summary>
        private InsResistanceItemdisplayResult displayResult;
        /// <summary>
        /// Separate copy of the last result that had neither NA nor open loop set, used to undo a
        /// checkbox. SaveLatestVerificationResult fills it.
        /// </summary>
        private InsResistanceItemResult latestVerificationResult;

        /// <summary>
        /// Resistance type
        /// </summary>
        public ResistanceTypes ResistanceType { get; private set; }

        /// <summary>
        /// Ins Resistance initialization view model
        /// </summary>
        public InsResistanceInitializationViewModel ViewModel { get; private set; }

        /// <summary>
        /// Model constructor
        /// </summary>
        /// <param name="type"></param>
        public InsResistanceGroupModel(ResistanceTypes type, InsResistanceInitializationViewModel viewModel)
        {
            this.ResistanceType = type;
            ViewModel = viewModel;
        }

        /// <summary>
        /// Ins resistance result
        /// </summary>
        private InsResistanceItemResult InsResistanceResult
        {
            get
            {
                // Any type other than EXC or AC falls through to the BC result, in this getter and
                // in the setter.
                if (this.ResistanceType == ResistanceTypes.EXCType)
                {
                    return VerificationToolResult.Instance.InsResistanceEXCVerificationResult;
                }
                else if (this.ResistanceType == ResistanceTypes.ACType)
                {
                    return VerificationToolResult.Instance.InsResistanceACVerificationResult;
                }
                else
                {
                    return VerificationToolResult.Instance.InsResistanceBCVerificationResult;
                }
            }
            set
            {
                if (this.ResistanceType == ResistanceTypes.EXCType)
                {
                    VerificationToolResult.Instance.InsResistanceEXCVerificationResult = value;
                }
                else if (this.ResistanceType == ResistanceTypes.ACType)
                {
                    VerificationToolResult.Instance.InsResistanceACVerificationResult = value;
                }
                else
                {
                    VerificationToolResult.Instance.InsResistanceBCVerificationResult = value;
                }
                RaisePropertyChanged("InsResistanceResult");
            }
        }

        /// <summary>
        /// Gets display result
        /// </summary>
        public InsResistanceItemdisplayResult DisplayResult
        {
            get
            {
                if (displayResult == null)
                {
                    displayResult = new InsResistanceItemdisplayResult();
                }
                // ResultData is reassigned on every read, so the wrapper always points at the
                // singleton's current object, even if that property was replaced elsewhere.
                displayResult.ResultData = InsResistanceResult;
                return displayResult;
            }
        }

        /// <summary>
        /// Gets a value which denotes whether this object instance has an error.
        /// </summary>
        public override bool HasError
        {
            get
            {
                var hasError = false;

                // The display wrapper counts only after DisplayResult has been read. Before that
                // it is null, and only the base errors decide the result.
                if (displayResult != null && displayResult.HasError)
                {
                    hasError = true;
                }

                if (base.HasError)
                {
                    return true;
                }

                return hasError;
            }
        }

        /// <summary>
        /// Open loop or not.
        /// </summary>
        public bool CheckedOpenLoop
        {
            get
            {
                return InsResistanceResult.IsOpenLoop;
            }
            set
            {
                // The snapshot must be taken before any flag changes, because it copies measured
                // values only while neither flag is set.
                OnPreCheckedOpenLoopChanged(InsResistanceResult.IsOpenLoop, value);
                // Turning open loop on from off clears NA, which keeps the two checkboxes
                // exclusive.
                if (!InsResistanceResult.IsOpenLoop && value)
                {
                    InsResistanceResult.IsNA = false;
                }
                InsResistanceResult.IsOpenLoop = value;
                // Rewrites Result and LastTime to match the new pair of flags.
                OnCheckOptionChanged();

                // Both properties are raised because NA may have been cleared above.
                RaisePropertyChanged("CheckedNA");
                RaisePropertyChanged("CheckedOpenLoop");

                // Makes WPF re-query the CanExecute of StartCommand, which depends on both flags.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Not applicable or not
        /// </summary>
        public bool CheckedNA
        {
            get
            {
                return InsResistanceResult.IsNA;
            }
            set
            {
                OnPreCheckedNAChanged(InsResistanceResult.IsNA, value);
                // Mirror of the open loop setter: turning NA on from off clears open loop.
                if (!InsResistanceResult.IsNA && value)
                {
                    InsResistanceResult.IsOpenLoop = false;
                }

                InsResistanceResult.IsNA = value;
                OnCheckOptionChanged();

                RaisePropertyChanged("CheckedOpenLoop");
                RaisePropertyChanged("CheckedNA");

                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Save latest verification result
        /// </summary>
        /// <param name="src"></param>
        /// <param name="target"></param>
        private void OnPreCheckedNAChanged(bool src, bool target)
        {
            this.SaveLatestVerificationResult(this.InsResistanceResult);
        }

        /// <summary>
        /// Save latest verification result
        /// </summary>
        /// <param name="src"></param>
        /// <param name="target"></param>
        private void OnPreCheckedOpenLoopChanged(bool src, bool target)
        {
            this.SaveLatestVerificationResult(this.InsResistanceResult);
        }

        /// <summary>
        /// Save latest verification result
        /// </summary>
        /// <param name="result"></param>
        private void SaveLatestVerificationResult(InsResistanceItemResult result)
        {
            // Example: a result R with measured value M at time T and no flag set is copied into a
            // new object, so later writes to the shared result leave the snapshot unchanged. When
            // a flag is already set, the existing snapshot is kept instead.
            if (!result.IsNA && !result.IsOpenLoop)
            {
                latestVerificationResult = new InsResistanceItemResult()
                {
                    IsNA = false,
                    IsOpenLoop = false,
                    MeasuredValue = result.MeasuredValue,
                    Result = result.Result,
                    LastTime = result.LastTime
                };
            }
            else
            {
                // If no measurement was ever taken, unchecking later restores an Unexecuted
                // result with no measured value and no time.
                if (latestVerificationResult == null)
                {
                    latestVerificationResult = new InsResistanceItemResult()
                    {
                        IsNA = false,
                        IsOpenLoop = false,
                        Result = VerificationResults.Unexecuted
                    };
                }
            }
        }

        /// <summary>
        /// Change verification result depending on check option examine process.
        /// </summary>
        private void OnCheckOptionChanged()
        {
            var checkNA = InsResistanceResult.IsNA;
            var isOpenLoop = InsResistanceResult.IsOpenLoop;
            // Trace: R is measured at T. Checking NA snapshots R, M and T, then this branch sets
            // Result to NA stamped with the current time. Unchecking NA keeps that snapshot, since
            // IsNA was still set when it was taken, and the third branch restores R, M and T.
            if (checkNA && !isOpenLoop)
            {
                InsResistanceResult.IsNA = true;
                InsResistanceResult.IsOpenLoop = false;
                InsResistanceResult.Result = VerificationResults.NA;
                InsResistanceResult.LastTime = DateTime.Now;
            }
            else if (!checkNA && isOpenLoop != false)
            {
                // Same as the NA branch, except Result becomes OpenLoop.
                InsResistanceResult.IsNA = false;
                InsResistanceResult.IsOpenLoop = true;
                InsResistanceResult.Result = VerificationResults.OpenLoop;
                InsResistanceResult.LastTime = DateTime.Now;
            }
            else if (!checkNA && !isOpenLoop && latestVerificationResult != null)
            {
                // Reached when both boxes are cleared. The setters always make a snapshot first,
                // so on that path one is present. If both flags are set, no branch runs and only
                // the notification below is raised.
                InsResistanceResult.IsNA = false;
                InsResistanceResult.IsOpenLoop = false;
                InsResistanceResult.MeasuredValue = latestVerificationResult.MeasuredValue;
                InsResistanceResult.Result = latestVerificationResult.Result;
                InsResistanceResult.LastTime = latestVerificationResult.LastTime;
            }

            // The DisplayResult getter re-points the wrapper at the shared result, so raising it
            // refreshes the shown values.
            RaisePropertyChanged("DisplayResult");
        }

        private RelayCommand startCommand;

        /// <summary>
        /// Start command
        /// </summary>
        public ICommand StartCommand
        {
            get
            {
                if (startCommand == null)
                {
                    // Built once on first access. Its can-execute delegate is checked again
                    // whenever CommandManager requeries, which the checkbox setters request.
                    startCommand = new RelayCommand(
                        p => OnStartCommand(p),
                        p => OnCanStartCommand(p));
                }
                return startCommand;
            }
        }

        /// <summary>
        /// Start command
        /// </summary>
        /// <param name="parameter"></param>
        private void OnStartCommand(object parameter)
        {
            // Navigation is left to the page, which maps this group's type to a wizard step.
            this.ViewModel.GoNextPage(ResistanceType);
        }

        /// <summary>
        /// Whether start command can execute.
        /// </summary>
        /// <param name="parameter">command parameter.</param>
        /// <returns></returns>
        private bool OnCanStartCommand(object parameter)
        {
            // The page's HasError includes all three groups, so an error in any group disables
            // Start for every group.
            bool canExecute =  !CheckedNA && !CheckedOpenLoop && !this.ViewModel.HasError;
            return canExecute;
        }
    }
}
