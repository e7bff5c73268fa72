using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM;
using System.Windows;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.PulseOutput
{
    /// <summary>
    /// Connection view model
    /// </summary>
    public class ConnectionViewModel : BaseConnectionViewModel
    {
        /// <summary>
        /// The reopen image operation
        /// </summary>
        DisplayImageInOtherWindowOperation reOpenImageOperation = null;

        /// <summary>
        /// The re open image command
        /// </summary>
        RelayCommand reOpenImageCommand = null;
        /// <summary>
        /// The target image
        /// </summary>
        string targetImage = string.Empty;

        /// <summary>
        /// Connections the view model.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        /// <param name="id">The id.</param>
        public ConnectionViewModel(Wizard wizard, int id)
            : base(wizard, id)
{
        }
        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Back finishes the wizard rather than stepping back, because this is the first page
            // and has no earlier step.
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

       
        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {

            get
            {
                return Resources.Resources.Label_Page_Step_Connecting;
            }
        }
        #region header
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        public override string Header
        {
            // The header combines the pulse output label with the step text from the base class,
            // for example "Label(Connecting)".
            get { return string.Format("{0}({1})", Resources.Resources.Label_Enhanced_PO, Connecting); }
        }
        #endregion

        #region TargetImage

        /// <summary>
        /// Gets the target image.
        /// </summary>
        public string TargetImage
        {
            get
            {
                // A pack URI into the resources assembly; the view binds to it, so the value is
                // fixed whatever the field held.
                this.targetImage = "/Welbetor.IA.SELVATRA.Verification.Resources;component/PulseOutput.png";
                return this.targetImage;
            }
        }

        /// <summary>
        /// Gets the name of the image.
        /// </summary>
        /// <returns></returns>
        private string GetImageName()
        {
            string imageName = string.Empty;
            // Bare file name that ReOpenImage resolves against the config folder, not the pack URI
            // used by TargetImage.
            imageName = "PulseOutput.png";
            return imageName;

        }

        #endregion

        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (this.reOpenImageCommand == null)
                {
                    // There is no can-execute predicate, so the command is always enabled.
                    this.reOpenImageCommand = new RelayCommand(
                        (p) => this.ReOpenImage(p));
                }
                return this.reOpenImageCommand;
            }
        
        }
        /// <summary>
        /// Called when [re open image].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void ReOpenImage(object parameter)
        {
            // The image is looked up by name in the configuration path so it can open in a
            // separate window.
            string sourceImage = this.Context.GetConfigFilePath(GetImageName());
            // A new operation is made on each call, replacing the one kept from the last call.
            this.reOpenImageOperation = new DisplayImageInOtherWindowOperation(sourceImage);
            this.reOpenImageOperation.ReOpenImageCommand(Context, parameter);
        }
    }
}
