/*
 * Hosts child views in a touch-style group box, keeps the mouse wheel from being taken by those
 * children, and disposes the children and its view model together. CreateInstance builds the view
 * and gets a menu view model from the item. It sets the touch pad style and lets the view model
 * connect itself to the frame and the container. Only then does it bind the view model as
 * DataContext. Children added through AddChildView go both into the visual panel and into a
 * private list, which Dispose walks afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Interaction logic for EddlGroupBoxMenuView.xaml
    /// </summary>
    public partial class EddlGroupBoxMenuView : EddlGroupBoxMenuBaseView, IEddlViewBase, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Tracked apart from ChildContents.Children, so Dispose reaches only the views added
        /// through AddChildView.
        /// </summary>
        private List<ContentControl> childViewItems;
        #endregion


        #region Constructor
        /// <summary>
        /// Private, so outside code gets instances only through CreateInstance, which also sets up
        /// the view model.
        /// </summary>
        private EddlGroupBoxMenuView()
        {
            InitializeComponent();
            childViewItems = new List<ContentControl>();
            ChildContents.PreviewMouseWheel += new MouseWheelEventHandler(ChildContents_PreviewMouseWheel);
        }

        #endregion

        /// <summary>
        /// The sender is ChildContents, since the handler is attached there. Marking the preview
        /// handled keeps nested children from using the wheel. The copy raised as MouseWheelEvent
        /// on ChildContents then bubbles to its ancestors, such as an enclosing scroll area.
        /// </summary>
        void ChildContents_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelEventArgs NewEevent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            NewEevent.RoutedEvent = MouseWheelEvent;
            NewEevent.Source = sender;
            var parent = (UIElement)sender;
            parent.RaiseEvent(NewEevent);
            e.Handled = true;
        }

        #region Public Methods

        #region IEddlViewBase Members
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl viewContainer = new EddlGroupBoxMenuView();
            // A direct cast, so an item whose view model is not an EddlMenuViewModelBase throws
            // InvalidCastException here.
            EddlMenuViewModelBase viewModel = (EddlMenuViewModelBase)EddlMenuViewModelBase.CreateInstance(_item);

            viewModel.CurrentEddlUIStyle = EddlUIStyle.TouchPadStyle;    // Touch PAD View Style
            // Both arguments are passed by ref, so the DataContext below is set on, and the result
            // is, whatever container viewContainer refers to after Create returns.
            viewModel.Create(ref mainFrame, ref viewContainer); // connect service, connect view to data model

            viewContainer.DataContext = viewModel;
            return viewContainer;
        }

        /// <summary>
        /// Add (MenuViewItem, EditViewItem...etc.) for EddlGroupBoxView on GroupBox.
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            childViewItems.Add(viewItem);
            ChildContents.Children.Add(viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
            
        }


        /// <summary> 
        /// Dispose all childViewItem's member
        /// </summary> 
        /// <remarks> Dispoase Member's Variance</remarks> 
        public virtual void Dispose()
        {
            // Children that do not implement IDisposable are skipped, and the view model is
            // disposed only after all children.
            foreach (ContentControl child in childViewItems)
            {
                var disposableViewItem = child as IDisposable;
                if (disposableViewItem != null)
                {
                    disposableViewItem.Dispose();
                }
            }
            IDisposable disposableViewModel = this.DataContext as IDisposable;
            if (disposableViewModel != null) disposableViewModel.Dispose();
        }
        #endregion

        #endregion
    }
}
