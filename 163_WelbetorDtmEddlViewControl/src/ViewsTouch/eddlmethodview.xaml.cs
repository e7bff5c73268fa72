using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;
using Microsoft.Win32;
using System.IO;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;


namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
	/// <summary>
	/// The eddl method view.
	/// </summary>
	public partial class EddlMethodView : System.Windows.Controls.UserControl, IEddlViewBase
	{
		private List<ContentControl> chilidViewItems;

		/// <summary>
		/// Initializes a new instance of the <see cref="EddlMethodView"/> class.
		/// </summary>
		private EddlMethodView()
			: base()
		{
			InitializeComponent();

			this.chilidViewItems = new List<ContentControl>();
		}

		/// <summary>
		/// The create instance.
		/// </summary>
		/// <param name="mainFrame">
		/// The main frame.
		/// </param>
		/// <param name="_item">
		/// The _item.
		/// </param>
		/// <returns>
		/// The create instance.
		/// </returns>
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,
			IItemBaseInformation _item, QualifierType qual)
		{
			// Only CreateInstance builds this view; the view model is wired through Create before
			// it becomes the DataContext, and Create may replace viewItem by ref.
			ContentControl viewItem = new EddlMethodView();
			var viewModel = (EddlMethodViewModel)EddlMethodViewModel.CreateInstance(_item);
			viewModel.Create(ref mainFrame, ref viewItem);
			viewItem.DataContext = viewModel;

			return viewItem;
		}

		/// <summary>
		/// The add child view.
		/// </summary>
		/// <param name="viewItem">
		/// The view item.
		/// </param>
		public void AddChildView(ContentControl viewItem)
		{
			this.chilidViewItems.Add(viewItem);
		}

		/// <summary>
		/// The update data.
		/// </summary>
		/// <param name="viewModels">
		/// The view models.
		/// </param>
		public void UpdateData(List<IEddlBaseItem> viewModels)
		{
		}

		/// <summary>
		/// Runs the device method of the bound view model; a missing or differently typed
		/// DataContext makes the click do nothing.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (this.DataContext == null)
			{
				return;
			}

			if (this.DataContext is EddlMethodViewModel)
			{
				((EddlMethodViewModel)this.DataContext).ExcecuteMethod();
			}
		}

		/// <summary>
		/// Marking the double click handled keeps a double tap from also reaching parent controls
		/// as a double click.
		/// </summary>
		private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			//Suppress the DoubleClick event
			e.Handled = true;
		}
	}
}
