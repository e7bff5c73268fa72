/*
 * Touch drop-down for an offline enumeration variable. The constructor swallows mouse-wheel input
 * on the combo box. A selection at index 0 resets the view model to its no-input status with an
 * empty parameter state. Any other selection stores the chosen value, validates it and records it
 * as the parameter state in invariant-culture digits. For a new value, the preset runs at once and
 * the main frame refresh runs in the background. For a repeated value, both run in the background
 * unless a reload or a refresh is already in progress. Copy copies the loaded values, presets them
 * and notifies the current enumeration item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using EddlOfflineEnumVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlOfflineEnumVariableViewModel;
    /// <summary>
    /// EddlOfflineEnumVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlOfflineEnumVariableView
    {
        /// <summary>
		/// EddlEnumVariableView を初期化します
		/// </summary>
		public EddlOfflineEnumVariableView()
		{
			this.InitializeComponent();
            this.combobox.PreviewMouseWheel += (sender, e) =>
            {
                // Marking the wheel event handled stops scrolling over the closed combo box from
                // changing its selection.
                e.Handled = true;
            };
		}

		/// <summary>
		/// UserControlのインスタンスを作成します
		/// </summary>
		/// <param name="mainFrame">EDDL通信機能の初期化パラメータ</param>
		/// <param name="item">EDDLアイテム</param>
		/// <returns>UserControlのインスタンス</returns>
		public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation refItem, IItemBaseInformation editItem, QualifierType qual)
		{
			ContentControl view = new EddlOfflineEnumVariableView();
			EddlOfflineEnumVariableViewModel viewModel = (EddlOfflineEnumVariableViewModel)(EddlOfflineEnumVariableViewModel.CreateInstance(refItem, editItem));
			
            viewModel.Qual = qual;
            viewModel.QualOffline = qual;

			/* UserControlの作成処理を実装します。 */
			viewModel.Create(ref mainFrame, ref view);
			view.DataContext = viewModel;
			return view;
		}
		
	    /// <summary>
		/// EDDLのアイテムが選択された時に実行されるメソッド
		/// </summary>
		/// <param name="sender">アイテムの変更がかけられたSender</param>
		/// <param name="e">アイテムの変更イベントデータ</param>
		private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			//viewModelから値が送信出来ていれば画像表示とツールチップを更新する
			EddlOfflineEnumVariableViewModel viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;
            var mainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;

			ComboBox propertyControl = sender as ComboBox;

			if (propertyControl != null && propertyControl.SelectedItem != null)
			{
                // The items are ENUM_VALUE entries, and the value is read before the index check.
                uint selectedEnumValue = ((ENUM_VALUE)propertyControl.SelectedItem).value;

                // Index 0 counts as the "none" entry whatever its value, and
                // DisplayValueEnumOffline is left unchanged there.
                if (propertyControl.SelectedIndex == 0)
                {
                    viewModel.InputNoneStatus();
                    viewModel.SetParameterState(String.Empty);
                    return;
                }
                else if (selectedEnumValue != viewModel.DisplayValueEnumOffline)
                {
                    viewModel.DisplayValueEnumOffline = selectedEnumValue;
                    viewModel.CheckValidation(viewModel.DisplayValueEnumOffline);

                    //Set the timer state of parameter.
                    viewModel.SetParameterState(viewModel.DisplayValueEnumOffline.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));
                    // For a changed value, the preset runs on the UI thread, and only after it
                    // returns does the background refresh start.
                    viewModel.PresetDragonXData();

					System.Threading.Tasks.Task.Factory.StartNew(() =>
					{
						mainFrameOffline.RefreshEditBaseItem();
					});
                }
                else
                {
                    // For the same value, validation and the parameter state are still repeated.
                    viewModel.DisplayValueEnumOffline = selectedEnumValue;
                    viewModel.CheckValidation(viewModel.DisplayValueEnumOffline);
                    //Set the timer state of parameter.
                    viewModel.SetParameterState(viewModel.DisplayValueEnumOffline.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture));

                    //if command button is clicked then not to issue download request to device.
                    if (mainFrameOffline.IsUnderReload)
                    {
                        // During a reload, the handler stops after updating the state and starts
                        // neither the preset nor the refresh.
                        return;   //Should not clear the status while Reload is continuing.
                    }
                    // Calling PreseDragonX for listing of enumerations in a drop down is slowing down the
                    // process, blocking the main thread. compared to above if condition improved
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        viewModel.PresetDragonXData();
                    });

                    // The background preset has already started before this check. Only the
                    // refresh is skipped while one is underway.
                    if (mainFrameOffline.IsUnderRefresh)
                    {
                        return;
                    }

                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        mainFrameOffline.RefreshEditBaseItem();
                    });
                }
			}
		}

		#region IU function
		private void Copy_Click(object sender, RoutedEventArgs e)
		{
			EddlOfflineEnumVariableViewModel viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;
			viewModel.CopyLoadVariables2OfflineVariables();
			viewModel.PresetDragonXData();
			// The current enumeration item is notified last, after the copy and the preset.
			viewModel.NotifyRefreshCurrentEnumItem();
		}
		#endregion

	}
}
