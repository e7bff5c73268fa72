/*
 * Builds a touch-style menu view. The private constructor is reached only through CreateInstance,
 * which takes these steps in order: it makes a view model from the item, switches it to the touch
 * pad style, lets it wire itself to the main frame and the view, and then binds it as the
 * DataContext. Child views are collected through AddChildView.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public partial class EddlMenuViewBase : UserControl, IEddlViewBase
    {
        /// <summary>
        /// Child views in the order they were added; adding the same view twice stores it twice.
        /// </summary>
        private List<ContentControl> chilidViewItems;

        private EddlMenuViewBase()
        {
            InitializeComponent();
            this.chilidViewItems = new List<ContentControl>();
        }

        public static ContentControl CreateInstance(
            IWpfEddlCommunicateFunction mainFrame,
            IItemBaseInformation _item)
        {
            ContentControl ec = new EddlMenuViewBase();

            EddlMenuViewModelBase viewModel;
            // The cast assumes the factory returns an EddlMenuViewModelBase; any other type throws
            // InvalidCastException here.
            viewModel = (EddlMenuViewModelBase)EddlMenuViewModelBase.CreateInstance(_item);
            viewModel.CurrentEddlUIStyle = EddlUIStyle.TouchPadStyle;
            // Because ec is passed by ref, Create may replace it, so the control that gets the
            // DataContext and is returned is whatever ec holds after this call.
            viewModel.Create(ref mainFrame, ref ec);
            ec.DataContext = viewModel;

            return ec;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        public void AddChildView(ContentControl viewItem)
        {
            this.chilidViewItems.Add(viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }
    }
}
