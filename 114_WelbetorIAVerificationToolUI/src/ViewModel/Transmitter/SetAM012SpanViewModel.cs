/*
 * A wizard step that shows the span value stored in the shared VerificationToolResult singleton,
 * lets the user edit it, and can re-read it from the transmitter. Reading marks the context busy
 * and disables Back, Next and Abort. The TransmitterSequence completion handler then clears the
 * busy state, re-enables those buttons and, on success, stores the value it read. SpanValue reads
 * and writes go straight to Transmitter1VerificationResult, so its value is shared with other
 * users of that singleton. DisplayResults is rebuilt from the same shared results on every read.
 * The Back, Next and Abort actions map to the wizard's GoBack, GoNext and Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public class SetAM012SpanViewModel : WizardPageBase
    {
        public SetAM012SpanViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Each action ID is a CustomActionIds value cast to int. EnableDisableButton and
            // InvokeCustomAction find actions by these IDs, so the enum and this list must stay in
            // step.
            specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)SetAM012SpanViewModel.CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                new YApplicationSpecificActionItemCustom((int)SetAM012SpanViewModel.CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                new YApplicationSpecificActionItemCustom((int)SetAM012SpanViewModel.CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                new YApplicationSpecificActionItemCustom((int)SetAM012SpanViewModel.CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                new YApplicationSpecificActionItemCustom((int)SetAM012SpanViewModel.CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
            };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    GoBack();
                    break;
                case (int)CustomActionIds.Next:
                    GoNext();
                    break;
                case (int)CustomActionIds.Abort:
                    Cancel();
                    break;
                // Skip, Done and any other ID are handled by the base class.
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Span conversion indicator Image
        /// </summary>
        string ImagePath = "AM012Span.png";

        /// <summary>
        /// Gets the name of this step.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name
        {
            get { return Resources.Resources.Step_Set_Span_AM012; }
        }

        /// <summary>
        /// Reaches the same singleton entry as TransmitterResult below.
        /// </summary>
        private VerificationToolResult VerificationResult
        { get { return VerificationToolResult.Instance; } }

        private TransmitterSequence transmitterSequence = null;
        /// <summary>
        /// Executes OReadSpanValueCommand function.
        /// </summary>
        private RelayCommand readSpanValueCommand;
        /// <summary>
        /// Get OReadSpanValueCommand
        /// </summary>
        /// <value>
        /// ICommand Object.
        /// </value>
        public System.Windows.Input.ICommand ReadSpanValueCommand
        {
            get
            {
                if (readSpanValueCommand == null)
                {
                    readSpanValueCommand = new RelayCommand(param => this.OReadSpanValueCommand(param), param => this.OnCanReadSpanValueCommand(param));
                }
                return readSpanValueCommand;
            }
        }

        private void OReadSpanValueCommand(object parameter)
        {
            // Busy is marked and the buttons are disabled before the sequence starts, so the user
            // cannot navigate or abort while the read is running. The completion handler reverses
            // each of these steps.
            FunctionContext.StartBusy();
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Next, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            transmitterSequence = new TransmitterSequence();
            transmitterSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                FunctionContext.EndBusy();
                EnableDisableButton(CustomActionIds.Back, true);
                EnableDisableButton(CustomActionIds.Next, true);
                EnableDisableButton(CustomActionIds.Abort, true);
                // On Cancel, the stored span is left as it was. Any other result besides True goes
                // to CheckAndCloseVerificationTool.
                if (e.Result == SequenceResultType.True)
                {
                    VerificationResult.Transmitter1VerificationResult.SpanValue = transmitterSequence.GetVelocityCheckValue();
                    // This assignment runs the SpanValue setter. The setter parses the "F2" text
                    // back into a float and stores it, so the stored value ends up rounded to two
                    // decimals: 1.23456 is formatted as "1.23" and 1.23 is stored. The setter also
                    // pushes that value to DisplayResults.
                    SpanValue = VerificationResult.Transmitter1VerificationResult.SpanValue.ToString("F2");
                    RaisePropertyChanged("SpanValue");
                }
                else if (e.Result == SequenceResultType.Cancel)
                {

                }
                else
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            };
            transmitterSequence.ReadSpanValueAgain();
            // Refreshes the bound text from the shared result straight away. The completion
            // handler raises the notification again after a successful read.
            RaisePropertyChanged("SpanValue");
        }

        private bool OnCanReadSpanValueCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes ReOpenImageCommand function.
        /// </summary>
        private RelayCommand reOpenImageCommand;

        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        /// <summary>
        /// Get ReOpenImageCommand
        /// </summary>
        /// <value>
        /// ICommand Object.
        /// </value>
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand(p => this.ReOpenImage(p));
                }
                return reOpenImageCommand;
            }
        }

        /// <summary>
        /// Re-open Image Command function.
        /// </summary>
        /// <param name="parameter">command parameter passed to the image operation.</param>
        public void ReOpenImage(object parameter)
        {
            // Creates a new operation on each call, always for the same ImagePath.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(this.ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }

        /// <summary>
        /// VerificationResult instance object.
        /// </summary>
        /// <value>
        /// The VerificationResult.
        /// </value>
        private TransmitterVerificationResult TransmitterResult
        {
            get
            {
                return VerificationToolResult.Instance.Transmitter1VerificationResult;
            }
            set
            {
                VerificationToolResult.Instance.Transmitter1VerificationResult = value;
            }
        }

        /// <summary>
        /// Span value.
        /// </summary>
        private string spanValue;
        /// <summary>
        /// Gets or sets SpanValue.
        /// </summary>
        ///<value>
        /// SpanValue.
        /// </value>
        public string SpanValue
        {
            get
            {
                // The getter formats the shared result on every read and overwrites the backing
                // field. After invalid input such as "abc", the text shown is the last valid
                // value, for example "1.23", not what was typed.
                spanValue = this.TransmitterResult.SpanValue.ToString("F2");
                return spanValue;
            }
            set
            {
                spanValue = value;
                float val = 0;
                // float.TryParse uses the current culture. Under a culture that uses a comma as
                // the decimal mark, "1,5" parses and "1.5" does not.
                if (float.TryParse(spanValue, out val))
                {
                    // A parsed value is stored with full precision, and the data error for
                    // SpanValue is cleared. When parsing fails, the stored value stays unchanged
                    // and only the error is added.
                    this.TransmitterResult.SpanValue = val;
                    OnSpanValueChanged(val);
                    RemoveDataError("SpanValue");
                }
                else
                {
                    AddDataError("SpanValue", "Please input a float value.");
                }
                RaisePropertyChanged("SpanValue");
            }
        }

        private void OnSpanValueChanged(float spanValue)
        {
            if (DisplayResults != null && DisplayResults.Count > 0)
            {
                foreach (var item in DisplayResults)
                {
                    // This uses the default float formatting, not "F2", so 1.5 becomes "1.5" and
                    // not "1.50".
                    item.StrSpanValue = spanValue.ToString();
                }
            }
        }

        /// <summary>
        /// Defines the CustomActionIds.
        /// </summary>
        [System.Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// The members take values None=0, Back=1 through Abort=5. These integers are the
            /// action IDs that InvokeCustomAction receives.
            /// </summary>
            None,
            Back,
            Next,
            Skip,
            Done,
            Abort
        };

        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Find returns null when no action has this ID, and then nothing changes.
            YApplicationSpecificActionItemCustom specificActionItem =
              specificActions.Find(item => item.ID == (int)actionId);

            if (specificActionItem != null)
            {
                specificActionItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// displayResults
        /// </summary>
        private List<TransmistterVerificationDisplayResult> displayResults;
        /// <summary>
        /// Gets DisplayResults.
        /// </summary>
        ///<value>
        /// DisplayResults.
        /// </value>
        public List<TransmistterVerificationDisplayResult> DisplayResults
        {
            get
            {
                // A new list is built on every get. Each entry wraps one item from
                // TransmitterResult.Results together with the current shared span value. Results
                // must not be null, because Select is called on it.
                displayResults = TransmitterResult.Results.Select(item =>
                    new TransmistterVerificationDisplayResult()
                    {
                        ResultData = item,
                        SpanValue = this.TransmitterResult.SpanValue
                    }).ToList();
                return displayResults;
            }
        }
    }
}
