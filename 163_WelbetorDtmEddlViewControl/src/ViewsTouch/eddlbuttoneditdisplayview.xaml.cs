using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;
using Microsoft.Win32;
using System.IO;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;


namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using EddlButtonEditDisplayViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlButtonEditDisplayViewModel;
	/// <summary>
	/// The button view that opens an edit display.
	/// </summary>
	public partial class EddlButtonEditDisplayView : System.Windows.Controls.UserControl, IEddlViewBase
	{
		private IWpfEddlCommunicateFunction _mainWindow;
		private List<ContentControl> chilidViewItems;

		private EddlButtonEditDisplayView(ref IWpfEddlCommunicateFunction mainFrame)
			: base()
		{
			this.InitializeComponent();

			this.chilidViewItems = new List<ContentControl>();
			this._mainWindow = mainFrame;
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
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
		{
			// The host frame is kept by this view so the click can hand the loaded view model to
			// it.
			ContentControl viewItem = new EddlButtonEditDisplayView(ref mainFrame);
			var viewModel = (EddlButtonEditDisplayViewModel)EddlButtonEditDisplayViewModel.CreateInstance(_item);
			viewModel.Create(ref mainFrame, ref viewItem);

			viewItem.DataContext = viewModel;

			return viewItem;
		}

		/// <summary>
		/// The work is queued on the dispatcher, so it runs after the click has finished routing
		/// rather than inside the handler.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.BeginInvoke(new Action(delegate
			{
				EddlButtonEditDisplayViewModel viewModel =
				(EddlButtonEditDisplayViewModel)this.DataContext;
				// Only a successful load switches the host window to this edit display; on false
				// the current item stays as it was.
				bool isLoaded = viewModel.LoadFromButtonClick(string.Empty);

				if (isLoaded)
				{
					// The host passed at construction must also implement IWpfUiBaseFunction and
					// IEddlBaseItem; if it does not, the cast gives null and the next lines throw
					// inside the dispatched call.
					IWpfUiBaseFunction mainUiWindow = this._mainWindow as IWpfUiBaseFunction;
					mainUiWindow.CurrentEddlItem = viewModel;

					(mainUiWindow as IEddlBaseItem).Refresh();
				}
			}));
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
	}
}
