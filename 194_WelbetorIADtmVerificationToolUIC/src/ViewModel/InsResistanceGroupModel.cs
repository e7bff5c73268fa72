/*
 * Binds one insulation resistance row (EXC, AC or BC) to the matching result on the shared
 * VerificationResult. The user can mark the row N/A or open loop instead of measuring it. Before
 * either checkbox changes, the current measured result is stashed. OnCheckOptionChanged then
 * writes NA or OpenLoop with the current time, or, once both boxes are clear, restores the stashed
 * measurement. The start command passes the type to the owning page, which picks the wizard step,
 * and is disabled while a box is set or the page reports an error.
 */
using System;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// An instance of View Model, which corresponds to the screen in verification procedure
    /// </summary>
    public class InsResistanceGroupModel : VerificationModelBase
    {
        /// <summary>
        /// Created on the first DisplayResult read; HasError ignores it until then.
        /// </summary>
        private InsResistanceItemdisplayResult displayResult;
        /// <summary>
        /// The last result seen with neither box set, or an Unexecuted placeholder. It is used to
        /// restore the row once both boxes are cleared.
        /// </summary>
        private InsResistanceItemResult latestVerificationResult;

        private RelayCommand startCommand;

        /// <summary>
        /// Get the resistance type
        /// </summary>
        public ResistanceTypes ResistanceType { get; private set; }

        /// <summary>
        /// Get the original view model
        /// </summary>
        public InsResistanceInitializationViewModel ViewModel { get; private set; }

        /// <summary>
        /// The constructor of Model
        /// </summary>
        /// <param name="type">The resistance type</param>
        /// <param name="viewModel">The view model</param>
        /// <param name="context">The verification context</param>
        public InsResistanceGroupModel(ResistanceTypes type, InsResistanceInitializationViewModel viewModel, Welbetor.IA.VerificationTool.UI.VerificationFunctionContext context)
            : base(context)
        {
            this.ResistanceType = type;
            this.ViewModel = viewModel;
        }

        /// <summary>
        /// Gets or sets the insulation resistance result item, please see also <see cref="InsResistanceItemResult"/>
        /// </summary>
        private InsResistanceItemResult InsResistanceResult
        {
            get
            {
                // EXC and AC map to their own results; every other type uses the BC result.
                if (this.ResistanceType == ResistanceTypes.EXC)
                {
                    return base.VerificationResult.InsResistanceEXCVerificationResult;
                }
                else if (this.ResistanceType == ResistanceTypes.AC)
                {
                    return base.VerificationResult.InsResistanceACVerificationResult;
                }
                else
                {
                    return base.VerificationResult.InsResistanceBCVerificationResult;
                }
            }

            set
            {
                if (this.ResistanceType == ResistanceTypes.EXC)
                {
                    base.VerificationResult.InsResistanceEXCVerificationResult = value;
                }
                else if (this.ResistanceType == ResistanceTypes.AC)
                {
                    base.VerificationResult.InsResistanceACVerificationResult = value;
                }
                else
                {
                    base.VerificationResult.InsResistanceBCVerificationResult = value;
                }

                base.RaisePropertyChanged("InsResistanceResult");
            }
        }

        /// <summary>
        /// Get the insulation resistance item display model
        /// </summary>
        public InsResistanceItemdisplayResult DisplayResult
        {
            get
            {
                if (this.displayResult == null)
                {
                    this.displayResult = new InsResistanceItemdisplayResult();
                }

                // ResultData is reassigned on every get, so the display follows the current result
                // object even after InsResistanceResult has been replaced.
                this.displayResult.ResultData = this.InsResistanceResult;

                return this.displayResult;
            }
        }

        /// <summary>
        /// Gets a boolean value that indicate whether the measured value has error
        /// true - There is an error
        /// false - Not error
        /// </summary>
        public override bool HasError
        {
            get
            {
                bool verificationError = false;

                // Judge whether the input value is valid
                if (this.displayResult != null && this.displayResult.HasError)
                {
                    verificationError = true;
                }

                return base.HasError || verificationError;
            }
        }

        public bool CheckedOpenLoop
        {
            get
            {
                return this.InsResistanceResult.IsOpenLoop;
            }

            set
            {
                // The snapshot is taken before any flag changes, so an intact measured state is
                // stashed.
                this.OnPreCheckedOpenLoopChanged(this.InsResistanceResult.IsOpenLoop, value);
                // Turning open loop on clears NA so the two options stay exclusive; turning it off
                // leaves NA untouched. CheckedNA mirrors this below.
                if (!this.InsResistanceResult.IsOpenLoop)
                {
                    if (value)
                    {
                        this.InsResistanceResult.IsNA = false;
                    }
                }

                this.InsResistanceResult.IsOpenLoop = value;

                this.OnCheckOptionChanged();
                this.RaisePropertyChanged("CheckedNA");
                this.RaisePropertyChanged("CheckedOpenLoop");
                // Asks WPF to re-query CanExecute, so StartCommand's enabled state follows the
                // boxes at once.
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public bool CheckedNA
        {
            get
            {
                return this.InsResistanceResult.IsNA;
            }

            set
            {
                this.OnPreCheckedNAChanged(this.InsResistanceResult.IsNA, value);
                if (!this.InsResistanceResult.IsNA)
                {
                    if (value)
                    {
                        this.InsResistanceResult.IsOpenLoop = false;
                    }
                }

                this.InsResistanceResult.IsNA = value;

                this.OnCheckOptionChanged();
                this.RaisePropertyChanged("CheckedOpenLoop");
                this.RaisePropertyChanged("CheckedNA");
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Both parameters are unused; both pre-change hooks take the same snapshot.
        /// </summary>
        private void OnPreCheckedNAChanged(bool src, bool target)
        {
            this.SaveLatestVerificationResult(this.InsResistanceResult);
        }

        private void OnPreCheckedOpenLoopChanged(bool src, bool target)
        {
            this.SaveLatestVerificationResult(this.InsResistanceResult);
        }

        /// <summary>
        /// Copies only while neither flag is set, so an NA or OpenLoop result never replaces the
        /// stashed measurement; checking NA and then open loop keeps the original values. After the
        /// first call the field is never null.
        /// </summary>
        private void SaveLatestVerificationResult(InsResistanceItemResult result)
        {
            if (!result.IsNA && !result.IsOpenLoop)
            {
                this.latestVerificationResult = new InsResistanceItemResult
                {
                    IsNA = false,
                    IsOpenLoop = false,
                    MeasuredValue = result.MeasuredValue,
                    Result = result.Result,
                    LastTime = result.LastTime
                };
            }

            if (this.latestVerificationResult == null)
            {
                this.latestVerificationResult = new InsResistanceItemResult
                {
                    IsNA = false,
                    IsOpenLoop = false,
                    Result = VerificationResults.Unexecuted
                };
            }
        }

        /// <summary>
        /// Writes NA or OpenLoop with the current time when exactly one flag is set. With both
        /// flags clear it restores the stashed values, and with both set the result is left as is.
        /// For example, a measured value of 250 with Pass, once NA is checked, becomes NA at the
        /// current time. Unchecking NA brings back 250, Pass and the old time.
        /// </summary>
        private void OnCheckOptionChanged()
        {
            bool newNA = this.InsResistanceResult.IsNA;
            bool newOpenLoop = this.InsResistanceResult.IsOpenLoop;

            if (newNA && !newOpenLoop)
            {
                this.InsResistanceResult.IsNA = true;
                this.InsResistanceResult.IsOpenLoop = false;
                this.InsResistanceResult.Result = VerificationResults.NA;
                this.InsResistanceResult.LastTime = DateTime.Now;
            }
            else if (!newNA && newOpenLoop)
            {
                this.InsResistanceResult.IsNA = false;
                this.InsResistanceResult.IsOpenLoop = true;
                this.InsResistanceResult.Result = VerificationResults.OpenLoop;
                this.InsResistanceResult.LastTime = DateTime.Now;
            }
            else if (!newNA && !newOpenLoop && this.latestVerificationResult != null)
            {
                this.InsResistanceResult.IsNA = false;
                this.InsResistanceResult.IsOpenLoop = false;
                this.InsResistanceResult.MeasuredValue = this.latestVerificationResult.MeasuredValue;
                this.InsResistanceResult.Result = this.latestVerificationResult.Result;
                this.InsResistanceResult.LastTime = this.latestVerificationResult.LastTime;
            }

            // DisplayResult is raised so the view reads it again, and its getter reassigns
            // ResultData.
            this.RaisePropertyChanged("DisplayResult");
        }

        public System.Windows.Input.ICommand StartCommand
        {
            get
            {
                if (this.startCommand == null)
                {
                    this.startCommand = new RelayCommand(p => this.OnStartCommand(p),
                                                         p => this.OnCanStartCommand(p));
                }

                return this.startCommand;
            }
        }

        private void OnStartCommand(object parameter)
        {
            // The page, not this row, maps the type to a wizard step.
            this.ViewModel.GoNextPage(this.ResistanceType);
        }

        private bool OnCanStartCommand(object parameter)
        {
            // The page's HasError includes all three rows, so an error in any row disables every
            // Start button.
            return (!this.CheckedNA) && (!this.CheckedOpenLoop) && (!this.ViewModel.HasError);
        }
    }
}
