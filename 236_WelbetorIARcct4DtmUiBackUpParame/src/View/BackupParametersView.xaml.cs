using System.Windows.Controls;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.View
{
    /// <summary>
    /// Interaction logic for BackupParametersView
    /// </summary>
    public partial class BackupParametersView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BackupParametersView" /> class.
        /// </summary>
        public BackupParametersView()
        {
            this.InitializeComponent();
            // The value is read only from the resource library and is not used afterwards.
            string h = Welbetor.IA.Rcct.ResourceLibrary.Properties.Resources.MESSAGE_CAPTION_ROTAMASS;
        }
    }
}
