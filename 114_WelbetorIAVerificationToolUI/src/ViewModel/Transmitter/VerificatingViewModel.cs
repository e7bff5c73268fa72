/*
 * Runs a wizard page that measures one analog output point. When the page is entered, it waits 20
 * seconds and then runs a TransmitterSequence measurement on a background thread. Each stage
 * completion of the sequence updates Message and ProgressPercentage. At the end the page moves
 * forward, goes back two pages on cancel, or closes the tool on error. Setting value, span and the
 * derived setting value in measured scale are exposed for display.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using System.Diagnostics;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public class VerificatingViewModel : WizardPageBase
    {
        private TransmitterSequence tramsmitterSequence;
        
        public VerificatingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Only the Abort item is created with true as its last argument. The Back, Next, Skip
            // and Done items are created with false.
            specificActions = new List<YApplicationSpecificActionItemCustom>
          {
              new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, VerificationTool.Resources.Resources.Label_Back, VerificationTool.Resources.Resources.Label_Back, false),
              new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, VerificationTool.Resources.Resources.Label_Next, VerificationTool.Resources.Resources.Label_Next, false),
              new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, VerificationTool.Resources.Resources.Label_Skip,VerificationTool.Resources.Resources.Label_Skip,false),
              new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, VerificationTool.Resources.Resources.Label_Done, VerificationTool.Resources.Resources.Label_Done, false),
              new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, VerificationTool.Resources.Resources.Label_Abort,VerificationTool.Resources.Resources.Label_Abort,true)
          };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Abort:
                    // Cancel runs through an asynchronous delegate call, so InvokeCustomAction
                    // returns to its caller at once.
                    new Action(() =>
                    {
                        Cancel();
                    }).BeginInvoke(null, null);
                    return;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #region Member
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        };

        /// <summary>
        /// Reads AO, so AO must be assigned before the page name is requested.
        /// </summary>
        public override string Name
        {
            get { return string.Format(VerificationTool.Resources.Resources.Step_Output_Measure, AO.SettingValue); }
        }

        public Datatypes.AnalogOutputItemResult AO { get; set; }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            // The blocking 20-second wait and the measurement run on a thread-pool thread through
            // delegate BeginInvoke, so OnNext returns without waiting for them.
            new Action(() =>
            {
                RefreshReadingStatus();
            }).BeginInvoke(null, null);
        }
        #endregion

        #region Verificating process
        /// <summary>
        /// Caculate AO1/2 measurement
        /// </summary>
        private void RefreshReadingStatus()
        {
            //Sleep for the moment when launch new dialog
            Message = VerificationTool.Resources.Resources.Label_Waiting;
            ProgressPercentage = 10;
            // after stays fixed at the start time while before is updated every 10 ms, so before -
            // after is the elapsed time. Progress moves to 20 once more than 10 seconds have
            // passed, and the loop ends at 20 seconds.
            DateTime before = DateTime.Now;
            DateTime after = DateTime.Now;
            int waitTime = 20;

            while (before - after < new TimeSpan(0, 0, 0, waitTime))
            {
                before = DateTime.Now;

                if (before - after > new TimeSpan(0, 0, 0, (waitTime) / 2))
                {
                    ProgressPercentage = 20;
                }

                Thread.Sleep(10);
            }

            //start measurement
            ProgressPercentage = 30;
            Message = VerificationTool.Resources.Resources.Label_Reading;

            //create object tramsmitterSequence
            tramsmitterSequence = new TransmitterSequence { Name = string.Format("{0}%", AO.SettingValue), SettingValue = SettingValue };

            // Write Adjustment input value
            tramsmitterSequence.ReadWriteAdjInpCompleted = (s1, e1) =>
            {
                Message = VerificationTool.Resources.Resources.Label_Reading;
                ProgressPercentage = 40;

                //If there are any error, show error message
                if (!e1.Result)
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };

            // Write Adjustment timer
            tramsmitterSequence.WriteAdjTimerCompleted = (s1, e1) =>
            {
                Message = VerificationTool.Resources.Resources.Label_Reading;
                ProgressPercentage = 50;

                //If there are any error, show error message
                if (!e1.Result)
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };

            // Write and Read Adjustment execute mode "AO1 SP-PV Cal" OR "AO2 SP-PV Cal"
            tramsmitterSequence.ReadWriteAdjExeCompleted = (s1, e1) =>
            {
                Message = VerificationTool.Resources.Resources.Label_Reading;
                ProgressPercentage = 80;

                //If there are any error, show error message
                if (!e1.Result)
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };

            // The final result decides navigation. True sets progress to 100 and moves to the next
            // page. Cancel returns to the page two IDs back. Any other result calls
            // CheckAndCloseVerificationTool.
            tramsmitterSequence.ReadWriteSequenceCompleted = (s1, e1) =>
            {
                if (e1.Result == SequenceResultType.True)
                {
                    Message = VerificationTool.Resources.Resources.Label_Reading;
                    ProgressPercentage = 100;

                    GoNext();
                }
                else if (e1.Result == SequenceResultType.Cancel)
                {
                    GoBackTo(ID - 2);
                }
                else
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };

            tramsmitterSequence.ProcessMeasurement();
        }
        #endregion

        #region Switch between 2 wizard pages
        /// <summary>
        /// Returning to this page resets the progress to 0 and then calls OnNext, which restarts
        /// the full 20-second wait and a new measurement.
        /// </summary>
        public override void OnBack(IWizardPage from)
        {
            ProgressPercentage = 0;
            
            base.OnBack(from);
            OnNext(from);
        }
        #endregion


        #region Dynamic property
        private int progressPercentage;
        /// <summary>
        /// Set from the background measurement thread. Each set raises PropertyChanged even when
        /// the value is unchanged.
        /// </summary>
        public int ProgressPercentage
        {
            get { return progressPercentage; }
            set
            {
                progressPercentage = value;
                RaisePropertyChanged("ProgressPercentage");
            }
        }

        private string message;
        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                RaisePropertyChanged("Message");
            }
        }

        private int settingValue;
        /// <summary>
        /// Value of Setting value column
        /// </summary>
        public int SettingValue
        {
            get { return AO.SettingValue; }
            set
            {
                settingValue = value;
                RaisePropertyChanged("SettingValue");
            }
        }

        private float spanValue;
        /// <summary>
        /// Value of Span Value column
        /// </summary>
        public string SpanValue
        {
            get
            {
                spanValue = VerificationToolResult.Instance.Transmitter1VerificationResult.SpanValue;
                return spanValue.ToString("F2");
            }
            set
            {
                RaisePropertyChanged("SpanValue");
            }
        }

        private float settingValueMS;
        /// <summary>
        /// Value of Setting Value[M.S] column
        /// </summary>
        public string SettingValueMS
        {
            get
            {
                // The setting percentage scaled by the span, using the spanValue cached by the
                // last SpanValue read; until that getter has run, the cached span is 0. For
                // example, SettingValue 90 with span 16 gives 90 × 0.01 × 16 = 14.4, shown as
                // "14.4000".
                settingValueMS = SettingValue * 0.01f * (spanValue);
                return settingValueMS.ToString("F4");
            }
            set
            {
                RaisePropertyChanged("SettingValueMS");
            }
        }
        #endregion


    }
}
