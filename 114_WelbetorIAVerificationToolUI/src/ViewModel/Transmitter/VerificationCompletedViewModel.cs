/*
 * Wizard page that shows the result of one transmitter analog output measurement. It displays the
 * setting value, the span taken from the shared VerificationToolResult for transmitter 1, and the
 * setting converted to output units as a percentage of that span. The page defines its own action
 * buttons: Back jumps three pages back, Next advances, Abort cancels. Re-read steps back only one
 * page. TransmitterResult must be assigned before Name, SettingValue, SettingValueMS or
 * DisplayTransmitter are read.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{

    public class VerificationCompletedViewModel : WizardPageBase
    {
        RelayCommand reReadCommand;
        /// <summary>
        /// The switch treats these values as plain sequential ids, not as combined bits.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }

        public AnalogOutputItemResult TransmitterResult { get; set; }

        /// <summary>
        /// Created on first read of DisplayTransmitter and then reused.
        /// </summary>
        TransmistterVerificationDisplayResult displayTransmitter;
        public TransmistterVerificationDisplayResult DisplayTransmitter
        {
            get
            {
                if (this.displayTransmitter == null)
                {
                    this.displayTransmitter = new TransmistterVerificationDisplayResult();
                }
                // Data is refreshed only when the result differs from the one held, and the span
                // is copied at that moment, not on every read.
                if (this.displayTransmitter.ResultData != this.TransmitterResult)
                {
                    this.displayTransmitter.ResultData = this.TransmitterResult;
                    this.displayTransmitter.SpanValue = VerificationToolResult.Instance.Transmitter1VerificationResult.SpanValue;

                }
                return this.displayTransmitter;
            }
        }

        int settingValue;
        public int SettingValue
        {
            // The shown value always comes from TransmitterResult; the setter only stores a field
            // the getter never reads and raises a notification.
            get { return this.TransmitterResult.SettingValue; }
            set
            {
                this.settingValue = value;
                this.RaisePropertyChanged("SettingValue");
            }
        }

        float spanValue;
        public string SpanValue
        {
            get {
                // Each read refreshes the cached span from the shared result, and SettingValueMS
                // reuses this cached value.
                spanValue = VerificationToolResult.Instance.Transmitter1VerificationResult.SpanValue;
                return this.spanValue.ToString("F2");
            }

            set
            {
                this.RaisePropertyChanged("SpanValue");
            }
        }

        float settingValueMS;
        public string SettingValueMS
        {
            get {
                // The setting is a percentage of the span: a setting of 50 and a span of 20.00
                // give 50 × 0.01 × 20 = 10.0000. The span used is the one cached by the last
                // SpanValue read.
                settingValueMS = this.TransmitterResult.SettingValue * 0.01f *spanValue;
                return this.settingValueMS.ToString("F4");
            }

            set
            {
                this.RaisePropertyChanged("SettingValueMS");
            }
        }

        public VerificationCompletedViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {

            // Override Label Next, Back

            this.specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),

                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),

                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),

                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),

                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
            };


        }

        public override void InvokeCustomAction(int actionId)
        {
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Back:
                    // Moves to the page whose id is three lower. For example, from page 5 it
                    // returns to page 2.
                    this.GoBackTo(this.ID - 3);
                    break;
                case CustomActionIds.Next:
                    this.GoNext();
                    break;
                case CustomActionIds.Abort:
                    this.Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override string Name
        {
            get
            {
                // Shows the step name with the setting value filled into the format resource.
                return string.Format(Resources.Resources.Step_Output_Measure, TransmitterResult.SettingValue);
            }
        }
        
        public override void OnBack(IWizardPage from)
        {
            // After the base handling, coming back to this page also runs its OnNext handling with
            // the same source page.
            base.OnBack(from);
            this.OnNext(from);
        }
        public ICommand ReReadCommand
        {
            get
            {
                if (this.reReadCommand == null)
                {
                    reReadCommand = new RelayCommand(
                        p => this.OnReRead(p),
                        p => this.OnCanReRead(p));
                }
                return this.reReadCommand;
            }
        }

        bool OnCanReRead(object parameter)
        {
            // Re-read is always available.
            return true;
            
        }

        void OnReRead(object parameter)
        {
            // Steps back one page through the wizard, unlike the Back action, which jumps three.
            Wizard.GoBack();
        }
    }
}
