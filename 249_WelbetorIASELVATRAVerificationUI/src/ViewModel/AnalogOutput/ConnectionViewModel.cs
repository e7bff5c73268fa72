/*
 * Backs the connection step of the analog output check, where the user picks ammeter or voltmeter
 * wiring and, for the voltmeter, types a load resistance. Both choices are written straight into
 * Context.VFResult, so the Result page and later visits read the same values. The Next button
 * follows validity: a resistance from 250 to 600 inclusive enables it, and anything else disables
 * it and records a data error. enterPageloadResistanceValue holds the value in force when the page
 * was entered, and the setter compares against it to set Context.IsAOLoadResistanceChanged.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogOutput
{
    public class ConnectionViewModel : BaseConnectionViewModel
    {
        private EnumAnalogOutputType selectedVASetting;

        private RelayCommand onSelectAmmeterCommand;

        private RelayCommand onSelectVoltmeterCommand;

        /// <summary>
        /// Baseline for the change check in LoadResistanceValue; it stays 500 until OnNext or
        /// OnBack copies the stored resistance into it.
        /// </summary>
        private int enterPageloadResistanceValue = 500;

        /// <summary>
        /// Page Constructor
        /// </summary>
        public ConnectionViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="context"></param>
        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);
   

            // When the saved state is voltmeter with a resistance outside 250 to 600, the page
            // opens with an action list built here instead of the base one; for example, a stored
            // 700 takes this branch while 500 keeps the base list.
            if (vfResult.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                if (vfResult.LoadResistanceValue < 250 || vfResult.LoadResistanceValue > 600)
                {
                    specificActions = new List<YApplicationSpecificActionItemCustom>
                    {
                        new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Verification.Resources.Resources.Label_Back, Verification.Resources.Resources.Label_Back, false, false),
                        new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Verification.Resources.Resources.Label_Next, Verification.Resources.Resources.Label_Next, false, true),
                        new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Verification.Resources.Resources.Label_Skip, Verification.Resources.Resources.Label_Skip, false, false),
                        new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Verification.Resources.Resources.Label_Done, Verification.Resources.Resources.Label_Done, false, false),
                        new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Verification.Resources.Resources.Label_Abort, Verification.Resources.Resources.Label_Abort, true, true),
                    };
                }
            }
        }

        /// <summary>
        /// All reads and writes of the shared result go through the context, so this page holds no
        /// copy of its own.
        /// </summary>
        private Model.VFResult vfResult
        {
            get
            {
                return Context.VFResult;
            }
        }

        /// <summary>
        /// Invoke custom action
        /// </summary>
        /// <param name="actionId"></param>
        public override void InvokeCustomAction(int actionId)
        {
            // Back is routed to Finish(), Next to GoNext() and Abort to Cancel(); Skip, Done and
            // any other id fall through to the base class.
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    Finish();
                    break;
                case (int)CustomActionIds.Next:
                    GoNext();
                    break;
                case (int)CustomActionIds.Abort:
                    Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #region Page property

        /// <summary>
        /// Name of page
        /// </summary>
        public override string Name
        {
            get { return Verification.Resources.Resources.Label_Page_Step_Connecting; }
        }

        /// <summary>
        /// Header of page
        /// </summary>
        public override string Header
        {
            get { return string.Format("{0}({1})", Verification.Resources.Resources.Label_Enhanced_AO, Connecting); }
        }

        /// <summary>
        /// Action of page navigation
        /// </summary>
        /// <param name="from"></param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The backing field is set directly, so the stored number is shown without running the
            // setter's validation, error bookkeeping or change notification.
            this.loadResistanceValue = vfResult.LoadResistanceValue.ToString();
            // Entering the page resets the baseline to the stored value, so
            // IsAOLoadResistanceChanged only reports edits made during this visit.
            this.enterPageloadResistanceValue = vfResult.LoadResistanceValue;
            Context.IsAOLoadResistanceChanged = false;
        }

        /// <summary>
        /// Action of wizard backward
        /// </summary>
        /// <param name="from"></param>
        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            // Unlike OnNext, the text field keeps whatever was typed before; only the baseline and
            // the change flag are reset.
            this.enterPageloadResistanceValue = vfResult.LoadResistanceValue;
            Context.IsAOLoadResistanceChanged = false;
        }
        #endregion

        /// <summary>
        /// Selected Enum type (ammeter or voltmeter)
        /// </summary>
        public EnumAnalogOutputType SelectedVASetting
        {
            get
            {
                // NAN in the local field means nothing was picked on this page yet, so the setting
                // stored in the result is shown.
                if (selectedVASetting == EnumAnalogOutputType.NAN)
                {
                    return vfResult.SelectedVASetting;
                }
                return selectedVASetting;
            }

            set
            {
                selectedVASetting = value;
                this.RaisePropertyChanged("SelectedVASetting");
                // TargetImage is derived from this value, so its binding is told to refresh too.
                this.RaisePropertyChanged("TargetImage");
            }
        }

        public ICommand OnSelectAmmeterCommand
        {
            get
            {
                if (onSelectAmmeterCommand == null)
                {
                    onSelectAmmeterCommand = new RelayCommand(
                        p => this.OnSelectAmmeter(p), p => this.OnCanSelectAmmeter(p));
                }
                return onSelectAmmeterCommand;
            }
        }

        private bool OnCanSelectAmmeter(object p)
        {
            return true;
        }

        private void OnSelectAmmeter(object p)
        {
            vfResult.SelectedVASetting = EnumAnalogOutputType.Ammeter;
            this.SelectedVASetting = EnumAnalogOutputType.Ammeter;
            // Ammeter wiring needs no resistance, so Next is enabled whatever the resistance text
            // holds.
            EnableDisableButton(CustomActionIds.Next, true);
        }

        public ICommand OnSelectVoltmeterCommand
        {
            get
            {
                if (onSelectVoltmeterCommand == null)
                {
                    onSelectVoltmeterCommand = new RelayCommand(
                        p => this.OnSelectVoltmeter(p), p => this.OnCanSelectVoltmeter(p));
                }
                return onSelectVoltmeterCommand;
            }
        }

        private bool OnCanSelectVoltmeter(object p)
        {
            return true;
        }

        private void OnSelectVoltmeter(object p)
        {
            vfResult.SelectedVASetting = EnumAnalogOutputType.Voltmeter;
            this.SelectedVASetting = EnumAnalogOutputType.Voltmeter;
            // Checks the text already typed: an empty field fails to parse and 700 is out of
            // range, and both disable Next. A valid value such as 500 leaves the button as it was
            // rather than enabling it.
            int loadResistance = 0;
            if (int.TryParse(LoadResistanceValue,out loadResistance))
            {
                if (loadResistance < 250 || loadResistance > 600)
                {
                    this.EnableDisableButton(CustomActionIds.Next, false);
                }
            }
            else
            {
                this.EnableDisableButton(CustomActionIds.Next, false);
            }
        }

        // Screen Item Data
        string loadResistanceValue = string.Empty;

        /// <summary>
        /// Gets or sets the load resistance value
        /// </summary>
        public string LoadResistanceValue
        {
            get
            {
                return loadResistanceValue;
            }
            set
            {
                int resistance = 0;

                if (int.TryParse(value, out resistance))
                {
                    // The range is inclusive: 250 and 600 are accepted, 249 and 601 are not.
                    if (resistance >= 250 && resistance <= 600)
                    {
                        // With a baseline of 500, typing 450 sets the flag and typing 500 again
                        // clears it; Math.Abs(...) > 0 works as an inequality test.
                        if (Math.Abs(resistance - this.enterPageloadResistanceValue) > 0)
                        {
                            Context.IsAOLoadResistanceChanged = true;                   
                        }
                        else
                        {
                            Context.IsAOLoadResistanceChanged = false;
                        }

                        this.loadResistanceValue = value;
                        // Only a valid number reaches the shared result; invalid text is kept for
                        // display while VFResult keeps the last accepted value.
                        vfResult.LoadResistanceValue = resistance;
                        EnableDisableButton(CustomActionIds.Next, true);
                        RemoveDataError("LoadResistanceValue");
                    }
                    else
                    {
                        this.loadResistanceValue = value;
                        EnableDisableButton(CustomActionIds.Next, false);
                        AddDataError("LoadResistanceValue", Verification.Resources.Resources.Message_Input_Error_Load_Resistance);
                    }
                }
                else
                {
                    this.loadResistanceValue = value;
                    EnableDisableButton(CustomActionIds.Next, false);
                    AddDataError("LoadResistanceValue", Verification.Resources.Resources.Message_Input_Error_Load_Resistance);
                }
                // Raised on every path, including rejected input, so the view and its error
                // display refresh.
                this.RaisePropertyChanged("LoadResistanceValue");
            }         
        }

        #region Re-Open image in original size

        private DisplayImageInOtherWindowOperation reOpenImageOperation;

        /// <summary>
        /// Returns an empty name when no wiring is selected (NAN), and that name is then passed on
        /// to GetConfigFilePath.
        /// </summary>
        private string GetImageName()
        {
            string imageName = string.Empty;
            if (this.SelectedVASetting == EnumAnalogOutputType.Ammeter)
            {
                imageName = "Ammeter.png";
            }
            else if (this.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
            {
                imageName = "Voltmeter.png";
            }
            return imageName;
        }


        RelayCommand reOpenImageCommand;
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand(
                      p => this.ReOpenImage(p));
                }
                return reOpenImageCommand;
            }
        }

        /// <summary>
        /// Resolves the full-size image file through the context's config path and creates a new
        /// display operation on each call, replacing the previous one.
        /// </summary>
        public void ReOpenImage(object parameter)
        {          
            string originImage = Context.GetConfigFilePath(this.GetImageName());
            this.reOpenImageOperation = new DisplayImageInOtherWindowOperation(originImage);
            this.reOpenImageOperation.ReOpenImageCommand(Context, parameter);          
        }

        #endregion

        string targetImage = "/Welbetor.IA.YEW.Verification.Resources;component/Ammeter.png";

        /// <summary>
        /// Recomputed on each read. When the setting is neither ammeter nor voltmeter it returns
        /// the last stored value, which starts as the ammeter image. A value assigned through the
        /// setter is overwritten on the next read whenever one of the two settings is selected.
        /// </summary>
        public string TargetImage
        {
            get
            {
                if (this.SelectedVASetting == EnumAnalogOutputType.Ammeter)
                {
                    targetImage = "/Welbetor.IA.YEW.Verification.Resources;component/Ammeter.png";
                }
                else if (this.SelectedVASetting == EnumAnalogOutputType.Voltmeter)
                {
                    targetImage = "/Welbetor.IA.YEW.Verification.Resources;component/Voltmeter.png";
                }
                return targetImage;
            }
            set
            {
                targetImage = value;
                this.RaisePropertyChanged("TargetImage");
            }
        }

    }
}
