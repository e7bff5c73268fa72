/*
 * Drives the wizard step that asks the user to set the function switch. It handles Back, Next and
 * Abort, and it offers a command that reopens a reference image in another window. No code here
 * changes button states after construction, so they keep the values given in the constructor.
 * Skip, Done and unknown IDs go to the base page.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public class SetFunctionSwitchViewModel : WizardPageBase
    {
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

        /// <summary>
        /// Fixed image file name handed to every new display operation.
        /// </summary>
        private string ImagePath = "AM012FunctionSwitch.png";

        /// <summary>
        /// Holds only the operation created by the latest ReOpenImage call.
        /// </summary>
        private DisplayImageInOtherWindowOperation reOpenImageOperation = null;

        public SetFunctionSwitchViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // Unlike the input-value step, Next gets true as its fourth constructor argument here,
            // matching Back and Abort.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() { 
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, true, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, true),
                            new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true)
                        };
        }

        public override string Name
        {
            get { return Resources.Resources.Step_Set_Function_Switch; }
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    {
                        this.GoBack();
                        break;
                    }
                case (int)CustomActionIds.Next:
                    {
                        this.GoNext();
                        break;
                    }
                case (int)CustomActionIds.Abort:
                    {
                        this.Cancel();
                        break;
                    }
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        private RelayCommand reOpenImageCommand;

        /// <summary>
        /// Created on first read and then reused, so all bindings share one command; its parameter
        /// is passed straight to ReOpenImage.
        /// </summary>
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand(p =>
                    {
                        this.ReOpenImage(p);
                    });
                }
                return reOpenImageCommand;
            }
        }

        public void ReOpenImage(object parameter)
        {
            // A fresh operation is built on every call, replacing the previous reference, and is
            // then given the command parameter.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }
    }
}
