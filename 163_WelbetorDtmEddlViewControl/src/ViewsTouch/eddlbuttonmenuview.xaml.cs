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
	/// <summary>
	/// The button view that opens a menu.
	/// </summary>
	public partial class EddlButtonMenuView : System.Windows.Controls.UserControl, IEddlViewBase
	{
		private IWpfEddlCommunicateFunction _mainWindow;
		private List<ContentControl> chilidViewItems;

		#region Constructors

		private EddlButtonMenuView(ref IWpfEddlCommunicateFunction mainFrame)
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
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,
			IItemBaseInformation _item)
		{
			ContentControl viewItem = new EddlButtonMenuView(ref mainFrame);
			var viewModel = (EddlButtonMenuViewModel)EddlButtonMenuViewModel.CreateInstance(_item);
			// The touch style must be set before Create so that the view model builds its content
			// in the touch layout.
			viewModel.CurrentEddlUIStyle = EddlUIStyle.TouchPadStyle;
			viewModel.Create(ref mainFrame, ref viewItem);

			viewItem.DataContext = viewModel;

			return viewItem;
		}
		#endregion

		/// <summary>
		/// The work is queued on the dispatcher so it runs after the click has finished routing.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.Dispatcher.BeginInvoke(new Action(delegate
			{
				EddlButtonMenuViewModel viewModel = (EddlButtonMenuViewModel)this.DataContext;
				bool isLoaded = viewModel.LoadFromButtonClick();

				if (isLoaded)
				{
					IWpfUiBaseFunction mainUiWindow = this._mainWindow as IWpfUiBaseFunction;
					// A menu without a parent takes the host's current item as its parent, so
					// going back from it returns there. If the current item is not an
					// IMenuTreeNode, the parent stays null.
					if (viewModel.ParentNode == null)
					{
						// Any failure while reading the host's current item is ignored, so the
						// menu still opens without a parent.
						try
						{
							viewModel.ParentNode = mainUiWindow.CurrentEddlItem as IMenuTreeNode;
						}
						catch (Exception)
						{
						}
					}

					// This must come after the parent is set, because it replaces the current item
					// that the parent was read from.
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
