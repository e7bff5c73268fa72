/*
 * Lays out device parameters as rows of WinForms controls and keeps them in step with a parameter
 * model in both directions. Each row is an ActXItemEntry in m_ActXItemList, linked to its model
 * item in m_DataSet either by NameID or by the Name of its value control. Model changes enter
 * through UpdateParamDisplay or DisplayParameterStatus. They then pass through the
 * DisplayValue/DisplayValEnum methods, which all end in DisplayParameterStatusByIndex to set the
 * status picture and the text colour. User edits go the other way: the event handlers set or clear
 * MODIFIED and INVALID bits on the ParInfo, and Enter sends the control's value through
 * m_DataSet.WriteParamByID. Nearly every path does nothing until both m_DataSet and m_ActXItemList
 * are set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using BelneDor;

namespace ModuleBaseActiveX
{
	/// <summary>
	/// モジュール基本ユーザコントロールクラス
	/// </summary>
	public class baseActiveXPage : System.Windows.Forms.UserControl, IActXDisplayParameter
	{

		#region メンバ変数の宣言
		protected SDKTYPELIBLib.ISDKManager m_SDKManager = null;

		/// <summary>
		/// Dataset本体
		/// </summary>
		public SdkActXParList m_DataSet;

		/// <summary>
		/// ラベルオブジェクトのうち、編集モードで色変化させたいものを保持
		/// </summary>
		protected ArrayList m_LabelList;
		/// <summary>
		/// 表示物一式を保持。インスタンスを保持しているので、Disposedされないように適切な時点でClearしなければならない。
		/// ステータス表示もここで行う
		/// </summary>
		protected ArrayList m_ActXItemList;

		/// <summary>
		/// このページに対するWriteメニューの名称
		/// </summary>
		protected string m_strWriteMenu;

		// ステータス表示用ビットマップ（プロパティとして実装するか、外部からの別途指定を受け付ける）
		/// <summary>
		/// 編集済み
		/// </summary>
		public Bitmap imgEdit;
		/// <summary>
		/// エラー(SDK側で起こった状態)
		/// </summary>
		public Bitmap imgError;
		/// <summary>
		/// 有効
		/// </summary>
		public Bitmap imgValid;
		/// <summary>
		/// 反転表示 for スイッチ（１）
		/// </summary>
		public Bitmap imgValid1;
		/// <summary>
		/// 反転表示 for スイッチ（２）
		/// </summary>
		public Bitmap imgValid2;
		/// <summary>
		/// 有効か無効かわからない
		/// </summary>
		public Bitmap imgUndefined;
		/// <summary>
		/// 読み込みを検出できないもの:無効を示す色
		/// </summary>
		public Bitmap imgToBeWritten;
		/// <summary>
		/// 入力値が不正
		/// </summary>
		public Bitmap imgInvalid;
		#endregion
		/// <summary>
		/// 内蔵するコンポーネントのメモリ管理用 each components
		/// ここにdllの内部の外に知る必要のないコンポーネントを放り込んでおく
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 基本コントロールコンストラクタ
		/// </summary>
		public baseActiveXPage()
		{
			// 이 호출은 Windows Form 디자인 다이나믹 라이브러리에 필요합니다.
			InitializeComponent();

			// Each status picture is read from an embedded manifest resource by its exact name.
			// Manifest resource names are case-sensitive, so renaming or moving a .bmp breaks this
			// constructor.
			this.imgEdit = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_edit.bmp"));
			this.imgValid = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_valid.bmp"));
			this.imgValid1 = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_validToggle1.bmp"));
			this.imgValid2 = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_validToggle2.bmp"));
			this.imgUndefined = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_undefined.bmp"));
			this.imgToBeWritten = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_toBeWritten.bmp"));
			this.imgError = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_error.bmp"));
			this.imgInvalid = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ModuleBaseActiveX.state_Invalid.bmp"));

			// White pixels are made transparent in place, so the icons blend with whatever sits
			// behind each status PictureBox.
			TransparentImage(ref this.imgEdit);
			TransparentImage(ref this.imgValid);
			TransparentImage(ref this.imgValid1);
			TransparentImage(ref this.imgValid2);
			TransparentImage(ref this.imgError);
			TransparentImage(ref this.imgUndefined);
			TransparentImage(ref this.imgToBeWritten);
			TransparentImage(ref this.imgInvalid);

			// OnEnter_Press passes this menu name to WriteParamByID, so it stays empty unless it
			// is assigned before the first write.
			this.m_strWriteMenu = "";
		}

		/// <summary>리소스의 사용 정리</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		#region Component Designer 에서 생성된 코드
		/// <summary>
		/// Designer 의 지원에 필요한 메소드입니다. 이 메소드의 내용을
		/// 코드 편집기를 사용하여 변경하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// The loop walks every pixel, column by column. Whenever a pixel is pure white (R, G and B
		/// all 255), it calls MakeTransparent with that colour, which makes all pixels of that
		/// colour in the bitmap transparent. For a 16×16 icon that means 256 GetPixel checks.
		/// Pixels that are only near white, such as 254,255,255, stay opaque.
		/// </summary>
		private void TransparentImage(ref Bitmap bitmap)
		{
		   int nWidth=bitmap.Width;
		   int nHeight=bitmap.Height;
		   for(int i=0 ; i < nWidth ; i++)
		   {
		      for(int j=0 ; j < nHeight ;j++)
		      {
					Color color = bitmap.GetPixel(i,j);
					if((color.R==255)&&(color.B==255)&&(color.G==255))
					{
						bitmap.MakeTransparent(bitmap.GetPixel(i,j));
					}
		      }
		   }
		}

		#region nameIDベース型読み込みメソッド(View <- Model)
		/// <summary>
		/// nameIDを引数にとって、呼び出し元は戻り値を型変換して使用する場合に使う
		/// ブール値以外、エラーの場合はnullであることから、nullishは使わないでください。
		/// </summary>
		protected virtual object ReadParameterFromDisplay(string nameID)
		{
			// Null here means "no value available"; callers cannot tell this case from an unknown
			// nameID or an unsupported control.
			if (m_DataSet == null || m_ActXItemList == null)
				return null;

			// This is a linear search by NameID, and the first matching entry wins. The index
			// stays −1 when nothing matches, which is what the guard below relies on.
			int nCtrlIndex = -1;
			ActXItemEntry activeData = null;
			for (int i = 0; i < this.m_ActXItemList.Count; i++)
			{
				activeData = (ActXItemEntry)m_ActXItemList[i];
				if (activeData.NameID == nameID)
				{
					nCtrlIndex = i;
					break;
				}
			}

			if (nCtrlIndex < 0)
				return null;

			// The ComboBox test runs first. Any control that is neither a ComboBox nor derived
			// from TextBox returns null.
			if (activeData.ValResID is ComboBox)
				return ReadComboDisplayByIndex(nCtrlIndex, nameID);
			else if (activeData.ValResID is TextBox)
				return ReadTextBoxDisplayByIndex(nCtrlIndex, nameID);

			return null;
		}

		/// <summary>
		/// Valueの値を取り出す (EnumRange型のみの処理) 学習用
		/// 値が一致しない場合はnullを返す。
		/// </summary>
		protected virtual object ReadComboDisplayByIndex(int nCtrlIndex, string nameID)
		{
			// 該当する番目が負の場合は、エラー
			if (nCtrlIndex < 0)
				return null;
			//Enumかどうか判定。
			ParInfo pInfo = ((ParList)m_DataSet).GetItemByID(nameID);

			// Only enumerated parameters carry an EnumRange. For any other parameter the combo has
			// no value to map, so the method returns null.
			EnumRange eRange = pInfo.EnumRange;
			if (eRange == null)
				return null;

			ActXItemEntry activeData = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
			if (activeData != null)
			{
				try
				{
					// SelectedIndex is −1 when the combo has no selection. Whenever
					// GetValueByIndex throws ArgumentOutOfRangeException for an index, the catch
					// below turns it into null. A successful read returns a boxed long, whatever
					// the parameter's declared type.
					int selectedIndex = ((ComboBox)(activeData.ValResID)).SelectedIndex;

					//Enumrangeから値(long)
					long tempValue = eRange.GetValueByIndex(selectedIndex);

					//とりあえずlongで返却
					return tempValue;
				}
				catch(ArgumentOutOfRangeException)
				{
					return null;
				}

			}
			return null;
		}

		/// <summary>
		/// textBox、maskedExtBoxから読み出す。
		/// </summary>
		protected virtual object ReadTextBoxDisplayByIndex(int nCtrlIndex, string nameID)
		{
			// 該当する番目が負の場合は、エラー
			if (nCtrlIndex < 0)
				return null;

			ParInfo pInfo = ((ParList)m_DataSet).GetItemByID(nameID);

			ActXItemEntry activeData = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
			if (activeData != null)
			{
 				// The hard cast assumes the value control is a TextBox. Any other control type
 				// raises InvalidCastException here.
 				string readValue = ((TextBox)(activeData.ValResID)).Text;
				// ASCII text is upper-cased before it is validated or written, so typing "ab"
				// yields "AB".
				if (TValueType.ASCII == pInfo.Type)
				{
					readValue = readValue.ToUpper();
				}
				// The display format is matched exactly against four hex formats. For example,
				// ":X4" with text "00FF" goes to ConvertHEXToLocalType, while a lowercase ":x4"
				// falls through and returns the raw string.
				if (pInfo.DisplayFormat == ":X" || pInfo.DisplayFormat == ":X2" || pInfo.DisplayFormat == ":X4" || pInfo.DisplayFormat == ":X8")
				{
					return pInfo.ConvertHEXToLocalType(readValue);
				}

				if (pInfo.VariableType == TVariableType.ASCII)
				{
					return readValue;
				}

				// For parameters that are neither hex-formatted nor ASCII, the typed text is
				// returned; IsValidInput and WriteParamByID convert it to the parameter's type.
				return readValue;
			}

			return null;
		}


		/// <summary>
		/// 更新時のValidate処理
		/// </summary>
		public virtual bool ValidateParameterByID(string nameID, object varNewValue)
		{
			// The result is false both when there is no dataset and when the nameID is unknown.
			// Otherwise the answer comes entirely from ParInfo.IsValidInput.
			if (m_DataSet == null)
				return false;

			//Valueのニーモニックに対するTVariableTypeを参照して、引数の型と一致しているかを判別する。
			ParInfo pInfo = ((ParList)m_DataSet).GetItemByID(nameID);
			if (pInfo == null)
				return false;

			//Validateをかける
			return pInfo.IsValidInput(varNewValue);
		}

		/// <summary>
		/// This is an empty virtual hook; only an override gives it any effect.
		/// </summary>
		public virtual void DisplayParameterByID(string nameID, object varNewValue)
		{
		}
		#endregion

		#region ViewUpdate(View ← Model)

		/// <summary>
		/// varNewValue must be a ParInfo, because the cast below throws for anything else. The
		/// observeItem value is compared as an int against each TParamObserveItem member in
		/// separate if blocks, so a single call reacts only to the one member it equals.
		/// </summary>
		public virtual void UpdateParamDisplay(string nameID, object varNewValue, int observeItem)
		{
			if (m_ActXItemList == null || varNewValue == null)
				return;

			ParInfo activeUpdateInfo = (ParInfo)varNewValue; /// MODEL

			//파라미터 nameID에 해당하는 디스플레이 아이템의 인덱스를 찾는다
			int updateIndex = -1;
			ActXItemEntry activeData = null; /// VIEW
			for (int i = 0; i < this.m_ActXItemList.Count; i++)
			{
				activeData = (ActXItemEntry)m_ActXItemList[i];
				if (activeData.NameID == nameID)
				{
					updateIndex = i;
					break;
				}
			}

			if (updateIndex < 0)
				return;

			//ラベルの変化を監視する場合：ラベルのみ書き込む
			if ((int)TParamObserveItem.LABEL == observeItem)
			{
				if (activeData.LabelResID != null)
					activeData.LabelResID.Text = activeUpdateInfo.Label;
			}

			//表示値が変化した場合、又は値が変化した場合：これで編集中が行われる
			if ((int)TParamObserveItem.SIZE == observeItem)
			{
				// A SIZE change redraws only ASCII parameters. Enumerated ones keep their current
				// display.
				if (activeUpdateInfo.VariableType == TVariableType.ASCII)
					DisplayValueByIndex(updateIndex, activeUpdateInfo);
			}
			// VALUE redraws ASCII parameters as text and ENUM parameters through the combo or
			// caption. Parameters of any other variable type are left unchanged.
			if ((int)TParamObserveItem.VALUE == observeItem)
			{
				if (activeUpdateInfo.VariableType == TVariableType.ASCII)
					DisplayValueByIndex(updateIndex, activeUpdateInfo);
				else if (activeUpdateInfo.VariableType == TVariableType.ENUM)
					DisplayValEnumByIndex(updateIndex, activeUpdateInfo);
			}

			//単位 変化監視
			if ((int)TParamObserveItem.UNIT == observeItem)
			{
				if (activeData.UnitResID != null)
					activeData.UnitResID.Text = activeUpdateInfo.Unit;
			}

			//ステータス 変化監視
			if ((int)TParamObserveItem.STATUS == observeItem)
			{
				// A STATUS change refreshes only the status picture and the colour. The displayed
				// value is not rewritten.
				DisplayParameterStatusByIndex(updateIndex, activeUpdateInfo);
			}

		}

		/// <summary>
		/// Valueを画面に出力する
		/// textBox、maskedExtBoxにTextを表示し内容を再編集可能であることで、編集前と後が判断できる。
		/// </summary>
		protected virtual void DisplayValueByIndex(int nCtrlIndex, ParInfo pInfo)
		{
			// 該当する番目が負の場合は、エラー
			if (nCtrlIndex < 0)
				return;

			// nCtrlIndex is used directly as a list index, so it must be below
			// m_ActXItemList.Count.
			ActXItemEntry activeData = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
			if (activeData != null)
			{
				string strValue="";
				try
				{
					//文字列のフォーマットに従って、文字列にする
					strValue = String.Format("{0" + pInfo.DisplayFormat + "}", pInfo.Value);
				}
				catch
				{
					switch (pInfo.Type)
					{
						case TValueType.FLOAT:
							// The unboxing cast needs Value to be a boxed float exactly. Any other
							// boxed numeric type throws inside the catch block.
							strValue = DTMDataConverter.Float2String((float)pInfo.Value);
							break;
						case TValueType.PACKEDASCII:
						case TValueType.ASCII:
							strValue = pInfo.Value.ToString().Trim();
							break;
						// For VISIBLESTRING the text stays "", so the control is cleared whenever
						// formatting failed.
						case TValueType.VISIBLESTRING:
							break;

						default:
							strValue = pInfo.Value.ToString();
							break;
					}
				}
				// Setting Text from code resets TextBox.Modified to false, so
				// OnTextBox_TextChanged exits early and this redraw does not count as a user edit.
				activeData.ValResID.Text = strValue;

				//状態を踏まえたリソースIbの処理
				DisplayParameterStatusByIndex(nCtrlIndex, pInfo);
			}
		}


		/// <summary>
		/// Valueと、EnumRangeの値を比較し、EnumRangeの値が一致する場合は、対応するグラフィック
		/// Valueと、EnumRangeの値が一致しない場合は、（使用しない）とする
		/// </summary>
		protected virtual void DisplayValEnumByIndex(int nCtrlIndex, ParInfo pInfo)
		{
			// 該当する番目が負の場合は、エラー
			if (nCtrlIndex < 0)
				return;

			//Enumかどうか判定
			if (pInfo.VariableType == TVariableType.ASCII)
				return;

			// A ComboBox gets the index for the stored value, and a TextBox gets the caption for
			// that value. Setting SelectedIndex raises SelectedIndexChanged; if
			// OnComboBox_SelChanged is attached, it then sees the shown value equal to the model
			// value and clears MODIFIED.
			ActXItemEntry activeData = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
			if (activeData != null && activeData.ValResID is ComboBox)
			{
				ComboBox ctrl = (ComboBox)activeData.ValResID;
				ctrl.SelectedIndex = pInfo.EnumRange.GetIndexByValue(pInfo.Value2Int64());


			}
			else if (activeData != null && activeData.ValResID is TextBox)
			{
				activeData.ValResID.Text = pInfo.EnumRange.GetCaptionByValue(pInfo.Value2Int64());
			}
			//状態を踏まえたリソースIbの処理
			DisplayParameterStatusByIndex(nCtrlIndex, pInfo);
		}

		/// <summary>
		/// アイテムの状態に従って、ステータスグラフィックと色合いを変える
		/// </summary>
		protected virtual void DisplayParameterStatus(string nameID, object varNewValue)
		{
			// This refreshes only the status of the entry whose NameID matches, using the same
			// first-match search as UpdateParamDisplay.
			if (m_ActXItemList == null || varNewValue == null)
				return;

			ParInfo activeUpdateInfo = (ParInfo)varNewValue;

			//パラメータ nameID に対応するディスプレイ アイテムのインデックスを求めます
			int updateIndex = -1;
			ActXItemEntry activeData = null;
			for (int i = 0; i < this.m_ActXItemList.Count; i++)
			{
				activeData = (ActXItemEntry)m_ActXItemList[i];
				if (activeData.NameID == nameID)
				{
					updateIndex = i;
					break;
				}
			}

			if (updateIndex < 0)
				return;

			//状態を踏まえたリソースIbの処理
			DisplayParameterStatusByIndex(updateIndex, activeUpdateInfo);
		}

		/// <summary>
		/// The status flags are checked in a fixed priority: ENVIRONMENT, INVALID, MODIFIED,
		/// QUEUED, NAK. For example, a Status holding INVALID|MODIFIED shows the invalid picture in
		/// red. Only when none of these bits is set does pInfo.State choose the picture, and a
		/// state not listed below leaves the previous picture in place.
		/// </summary>
		protected virtual void DisplayParameterStatusByIndex(int nCtrlIndex, ParInfo pInfo)
		{
			if (nCtrlIndex < 0 || m_ActXItemList == null)
				return;

			ActXItemEntry activeData = (ActXItemEntry)m_ActXItemList[nCtrlIndex];
			if (activeData != null && activeData.StatusResID != null)
			{
				int STtatus = (int)pInfo.Status;
				PictureBox pBox = (PictureBox)activeData.StatusResID;
				// StatusResID is cast to PictureBox, so every status control must be one.
				if ((STtatus & (int)TStatusType.ENVIRONMENT) != 0)
				{
					pBox.Image = imgUndefined;
					activeData.ValResID.ForeColor = Color.Black;
				}
				else if ((STtatus & (int)TStatusType.INVALID) != 0)
				{
					pBox.Image = imgInvalid;
					activeData.ValResID.ForeColor = Color.Red;
				}
				else if ((STtatus & (int)TStatusType.MODIFIED) != 0)
				{
					pBox.Image = imgEdit;
					activeData.ValResID.ForeColor = Color.Blue;
				}
				else if ((STtatus & (int)TStatusType.QUEUED) != 0)
				{
					pBox.Image = imgToBeWritten;
					activeData.ValResID.ForeColor = Color.Black;
				}
				else if ((STtatus & (int)TStatusType.NAK) != 0)
				{
					pBox.Image = imgError;
					activeData.ValResID.ForeColor = Color.Black;
				}
				else
				{
					// 書き込み成功時のステータス変化処理
					switch (pInfo.State)
					{
						case TParamStateType.UNDEFINED:			// 未定義
						case TParamStateType.WRITEINVALID:		// 無効データを書き込んだ
						{
							((PictureBox)(activeData.StatusResID)).Image = imgUndefined;
							break;
						}
						case TParamStateType.READVALID:
						case TParamStateType.WRITEVALID:			// 有効データを書き込んだ
						{
							((PictureBox)(activeData.StatusResID)).Image = imgValid;
							break;
						}
						case TParamStateType.WRITEVALIDTOGGLE1:	// トグルで有効データを書き込んだ
						{
							((PictureBox)(activeData.StatusResID)).Image = this.imgValid1;
							break;
						}
						case TParamStateType.WRITEVALIDTOGGLE2:	// トグルで有効データを書き込んだ
						{
							((PictureBox)(activeData.StatusResID)).Image = this.imgValid2;
							break;
						}
					}
					// 通信状態や書き込みボタンが押されたとき
					activeData.ValResID.ForeColor = Color.Black;
				}
			}
		}
		#endregion
	
		#region エディット状態遷移と入力値のベリファイ部分と、書き込み処理
		/// <summary>
		/// テキスト変更時の処理 textBoxとmaskedTextBoxにくる
		/// </summary>
		protected virtual void OnTextBox_TextChanged(object sender, System.EventArgs e)
		{
			//Senderが特定コントロールだったら
			if (sender is TextBox)
			{
				//senderが自分であることを把握する
				TextBox ctrl = (TextBox)sender;
				// Entries are found by comparing control Name values rather than object
				// references. If two entries have controls with the same Name, the first one wins.
				if (m_ActXItemList == null)
					return;

				//Senderから対象のAciveItemを特定する
				int updateIndex = -1;
				ActXItemEntry activeData = null;
				for (int i = 0; i < this.m_ActXItemList.Count; i++)
				{
					activeData = (ActXItemEntry)m_ActXItemList[i];
					if (activeData.ValResID.Name == ctrl.Name)
					{
						updateIndex = i;
						break;
					}
				}
				if (updateIndex < 0)
					return;

				// Modified is false after text is set from code. This early return keeps model
				// redraws from marking the parameter as edited. The handler clears Modified again
				// below, so each user keystroke is judged on its own.
				if (ctrl.Modified == false)
					return;
				// コントロールから値を読む
				object readValue = ReadTextBoxDisplayByIndex(updateIndex, activeData.NameID);
				//Validate処理を通す。
				ParInfo pInfo = ((ParList)m_DataSet).GetItemByID(activeData.NameID);
				// Validation runs on every user keystroke, so the INVALID bit always reflects the
				// text as it stands.
				bool isAvailable = pInfo.IsValidInput(readValue);

				//テキスト変更があったので、変更中の状態にする
				pInfo.Status |= TStatusType.MODIFIED;

				//値の可否を状態にビットでつける
				if (!isAvailable)
				{
					// INVALID is set or cleared on each change. Typing "1x" sets it, and
					// correcting the text to "12" clears it again, while MODIFIED stays set.
					pInfo.Status |= TStatusType.INVALID;
				}
				else
				{
					pInfo.Status &= (~TStatusType.INVALID);
				}
				// ※ 値を読む⇒状態を調べる⇒状態を反映する



				// テキスト変更フラグを落とす
				ctrl.Modified = false;

				// ステータスだけ更新
				DisplayParameterStatusByIndex(updateIndex, pInfo);
			}
		}

		/// <summary>
		/// コンボボックスの切り替え処理
		/// </summary>
		protected virtual void OnComboBox_SelChanged(object sender, System.EventArgs e)
		{
			if (sender is ComboBox)
			{
				ComboBox ctrl = (ComboBox)sender;
				if (m_ActXItemList == null)
					return;

				//Senderから対象のAciveItemを特定する
				int updateIndex = -1;
				ActXItemEntry activeData = null;
				for (int i = 0; i < this.m_ActXItemList.Count; i++)
				{
					activeData = (ActXItemEntry)m_ActXItemList[i];
					if (activeData.ValResID.Name == ctrl.Name)
					{
						updateIndex = i;
						break;
					}
				}
				if (updateIndex < 0)
					return;
				// コントロールから値を読む
				object readValue = ReadComboDisplayByIndex(updateIndex, activeData.NameID);

				//変化中の状態になる条件
				//Validateは、基本的に通過するはず	
				//パラメータの状態を割り出す（適正かどうか、プロシージャ中にあるかどうか）

				ParInfo pInfo = ((ParList)m_DataSet).GetItemByID(activeData.NameID);
				// Nothing changes when there is no model item or when the selection has no value,
				// such as a non-enum parameter or no selection.
				if (pInfo == null || readValue == null)
					return;

				// Both sides are compared as Int64. Choosing the entry for the stored value again,
				// such as 3 back to 3, clears MODIFIED, so the status returns to its non-edited
				// picture. INVALID is never touched here.
				if (pInfo.Value2Int64() != Convert.ToInt64(readValue))
				{
					//変化中の状態にする　→　デバイスに対して、実際には未だ書き込んでいませんよという状態にする。
					pInfo.Status |= TStatusType.MODIFIED;
				}
				else
				{
					pInfo.Status &= (~(TStatusType.MODIFIED));
				}



				// ステータスだけ更新
				DisplayParameterStatusByIndex(updateIndex, pInfo);
			}
		}

		/// <summary>
		/// 引数で受けたsenderにbaseModuleがある場合に、それに紐づくAciveDataを捕獲してリフレッシュする
		/// </summary>
		protected virtual void OnCtrl_LostFocus(object sender, System.EventArgs e)
		{
			// Leaving a control discards any edit that was not written. MODIFIED and INVALID are
			// cleared, and the model's value is redrawn over whatever the user typed.
			if (sender is Control)
			{
				Control	ctrl = (Control)sender;
				if (m_ActXItemList == null)
					return;

				//Senderから対象のAciveItemを特定する
				int updateIndex = -1;
				ActXItemEntry activeData = null;
				for (int i = 0; i < this.m_ActXItemList.Count; i++)
				{
					activeData = (ActXItemEntry)m_ActXItemList[i];
					if (activeData.ValResID.Name == ctrl.Name)
					{
						updateIndex = i;
						break;
					}
				}
				if (updateIndex < 0)
					return;

				//書き込んでない状態に戻す
				ParInfo activeParam = ((ParList)m_DataSet).GetItemByID(activeData.NameID);

				activeParam.Status &= (~TStatusType.MODIFIED);
				activeParam.Status &= (~TStatusType.INVALID);

				//Viewを更新
				if (activeParam.VariableType == TVariableType.ASCII)
				{
					DisplayValueByIndex(updateIndex, activeParam);
				}
				else if (activeParam.VariableType == TVariableType.ENUM)
				{
					DisplayValEnumByIndex(updateIndex, activeParam);
				}
			}
		}

		/// <summary>
		/// ユーザがキーを押したときのみ反応する
		/// </summary>
		protected virtual void OnEnter_Press(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (m_ActXItemList == null || m_DataSet == null)
				return;

			// Character 13 is a carriage return, which is what pressing Enter produces in
			// KeyPress.
			if (e.KeyChar == 13)
			{
				Control	ctrl = (Control)sender;

				//Senderから対象のAciveItemを特定する
				int updateIndex = -1;
				ActXItemEntry activeData = null;
				for (int i = 0; i < this.m_ActXItemList.Count; i++)
				{
					activeData = (ActXItemEntry)m_ActXItemList[i];
					if (activeData.ValResID.Name == ctrl.Name)
					{
						updateIndex = i;
						break;
					}
				}
				if (updateIndex < 0)
					return;

				ParInfo pInfo = ((ParList)m_DataSet).GetItemByID(activeData.NameID);
				// Invalid input is never written, and the INVALID bit stays set until the text
				// becomes valid or the control loses focus.
				if ((pInfo.Status & TStatusType.INVALID) != 0)
				{
					return;
				}

				// A write is sent only for a pending edit (MODIFIED) or after a failed write
				// (NAK), so pressing Enter again after a NAK retries it. The value is read back
				// from the control through ReadParameterFromDisplay, so its type depends on the
				// control.
				if ((pInfo.Status & TStatusType.MODIFIED) != 0 ||
					(pInfo.Status & TStatusType.NAK) != 0)
				{
					//対象のデータを読んで、ItemListとDataSetに、保存し、グラフィックの変化にも反映する。
					//※idataModuleのcmd_14とcmd_15に相当する処理
					object readValue = ReadParameterFromDisplay(activeData.NameID);
					
					//書き込む。
					m_DataSet.WriteParamByID(m_strWriteMenu, pInfo.NameID, readValue);
				}
			}
		}

		#endregion

	}

}
