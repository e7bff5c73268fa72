/*
 * Touch control for a bit-enumeration variable that shows a loaded value beside an editable
 * offline value. CreateInstance builds the view model from a reference item and an edit item and
 * gives both qualifiers the same value. It then calls Create and binds the view model as
 * DataContext. The checkbox handlers rebuild the bitmask by ORing the values of the checked items,
 * form a comma-separated display text and a "+desc" tooltip line per item, and validate the mask.
 * The offline handler also records the parameter state, calls PresetDragonXData and asks the
 * offline main frame to refresh. A read-only view model makes each edit handler return without
 * changes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using System.Text;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// EddlBitEnumVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlOfflineBitEnumVariableView
    {       
        /// <summary>
		/// EddlBitEnumVariableView を初期化します
		/// </summary>
		public EddlOfflineBitEnumVariableView()
		{
			this.InitializeComponent();
		}
		
        /// <summary>
        /// UserControlのインスタンスを作成します
        /// </summary>
        /// <param name="refItem">EDDLアイテム</param>
        /// <param name="editItem">EDDLアイテム</param>
        /// <param name="qual">QualifierType</param>
        /// <returns>UserControlのインスタンス</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation refItem, IItemBaseInformation editItem, QualifierType qual)
        {
            ContentControl view = new EddlOfflineBitEnumVariableView();
            EddlOfflineBitEnumVariableViewModel viewModel = (EddlOfflineBitEnumVariableViewModel)(EddlOfflineBitEnumVariableViewModel.CreateInstance(refItem, editItem));

            // Qual and QualOffline receive the same qualifier, so the loaded side and the offline
            // side start alike.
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
        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 列挙型の場合はSelectionChangedは呼ばれないので、0 (NONE)のときのみここを通る。0を通ると値は、0にしか設定されない
            // 列挙型の場合は下の LostFocusにて設定する
            ComboBox viewEnum = (System.Windows.Controls.ComboBox)sender;
            // Clearing SelectedItem leaves the combo box with no chosen entry. The bit choices
            // live in each item's IsSelected flag instead.
            viewEnum.SelectedItem = null;
        }

        /// <summary>
        /// EDDLのアイテムが選択された時に実行されるメソッド
        /// </summary>
        /// <param name="sender">アイテムの変更がかけられたSender</param>
        /// <param name="e">アイテムの変更イベントデータ</param>
        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            //viewModelから値が受信出来ていれば画像表示とツールチップを更新する
            EddlOfflineBitEnumVariableViewModel viewModel = (EddlOfflineBitEnumVariableViewModel)this.DataContext;

            // When the view model is read-only, the handler leaves the value and the text
            // untouched.
            if (viewModel.IsReadOnly)
            {
                return;
            }

            // The value is rebuilt from scratch as the OR of every checked item's value, so
            // unchecking a box drops its bits.
            viewModel.DisplayValueEnum = 0;

            StringBuilder strBuiler = new StringBuilder();
            StringBuilder toolTipBuiler = new StringBuilder();

            // This handler walks the view's ViewEnumValue.Items, while the offline handler walks
            // the view model's BitEnumValuesOffline.
            foreach (Welbetor.Dtm.EddlViewControl.EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> item in this.ViewEnumValue.Items)
            {
                if (item.IsSelected)
                {
                    strBuiler.AppendFormat("{0}, ", item.ObjectData.desc);
                    // With values 1, 4 and 8 all checked the result is 13.
                    viewModel.DisplayValueEnum |= item.ObjectData.value;
                    toolTipBuiler.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
            }

            // With A and B checked, the builder holds "A, B, ". Trim gives "A, B," and TrimEnd
            // then gives "A, B". With nothing checked, the result is an empty string.
            viewModel.DisplayValue = strBuiler.ToString().Trim().TrimEnd(',');
            // For "+A\n+B\n", Trim already removes the trailing newline, which leaves "+A\n+B".
            viewModel.DisplayValueToolTip = toolTipBuiler.ToString().Trim().TrimEnd('\n');
            // Validation runs on the numeric mask, not on the display text.
            viewModel.CheckValidation(viewModel.DisplayValueEnum);
        }

        /// <summary>
        /// EDDLのアイテムが選択された時に実行されるメソッド
        /// </summary>
        /// <param name="sender">アイテムの変更がかけられたSender</param>
        /// <param name="e">アイテムの変更イベントデータ</param>
        private void OnCbObjectCheckBoxChecked2(object sender, RoutedEventArgs e)
        {
            //Offline用の確認
            EddlOfflineBitEnumVariableViewModel viewModelOffline = (EddlOfflineBitEnumVariableViewModel)this.DataContext;

            if (viewModelOffline.IsReadOnly)
            {
                return;                
            }

            // The offline value is rebuilt from scratch as the OR of every checked item's value
            // in the offline list.
            viewModelOffline.DisplayValueEnumOffline = 0;

            StringBuilder strBuiler = new StringBuilder();
            StringBuilder toolTipBuiler = new StringBuilder();

            foreach (Welbetor.Dtm.EddlViewControl.EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> item in viewModelOffline.BitEnumValuesOffline)
            {
                if (item.IsSelected)
                {
                    strBuiler.AppendFormat("{0}, ", item.ObjectData.desc);
                    viewModelOffline.DisplayValueEnumOffline |= item.ObjectData.value;
                    toolTipBuiler.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
            }

            viewModelOffline.DisplayValueOffline = strBuiler.ToString().Trim().TrimEnd(',');
            viewModelOffline.DisplayValueToolTipOffline = toolTipBuiler.ToString().Trim().TrimEnd('\n');
            viewModelOffline.CheckValidation(viewModelOffline.DisplayValueEnumOffline);
            //Set the timer state of parameter.
            viewModelOffline.SetParameterState(viewModelOffline.DisplayValueEnumOffline == 0 ? string.Empty : viewModelOffline.DisplayValueEnumOffline.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The data is preset first, and then the main frame, cast to the offline interface,
            // refreshes the edit item, so the refresh follows the new offline values.
            viewModelOffline.PresetDragonXData();
            var mainFrameOffline = viewModelOffline.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
            mainFrameOffline.RefreshEditBaseItem();
        }

        /// <summary>
        /// コピーボタンがクリックされた時に実行されるメソッド
        /// </summary>
        /// <param name="sender">アイテムの変更がかけられたSender</param>
        /// <param name="e">アイテムの変更イベントデータ</param>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            EddlOfflineBitEnumVariableViewModel viewModel = (EddlOfflineBitEnumVariableViewModel)this.DataContext;
            // The loaded values are copied into the offline values before the preset, so the
            // preset sees the copied data.
            viewModel.CopyLoadVariables2OfflineVariables();
            viewModel.PresetDragonXData();
        }

        /// <summary>
        /// EDDLのアイテムが選択された時に実行されるメソッド
        /// </summary>
        /// <param name="sender">アイテムの変更がかけられたSender</param>
        /// <param name="e">アイテムの変更イベントデータ</param>
        private void OnCbObjectsSelectionChanged2(object sender, SelectionChangedEventArgs e)
        {
            EddlOfflineBitEnumVariableViewModel viewModelOffline = (EddlOfflineBitEnumVariableViewModel)this.DataContext;

            if (viewModelOffline.IsReadOnly)
            {
                return;
            }

            // This handler resets the offline mask to zero. The builders stay empty, so the
            // offline text and tooltip both become empty strings, and validation then runs on 0.
            viewModelOffline.DisplayValueEnumOffline = 0;

            StringBuilder strBuiler = new StringBuilder();
            StringBuilder toolTipBuiler = new StringBuilder();

            viewModelOffline.DisplayValueOffline = strBuiler.ToString().Trim().TrimEnd(',');
            viewModelOffline.DisplayValueToolTipOffline = toolTipBuiler.ToString().Trim().TrimEnd('\n');
            viewModelOffline.CheckValidation(viewModelOffline.DisplayValueEnumOffline);

            // Set the timer state of parameter.
            if (viewModelOffline.InputDataStatus != inputDataStates.None)
            {
                // Unlike the checkbox handler, this path hides the upload indicator only. It sets
                // no parameter state and runs no preset or refresh.
                viewModelOffline.RunningUpload = Visibility.Hidden;
            }
        }
    }
}
