using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.ComponentModel;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    /// <summary>
    /// Wizard page that keeps writing the selected analog output's setting value to the device on a
    /// background worker while the operator measures it. Next is enabled only when a measured value
    /// is entered and has no error; leaving the page always goes through cancelling the worker.
    /// </summary>
    public class AnalogOutputingViewModel : WizardPageBase
    {
        #region private fields

        private NextAction nextAction = NextAction.None;
        private AnalogOutputSequence analogOutputSequence;
        private BackgroundWorker writeSettingValueWorker;
        private AOVerificationDisplayResult displayAO = null;

        private AOTypes selectedAOType;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutputingViewModel"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public AnalogOutputingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            this.specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next)
                    { Enabled = false },
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip)
                    { Enabled = false },
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done)
                    { Enabled = false },
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort)
            };
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Back:
                    if (this.writeSettingValueWorker != null)
                    {
                        // The navigation is recorded first and only carried out in the completion
                        // handler, once the worker has stopped, so that no write is still running
                        // when the page changes.
                        this.nextAction = NextAction.ToBack;
                        this.CancelWorker();
                    }
                    else
                    {
                        // Back and Next depend on a worker having been started; without one the
                        // request does nothing beyond the debug assertion.
                        Debug.Fail("Description:Handle not enough!" + "ActionID:" + (CustomActionIds.Back).ToString());
                    }
                    break;

                case CustomActionIds.Next:
                    if (this.writeSettingValueWorker != null)
                    {
                        this.nextAction = NextAction.ToNext;
                        this.CancelWorker();
                    }
                    else
                    {
                        Debug.Fail("Description:Handle not enough!" + "ActionID:" + (CustomActionIds.Next).ToString());
                    }
                    break;

                case CustomActionIds.Abort:
                    // Abort goes through a confirmation prompt; the worker is cancelled only after
                    // OK.
                    this.nextAction = NextAction.ToAbort;
                    this.CancelAction();
                    break;

                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Gets the name of the page
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format(Resources.Resources.AnalogOutput_Step, this.AO.SettingValue);
            }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message
        {
            get
            {
                return string.Format(Resources.Resources.Label_AO_Outputting, this.AO.SettingValue);
            }
        }

        /// <summary>
        /// Triggered when [back].
        /// </summary>
        /// <param name="from">From.</param>
        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            this.OnRefreshNextButton();
        }

        /// <summary>
        /// Triggered when [next].
        /// </summary>
        /// <param name="from">From.</param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // Next is refreshed before the worker starts, so it stays disabled until a valid
            // reading exists.
            this.OnRefreshNextButton();
            this.StartWriteSettingValue();
        }        

        /// <summary>
        /// Abort action.
        /// </summary>
        private void CancelAction()
        {
            Action cancelAction = () =>
            {
                MessageBoxResult result = FunctionContext.Instance.UIFrame.ShowMessageBox(
                Resources.Resources.Message_Abort, Resources.Resources.Caption_Abort,
                MessageBoxButton.OKCancel, MessageBoxImage.Warning);

                if (result == System.Windows.MessageBoxResult.OK)
                {
                    ProcessCancel();
                    if (this.writeSettingValueWorker != null)
                    {
                        // Set again here because nextAction can be changed by Back or Next between
                        // the click and the operator's answer.
                        nextAction = NextAction.ToAbort;
                        this.CancelWorker();
                    }
                }
                else
                {
                    this.nextAction = NextAction.None;
                }
            };
            // The confirmation runs on a thread-pool thread through the delegate's BeginInvoke, so
            // this call returns without waiting for the operator's answer.
            cancelAction.BeginInvoke(null, null);
        }

        /// <summary>
        /// Starts the write setting value.
        /// </summary>
        private void StartWriteSettingValue()
        {
            // Any earlier worker is cancelled before a new one replaces the field, so at most one
            // loop should keep writing.
            this.CancelWorker();
            this.writeSettingValueWorker = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            this.writeSettingValueWorker.DoWork += this.OnProgressWorkerDoWork;
            this.writeSettingValueWorker.RunWorkerCompleted += this.OnProgressWorkerRunWorkerCompleted;
            this.writeSettingValueWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Called when [progress worker do work].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void OnProgressWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            this.analogOutputSequence = new AnalogOutputSequence();
            this.analogOutputSequence.SelectAO = this.SelectedAOType;

            DateTime currentTime;
            // Both times start at now, so the first write happens about 5 seconds after the page
            // starts.
            DateTime lastTime = currentTime = DateTime.Now;
            bool isCanWriteNext = true;


            // Runs when a write sequence completes. Success or cancel starts the next 5-second
            // interval from the time of the last loop pass; any other result ends the loop, and
            // the completion handler then sees a cancel with no recorded action.
            this.analogOutputSequence.InitialReadWriteSequenceCompleted =
                (s1, e1) =>
                {
                    isCanWriteNext = true;
                    if (e1.Result.Result == SequenceResultType.True)
                    {
                        lastTime = currentTime;
                    }
                    else if (e1.Result.Result == SequenceResultType.Cancel)
                    {
                        lastTime = currentTime;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                };

            // Polls every 10 ms. A new write is issued only when more than 5 seconds have passed
            // and the previous write has completed, so writes never overlap; a write that never
            // completes stops further writes.
            while (!e.Cancel)
            {
                if (((BackgroundWorker)sender).CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                currentTime = DateTime.Now;
                if (currentTime - lastTime > new TimeSpan(0, 0, 0, 5))
                {
                    if (isCanWriteNext)
                    {
                        isCanWriteNext = false;
                        analogOutputSequence.WriteAOSetttingValueInTesting(this.AO.SettingValue);
                    }
                }
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Called when [progress worker run worker completed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void OnProgressWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                // A cancelled run is either a requested navigation, an abort (whose flag is reset
                // so a later cancel is not taken as an abort), or, when no action was recorded, a
                // failed write sequence, which leads to the connection-error check.
                if (this.nextAction == NextAction.ToBack)
                {
                    this.GoBack();
                }
                else if (this.nextAction == NextAction.ToNext)
                {
                    this.GoNext();
                }
                else if (this.nextAction == NextAction.ToAbort)
                {
                    this.nextAction = NextAction.None;
                }
                else
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            }
            else
            {
                // Only reached if DoWork returns without cancelling.
                this.FunctionContext.FunctionCloseEvent = null;
            }
        }

        /// <summary>
        /// Cancels the worker.
        /// </summary>
        private void CancelWorker()
        {
            if (this.writeSettingValueWorker != null && this.writeSettingValueWorker.IsBusy)
            {
                this.writeSettingValueWorker.CancelAsync();
            }
        }

        #region public properties

        /// <summary>
        /// Gets or sets AO data.
        /// </summary>
        public AnalogOutputItemResult AO { get; set; }

        /// <summary>
        /// Gets the display result.
        /// </summary>
        public AOVerificationDisplayResult DisplayAO
        {
            // Created lazily and subscribed once; ResultData is reassigned only when AO has been
            // replaced, so the same display object and its PropertyChanged handler are kept across
            // AO changes.
            get
            {
                if (this.displayAO == null)
                {
                    this.displayAO = new AOVerificationDisplayResult();
                    this.displayAO.PropertyChanged += this.OnDisplayAOPropertyChanged;
                }

                if (this.displayAO.ResultData != this.AO)
                {
                    this.displayAO.ResultData = this.AO;
                }

                return this.displayAO;
            }
        }

        #endregion

        /// <summary>
        /// Called when [refresh next button].
        /// </summary>
        private void OnRefreshNextButton()
        {
            // Example: a value with no error enables Next; an empty value or one with an error
            // disables it.
            bool isEnable = true;

            if (this.DisplayAO.HasError)
            {
                isEnable = false;
            }

            if (string.IsNullOrEmpty(this.DisplayAO.MeasuredValue))
            {
                isEnable = false;
            }

            this.EnableButton(CustomActionIds.Next, isEnable);
            // Raised after changing Enabled so that the host reads the button states again.
            this.RaiseFunctionChanged();
        }

        /// <summary>
        /// Called when [display AO property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDisplayAOPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only MeasuredValue changes trigger a refresh; HasError is read at that moment, so an
            // error change alone does not update the button.
            if (e.PropertyName == "MeasuredValue")
            {
                this.OnRefreshNextButton();
            }
        }

        /// <summary>
        /// Enables the button.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void EnableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom item = this.specificActions.Find(delegate(YApplicationSpecificActionItemCustom candidate)
            {
                return candidate.ID == (int)actionId;
            });

            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        #region Inner Enum

        /// <summary>
        /// Defines actions to be invoked before loading next page
        /// </summary>
        [Flags]
        public enum NextAction
        {
            /// <summary>
            /// Nothing to invoke
            /// </summary>
            None = 0x0,

            /// <summary>
            /// Go back to current page to restart
            /// </summary>
            ToBack = 0x1,

            /// <summary>
            /// Go next to next page
            /// </summary>
            ToNext = 0x2,

            /// <summary>
            /// Go abort to cancel current page.
            /// </summary>
            ToAbort = 0x3
        }

        /// <summary>
        /// Defines special ids of actions
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// No action invoked
            /// </summary>
            None = 0,
            /// <summary>
            /// Go back
            /// </summary>
            Back = 1,
            /// <summary>
            /// Go next.
            /// </summary>
            Next = 2,

            /// <summary>
            /// Go skip
            /// </summary>
            Skip = 4,

            /// <summary>
            /// Go done
            /// </summary>
            Done = 5,

            /// <summary>
            /// Go abort.
            /// </summary>
            Abort = 8
        }

        #endregion

        /// <summary>
        /// Gets or sets the type of the selected AO.
        /// </summary>
        /// <value>
        /// The type of the selected AO.
        /// </value>
        public AOTypes SelectedAOType
        {
            get { return this.selectedAOType; }
            set { this.selectedAOType = value; }
        }

        /// <summary>
        /// Gets the name of the seleted analog output.
        /// </summary>
        /// <value>
        /// The name of the seleted analog output.
        /// </value>
        public string SeletedAnalogOutputName
        {
            get
            {
                // Any type other than AO1 is shown with the AO2 label.
                if (this.SelectedAOType == AOTypes.AO1)
                    return Resources.Resources.Label_AO1;

                return Resources.Resources.Label_AO2;
            }
        }
    }
}
