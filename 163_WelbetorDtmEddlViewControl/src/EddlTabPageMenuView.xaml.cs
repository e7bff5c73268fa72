/*
 * Builds a tab page that hosts child views for a menu item. CreateInstance gets a menu view model
 * for the item, lets that view model's Create set up against the main frame and this control, and
 * then binds it as DataContext. Child views are added later through AddChildView.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.QualeNor;
using Fdt.Dtm.CommonComponent.Contract;
using System.Windows.Interop;



namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Interaction logic for EddlTabPageMenuView.xaml
    /// </summary>
    public partial class EddlTabPageMenuView : TabItem, IEddlViewBase
    {
        List<ContentControl> chilidViewItems;

        /// <summary>
        /// This constructor is not public, so pages are built only through CreateInstance.
        /// </summary>
        EddlTabPageMenuView()
            : base()
        {
            InitializeComponent();
            chilidViewItems = new List<ContentControl>();
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl component = new EddlTabPageMenuView();
            var viewModel = (EddlMenuViewModelBase)EddlMenuViewModelBase.CreateInstance(_item);
            viewModel.Create(ref mainFrame, ref component);
            component.DataContext = viewModel;
            return component;
        }
        public void AddChildView(ContentControl viewItem)
        {
            // Each child goes into the list and into the ChildContents panel, so both hold the
            // same children in the same order.
            this.chilidViewItems.Add(viewItem);
            this.ChildContents.Children.Add(viewItem);
        }
        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }
    }
}
