/*
 * Shows an edit-display entry as a button. When clicked, the button asks its view model to load
 * and, if that succeeds, makes the view model the main window's current item. CreateInstance pairs
 * the view with its view model and with the main frame it reports to. The tooltip is suppressed
 * when the item has no help text.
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
    /// EddlButtonEditDisplayView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlButtonEditDisplayView : UserControl,IEddlViewBase
    {
        #region Private Member
        private IWpfEddlCommunicateFunction _mainWindow = null;
        private List<ContentControl> chilidViewItems = null;
        #endregion
        private EddlButtonEditDisplayView(ref IWpfEddlCommunicateFunction mainFrame)
        {
            InitializeComponent();
            this.chilidViewItems = new List<ContentControl>();
            this._mainWindow = mainFrame;
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl view = new EddlButtonEditDisplayView(ref mainFrame);
            var viewModel = (EddlButtonEditDisplayViewModel)EddlButtonEditDisplayViewModel.CreateInstance(_item);
            viewModel.Create(ref mainFrame, ref view);
            //create data context
            view.DataContext = viewModel;
            return view;
        }
        /// <summary>
        /// The load is queued on the dispatcher, so it runs after the click handler returns. The
        /// main frame must also implement IWpfUiBaseFunction, or the cast throws.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var viewModel = (EddlButtonEditDisplayViewModel)DataContext;
                var result = viewModel.LoadFromButtonClick();
                if (result)
                {
                    ((IWpfUiBaseFunction)this._mainWindow).CurrentEddlItem = viewModel;
                }
            }), null);
        }

        /// <summary>
        /// Setting ToolTip to null before it opens keeps an empty tooltip from appearing.
        /// </summary>
        private void Button_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var viewModel = (EddlEditDisplayViewModelBase)DataContext;
            //toooltip not display when help data is empty.
            if (viewModel.Help == null || viewModel.Help.Length == 0)
            {
                var button = (Button)sender;
                button.ToolTip = null;
            }
        }

        /// <summary>
        /// Child views are only collected in the list.
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            this.chilidViewItems.Add(viewItem);
        }

        /// <summary>
        /// Has an empty body, so data updates have no effect on this view.
        /// </summary>
        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }
    }
}
