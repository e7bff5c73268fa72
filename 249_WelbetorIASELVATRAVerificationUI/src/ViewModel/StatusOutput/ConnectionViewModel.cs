/*
 * Defines the connecting step of the status-output wizard. It maps its custom button IDs to
 * finish, next and cancel navigation and builds its title from resource strings. It also exposes a
 * fixed image path for binding and a command that opens a configured image in another window.
 */
using System;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Rs = Welbetor.IA.SELVATRA.Verification.Resources.Resources;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.StatusOutput
{
    public class ConnectionViewModel : BaseConnectionViewModel
    {
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        private RelayCommand reOpenImageCommand;
        private string targetImage = string.Empty;

        /// <summary>
        /// Passes the wizard and page ID through to the base page unchanged. GoNext later moves to
        /// page ID + 1.
        /// </summary>
        public ConnectionViewModel(Wizard wizard, int id) : base(wizard, id)
        { }

        /// <summary>
        /// Button IDs: 1 finishes the wizard, 2 moves to the next page and 5 cancels. Any other ID
        /// falls through to the base page's handling.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case 1://FinishActionId
                    this.Finish();
                    break;
                case 2://GoNextActionId
                    this.GoNext();
                    break;
                case 5://GoCancelActionId
                    this.Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override string Name { get { return Rs.Label_Page_Step_Connecting; } }

        public override string Header
        {
            get
            {
                // Produces the resource label followed by the inherited Connecting text in
                // parentheses, with no space between them.
                return string.Format("{0}({1})", Rs.Label_Enhanced_SO, Connecting);
            }
        }

        public string TargetImage
        {
            get
            {
                // Each read rewrites the field with the same constant component resource path, so
                // the getter always returns this value.
                targetImage = "/Welbetor.IA.YEW.Verification.Resources;component/StatusOutput.png";
                return targetImage;
            }
        }

        /// <summary>
        /// Only the file name is given here. ReOpenImage resolves it to a full path through the
        /// function context, separately from TargetImage.
        /// </summary>
        private string GetImageName()
        {
            return "StatusOutput.png";
        }

        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // Created once and cached, so every binding gets the same command instance.
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand((p) => { this.ReOpenImage(p); });
                }
                return reOpenImageCommand;
            }
        }

        public void ReOpenImage(object parameter)
        {
            String path = this.Context.GetConfigFilePath(this.GetImageName());
            // Each call builds a new operation for the resolved path and replaces the one held in
            // the field.
            this.reOpenImageOperation = new DisplayImageInOtherWindowOperation(path);
            this.reOpenImageOperation.ReOpenImageCommand(Context, parameter);
        }
    }
}
