/*
 * Code-behind for the EDDL menu view. A static factory builds the view, pairs it with a view model
 * created from the item information and sets that model as the view's data context. The view keeps
 * the child views added to it in a list.
 */
using Fdt.Dtm.Infrastructure;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// EddlMenu応答パスのXAMLビューを処理する
    /// </summary>
    public partial class EddlMenuViewBase : UserControl, IEddlViewBase
    {
        /// <summary>
        /// 表示内容
        /// </summary>
        private List<ContentControl> chilidViewItems;

        /// <summary>
        /// 最大応答タブ数
        /// 0:描画しない、1～:タブ数
        /// </summary>
        private readonly uint maxTabSize = 1;


        /// <summary>
        /// Private so that instances come only from CreateInstance, which also attaches the view
        /// model.
        /// </summary>
        private EddlMenuViewBase()
        {
            this.InitializeComponent();
            //chiled list
            chilidViewItems = new List<ContentControl>();
        }
        /// <summary>
        /// ビューとビューモデルの接続
        /// </summary>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item)
        {
            ContentControl view = new EddlMenuViewBase();
            EddlMenuViewModelBase viewModel = (EddlMenuViewModelBase)EddlMenuViewModelBase.CreateInstance(_item);
            // Create receives the view by ref, so the data context on the next line is set on
            // whatever view Create leaves in the variable.
            viewModel.Create(ref mainFrame, ref view);
            view.DataContext = viewModel;
            return view;
        }



        /// <summary>
        /// event handler
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
        }

        /// <summary>
        /// EDDLメニューのViewに子要素を追加する
        /// </summary>
        public void AddChildView(ContentControl viewItem)
        {
            // Children are kept in call order with no duplicate check, so adding the same view
            // twice stores it twice.
            chilidViewItems.Add(viewItem);
        }

        public void UpdateData(List<IEddlBaseItem> viewModels)
        {
        }
    }
}
