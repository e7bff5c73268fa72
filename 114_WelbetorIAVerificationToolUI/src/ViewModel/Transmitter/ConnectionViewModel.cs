/*
 * Shows the transmitter connection step of the wizard as a page with five custom buttons, three of
 * which move the wizard, plus a command that shows the connection picture in a separate window.
 * Back ends the wizard through Finish, Next moves to the page whose id follows this one, and Abort
 * starts the confirmed cancel sequence of WizardPageBase. Other ids go to the base handler, which
 * is empty.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Windows;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.Transmitter
{
    public class ConnectionViewModel : WizardPageBase
    {
        /// <summary>
        /// Values count up from None = 0, so Back = 1 up to Abort = 5; the constructor gives the
        /// buttons these ids.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None,
            Back,
            Next,
            Skip,
            Done,
            Abort
        }
        /// <summary>
        /// The image file name handed to a new DisplayImageInOtherWindowOperation each time the
        /// picture is reopened.
        /// </summary>
        string ImagePath = "Transmitter_Connection.png";
        public ConnectionViewModel(Wizard wizard, int id) : base(wizard, id)
        {
            // Each button's id is its CustomActionIds value cast to int, which InvokeCustomAction
            // casts back to pick the case; labels come from the Resources strings.
            specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back,Resources.Resources.Label_Back, Resources.Resources.Label_Back,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next,Resources.Resources.Label_Next, Resources.Resources.Label_Next,true,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip,Resources.Resources.Label_Skip, Resources.Resources.Label_Skip,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done,Resources.Resources.Label_Done, Resources.Resources.Label_Done,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,Resources.Resources.Label_Abort, Resources.Resources.Label_Abort,true,true)
            };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch ((CustomActionIds)actionId)
            {
                case CustomActionIds.Back:
                    // Back calls Finish rather than GoBack, so it ends the wizard instead of
                    // stepping to the previous page.
                    Finish();
                    break;
                case CustomActionIds.Next:
                    GoNext();
                    break;
                case CustomActionIds.Abort:
                    Cancel();
                    break;
                // Skip (3) and Done (4) land here; WizardPageBase.InvokeCustomAction is empty, so
                // on this page they have no effect.
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override string Name
        {
            get
            {
                return IA.VerificationTool.Resources.Resources.Step_Connection;
            }
        }

        DisplayImageInOtherWindowOperation reOpenImageOperation;
        RelayCommand reOpenImageCommand;
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // The command is made on first read and reused afterwards, so every binding gets
                // the same instance.
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand(p => ReOpenImage(p));
                }
                return reOpenImageCommand;
            }
        }
        public void ReOpenImage(object parameter)
        {
            // A new operation is made on each call and kept in the field, replacing the previous
            // one; the command parameter is passed through unchanged.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }
    }
}
