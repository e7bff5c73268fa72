/*
 * Keeps one axis value of a table point in two forms: a numeric edit value in the element's own
 * unit and a display text in the element's display unit. SetDeviceValue stores the device value
 * and feeds the edit value, which the DisplayValue getter converts and rounds for the view. The
 * DisplayValue setter parses the typed text back, then runs CheckValue. CheckValue tests format,
 * range, the neighbouring points and the device value in that order. UpdateDisplayState turns the
 * result into InputDataState, an icon path and a tooltip. Rounding everywhere formats the number
 * with Msvcrt.swprintf and parses the text back, and both the element and the owning point must be
 * supplied before any property is read.
 */
using System;
using System.Linq;
using System.Text;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// ElementのViewModel
    /// </summary>
    public class ElementViewModel : ViewModelBase
    {
        private static String ErrorMsgNotNumericalValue = "Input only numerical value into this item.";
        private static String ErrorMsgOutOfRangeValue = "Please write a value from {0} to {1}.";
        private static String ErrorMsgNotSimpleIncrease = "Please write a value for Simple increase.";
        /// <summary>
        /// CheckValue fills {0} with the parsed value, {1} with the constant 1 and {2} with the
        /// display format.
        /// </summary>
        private static String ErrorMsgInvalidFormatValue = "{0} should be formated like {1} as specifies ({2}).";

        /// <summary>
        /// 入力編集データの状態
        /// </summary>
        private TCTableStates _inputDataState;
        /// <summary>
        /// Every assignment, including one that repeats the current state, raises the change and
        /// asks the owning point to re-evaluate CanDownload; UpdateDisplayState assigns it on each
        /// validation.
        /// </summary>
        public TCTableStates InputDataState
        {
            get { return _inputDataState; }
            set { 
                _inputDataState = value;
                OnPropertyChanged("InputDataState");
                _point.CanDownload();
            }
        }

        /// <summary>
        /// 入力編集データの状態のアイコンパス
        /// </summary>
        private String _editIconPath = "";
        public String EditIconPath
        {
            get { return _editIconPath; }
            set
            {
                _editIconPath = value;
                OnPropertyChanged("EditIconPath");
            }
        }

        /// <summary>
        /// 入力編集データ
        /// </summary>
        private double _editValue = Double.NaN;
        public double EditValue
        {
            // Rounds on every read, so the raw field can hold more precision than callers ever
            // see; NaN comes back as NaN.
            get { return RoundByFormat(_editValue, _element.EditFormat); }
            set
            {
                _editValue = value;
                // Only DisplayValue is announced because the view shows the text, and no
                // validation runs here.
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// 表示編集データ
        /// </summary>
        private String _displayValue = "";
        public String DisplayValue
        {
            get 
            {
                double value = Convert(_editValue, _element.DisplayUnit, _element.DisplayFormat);
                // In an error state the cached text is kept so the user still sees what they
                // typed; only None or Modified lets the converted value replace it.
                // value.ToString() uses default formatting, so "f" turns 1.23456789 into 1.234568.
                if (!Double.IsNaN(value) && (InputDataState == TCTableStates.None || InputDataState == TCTableStates.Modified))
                {
                    _displayValue = value.ToString();
                }
                return _displayValue;
            }
            set
            {
                TCTableStates state = TCTableStates.None;
                // The text is stored before validation because CheckValue reads the cached text
                // through GetDisplayValue.
                _displayValue = value;
                // Converts from the display unit back to the edit unit and rounds by EditFormat,
                // so the stored edit value carries only what EditFormat can show.
                double eValue = ConvertBack(value, DisplayUnit, _element.EditFormat);
                _editValue = eValue;
                if (Double.IsNaN(eValue))
                {
                    state = TCTableStates.NotNumberError;
                    // The tooltip is set before UpdateDisplayState, because error states keep
                    // whatever tooltip is already there.
                    DisplayDataStateToolTip = ErrorMsgNotNumericalValue;
                }
                else
                {
                    state = CheckValue();
                }
                UpdateDisplayState(state);
                OnPropertyChanged("DisplayValue");
                // The owning point refreshes after this element's state and text are final.
                _point.UpdateView();
            }
        }

        /// <summary>
        /// 表示データ单位
        /// </summary>
        public String DisplayUnit
        {
            get 
            {
                return _element.DisplayUnit;
            }
            set
            {
                // Writes through to the element and re-announces DisplayValue so the getter
                // converts again; no revalidation happens here.
                _element.DisplayUnit = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        /// <summary>
        /// 表示が無効な時のToolTip
        /// </summary>
        private String _displayDataStateToolTip = "";
        public String DisplayDataStateToolTip
        {
            get { return _displayDataStateToolTip; }
            set
            {
                _displayDataStateToolTip = value;
                OnPropertyChanged("DisplayDataStateToolTip");
            }
        }

        /// <summary>
        /// 最小値表示
        /// </summary>
        public String DisplayMinValue
        {
            get
            {
                // The limit is formatted with the display format, so CheckDataMinMax, which parses
                // this text, compares at display precision, and the range message shows the same
                // text.
                double min = _element.ConvertByUnit(_element.DisplayUnit, _element.MinValue);
                return ConvertDoubleToString(min, _element.DisplayFormat);
            }
        }

        /// <summary>
        /// 最大値表示
        /// </summary>
        public String DisplayMaxValue
        {
            get
            {
                double max = _element.ConvertByUnit(_element.DisplayUnit, _element.MaxValue);
                return ConvertDoubleToString(max, _element.DisplayFormat);
            }
        }

        /// <summary>
        /// Elementデータ
        /// </summary>
        private Element _element;

        /// <summary>
        /// このElementがあるPointのViewModel
        /// </summary>
        private PointParameterViewModel _point;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ElementViewModel(Element element, PointParameterViewModel point)
        {
            _element = element;
            _point = point;
        }

        // ------
        // メソッド
        // ------

        /// <summary>
        /// デバッグ用の状態文字列を取得
        /// </summary>
        public String DebugValue()
        {
            string elementStatus = _element.DebugValue();
            // Shows the raw unrounded edit value and the cached text, not what the property
            // getters would return.
            string status = String.Format("[ElementViewModel][InputDataState][{0}][EditIconPath][{1}][EditValue][{2}][DisplayValue][{3}][DisplayUnit][{4}]",
                _inputDataState, _editIconPath, _editValue, _displayValue, DisplayUnit);
            return elementStatus + status;
        }

        /// <summary>
        /// エラー状態のアイコンをクリアする
        /// </summary>
        public void ClearErrorState()
        {
            // Clears only the icon; state and tooltip are left as they are.
            EditIconPath = String.Empty;
        }

        /// <summary>
        /// 表示値を初期化する
        /// </summary>
        public void ResetDisplayValue()
        {
            // Re-applies the device's current value, which resets the edit value and the shown
            // text but not InputDataState.
            SetDeviceValue(_element.Current);
        }

        /// <summary>
        /// デバイス値をセットする
        /// </summary>
        public void SetDeviceValue(double value)
        {
            // The device value becomes both the reference for CheckCurrentValue and the new edit
            // value.
            _element.Current = value;
            EditValue = _element.Current;
        }

        /// <summary>
        /// doubleからstringに変換
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="format">表示形式</param>
        /// <returns>指定の形式の表示データ</returns>
        public String ConvertDoubleToString(double value, String format)
        {
            if(String.IsNullOrEmpty(format))
            {
                // An empty or null format falls back to "f", which prints six decimals.
                format = "f";
            }
            StringBuilder strFormat = new StringBuilder();
            // The spec is '%' followed by the format, e.g. ".2f" gives "%.2f" and turns 3.14159
            // into "3.14".
            Msvcrt.swprintf(strFormat, '%' + format, value);
            return strFormat.ToString();
        }

        /// <summary>
        /// 文字列からdoubleに変換
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="format">表示形式</param>
        /// <returns>数値に変換されたdoubleの値</returns>
        public double ConvertStringToDouble(String value, String format)
        {
            double convertedValue = Double.NaN;
            // Any text Double.TryParse rejects, including null or empty, gives NaN.
            if (!Double.TryParse(value, out convertedValue))
            {
                return Double.NaN;
            }
            return convertedValue;
        }

        /// <summary>
        /// 表示データを取得
        /// </summary>
        /// <returns>数値に変換された表示データ</returns>
        public double GetDisplayValue()
        {
            // Parses the cached text, i.e. the value as typed in display units, which is what
            // range and neighbour checks compare.
            return ConvertStringToDouble(_displayValue, _element.DisplayFormat);
        }

        /// <summary>
        /// 編集データを指定の単位に変換
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="unit">変換後の単位</param>
        /// <param name="format">変換後の形式</param>
        /// <returns>変換後の値</returns>
        public double Convert(double value, String unit, String format)
        {
            if (Double.IsNaN(value))
            {
                return Double.NaN;
            }
            // NaN input short-circuits above, and a NaN from the element's unit conversion is
            // passed on instead of being rounded.
            double convertedValue = _element.ConvertByUnit(unit, value);
            if (Double.IsNaN(convertedValue))
            {
                return Double.NaN;
            }
            return RoundByFormat(convertedValue, format);
        }

        /// <summary>
        /// 表示データを指定の単位に変換
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="unit">変換後の単位</param>
        /// <param name="format">変換後の形式</param>
        /// <returns>変換後の値</returns>
        public double ConvertBack(String value, String unit, String format)
        {
            double doubleValue = Double.NaN;
            // Unparsable text gives NaN, which the DisplayValue setter turns into NotNumberError.
            if (!Double.TryParse(value, out doubleValue))
            {
                return Double.NaN;
            }
            double convertedValue = _element.ConvertBackByUnit(unit, doubleValue);
            if (Double.IsNaN(convertedValue))
            {
                return Double.NaN;
            }
            return RoundByFormat(convertedValue, format);
        }

        /// <summary>
        /// 指定の形式に四捨五入
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="format">変換後の形式</param>
        /// <returns>指定の形式に四捨五入された値</returns>
        public double RoundByFormat(double value, String format)
        {
            // Rounds by printing and re-reading, e.g. format ".1f" turns 2.46 into "2.5" and then
            // 2.5; a format whose output TryParse rejects turns any value into NaN.
            String valueStr = ConvertDoubleToString(value, format);
            return ConvertStringToDouble(valueStr, format);
        }

        /// <summary>
        /// 表示データのチェック
        /// </summary>
        /// <returns>検証結果</returns>
        public TCTableStates CheckValue()
        {
            // Each check below returns on its first failure after setting the tooltip; only a
            // value that passes all of them reaches CheckCurrentValue, which yields None or
            // Modified.
            double value = GetDisplayValue();

            TCTableStates state = TCTableStates.None;

            // 入力文字列形式検証
            state = CheckFormatError(value, _element.DisplayFormat);
            if (state == TCTableStates.FormatError)
            {
                DisplayDataStateToolTip = String.Format(ErrorMsgInvalidFormatValue, value, 1, _element.DisplayFormat);
                return state;
            }
            // 最大最小範囲検証
            state = CheckDataMinMax(value);
            if (state == TCTableStates.MinMaxRangeError)
            {
                DisplayDataStateToolTip = String.Format(ErrorMsgOutOfRangeValue, DisplayMinValue, DisplayMaxValue);
                return state;
            }
            // 単調増加検証(前)
            state = CheckPrevPoint(value);
            // The neighbour checks report an order violation as FormatError, so that is the state
            // tested here and stored, shown with the simple-increase message.
            if (state == TCTableStates.FormatError)
            {
                DisplayDataStateToolTip = ErrorMsgNotSimpleIncrease;
                return state;
            }
            // 単調増加検証(後)
            state = CheckNextPoint(value);
            if (state == TCTableStates.FormatError)
            {
                DisplayDataStateToolTip = ErrorMsgNotSimpleIncrease;
                return state;
            }
            return CheckCurrentValue(value);
        }

        /// <summary>
        /// 表示データがデバイスのデータと一致しているかチェック
        /// </summary>
        /// <param name="value">入力値</param>
        /// <returns>検証結果</returns>
        public TCTableStates CheckCurrentValue(double value)
        {
            // An empty or non-numeric entry is treated as unchanged rather than as modified.
            if (Double.IsNaN(value))
            {
                return TCTableStates.None;
            }
            double currentValue = Convert(_element.Current, DisplayUnit, _element.DisplayFormat);
            if (Double.IsNaN(currentValue))
            {
                return TCTableStates.None;
            }
            String currentDisplayValue = ConvertDoubleToString(currentValue, _element.DisplayFormat);
            String displayValue = ConvertDoubleToString(value, _element.DisplayFormat);
            // Both values go through the display format as text, so differences below display
            // precision count as equal; with ".1f" a device value 2.04 and input 2.0 give None,
            // while input 2.1 gives Modified.
            if (displayValue == currentDisplayValue)
            {
                return TCTableStates.None;
            }
            return TCTableStates.Modified;
        }

        /// <summary>
        /// 表示データが最小最大値を超えているかチェック
        /// </summary>
        /// <param name="value">入力値</param>
        /// <returns>検証結果</returns>
        public TCTableStates CheckDataMinMax(double value)
        {
            double min = ConvertStringToDouble(DisplayMinValue, _element.DisplayFormat);
            double max = ConvertStringToDouble(DisplayMaxValue, _element.DisplayFormat);
            // Math.Min returns the value itself only when it is at or below the minimum, and the
            // Equals test lets a value exactly at the limit pass; with min 0, input -0.5 fails and
            // input 0 passes. A NaN on either side makes Math.Min NaN, so the check is skipped.
            double minValue = Math.Min(value, min);
            if (!Double.IsNaN(minValue) && minValue.ToString() == value.ToString() && !minValue.Equals(min))
            {
                return TCTableStates.MinMaxRangeError;
            }
            // Mirror of the minimum test: only a value strictly above the maximum fails.
            double maxValue = Math.Max(value, max);
            if (!Double.IsNaN(maxValue) && maxValue.ToString() == value.ToString() && !maxValue.Equals(max))
            {
                return TCTableStates.MinMaxRangeError;
            }
            return TCTableStates.None;
        }

        /// <summary>
        /// 表示データが前Pointを超えているかチェック
        /// </summary>
        /// <param name="input">入力値</param>
        /// <returns>検証結果</returns>
        public TCTableStates CheckPrevPoint(double input)
        {
            // Read-only points are skipped, so the comparison is against the last editable entry
            // of the lower list; if there is none, the check passes.
            PointParameterViewModel point = _point.EnumerableLowerPointList().Where(p => !p.IsReadOnly).LastOrDefault();
            if (point != null)
            {
                ElementViewModel element = point.GetElement(_element.AxisType);
                double value = element.GetDisplayValue();
                double output = Math.Min(value, input);
                // Math.Min equals the input when the input is at or below the lower neighbour, so
                // equal values fail too; with a neighbour at 5, input 5 fails and 6 passes. A
                // non-numeric neighbour makes the result NaN and the check passes.
                if (!Double.IsNaN(output) && output.ToString() == input.ToString())
                {
                    return TCTableStates.FormatError;
                }
            }
            return TCTableStates.None;
        }

        /// <summary>
        /// 表示データが次Pointを超えているかチェック
        /// </summary>
        /// <param name="input">入力値</param>
        /// <returns>検証結果</returns>
        public TCTableStates CheckNextPoint(double input)
        {
            // Uses the first editable entry of the upper list, and an input at or above that
            // neighbour's value fails in the same way.
            PointParameterViewModel point = _point.EnumerableUpperPointList().Where(p => !p.IsReadOnly).FirstOrDefault();
            if (point != null)
            {
                ElementViewModel element = point.GetElement(_element.AxisType);
                double value = element.GetDisplayValue();
                double output = Math.Max(value, input);
                if (!Double.IsNaN(output) && output.ToString() == input.ToString())
                {
                    return TCTableStates.FormatError;
                }
            }
            return TCTableStates.None;
        }

        /// <summary>
        /// 表示データが表示形式通りに書いているか確認する
        /// </summary>
        /// <param name="input">入力値</param>
        /// <param name="format">表示形式</param>
        /// <returns>検証結果</returns>
        public TCTableStates CheckFormatError(double input, String format)
        {
            StringBuilder strFormat = new StringBuilder();
            Msvcrt.swprintf(strFormat, '%' + format, input);
            String afterValue = strFormat.ToString();

            // Trim left ' '
            for (int i = 0; i < afterValue.Length; i++)
            {
                if (afterValue[i] != ' ')
                {
                    String wkAfterValue = afterValue.Substring(i);
                    afterValue = wkAfterValue;
                    break;
                }
            }

            // Replace '.' to ','
            if (afterValue.Contains(','))
            {
                afterValue = afterValue.Replace('.', ',');
            }

            double _afterValue;
            // Convert to Double
            if (!Double.TryParse(afterValue, out _afterValue))
            {
                return TCTableStates.FormatError;
            }

            // 比較
            if (!input.Equals(_afterValue))
            {
                return TCTableStates.FormatError;
            }
            return TCTableStates.None;
        }

        /// <summary>
        /// 表示状態を更新する
        /// </summary>
        public void UpdateDisplayState()
        {
            // Revalidates the cached text, which matters when a neighbouring point changed, since
            // two of the checks depend on neighbours.
            UpdateDisplayState(CheckValue());
        }

        /// <summary>
        /// 表示状態を更新する
        /// </summary>
        /// <param name="state">更新する表示状態</param>
        public void UpdateDisplayState(TCTableStates state)
        {
            switch (state)
            {
                case TCTableStates.Modified:
                    // Each branch assigns InputDataState, so every update also triggers the owning
                    // point's CanDownload.
                    InputDataState = state;
                    EditIconPath = "../image/modify.png";
                    DisplayDataStateToolTip = "";
                    break;
                case TCTableStates.FormatError:
                case TCTableStates.MinMaxRangeError:
                case TCTableStates.DataSizeError:
                case TCTableStates.NotSimpleIncrease:
                case TCTableStates.NotNumberError:
                    // Error states set the invalid icon but keep the tooltip the caller already
                    // wrote.
                    InputDataState = state;
                    EditIconPath = "../image/Invalid.png";
                    break;
                case TCTableStates.None:
                default:
                    InputDataState = state;
                    ClearErrorState();
                    DisplayDataStateToolTip = "";
                    break;
            }
        }

        /// <summary>
        /// 表示状態を初期化する
        /// </summary>
        public void ResetDisplayState()
        {
            // Forces None, clearing icon and tooltip, without running any check.
            UpdateDisplayState(TCTableStates.None);
        }
        /// <summary>
        /// エラーデータを持っているかチェックする
        /// </summary>
        public bool HasError()
        {
            // Only None and Modified count as free of errors, and every other state is reported as
            // an error.
            if (InputDataState == TCTableStates.None || InputDataState == TCTableStates.Modified)
            {
                return false;
            }
            return true;
        }
    }
}
