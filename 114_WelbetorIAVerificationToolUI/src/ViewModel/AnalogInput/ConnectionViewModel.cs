/*
 * Drives the connection step of the analog input verification wizard and keeps no result data of
 * its own: it reads all of it from the shared VerificationToolResult.Instance. The constructor
 * installs five action items, and InvokeCustomAction maps their ids to wizard navigation.
 * TransmitterType picks a connection label from the transmitter type. TargetImage and GetImageName
 * pick the active or passive wiring picture from the analog input type, the first as a resource
 * path for binding and the second as a bare file name. ReOpenImageCommand hands that file name to
 * DisplayImageInOtherWindowOperation to show the picture in a separate window.
 */
namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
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
        /// Replaced on every ReOpenImage call, so only the latest operation is kept.
        /// </summary>
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        private RelayCommand reOpenImageCommand;
        private string transmitterType = string.Empty;
        /// <summary>
        /// Backing field for TargetImage; it keeps its value between reads and starts empty.
        /// </summary>
        private string targetImage = string.Empty;

        public ConnectionViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Each item pairs an id from CustomActionIds with its localized label, and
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
            // Back leaves the wizard through Finish; Skip, Done and any unknown id go to the base
            // class.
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
                // Only the 1A and 4A transmitter types have their own connection label; every
                // other value shows the not-a-type label.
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

        public string TargetImage
        {
            get
            {
                // Current selects the active picture and VoltageAndDigital the passive one. For
                // any other type the field is not assigned, so the previous path is returned, or
                // an empty string on the first read.
                if (VerificationToolResult.AnalogInputType == EnhancedVerificationTypeValid.Current)
                {
                    targetImage = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Active.png";
                }
                else if (VerificationToolResult.AnalogInputType == EnhancedVerificationTypeValid.VoltageAndDigital)
                {
                    targetImage = @"/Welbetor.IA.VerificationTool.Resources;component/AnalogInput_Passive.png";
                }
                return targetImage;
            }
        }
        private string GetImageName()
        {
            // This local shadows the field, so the cached TargetImage path is left untouched; the
            // result is empty when the input type is neither Current nor VoltageAndDigital.
            string targetImage = string.Empty;
            if (VerificationToolResult.AnalogInputType == EnhancedVerificationTypeValid.Current)
            {
                targetImage = "AnalogInput_Active.png";
            }
            else if (VerificationToolResult.AnalogInputType == EnhancedVerificationTypeValid.VoltageAndDigital)
            {
                targetImage = "AnalogInput_Passive.png";
            }
            return targetImage;
        }

        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // Created once and cached so that bindings keep the same command instance.
                if (this.reOpenImageCommand == null)
                {
                    this.reOpenImageCommand = new RelayCommand(p => ReOpenImage(p));
                }
                return this.reOpenImageCommand;
            }
        }
        public void ReOpenImage(object parameter)
        {
            // The file name is worked out when the command runs, so it follows any change to the
            // input type made since the page opened.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(this.GetImageName());
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }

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
