namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    /// <summary>
    /// Interaction logic for ServiceFunctionView.xaml
    /// </summary>
    public partial class ServiceFunctionView
    {
        /// <summary>
        /// The XAML shows whatever the DataContext exposes as View, so the caller sets the
        /// DataContext after construction.
        /// </summary>
        public ServiceFunctionView()
        {
            this.InitializeComponent();
        }
    }
}
