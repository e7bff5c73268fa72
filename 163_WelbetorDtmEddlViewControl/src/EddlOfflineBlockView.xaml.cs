/*
 * Lists the child variable views of an offline block in ChildContents and offers a copy-all
 * button. AddChildView records each child in chilidViewItems and adds it to the panel. UpdateData
 * gives each child the new view model whose BaseItem.id matches that of the model it currently
 * shows. CopyAll_Click asks the block model to copy loaded values into offline ones while a wait
 * cursor is shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl
{
	public partial class EddlOfflineBlockView : UserControl, IEddlViewBase
	{

		List<ContentControl> chilidViewItems;
		
		EddlOfflineBlockView()
		{
			InitializeComponent();

			chilidViewItems = new List<ContentControl>();
		}
		
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,Welbetor.Dds.Hart.IItemBaseInformation _item)
		{
			ContentControl view = new EddlOfflineBlockView();
			
			EddlOfflineBlockViewModel model = (EddlOfflineBlockViewModel)EddlOfflineBlockViewModel.CreateInstance(_item);
			model.Create(ref mainFrame, ref view);

			view.DataContext = model;
			
			return view;
		}
		
		public void AddChildView(ContentControl viewItem)
		{
			this.chilidViewItems.Add(viewItem);
			this.ChildContents.Children.Add(viewItem);
		}
		public void UpdateData(List<IEddlBaseItem> viewModels)
		{
			foreach (ContentControl view in this.ChildContents.Children)
			{
				// Both sides are cast to EddlOfflineVariableViewModelBase, so each child's
				// DataContext and each passed view model must be of that type. The first id match
				// wins, and a child with no match keeps its model.
				foreach(IEddlBaseItem item in viewModels.Where(one => ((EddlOfflineVariableViewModelBase)one).BaseItem.id == ((EddlOfflineVariableViewModelBase)(view.DataContext)).BaseItem.id))
				{
					view.DataContext = item;
					break;
				}
			}
		}
        		
        private void CopyAll_Click(object sender, RoutedEventArgs e)
        {
       		// The previous override is saved so that it is restored, not cleared, once copying
       		// ends.
       		Cursor prevCursor = Mouse.OverrideCursor;
        	Mouse.OverrideCursor = Cursors.Wait;
        	EddlOfflineBlockViewModel model = this.DataContext as EddlOfflineBlockViewModel;
        	model.CopyLoadVariables2OfflineVariables();
        	
			Mouse.OverrideCursor = prevCursor;
        }
	}
}
