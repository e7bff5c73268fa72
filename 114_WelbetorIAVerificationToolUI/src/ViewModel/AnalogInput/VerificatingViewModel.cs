/*
 * View model for the analog input wizard page that waits while the device reads the measured
 * value. Each time the page is entered forward, OnNext sets a waiting message, attaches three
 * callbacks to its AnalogInputSequence and starts the sequence. The callbacks raise the progress
 * from 30 to 60 to 100 and, when the sequence finishes, move the wizard forward, move it back, or
 * handle a connection error. A connection error returns to the initialized UI only when both
 * first-time flags are still set and the sequence reports IsOnlyReaded; otherwise it goes through
 * the tool-closing check. Message and progress changes are pushed to the view through property
 * change notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
{
    public class VerificatingViewModel : WizardPageBase
    {
        #region CustomActionIds enumeration

        /// <summary>
        /// These ids are cast to int for the action list below. Only Abort is handled on this page,
        /// and every other id is passed on to the base wizard page.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0x0,

            Back = 0x1,

            Next = 0x2,

            Skip = 0x3,

            Done = 0x4,

            Abort = 0x5,

            };
        #endregion

        private int progressPercentage;
        private float inputValue;
        private string message;
        /// <summary>
        /// Set from outside through IsFirstNewVerificatingView. Together with isFirstOpened, it
        /// decides how a connection error is handled.
        /// </summary>
        private bool isFirstNewVerificatingView = true;

        /// <summary>
        /// One sequence per page instance, reused on every entry. Its callbacks are assigned with
        /// "=", so entering the page again replaces the previous handlers instead of adding more.
        /// </summary>
        private AnalogInputSequence aiVFSequence = new AnalogInputSequence();

        /// <summary>
        /// Stays true until the first OnBack. After that, connection errors always go through the
        /// tool-closing check instead of returning to the initialized UI.
        /// </summary>
        private bool isFirstOpened = true;

        #region Constructor
        public VerificatingViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            this.specificActions = new List<YApplicationSpecificActionItemCustom>()
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
                };
        }
        #endregion

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Abort:
                     // Runs Cancel through the delegate's BeginInvoke, so this method returns
                     // without waiting for the cancel to finish.
                     new Action(() => { Cancel(); }).BeginInvoke(null, null);
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #region Properties

        #region IWizardPage Members

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get { return Resources.Resources.Step_Reading_Measured_Value; }
        }

        #endregion

        public bool IsFirstNewVerificatingView
        {
            get { return isFirstNewVerificatingView; }
            set { isFirstNewVerificatingView = value; }
        }

        /// <summary>
        /// The base handler runs first, then the waiting state is shown. All three callbacks are
        /// wired before BeforeTestOutputSetting starts the sequence, so none of its completions can
        /// fire before a handler is attached.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);

            this.Message = Resources.Resources.Label_Waiting;
             this.ProgressPercentage = 30;

            aiVFSequence.AIFunctionSettingCompleted = (s1, e1) =>
            {
                this.Message = Resources.Resources.Label_Reading;
                this.ProgressPercentage = 60;

                // A false result means the setting step failed. The tool-closing check then runs,
                // while the progress has already been moved to 60.
                if (!e1.Result)
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };
            aiVFSequence.AIValueReadCompleted = (s1, e1) =>
            {
                this.ProgressPercentage = 100;

                if (e1.Result.Result == SequenceResultType.ConnectionError)
                {
                    // The flags are read when the callback runs, not when it is wired, so a later
                    // change to isFirstOpened or IsFirstNewVerificatingView affects callbacks that
                    // are still pending.
                    if (isFirstOpened && IsFirstNewVerificatingView && e1.Result.IsOnlyReaded)
                    {
                        ConnectionErrorMessageUtility.ReturnInitailezedUI(Wizard);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                }
            };
            aiVFSequence.SequenceCompleted = (s1, e1) =>
            {
                // True moves the wizard forward and Cancel moves it back. Any other outcome gets
                // the same connection-error handling as the read callback.
                if (e1.Result.Result == SequenceResultType.True)
                {
                    GoNext();
                }
                else if (e1.Result.Result == SequenceResultType.Cancel)
                {
                    GoBack();
                }
                else
                {
                    if (isFirstOpened && IsFirstNewVerificatingView && e1.Result.IsOnlyReaded)
                    {
                        ConnectionErrorMessageUtility.ReturnInitailezedUI(Wizard);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                    }
                }
            };

            aiVFSequence.BeforeTestOutputSetting();
        }

        /// <summary>
        /// Coming back to this page runs the whole OnNext setup again, so the reading restarts.
        /// isFirstOpened is only cleared after that restart has been started.
        /// </summary>
        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            this.OnNext(from);
            isFirstOpened = false;

        }

        /// <summary>
        /// Gets or sets the progress percentage.
        /// </summary>
        /// <value>The progress percentage.</value>
        public int ProgressPercentage
        {
            // The setter raises the notification on every assignment, even when the value does not
            // change.
            get { return progressPercentage; }
            set
            {
                progressPercentage = value;
                this.RaisePropertyChanged("ProgressPercentage");
            }
        }

        /// <summary>
        /// Gets or sets the input value.
        /// </summary>
        /// <value>The input value.</value>
        public float InputValue
        {
            get { return inputValue; }
            set
            {
                inputValue = value;
                this.RaisePropertyChanged("InputValue");
            }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get {
                return message;
            }
            set {
                message = value;
                this.RaisePropertyChanged("Message");
            }
        }

        
        #endregion
    }
}
