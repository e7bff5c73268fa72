/*
 * Result page of the tube health check. It turns VFResult.TubeHealthCheckResult and the alarm and
 * warning codes on VFResult into bindable values. Most properties return a default, an empty
 * string or "---" when no result is present. Stiffness changes are shown only for a passed check,
 * and an alarm text only for a failed one. Warning texts are built from bit flags, while the alarm
 * text is looked up by exact code.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.TubeHealthCheck
{
    /// <summary>
    ///
    /// </summary>
    public class HealthCheckFinishedViewModel : BaseFinishedPage
    {
        /// <summary>
        /// HealthCheckFinishedViewModel
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="id"></param>
        public HealthCheckFinishedViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// VFResult
        /// </summary>
        public VFResult vfResult
        {
            // Read through FunctionContext on every access, so bindings always see the context's
            // current result.
            get { return this.FunctionContext.VFResult; }
        }

        /// <summary>
        /// TuHCResult
        /// </summary>
        public TubeHealthCheckResult TuHCResult
        {
            // Null-safe: with no VFResult, every property that depends on this one falls back to
            // its default.
            get { return this.vfResult != null ? this.vfResult.TubeHealthCheckResult : null; }
        }

        /// <summary>
        /// Result
        /// </summary>
        public VerificationResults Result
        {
            get
            {
                // With no result, this is the enum's zero value.
                return this.TuHCResult != null ? this.TuHCResult.Result : default(VerificationResults);
            }
        }

        /// <summary>
        /// OperateTime
        /// </summary>
        public string OperateTime
        {
            get
            {
                if (this.TuHCResult != null)
                {
                    uint operateTime = 0;
                    // A non-zero start time is used first. Otherwise the result's own time is used
                    // only for a passed check, and in all other cases 0 is formatted. For example,
                    // start time 0 with a Failed result formats 0.
                    if (this.TuHCResult.OperationTimeAtStart != 0)
                    {
                        operateTime = this.TuHCResult.OperationTimeAtStart;
                    }
                    else if (this.TuHCResult.Result == VerificationResults.Passed)
                    {
                        operateTime = this.TuHCResult.OperationTimeOfResult;
                    }

                    return TubeHealthCheckResultHelper.FormatOperateTime(operateTime);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// IsShowStiffnessChange
        /// </summary>
        public bool IsShowStiffnessChange
        {
            get
            {
                // Stiffness changes are shown only for a passed check, which matches the "---"
                // fallback in the two properties below.
                return this.Result == VerificationResults.Passed;
            }
        }

        /// <summary>
        /// InletStiffnessChange
        /// </summary>
        public string InletStiffnessChange
        {
            get
            {
                if (this.TuHCResult != null &&
                    this.Result == VerificationResults.Passed)
                {
                    // The value is rounded to two decimals with a percent sign, so 1.234 becomes
                    // "1.23%". The decimal separator follows the current culture.
                    return string.Format(
                        "{0:0.00}%",
                        this.TuHCResult.InletStiffnessChangeOfResult);
                }
                else
                {
                    return "---";
                }
            }
        }

        /// <summary>
        /// OutletStiffnessChange
        /// </summary>
        public string OutletStiffnessChange
        {
            get
            {
                if (this.TuHCResult != null &&
                    this.Result == VerificationResults.Passed)
                {
                    return string.Format(
                        "{0:0.00}%",
                        this.TuHCResult.OutletStiffnessChangeOfResult);
                }
                else
                {
                    return "---";
                }
            }
        }

        /// <summary>
        /// Alarm codes 1 to 10 are plain values, not bit flags. Each one is matched by exact value
        /// in GetTuHCAlarmMessage.
        /// </summary>
        private Dictionary<int, string> tuHCAlarmBitDict = new Dictionary<int, string>()
        {
            {  1, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_1 },
            {  2, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_2 },
            {  3, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_3 },
            {  4, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_4 },
            {  5, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_5 },
            {  6, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_6 },
            {  7, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_7 },
            {  8, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_8 },
            {  9, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_9 },
            { 10, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_alarm_10 },
        };

        /// <summary>
        /// IsShowFaiedReason
        /// </summary>
        public bool IsShowFaiedReason
        {
            get
            {
                return this.Result == VerificationResults.Failed;
            }
        }

        /// <summary>
        /// Failed reason in case of execute failed
        /// </summary>
        public string TuHCAlarmMessage
        {
            // In case of execute failed
            get
            {
                // Reads the alarm code from VFResult without the null check that the other
                // properties use.
                return this.GetTuHCAlarmMessage(this.vfResult.TuchAlarm);
            }
        }

        private string GetTuHCAlarmMessage(int value)
        {
            // Code 0, or any code outside 1 to 10, gives an empty message.
            if (this.tuHCAlarmBitDict.ContainsKey(value))
            {
                return this.tuHCAlarmBitDict[value];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Warning keys are single bits, 1 through 16384 (bits 0 to 14), so several warnings can be
        /// active in one value.
        /// </summary>
        private Dictionary<int, string> tuHCWarningBitDict = new Dictionary<int, string>()
        {
            {  1, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit0},
            {  2, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit1 },
            {  4, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit2 },
            {  8, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit3 },
            { 16, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit4 },
            { 32, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit5 },
            { 64, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit6 },
            {128, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit7 },
            {256, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit8 },
            {512, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit9 },
            {1024, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit10 },
            {2048, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit11 },
            {4096, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit12 },
            {8192, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit13 },
            {16384, Rcct4.Dtm.Ui.Verification3.Properties.Resources.TUHC_STS_warning_Bit14 },
        };

        /// <summary>
        /// TuHCWarningMessage
        /// </summary>
        public string TuHCWarningMessage
        {
            get
            {
                if (this.TuHCResult != null)
                {
                    // The warning value comes from VFResult, but it is read only when a health
                    // check result exists.
                    return this.GetTuHCWarningMessage(this.vfResult.TuHCWarning);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Each set bit that has a key adds its text on its own line. For example, 5 (bits 1 and 4)
        /// adds the Bit0 and Bit2 texts. 0 gives an empty string, and bits above 14 are ignored.
        /// The result ends with a line break.
        /// </summary>
        private string GetTuHCWarningMessage(int value)
        {
            var message = new System.Text.StringBuilder();
            foreach (var v in this.tuHCWarningBitDict)
            {
                if ((v.Key & value) != 0)
                {
                    message.AppendLine(v.Value);
                }
            }
            return message.ToString();
        }
    }
}
