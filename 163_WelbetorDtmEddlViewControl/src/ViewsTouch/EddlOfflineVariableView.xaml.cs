/*
 * Code-behind for the generic touch view of an offline variable. CreateInstance builds the control
 * with an EddlOfflineVariableViewModelBase from the reference and editable items, sets both
 * qualifiers, lets Create adjust the view and main frame by reference, and stores the view model
 * as the DataContext. The text-change handler has an empty body, and the copy button only copies
 * loaded values into the offline values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Eddl Offline Variable View
    /// </summary>
    public partial class EddlOfflineVariableView : UserControl
    {
        #region Constructor/Markup Support

        /// <summary>
        /// 初期設定処理
        /// </summary>
        public EddlOfflineVariableView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="mainFrame">メインフレーム通信機能</param>
        /// <param name="refItem">EDD上の値</param>
        /// <param name="editItem">EDD編集可能な値</param>
        /// <param name="qual">EDD上の状態 (通常時:NotQual)</param>
        /// <returns>EDDマネージャ空間の最上位インスタンス</returns>
        public static System.Windows.Controls.ContentControl CreateInstance(
            IWpfEddlCommunicateFunction mainFrame,
            IItemBaseInformation refItem,
            IItemBaseInformation editItem,
            QualifierType qual)
        {
            // Create receives this view by reference and may replace it; the final reference is
            // the one returned.
            ContentControl view = new EddlOfflineVariableView();
         
            // The factory result is cast to the base view model type, so any other type throws
            // InvalidCastException.
            var vm = (EddlOfflineVariableViewModelBase)EddlOfflineVariableViewModelBase.CreateInstance(
                refItem, 
                editItem);
            vm.Qual = qual;

            // Both qualifiers start from the caller's value.
            vm.QualOffline = qual;
            
            vm.Create(ref mainFrame, ref view);

            // Copy_Click later reads the view model back from this DataContext.
            view.DataContext = vm;

            return view;
        }
        #endregion

        #region Events
        /// <summary>
        /// タッチ用テキスト変更処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
           
        }

        /// <summary>
        /// AdvView(WPF)から、Offline時にONLINEでLoad/ReadValue時のValueをOffline値にCopyする
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            EddlOfflineVariableViewModelBase vm = (EddlOfflineVariableViewModelBase)this.DataContext;
            // Only the copy happens here; no preset follows it.
            vm.CopyLoadVariables2OfflineVariables();
        }
        #endregion

    }
    
}
