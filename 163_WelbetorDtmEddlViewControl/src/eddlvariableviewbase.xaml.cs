/*
 * Code-behind for the EDDL variable view, built only through its static factory, which pairs the
 * view with a view model made from the item information.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// EddlVariable応答パスのXAMLビューを処理する
    /// </summary>
    public partial class EddlVariableViewBase : UserControl
    {
        private EddlVariableViewBase()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ビューとビューモデルの接続
        /// </summary>
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl view = new EddlVariableViewBase();
            // The cast throws if the view model factory returns an object of any other type.
            EddlVariableViewModelBase viewModel = (EddlVariableViewModelBase)EddlVariableViewModelBase.CreateInstance(_item);
            viewModel.Create(ref mainFrame, ref view);
            view.DataContext = viewModel;
            return view;
        }
    }
}
