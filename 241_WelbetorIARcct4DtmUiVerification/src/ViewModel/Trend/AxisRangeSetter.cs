/*
 * Validates a pair of user-entered axis limits and, on command, raises ChangeAxisRangeEvent with
 * the parsed lower and upper values. Each text property stores its raw string and parses it with
 * double.TryParse. The parsed number goes into a nullable field, which is cleared on failure, and
 * data errors are recorded through the DataErrorInfoObject base. The command can run only when no
 * errors are recorded and both values exist with upper strictly above lower.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.WPF.Toolkit.MVVM;
using System.Windows.Controls.DataVisualization.Charting;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class AxisRangeSetter : DataErrorInfoObject
    {
        #region fields
        /// <summary>
        /// Raw text as typed; the parsed copies below stay null until a successful parse and return
        /// to null after a failed one.
        /// </summary>
        private string userUpper = string.Empty;
        private string userLower = string.Empty;

        RelayCommand setScaleCommand;

        private double? userUpperValue;
        private double? userLowerValue;

        #endregion


        #region Commands

        /// <summary>
        /// Created lazily on the first read and reused afterwards, so every binding shares one
        /// command instance.
        /// </summary>
        public ICommand SetScaleCommand
        {
            get
            {
                if (this.setScaleCommand == null)
                {
                    this.setScaleCommand = new RelayCommand(OnSetVerticalScale,
                        OnCanSetVerticalScale);
                }
                return this.setScaleCommand;
            }
        }
        #endregion

        public event EventHandler<AxisRangeEventArgs> ChangeAxisRangeEvent;

        /// <summary>
        /// Rechecks the range even though CanExecute already did, and raises the event only when a
        /// handler is attached; for example, lower 0 and upper 100 send (0, 100), lower first.
        /// </summary>
        private void OnSetVerticalScale(object p)
        {
            if(IsValidRangeValue())
            {
                if (ChangeAxisRangeEvent != null)
                {
                    ChangeAxisRangeEvent(this, new AxisRangeEventArgs(userLowerValue.Value, userUpperValue.Value));
                }
            }
        }

        /// <summary>
        /// The comparison is strict, so equal limits fail: upper 5 with lower 5 is rejected.
        /// </summary>
        private bool IsValidRangeValue()
        {
            return this.userUpperValue.HasValue && this.userLowerValue.HasValue
                && (this.userUpperValue.Value > this.userLowerValue.Value);
        }

        /// <summary>
        /// Both conditions are required: no recorded data errors and a valid parsed range.
        /// </summary>
        private bool OnCanSetVerticalScale(object p)
        {
            return !this.HasError && IsValidRangeValue();
        }

        #region Bind Properties

        public string UserUpper
        {
            get
            {
                return userUpper;
            }
            set
            {
                userUpper = value;
                double val;
                // TryParse uses the current culture, so whether "1,5" or "1.5" parses depends on
                // it; an empty string always fails.
                if (double.TryParse(userUpper, out val))
                {
                    this.RemoveDataError("UserUpper");
                    this.userUpperValue = val;
                    // Clears the lower field's error too, because the pair is rechecked here and
                    // only the upper side gets the ordering error. For example, with lower 10,
                    // entering upper 10 marks UserUpper, and raising it to 20 clears the mark.
                    if(this.userLowerValue.HasValue)
                    {
                        this.RemoveDataError("UserLower");
                        if (val <= this.userLowerValue.Value)
                        {
                            this.AddDataError("UserUpper", Resources.Msg_Err_HigherShouldBigerThanLower);
                        }
                    }
                }
                else
                {
                    // A failed parse drops the stored number, so the range stays invalid and the
                    // command disabled until the text parses again.
                    this.userUpperValue = null;
                    this.AddDataError("UserUpper", Resources.Msg_Err_InputValidDouble);
                }
            }
        }

        public string UserLower
        {
            get
            {
                return userLower;
            }
            set
            {
                userLower = value;
                double val;
                if (double.TryParse(userLower, out val))
                {
                    this.RemoveDataError("UserLower");
                    this.userLowerValue = val;
                    // Mirrors UserUpper: the ordering error lands on UserLower, and any ordering
                    // error on UserUpper is cleared, since the pair is compared again here.
                    if(this.userUpperValue.HasValue)
                    {
                        this.RemoveDataError("UserUpper");
                        if (val >= userUpperValue.Value)
                        {
                            this.AddDataError("UserLower", Resources.Msg_Err_LowerShouldSamllerThanHigher);
                        }
                    }
                }
                else
                {
                    this.userLowerValue = null;
                    this.AddDataError("UserLower", Resources.Msg_Err_InputValidDouble);
                }      
            }
        }

        #endregion
    }
}
