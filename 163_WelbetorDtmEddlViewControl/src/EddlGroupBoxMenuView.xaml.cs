/*
 * Holds a group box of child views under a menu item's view model. AddChildView both records a
 * child in childViewItems and places it in the ChildContents panel, so the list mirrors what is
 * shown. Dispose walks that list, disposing each child that implements IDisposable, and then
 * disposes the DataContext if it implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;


namespace Welbetor.Dtm.EddlViewControl
{
	public partial class EddlGroupBoxMenuView : UserControl, IEddlViewBase, IDisposable
	{

		/// <summary>
		/// Kept alongside ChildContents.Children so that Dispose can reach every child added
		/// through AddChildView.
		/// </summary>
		List<ContentControl> childViewItems;
		
		EddlGroupBoxMenuView()
		{
			InitializeComponent();
			
			childViewItems = new List<ContentControl>();
		}
		
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,Welbetor.Dds.Hart.IItemBaseInformation _item)
		{
			ContentControl view = new EddlGroupBoxMenuView();
			
			EddlMenuViewModelBase model = (EddlMenuViewModelBase)EddlMenuViewModelBase.CreateInstance(_item);
			model.Create(ref mainFrame, ref view);
			
			view.DataContext = model;
			
			return view;
		}
		
		public void AddChildView(ContentControl viewItem)
		{
			this.childViewItems.Add(viewItem);
			this.ChildContents.Children.Add(viewItem);
		}
		public void UpdateData(List<IEddlBaseItem> viewModels)
		{
			
		}
		
		/// <summary>
		/// Virtual, so a subclass can extend disposal. Children are disposed before the view's own
		/// model.
		/// </summary>
		public virtual void Dispose()
		{
			foreach (ContentControl control in this.childViewItems)
			{
				IDisposable valueToDispose = control as System.IDisposable;
				if (valueToDispose != null) {
					valueToDispose.Dispose();
				}
			}
			
			IDisposable dataContextToDispose = this.DataContext as System.IDisposable;
			if (dataContextToDispose != null) {
				dataContextToDispose.Dispose();
			}
		}
	}
}
