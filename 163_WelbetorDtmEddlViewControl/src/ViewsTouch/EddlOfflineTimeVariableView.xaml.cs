/*
 * Code-behind for the touch view of an offline time-value variable. CreateInstance creates the
 * control and builds an EddlOfflineTimeValueVariableViewModel from the reference and editable
 * items. It sets both qualifiers, lets Create adjust the view and main frame by reference, and
 * makes the view model the DataContext. Every handler reads the view model back from that
 * DataContext. Typed text is stored, checked and applied to parameter state. Copying loaded values
 * to offline values is followed by a preset, and focus loss runs the preset as a task while
 * SyncDataSet is held false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// ViewTouch用　TimeValueを表現するView
    /// </summary>
    public partial class EddlOfflineTimeVariableView : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EddlOfflineTimeVariableView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// インスタンス生成
        /// </summary>
        /// <param name="mainFrame">メインフレーム通信機能</param>
        /// <param name="refItem">EDD上の値</param>
        /// <param name="editItem">EDD編集可能な値</param>
        /// <param name="qual">EDDエラーの種別</param>
        /// <returns>ContentControl</returns>
        public static ContentControl CreateInstance(
            IWpfEddlCommunicateFunction mainFrame,
            IItemBaseInformation refItem,
            IItemBaseInformation editItem,
            QualifierType qual)
        {
            // The view is created first so that Create can receive it by reference; if Create
            // reassigns it, the new reference is the one configured and returned.
            ContentControl view = new EddlOfflineTimeVariableView();

            // The view model type is the time-value one, and a factory result of any other type
            // makes this cast throw InvalidCastException.
            var vm = (EddlOfflineTimeValueVariableViewModel)EddlOfflineTimeValueVariableViewModel.CreateInstance(
                refItem,
                editItem);

            vm.Qual = qual;

            // Qual and QualOffline are given the same starting qualifier.
            vm.QualOffline = qual;
            
            vm.Create(ref mainFrame, ref view);

            // The DataContext is assigned after Create has run, and all handlers rely on it
            // holding this view model.
            view.DataContext = vm;

            return view;
        }

        /// <summary>
        /// タッチ用テキスト変更処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textControl = sender as TextBox;
            // If the sender is not a TextBox, the handler does nothing.
            if (textControl != null)
            {
                EddlOfflineTimeValueVariableViewModel viewModel = this.DataContext as EddlOfflineTimeValueVariableViewModel;
                // Each keystroke stores the box text first, so CheckValidation and
                // SetParameterState both see that value.
                viewModel.DisplayValueOffline = textControl.Text;
                viewModel.CheckValidation(viewModel.DisplayValueOffline);
                viewModel.SetParameterState(viewModel.DisplayValueOffline);
            }
        }

        /// <summary>
        /// AdvView(WPF)から、Offline時にONLINEでLoad/ReadValue時のValueをOffline値にCopyする
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            EddlOfflineTimeValueVariableViewModel vm = (EddlOfflineTimeValueVariableViewModel)this.DataContext;
            vm.CopyLoadVariables2OfflineVariables();

            // PresetDragonXData runs only after CopyLoadVariables2OfflineVariables has returned.
            vm.PresetDragonXData();
        }

        /// <summary>
        /// フォーカスアウト時コントロールの値をリフレッシュする。
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">表示したいプロパティ</param>
        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {

            try
            {
                var viewModel = (EddlOfflineTimeValueVariableViewModel)this.DataContext;
                var mainFrameOffline = viewModel.MainFrame as IOfflineCommunicateFunction;
                // The task is started and not awaited, so the handler returns while the preset may
                // still be running, with SyncDataSet cleared for its duration.
                Task.Factory.StartNew(
                    () =>
                    {
                        mainFrameOffline.SyncDataSet = false;
                        viewModel.PresetDragonXData();
                    })
                    .ContinueWith((result) =>
                    {
                        // With no continuation options this runs after any outcome of the task,
                        // including an exception from PresetDragonXData, so the flag is not left
                        // false.
                        mainFrameOffline.SyncDataSet = true;
                    });
            }
            catch (Exception)
            {
                // エラーの場合はJob(Display)は実施せず、SynckDataSetフラグは必ず実行する。
                var viewModel = (EddlOfflineTimeValueVariableViewModel)this.DataContext;
                // Handles only exceptions raised synchronously in the try block. The preset then
                // runs on the calling thread, and the flag is set back to true directly.
                viewModel.PresetDragonXData();
                var mainFrameOffline = viewModel.MainFrame as IOfflineCommunicateFunction;
                mainFrameOffline.SyncDataSet = true;

            }
        }
    }
}
