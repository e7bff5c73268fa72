using System.Windows.Controls;

namespace Welbetor.IA.DRS.Service.UI.Views
{
	/// <summary>
	/// Interaction logic for Service1View.xaml
	/// </summary>
	public partial class Service1View : UserControl
	{
		/// <summary>
		/// Builds the message box, progress bar and Copy/Save CSV buttons declared in the markup.
		/// </summary>
		public Service1View()
		{
			InitializeComponent();
		}
	}
}
