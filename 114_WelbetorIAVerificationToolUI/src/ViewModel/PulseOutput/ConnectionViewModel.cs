/*
 * Connection step of the pulse output verification, showing the transmitter's connection label,
 * the terminal message and a wiring image from the shared VerificationToolResult. The image
 * depends on the pulse output type of the output picked by SelectedPOType. TargetImage returns a
 * component resource path for the page itself, while ReOpenImageCommand passes the bare file name
 * to DisplayImageInOtherWindowOperation to show the same picture in another window. Both go
 * through GetImageNameSourceByeType, so the page image and the separate window always agree. Back
 * finishes the wizard, Next advances and Abort cancels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput
{
    public class ConnectionViewModel : WizardPageBase
    {
        /// <summary>
        /// Recreated on every ReOpenImage call, so it always uses the current selection's file
        /// name.
        /// </summary>
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        private RelayCommand reOpenImageCommand;
        private string transmitterType = string.Empty;
        /// <summary>
        /// Keeps the last computed path; if SelectedPOType is neither AO1 nor AO2, TargetImage
        /// returns this previous value, which is empty at first.
        /// </summary>
        private string targetImage = string.Empty;

        /// <summary>
        /// Members are used as plain action IDs and compared by equality in InvokeCustomAction.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back = 1,    // 0x0000 0001
            Next = 2,   // 0x0000 0002
            Skip = 3, // 0X0000 0003 
            Done = 4,  // 0x0000 0004
            Abort = 5, // 0X0000 005
        }

        public ConnectionViewModel(Wizard wizard,int id)
            : base(wizard,id)
        {
            // Only Next and Abort start enabled; Back, Skip and Done start disabled.
            specificActions = new List<YApplicationSpecificActionItemCustom> 
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Resources.Label_Back,Resources.Resources.Label_Back,false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next,Resources.Resources.Label_Next,true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip,Resources.Resources.Label_Skip,false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done,false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort,true, true)
            };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Back:
                    // Back ends the wizard through Finish instead of navigating to a previous
                    // page.
                    Finish();
                    break;
                case CustomActionIds.Next:
                    GoNext();
                    break;
                case CustomActionIds.Abort:
                    Cancel();
                    break;
                default:
                    // Skip and Done are not handled here and fall through to the base class.
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override string Name
        {
            get { return Resources.Resources.Step_Connection; }
        }

        /// <summary>
        /// Exposes the singleton so the page reads transmitter and pulse output data from shared
        /// state.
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
                // Transmitter1A maps to the 1A connection label and Transmitter4A to the 4A label;
                // any other type gets the not-applicable label.
                if (VerificationToolResult.TransmitterType == EnumTransmitterType.Transmitter1A)
                {
                    return Resources.Resources.Label_Connection_1A;
                }
                if (VerificationToolResult.TransmitterType == EnumTransmitterType.Transmitter4A)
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
                // Passed through from the singleton with no change notification of its own.
                return VerificationToolResult.InputOutputTerminalMessage;
            }

        }
        public AOTypes SelectedPOType
        {
            get
            {
                return selectedPOType;
            }
            // No change notification is raised, so TargetImage is not re-read by bindings when the
            // selection changes.
            set
            {
                selectedPOType = value;
            }
        }
         AOTypes selectedPOType;

        public string TargetImage
        {
            get
            {
                // AO1 uses PulseOutput1Type and AO2 uses PulseOutput2Type; false requests the
                // in-assembly resource path.
                if (SelectedPOType == AOTypes.AO1)
                {
                    targetImage = GetImageNameSourceByeType(VerificationToolResult.PulseOutput1Type, false);
                }
                else if (SelectedPOType == AOTypes.AO2)
                {
                    targetImage = GetImageNameSourceByeType(VerificationToolResult.PulseOutput2Type, false);
                }
                return targetImage;

            }
          
        }
        private string GetImageName()
        {
            string imageName = string.Empty;
            // Same selection mapping as TargetImage, but true requests only the file name; any
            // other selection yields an empty string.
            if (SelectedPOType == AOTypes.AO1)
            {
                 imageName = GetImageNameSourceByeType(VerificationToolResult.PulseOutput1Type, true);
            }
            else if (SelectedPOType == AOTypes.AO2)
            {
                 imageName = GetImageNameSourceByeType(VerificationToolResult.PulseOutput2Type, true);
            }
            return imageName;
        }


        #region ReOpenImageCommand

        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // Created lazily on first read and reused for later reads.
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand((p) => ReOpenImage(p));
                }
                return reOpenImageCommand;
            }
        }

        public void ReOpenImage(object parameter)
        {
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(GetImageName());
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }
        #endregion ReOpenImageCommand

        /// <summary>
        /// HighSpeed1 and LowSpeed1 map to the Active1 image, HighSpeed2 to Active2, and the
        /// counter and status types, like any other value, map to Passive. For example, HighSpeed2
        /// with isReturnFileName false gives the component path ending in PulseOutput_Active2.png,
        /// and with true gives just that file name.
        /// </summary>
        private string GetImageNameSourceByeType(EnhancedVerificationTypeValid pulseOutputType, bool isReturnFileName)
        {
            string imageSource = string.Empty;
            if (pulseOutputType == EnhancedVerificationTypeValid.HighSpeed1 || pulseOutputType == EnhancedVerificationTypeValid.LowSpeed1)
            {
                if (isReturnFileName)
                {
                    imageSource = "PulseOutput_Active1.png";
                }
                else
                {
                    imageSource = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active1.png";
                }
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.HighSpeed2)
            {
                if (isReturnFileName)
                {
                    imageSource = "PulseOutput_Active2.png";
                }
                else
                {
                    imageSource = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Active2.png";
                }
            }
            else if (pulseOutputType == EnhancedVerificationTypeValid.ActiveCounter || pulseOutputType == EnhancedVerificationTypeValid.PassiveCounter || pulseOutputType == EnhancedVerificationTypeValid.StatusOutput)
            {
                if (isReturnFileName)
                {
                    imageSource = "PulseOutput_Passive.png";
                }
                else
                {
                    imageSource = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
                }
            }
            else
            {
                // Types not listed above fall back to the passive wiring image.
                if (isReturnFileName)
                {
                    imageSource = "PulseOutput_Passive.png";
                }
                else
                {
                    imageSource = @"/Welbetor.IA.VerificationTool.Resources;component/PulseOutput_Passive.png";
                }
            }
            return imageSource;
        }
    }
}
