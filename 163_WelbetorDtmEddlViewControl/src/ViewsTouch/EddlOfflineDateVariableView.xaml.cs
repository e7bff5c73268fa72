/*
 * Touch control for an offline date variable. It is created like the other offline views, with one
 * qualifier for both sides. Each text change copies the typed text into DisplayValueOffline,
 * validates it and records it as the parameter state. Copy moves the loaded values into the
 * offline values and presets them. Losing focus runs PresetDragonXData on a background task with
 * the main frame's SyncDataSet switched off, and a continuation switches it back on.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// EddlDateVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlOfflineDateVariableView
    {
        /// <summary>
		/// EddlDateVariableView を初期化します
		/// </summary>
		public EddlOfflineDateVariableView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// UserControlのインスタンスを作成します
		/// </summary>
		/// <param name="mainFrame">EDDL通信機能の初期化パラメータ</param>
		/// <param name="item">EDDLアイテム</param>
		/// <returns>UserControlのインスタンス</returns>
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation refItem, IItemBaseInformation editItem, QualifierType qual)
		{
			ContentControl view = new EddlOfflineDateVariableView();
			EddlOfflineDateVariableViewModel viewModel = (EddlOfflineDateVariableViewModel)(EddlOfflineDateVariableViewModel.CreateInstance(refItem, editItem));

			viewModel.Qual = qual;
			viewModel.QualOffline = qual;

			/* UserControlの作成処理を実装します。 */
			viewModel.Create(ref mainFrame, ref view);
			view.DataContext = viewModel;
			return view;
		}

        /// <summary>
        /// EDDLの入力値が変更されたときに実行されるメソッド
        /// </summary>
        /// <param name="sender">変更がかけられたSender</param>
        /// <param name="e">入力値が変更されたときのイベントデータ</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox propertyControl = sender as TextBox;

            if (propertyControl != null)
            {
                //viewModelから値が受信出来ていれば画像表示とツールチップを更新する
                EddlOfflineDateVariableViewModel viewModel = this.DataContext as EddlOfflineDateVariableViewModel;
                // The text is copied from the TextBox directly, so the validation and the
                // parameter state below use the current keystroke, including an empty string.
                viewModel.DisplayValueOffline = propertyControl.Text;

                // 入力されたデータのチェック
                viewModel.CheckValidation(viewModel.DisplayValueOffline);

                // Set the timer state of parameter.
                viewModel.SetParameterState(viewModel.DisplayValueOffline);
            }
        }

        /// <summary>
        /// コピーボタンがクリックされた時に実行されるメソッド
        /// </summary>
        /// <param name="sender">アイテムの変更がかけられたSender</param>
        /// <param name="e">アイテムの変更イベントデータ</param>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            EddlOfflineDateVariableViewModel viewModel = (EddlOfflineDateVariableViewModel)this.DataContext;
            viewModel.CopyLoadVariables2OfflineVariables();
            viewModel.PresetDragonXData();
        }

        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EddlOfflineDateVariableViewModel viewModel = (EddlOfflineDateVariableViewModel)this.DataContext;
                // The main frame is cast to the offline interface, whose SyncDataSet flag frames
                // the background preset.
                var mainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                
                // StartNew runs the preset on a thread-pool thread, so LostFocus returns without
                // waiting for it.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
               {
                   mainFrameOffline.SyncDataSet = false;
                   viewModel.PresetDragonXData();
               }).ContinueWith(result =>
               {
                   mainFrameOffline.SyncDataSet = true;
               });
            }
            catch (System.Exception)
            {
                // The catch sees only exceptions raised while starting the task on this thread.
                // Its fallback runs the preset synchronously and then sets SyncDataSet to true.
                EddlOfflineDateVariableViewModel viewModel = (EddlOfflineDateVariableViewModel)this.DataContext;
                viewModel.PresetDragonXData();
                var mainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                mainFrameOffline.SyncDataSet = true;
            }

        }
	}
}
