using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.Wizard
{
    /// <summary>
    /// The wizard the flow configuration wizards' user control agents load by name (FCW, ExpandFcw, Fcw3, DYF): its
    /// DataContext is the agent's wizard view model, whose Sequences, when first read, build the steps and start the
    /// first page, and whose current step's Content is the page view.
    /// </summary>
    public partial class FcwWizard : UserControl
    {
        public FcwWizard()
        {
            this.InitializeComponent();
        }
    }
}
