/*
 * Shows and edits one time-value parameter in offline mode, keeping two values side by side. The
 * reference value comes from ItemValue and is shown as DisplayValue; the edited value comes from
 * ItemValueOffline and is shown as DisplayValueOffline. Upload turns raw bytes into text with
 * ConvertHelper, and Download compares the bytes returned from the device with the bytes
 * DownloadItem would send. The DragonX methods and buffer getters turn the text back into bytes
 * sized by Type_size or Type_sizeOffline. Whether anything is written depends on the Write flag in
 * Handling together with InputDataStatus or ParameterState.
 */
#region using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Ui;
using Welbetor.Dds.Hart;

#endregion

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// オフラインEDDLのTime Value表示用クラス
    /// </summary>
    public class EddlOfflineTimeValueVariableViewModel : EddlOfflineVariableViewModelBase
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected EddlOfflineTimeValueVariableViewModel()
        {
        }

        /// <summary>
        /// クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="_item1">Item1</param>
        /// <param name="_item2">Item2</param>
        /// <returns>クラスのインスタンス</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            // The constructor is protected, so instances come from this factory: _item1 becomes
            // BaseItem and _item2 becomes EditBaseItem, which is where the offline unit is read
            // from.
            EddlOfflineTimeValueVariableViewModel vm = new EddlOfflineTimeValueVariableViewModel();
            vm.BaseItem = _item1;
            vm.EditBaseItem = _item2;

            return vm;
        }
        #endregion

        #region プロパティ

        private bool _isEnabled;

        /// <summary>
        /// 有効・無効を取得、設定します。
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }


        #endregion
        #region Method

        #region ==== Base ====

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        /// <param name="mainFrame">IEddlCommunicateFunction</param>
        /// <param name="_view">画面コントロール</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            // The base setup runs first; EditBaseItem must be an IVariable, otherwise the cast
            // below throws InvalidCastException.
            base.Create(ref mainFrame, ref _view);

            // The offline unit comes from the edit item's misc data, not from BaseItem.
            this.UnitOffline = ((IVariable)EditBaseItem).misc.unit;

            // ユーザー権限に応じて有効・無効を決定する
            IsEnabled = !this.IsReadOnly;

            // コピーボタン有効・無効判定
            this.CopyButtonEnabled = IsCopyButtonEnabled();
        }

        /// <summary>
        /// 出力
        /// </summary>
        /// <param name="all_parameter">True：全出力/False：レビュー結果のみ出力</param>
        /// <returns>成功した時はtrue</returns>
        public override bool Upload(bool all_parameter = true)
        {
            StringBuilder sb = new StringBuilder();
            // A missing reference value blanks both orgValue and DisplayValue, so the screen shows
            // it as empty.
            if (ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
            }
            else
            {
                byte[] eachParameter;
                // The bytes are converted with the reference type size, the scale and the display
                // format; the text is trimmed before it becomes both orgValue and DisplayValue.
                eachParameter = this.ItemValue as byte[];
                string s = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_size.size,
                                           this.Misc.scale,
                                            this.Display,
                                            ref eachParameter);

                this.orgValue = s.Trim();
                this.DisplayValue = this.orgValue;
            }

            sb.Clear();
            if (ItemValueOffline != null)
            {
                byte[] eachParameter;
                eachParameter = this.ItemValueOffline as byte[];
                // The offline bytes use the offline size and display format but the same scale,
                // and the result fills both CurrentEditValue and DisplayValueOffline.
                string s = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_sizeOffline.size,
                                           this.Misc.scale,
                                            this.DisplayOffline,
                                            ref eachParameter);
                this.CurrentEditValue = s.Trim();
                this.DisplayValueOffline = s.Trim();
                if (string.IsNullOrEmpty(this.DisplayValueOffline))
                {
                    this.DisplayValueOffline = sb.ToString();
                }
                // Clearing the consumed offline value means later Upload calls leave the edited
                // text alone until a new ItemValueOffline arrives.
                ItemValueOffline = null;
            }
            // The method always ends by hiding the upload indicator, refreshing the copy button
            // and reporting true.
            this.RunningUpload = Visibility.Hidden;

            // コピーボタン有効・無効判定
            this.CopyButtonEnabled = IsCopyButtonEnabled();
            return true;
        }

        /// <summary>
        /// DatasetUpdate時に出力
        /// </summary>
        /// <param name="all_parameter">True：全出力/False：レビュー結果のみ出力</param>
        /// <returns>成功した時はtrue</returns>
        public override bool UploadForDatasetUpdate(bool all_parameter = true)
        {
            // Runs the same two conversions, offline clearing and closing steps as Upload, here
            // for a dataset update.
            StringBuilder sb = new StringBuilder();
            if (ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
            }
            else
            {
                byte[] eachParameter;
                eachParameter = this.ItemValue as byte[];
                string s = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_size.size,
                                           this.Misc.scale,
                                            this.Display,
                                            ref eachParameter);

                this.orgValue = s.Trim();
                this.DisplayValue = this.orgValue;
            }

            sb.Clear();
            if (ItemValueOffline != null)
            {
                byte[] eachParameter;
                eachParameter = this.ItemValueOffline as byte[];
                string s = ConvertHelper.ConvertBytesToTimeValueStr(this.Type_sizeOffline.size,
                                           this.Misc.scale,
                                            this.DisplayOffline,
                                            ref eachParameter);
                this.CurrentEditValue = s.Trim();
                this.DisplayValueOffline = s.Trim();
                ItemValueOffline = null;
            }
            this.RunningUpload = Visibility.Hidden;

            // コピーボタン有効・無効判定
            this.CopyButtonEnabled = IsCopyButtonEnabled();
            return true;
        }


        /// <summary>
        /// 入力
        /// </summary>
        /// <param name="resultList">データリストを取得する</param>
        /// <returns> 成功true/失敗false</returns>
        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            // The status becomes Modified only when both the device result and DownloadItem hold
            // bytes for this symbol and those bytes differ. DownloadItem is filled only for a
            // writable value that is already Modified, so an unchanged or unsent value always
            // takes the else branch.
            if (resultList.ContainsKey(symName) && DownloadItem.ContainsKey(symName)
               && !ByteArrayEquals(resultList[symName] as byte[], DownloadItem[symName] as byte[]))
            {
                // 値が渡ってきたが内容が違っていた場合(=Download)
                InputDataStatus = inputDataStates.Modified;
            }
            else
            {
                //保持するRefデータを(リードした)写像値に置き換え
                orgValueOffline = displayValueOffline;
                // Accepting the value makes the edited text the new offline reference and clears
                // the modified state.
                InputDataStatus = inputDataStates.None;
            }
            return true;
        }

        #endregion

        #region ==== DownloadData ====

        /// <summary>
        /// 入力データを取得する
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // Built fresh on each read. It stays empty unless Handling carries the Write bit
                // and the value is Modified; in that case its single entry maps SymName to
                // DisplayValueOffline converted to Type_sizeOffline.size bytes.
                Dictionary<string, byte[]> ret = new Dictionary<string, byte[]>();

                // Handling is treated as bit flags: converting both values to int and masking
                // tests whether the Write bit is set, whatever other bits are present.
                if (((Convert.ToInt32(this.Handling) & Convert.ToInt32(Handling.Write)) != 0)
                    && InputDataStatus == inputDataStates.Modified)
                {
                    byte[] data = ConvertHelper.ConvertTimeValueStrToByte(
                                  this.DisplayValueOffline,
                                  Convert.ToInt32(Type_sizeOffline.size));

                    // キー：シンボル名、データ：Byte配列
                    ret.Add(SymName, data);
                }
                return ret;
            }
        }

        #endregion

        #region DRAGONX連携

        /// <summary>
        /// DRAGONX連携のデータを返す
        /// </summary>
        public override void UploadDragonXData()
        {
            // A blank edit returns before the MainFrame check, so nothing is sent and no exception
            // is raised.
            if (string.IsNullOrWhiteSpace(this.DisplayValueOffline))
            {
                return;
            }

            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Only a writable parameter whose summary state is Added is pushed, first as a preset
            // under MainFrame.FunctionId and then into the dataset.
            if (((Convert.ToInt32(this.Handling) & Convert.ToInt32(Handling.Write)) != 0)
                && ParameterState == ParametersSummaryState.Added)
            {
                // The bytes are built from the edited offline text with the offline type size, as
                // in DownloadItem.
                byte[] data = ConvertHelper.ConvertTimeValueStrToByte(
                              this.DisplayValueOffline,
                              Convert.ToInt32(Type_sizeOffline.size));

                this.MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, data);
                this.MainFrame.SetDatasetValue(SymName, data);
            }
        }


        /// <summary>
        /// DRAGONX連携のデータを返す
        /// </summary>
        public override void PresetDragonXData()
        {
            if (string.IsNullOrWhiteSpace(this.DisplayValueOffline))
            {
                return;
            }

            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Unlike UploadDragonXData, this presets any writable value whatever its
            // ParameterState, and writes nothing to the dataset.
            if ((Convert.ToInt32(this.Handling) & Convert.ToInt32(Handling.Write)) != 0)
            {
                byte[] data = ConvertHelper.ConvertTimeValueStrToByte(
                              this.DisplayValueOffline,
                              Convert.ToInt32(Type_sizeOffline.size));

                // Sent under the frame's own FunctionId, the same ID UploadDragonXData presets
                // with.
                this.MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, data);
            }
        }

        /// <summary>
        /// DRAGONX連携のデータを返す
        /// </summary>
        public override void UploadRefDragonXData()
        {
            // The MainFrame check comes first here, so a null MainFrame throws even when there is
            // nothing to send.
            if (this.MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }


            // Both branches need a writable, Modified value. A non-blank reference value is preset
            // under the offline reference function ID and stored with false; a blank one is stored
            // as an empty array with true.
            if (!string.IsNullOrWhiteSpace(this.DisplayValue))
            {
                if (((Convert.ToInt32(this.Handling) & Convert.ToInt32(Handling.Write)) != 0)
                    && InputDataStatus == inputDataStates.Modified)
                {
                    // The reference text is converted with the reference type size, not the
                    // offline one.
                    byte[] data = ConvertHelper.ConvertTimeValueStrToByte(
                                  this.DisplayValue,
                                  Convert.ToInt32(Type_size.size));

                    this.MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, data);

                    // MainFrame is used through IOfflineCommunicateFunction for the reference
                    // dataset call.
                    IOfflineCommunicateFunction offlineCommFunction = this.MainFrame as IOfflineCommunicateFunction;
                    offlineCommFunction.SetDatasetRefValue(SymName, data, false);

                    return;
                }
            }
            else
            {
                if (((Convert.ToInt32(this.Handling) & Convert.ToInt32(Handling.Write)) != 0)
                 && InputDataStatus == inputDataStates.Modified)
                {
                    byte[] data = new byte[0];
                    IOfflineCommunicateFunction offlineCommFunction = this.MainFrame as IOfflineCommunicateFunction;
                    offlineCommFunction.SetDatasetRefValue(SymName, data, true);
                }
            }
        }

        #endregion

        #region ==== データ操作 ====

        /// <summary>
        /// 編集されたValueをbyte[]で取得する
        /// </summary>
        /// <returns>byte[]</returns>
        public override byte[] GetEditValueBuffer()
        {
            // 表示データをByteで取得
            byte[] displayBuffer = ConvertHelper.ConvertTimeValueStrToByte(
                                   this.DisplayValueOffline,
                                   Convert.ToInt32(Type_sizeOffline.size));

            // Returns the edited offline text converted to the offline type size.
            return displayBuffer;
        }

        /// <summary>
        /// 表示値をbyte[]で取得する
        /// </summary>
        /// <returns>byte[]</returns>
        public override byte[] GetDisplayValueBuffer()
        {
            // 表示データをByteで取得
            byte[] displayBuffer = ConvertHelper.ConvertTimeValueStrToByte(
                                   this.DisplayValue.ToString(CultureInfo.InvariantCulture),
                                   Convert.ToInt32(Type_size.size));
            // Returns the reference text converted with the reference type size, the counterpart
            // of GetEditValueBuffer.
            return displayBuffer;
        }

        /// <summary>
        /// Set to Datasetへ反映させることができるか
        /// </summary>
        /// <returns>反映可能な場合はTrue</returns>
        public override bool CanApplyToDataset()
        {
            // 編集未入力の場合
            if (string.IsNullOrWhiteSpace(this.DisplayValueOffline))
            {
                return false;
            }

            // True under the same conditions UploadDragonXData uses to write: a non-blank edit,
            // the Write bit in Handling and ParameterState Added.
            if (((Convert.ToInt32(this.Handling) & Convert.ToInt32(Handling.Write)) != 0)
                && ParameterState == ParametersSummaryState.Added)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region 入力チェック

        /// <summary>
        /// 入力されたデータに対してRefとの比較を行い、結果のEnumを返す
        /// </summary>
        /// <param name="input">入力された値</param>
        /// <returns>入力状態を表すEnum</returns>
        protected override inputDataStates CompareData(string input)
        {
            // Each input-check override in this group passes straight to the base implementation,
            // so time values are validated exactly as the base class does it.
            return base.CompareData(input);
        }

        /// <summary>
        /// 入力された文字列に対して、データサイズチェックを行う
        /// </summary>
        /// <param name="input">入力された値</param>
        /// <returns>入力状態を表すEnum</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// 入力された文字列に対して、Min/Maxチェックを行う
        /// </summary>
        /// <param name="input">入力された値</param>
        /// <returns>入力状態を表すEnum</returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// 入力された文字列に対して、Format指定に基づいて書式チェックを行う
        /// </summary>
        /// <param name="input">入力された値</param>
        /// <returns>入力状態を表すEnum</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }

        /// <summary>
        /// 入力された文字列が日付として正しいかを判定する<br />
        /// 年月日が入力されていない場合はTrueを返す<br />
        /// </summary>
        /// <param name="input">入力された値</param>
        /// <returns>入力状態を表すEnum</returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Ascii型の場合、0～9以外入力禁止に設定している
        /// </summary>
        /// <param name="input">入力された値</param>
        /// <returns>入力状態を表すEnum</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }

        #endregion

        #endregion
    }
}
