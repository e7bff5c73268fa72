/*
 * Drives the connection step of the analog output verification wizard for one of two outputs,
 * chosen by SelectedAOType, and reads its state from the shared VerificationToolResult.Instance.
 * The constructor installs five action items, and InvokeCustomAction maps their ids to wizard
 * navigation. TransmitterType picks a connection label from the transmitter type. TargetImage and
 * GetImageName read AnalogOutput1Type for AO1 or AnalogOutput2Type for AO2 and pick the active or
 * passive picture, either as a resource path for binding or as a bare file name.
 * ReOpenImageCommand passes that file name to DisplayImageInOtherWindowOperation to show the
 * picture in a separate window.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogOutput
{
    using System;
    using Welbetor.IA.VerificationTool.Datatypes;
    using Welbetor.IA.VerificationTool.UI.Model;
    using System.Collections.Generic;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
    using Welbetor.IA.WPF.Toolkit.Navigation;

    public class ConnectionViewModel : WizardPageBase
    {
        /// <summary>
        /// Which output this page shows; only AO1 and AO2 select a picture.
        /// </summary>
        private AOTypes selectedAOType;
        /// <summary>
        /// Replaced on every ReOpenImage call.
        /// </summary>
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        private RelayCommand reOpenImageCommand;
        private string transmitterType = string.Empty;
        /// <summary>
        /// Backing field for TargetImage; it is kept between reads and starts empty.
        /// </summary>
        private string targetImage = string.Empty;

        public ConnectionViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Each item pairs a CustomActionIds id with its localized label, and
            // InvokeCustomAction receives these ids cast to int.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() 
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
            };
        }

        /// <summary>
        /// Invokes custom action
        /// </summary>
        /// <param name="actionId">Action Id</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Back ends the wizard through Finish; Skip, Done and unknown ids are handled by the
            // base class.
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    this.Finish();
                    break;
                case (int)CustomActionIds.Next:
                    this.GoNext();
                    break;
                case (int)CustomActionIds.Abort:
                    this.Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #region IWizardPage implementaion

        /// <summary>
        /// Gets page Name
        /// </summary>        
        public override string Name
        {
            get
            {
                return Resources.Resources.Step_Connection;
            }
        }
        #endregion        

        /// <summary>
        /// Every read returns the shared singleton, so all pages work on the same result data.
        /// </summary>
        public VerificationToolResult VerificationToolResult
        {
            get
            {
                return VerificationToolResult.Instance;
            }
        }

        public string TransmitterType
        {
            get
            {
                // Only 1A and 4A have their own connection label; any other transmitter type shows
                // the not-a-type label.
                if (VerificationToolResult.TransmitterType == EnumTransmitterType.TransmitterType1A)
                {
                    return Resources.Resources.Label_Connection_1A;
                }
                else if (VerificationToolResult.TransmitterType == EnumTransmitterType.TransmitterType4A)
                {
                    return Resources.Resources.Label_Connection_4A;
                }
                else
                {
                    return Resources.Resources.Label_TramsmitterType_NANType;
                }
            }
            set
            {
                transmitterType = value;
                RaisePropertyChanged("TransmitterType");
            }
        }

        public string InputOutputTerminalMessage
        {
            get
            {
                return VerificationToolResult.InputOutputTerminalMessage;
            }
        }

        /// <summary>
        /// Setting this raises no change notification, so TargetImage reflects a new value only
        /// when it is read again.
        /// </summary>
        public AOTypes SelectedAOType
        {
            get
            {
                return selectedAOType; ;
            }
            set
            {
                selectedAOType = value;
            }
        }

        public string TargetImage
        {
            get
            {
                // The choice has two levels: the output number picks which type to read, and that
                // type picks the picture. Example: AO2 with AnalogOutput2Type set to Current gives
                // the active path. When no branch matches, the field's earlier value is returned,
                // or an empty string on the first read.
                if (this.SelectedAOType == AOTypes.AO1)
                {
                    if (VerificationToolResult.AnalogOutput1Type == EnhancedVerificationTypeValid.Current)
                    {
                        targetImage = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Active.png";
                    }
                    else if (VerificationToolResult.AnalogOutput1Type == EnhancedVerificationTypeValid.VoltageAndDigital)
                    {
                        targetImage = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Passive.png";
                    }
                }
                else if (this.SelectedAOType == AOTypes.AO2)
                {
                    if (VerificationToolResult.AnalogOutput2Type == EnhancedVerificationTypeValid.Current)
                    {
                        targetImage = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Active.png";
                    }
                    else if (VerificationToolResult.AnalogOutput2Type == EnhancedVerificationTypeValid.VoltageAndDigital)
                    {
                        targetImage = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogOutput_Passive.png";
                    }
                }
                return targetImage;
            }
        }
        private string GetImageName()
        {
            // This local shadows the field, so the cached TargetImage path is not changed here.
            // The result is empty unless both the output and its type match a branch.
            string targetImage = string.Empty;
            if (this.SelectedAOType == AOTypes.AO1)
            {
                if (VerificationToolResult.AnalogOutput1Type == EnhancedVerificationTypeValid.Current)
                {
                    targetImage = "AnalogOutput_Active.png";
                }
                else if (VerificationToolResult.AnalogOutput1Type == EnhancedVerificationTypeValid.VoltageAndDigital)
                {
                    targetImage = "AnalogOutput_Passive.png";
                }
            }
            else if (this.SelectedAOType == AOTypes.AO2)
            {
                if (VerificationToolResult.AnalogOutput2Type == EnhancedVerificationTypeValid.Current)
                {
                    targetImage = "AnalogOutput_Active.png";
                }
                else if (VerificationToolResult.AnalogOutput2Type == EnhancedVerificationTypeValid.VoltageAndDigital)
                {
                    targetImage = "AnalogOutput_Passive.png";
                }
            }
            return targetImage;
        }
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // Built once and cached so that bindings keep one command instance.
                if (this.reOpenImageCommand==null)
                {
                    this.reOpenImageCommand = new RelayCommand(p=>  ReOpenImage(p)); 
                }
                return this.reOpenImageCommand;
            }
        }
        public void ReOpenImage(object parameter)
        {
            // The image name is computed when the command runs, so it follows the current
            // SelectedAOType and output types.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(this.GetImageName());
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }

        /// <summary>
        /// These values are the ids given to the action items, and InvokeCustomAction compares them
        /// by equality.
        /// </summary>
        [System.Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }
    }
}
