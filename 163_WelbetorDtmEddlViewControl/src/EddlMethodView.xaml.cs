/*
 * Presents a button bound to a method view model. CreateInstance builds the model from the item,
 * calls Create, and assigns the model as the DataContext. Clicking the button calls ExcecuteMethod
 * only when that DataContext is an EddlMethodViewModel. Child views are only recorded in
 * chilidViewItems and are never added to a panel, and UpdateData does nothing.
 */
using System.Collections.Generic;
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
	public partial class EddlMethodView : UserControl, IEddlViewBase
	{

		List<ContentControl> chilidViewItems;
		
		EddlMethodView()
		{
			InitializeComponent();

			chilidViewItems = new List<ContentControl>();
		}
		
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,Welbetor.Dds.Hart.IItemBaseInformation _item,Welbetor.Dds.Hart.QualifierType qual)
		{
			ContentControl view = new EddlMethodView();
			EddlMethodViewModel model = (EddlMethodViewModel)EddlMethodViewModel.CreateInstance(_item);
			model.Create(ref mainFrame, ref view);
			view.DataContext = model;
			
			return view;
		}
		
		public void AddChildView(ContentControl viewItem)
		{
			this.chilidViewItems.Add(viewItem);
		}
		
		public void UpdateData(List<IEddlBaseItem> viewModels)
		{
		}
		
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (this.DataContext == null)
				return;
			
			if (this.DataContext is EddlMethodViewModel)
			{
				EddlMethodViewModel model = this.DataContext as EddlMethodViewModel;
				model.ExcecuteMethod();
			}
		}

		private void Button_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Marks the double-click as handled, so the method is started only from the Click
			// handler.
			e.Handled = true;
		}
		
	}
}
