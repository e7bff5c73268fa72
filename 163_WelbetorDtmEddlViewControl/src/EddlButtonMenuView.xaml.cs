/*
 * Shows a menu entry as a button. Clicking it loads the menu through its view model and, on
 * success, makes that view model the main window's current item. CreateInstance wires the view,
 * the view model and the main frame together. The button's tooltip is removed when the menu has no
 * help text.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// EddlButtonMenuView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlButtonMenuView : UserControl, IEddlViewBase
    {
        #region Private Member
        private IWpfEddlCommunicateFunction _mainWindow = null;
        private List<ContentControl> chilidViewItems = null;
        #endregion
        private EddlButtonMenuView(ref IWpfEddlCommunicateFunction mainFrame)
        {
            InitializeComponent();
            this.chilidViewItems = new List<ContentControl>();
            this._mainWindow = mainFrame;
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl view = new EddlButtonMenuView(ref mainFrame);
            var viewModel = (EddlButtonMenuViewModel)EddlButtonMenuViewModel.CreateInstance(_item);
            viewModel.Create(ref mainFrame, ref view);
            //create data context
            view.DataContext = viewModel;
            return view;
        }

        /// <summary>
        /// BeginInvoke defers the load until the current click event has returned. The cast
        /// requires the main frame to implement IWpfUiBaseFunction as well.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var viewModel = (EddlButtonMenuViewModel)DataContext;
                var result = viewModel.LoadFromButtonClick();
                if (result)
                {
                    ((IWpfUiBaseFunction)this._mainWindow).CurrentEddlItem = viewModel;
                }
            }), null);
        }

        /// <summary>
        /// DataContext is read here as EddlMenuViewModelBase. A null or empty Help string removes
        /// the tooltip before it opens.
        /// </summary>
        private void Button_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var viewModel = (EddlMenuViewModelBase)DataContext;
            //toooltip not display when help data is empty.
            if (viewModel.Help == null || viewModel.Help.Length == 0)
            {
                var button = (Button)sender;
                button.ToolTip = null;
            }
        }

        /// <summary>
        /// Children are stored in a list; UpdateData below has an empty body, so data updates do
        /// nothing for this view.
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            this.chilidViewItems.Add(viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }
    }
}
