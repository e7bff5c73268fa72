/*
 * Presents one tube health check result to a view. Every display string is derived on each read
 * from TuHCResult, and "---" is returned when TuHCResult is absent or, for the stiffness figures,
 * when the result is not Passed. The commands are built from delegates supplied by the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    public class TubeHealthCheckResultViewModel
    {
        #region properties
        public string Name { get; set; }

        public string StartButtonLabel { get; set; }

        /// <summary>
        /// Reports Blank when no result object is set, instead of failing on null.
        /// </summary>
        public VerificationResults Result
        {
            get
            {
                if (TuHCResult == null)
                {
                    return VerificationResults.Blank;
                }
                return TuHCResult.Result;
            }
        }

        public string InletStiffnessChange
        {
            get
            {
                if (TuHCResult != null && this.Result == VerificationResults.Passed)
                {
                    // The "0.##" format keeps at most two decimals and drops trailing zeros; for
                    // example, 3.456 becomes "3.46%" and 2.0 becomes "2%".
                    return string.Format("{0:0.##}%", TuHCResult.InletStiffnessChangeOfResult);
                }
                else
                {
                    return "---";
                }
            }
        }

        public string OutletStiffnessChange
        {
            get
            {
                if (TuHCResult != null && this.Result == VerificationResults.Passed)
                {
                    return string.Format("{0:0.##}%", TuHCResult.OutletStiffnessChangeOfResult);
                }
                else
                {
                    return "---";
                }
            }
        }

        /// <summary>
        /// Prefers the operating time recorded at start. It falls back to the result's time only
        /// when the start value is zero and the check Passed; otherwise it formats 0, which shows
        /// as "---".
        /// </summary>
        public string OperateTime
        {
            get
            {
                if (TuHCResult != null)
                {
                    uint operateTime = 0;

                    if (TuHCResult.OperationTimeAtStart != 0)
                    {
                        operateTime = TuHCResult.OperationTimeAtStart;
                    }
                    else if (TuHCResult.Result == VerificationResults.Passed)
                    {
                        operateTime = TuHCResult.OperationTimeOfResult;
                    }

                    return TubeHealthCheckResultHelper.FormatOperateTime(operateTime);
                }
                else
                {
                    return "---";
                }
            }
        }

        public TubeHealthCheckResult TuHCResult { get; set; }
        #endregion

        #region commands
        public Action<object> CommandAction { set; get; }
        public Action<object> CommandActionTrend { set; get; }
        public Func<object, bool> CanCommandAction { set; get; }
        public Func<object, bool> CanCommandActionTrend { set; get; }

        /// <summary>
        /// A new RelayCommand is built on every read from the current delegates, so delegates
        /// assigned later take effect, but no command instance is reused.
        /// </summary>
        public ICommand StartCommand
        {
            get{ return new Welbetor.IA.WPF.Toolkit.MVVM.Commands.RelayCommand(CommandAction, CanCommandAction); }
        }

        public ICommand TrendCommand
        {
            get { return new Welbetor.IA.WPF.Toolkit.MVVM.Commands.RelayCommand(CommandActionTrend, CanCommandActionTrend); }
        }
        #endregion

        public bool IsValid { get; set; }
    }
}
