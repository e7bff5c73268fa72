namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ActionView.xaml
    /// </summary>
    public partial class ActionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionView" /> class.
        /// </summary>
        public ActionView()
        {
            // Loads the layout defined in ActionView.xaml. The control adds no behaviour of its
            // own.
            this.InitializeComponent();
        }
    }
}
