/*
 * Backs the connection step of the analog input wizard. It shows a fixed image, can open a picture
 * file in an external viewer, and maps the wizard's custom buttons to navigation. ReOpenImage
 * builds the file path with Context.GetConfigFilePath and passes it to a new
 * DisplayImageInOtherWindowOperation on each call.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.UI.ResultModel;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.AnalogInput
{
    public class ConnectionViewModel : BaseConnectionViewModel
    {
        /// <summary>
        /// Replaced on every ReOpenImage call.
        /// </summary>
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        public ConnectionViewModel(Wizard wizard, int id)
            :
            base(wizard, id)
        {
        }


        #region Image
        private string GetImageName()
        {
            string imageName=string.Empty;

            // The file name is fixed, so the resolved path depends only on what GetConfigFilePath
            // builds from it.
            imageName = "AnalogInput.png";

            return imageName;
        }
        public string TargetImage
        {
            get
            {
                // Returns a pack URI into a resource assembly and overwrites the backing field on
                // every read.
                targetImage = "/Welbetor.IA.YEW.Verification.Resources;component/AnalogInput.png";
                return targetImage;
            }
        }

        private string targetImage = string.Empty;
        #endregion

        #region Command
        RelayCommand reOpenImageCommand;
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (this.reOpenImageCommand == null)
                {
                    this.reOpenImageCommand = new RelayCommand(p => this.ReOpenImage(p));
                }
                return this.reOpenImageCommand;
            }
        }


        public void ReOpenImage(object parameter)
        {
            var path = Context.GetConfigFilePath(this.GetImageName());

            reOpenImageOperation = new DisplayImageInOtherWindowOperation(path);
            reOpenImageOperation.ReOpenImageCommand(this.Context, parameter);
        }
        #endregion

        public override string Name
        {
            get { return Resources.Resources.Label_Page_Step_Connecting; }
        }

        public override string Header
        {
            get
            {
                // Example: with Label_Enhanced_AI set to "AI" and Connecting set to "Step 1", the
                // header reads "AI(Step 1)".
                return string.Format("{0}({1})", Resources.Resources.Label_Enhanced_AI, Connecting);
            }
        }




        #region InvokeCustomAction
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                // On this page Back calls Finish, not GoBack. Next and Abort map to GoNext and
                // Cancel, and any other id goes to the base class.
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
        #endregion


    }
}
