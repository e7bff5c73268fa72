/*
 * Turns a numeric EDDL variable's raw bytes into display text and checks the user's edits before
 * they go back to the device. Upload and RestoreValue decode ItemValue according to the type code
 * in Type_size.type: codes 4 and 5 are read as single and double, multiplied by Misc.scale and
 * printed through MsvcrtHandler.swprintf with the Display format, while codes 2 and 3 go through
 * ConvertBytesToInt and ConvertBytesToUint. CheckValidation runs CompareData and then the digit,
 * min/max and format checks in that order, and stops at the first failure by setting
 * InputDataStatus. DownloadItem turns DisplayValue back into bytes only when Handling has bit 0x2
 * set and that status is Modified.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;

    /// <summary>
    /// EDDL Numeric Item ViewModel.
    /// </summary>
    public class EddlNumericVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// Create AdapterInstance.
        /// </summary>
        /// <param name="_item">Item Base Information.</param>
        /// <returns>configured Class Instance.</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlNumericVariableViewModel model = new EddlNumericVariableViewModel();
            model.BaseItem = _item;
            return model;
        }

        /// <summary>
        /// Check DigitRegEx.
        /// </summary>
        /// <param name="inputData">check target value.</param>
        public override void CheckValidation(string inputData)
        {
            inputDataStates check_result = inputDataStates.None;

            // If the base comparison returns None, validation ends here with status None, and none
            // of the three checks below run.
            check_result = CompareData(inputData);
            if (check_result.Equals(inputDataStates.None))
            {
                InputDataStatus = check_result;
                return;
            }

            // is Digit
            check_result = CheckDataIsDigit(inputData);
            if (check_result.Equals(inputDataStates.NotNumberError))
            {
                InputDataStatus = check_result;
                // The error message is built from the original untrimmed input, not from the
                // trimmed text that the format check receives.
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // is Min max error
            check_result = CheckDataMinMax(inputData);
            if (check_result.Equals(inputDataStates.MinMaxRangeError))
            {
                InputDataStatus = check_result;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // is Format error
            check_result = CheckDataFormat(inputData.Trim());
            // Only the format check gets the trimmed text. The digit and min/max checks parse the
            // raw input, and double.TryParse accepts surrounding whitespace anyway.
            if (check_result.Equals(inputDataStates.FormatError))
            {
                InputDataStatus = check_result;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // Reaching this line means all three checks passed. Modified is the only status that
            // lets DownloadItem emit bytes.
            InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// Create method viewmodel.
        /// </summary>
        /// <param name="mainFrame">Main Frame Interface IF.</param>
        /// <param name="_view">View.</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
        }

        /// <summary>
        /// Upload.
        /// </summary>
        /// <param name="all_parameter">Download All Item.</param>
        /// <returns>process result.</returns>
        public override bool Upload(bool all_parameter = true)
        {
            // Each branch below tests a different type code, so at most one of them writes into
            // this buffer.
            StringBuilder buff = new StringBuilder();

            // VALUEが空の場合は初期化して返却
            if (ItemValue == null)
            {
                // A missing value clears the texts and hides the upload indicator. It leaves
                // EditingValue and InputDataStatus as they were, whereas the normal path resets
                // the status to None.
                orgValue = "";
                DisplayValue = "";
                RunningUpload = Visibility.Hidden;
                return true;
            }

            byte[] temp = ItemValue;
            // BitConverter.ToSingle reads the first four bytes in machine byte order. For example,
            // the bytes of 2.5f with a scale of 2 give 5.0, and with Display "5.2f" the format
            // "%5.2f" prints " 5.00". An empty Display becomes "g", and the exact string "%12.5g"
            // is replaced by "f". Both replacements are stored back into Display, so later calls
            // see the new value.
            if (Type_size.type.Equals(4))
            {
                // float型
                double val = BitConverter.ToSingle(temp, 0) * Misc.scale;

                if (string.IsNullOrEmpty(Display))
                {
                    // Displayが空の場合
                    Display = "g";
                }
                else if (Display.Equals("%12.5g"))
                {
                    // 同一のFDTの値が異なるための処理
                    Display = "f";
                }

                // FORMAT指定で表示する場合はswprintf_sを利用する。
                MsvcrtHandler.swprintf(buff, "%" + Display, val);

                // All three texts get the same string, so the field starts out with no pending
                // edit.
                orgValue = buff.ToString();
                DisplayValue = orgValue;
                EditingValue = orgValue;
            }

            if (Type_size.type.Equals(5))
            {
                // double型
                double val = BitConverter.ToDouble(temp, 0) * Misc.scale;

                if (string.IsNullOrEmpty(Display))
                {
                    // Displayが空の場合
                    Display = "g";
                }
                else if (Display.Equals("%12.5g"))
                {
                    // 同一のFDTの値が異なるための処理
                    Display = "f";
                }

                // FORMAT指定で表示する場合はswprintf_sを利用する。
                MsvcrtHandler.swprintf(buff, "%" + Display, val);

                orgValue = buff.ToString();
                DisplayValue = orgValue;
                EditingValue = orgValue;
            }

            // Integer decoding is left to ConvertBytesToInt. The buffer is passed by ref.
            if (Type_size.type.Equals(2))
            {
                // int型
                orgValue = ConvertBytesToInt(ref temp);
                DisplayValue = orgValue;
                EditingValue = orgValue;
            }

            if (Type_size.type.Equals(3))
            {
                // unsigned int型
                orgValue = ConvertBytesToUint(ref temp);
                DisplayValue = orgValue;
                EditingValue = orgValue;
            }

            // This is reached for any type code, including one that matched no branch. In that
            // case the texts stay unchanged, and the method still reports success with status
            // None.
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;

            return true;
        }

        /// <summary>
        /// Download.
        /// </summary>
        /// <returns>process result.</returns>
        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// RestoreValue.
        /// </summary>
        public override void RestoreValue()
        {
            // With no stored snapshot there is nothing to restore, and the current state is left
            // untouched.
            if (_storedItem == null)
            {
                return;
            }

            StringBuilder buff = new StringBuilder();

            // The raw bytes come back from the snapshot, and orgValue is rebuilt from them with
            // the same decoding as Upload. DisplayValue, however, is taken from the snapshot's
            // text, so an edit that was stored is shown again. EditingValue is not changed.
            ItemValue = _storedItem.ItemValue;
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";
                RunningUpload = Visibility.Hidden;
                return;
            }

            byte[] temp = ItemValue;
            if (Type_size.type.Equals(4))
            {
                // float型
                double val = BitConverter.ToSingle(temp, 0) * Misc.scale;

                if (string.IsNullOrEmpty(Display))
                {
                    // Displayが空の場合
                    Display = "g";
                }
                else if (Display.Equals("%12.5g"))
                {
                    // 同一のFDTの値が異なるための処理
                    Display = "f";
                }

                // FORMAT指定で表示する場合はswprintf_sを利用する。
                MsvcrtHandler.swprintf(buff, "%" + Display, val);

                orgValue = buff.ToString();
                DisplayValue = _storedItem.DisplayValue;
            }

            if (Type_size.type.Equals(5))
            {
                // double型
                double val = BitConverter.ToDouble(temp, 0) * Misc.scale;

                if (string.IsNullOrEmpty(Display))
                {
                    // Displayが空の場合
                    Display = "g";
                }
                else if (Display.Equals("%12.5g"))
                {
                    // 同一のFDTの値が異なるための処理
                    Display = "f";
                }

                // FORMAT指定で表示する場合はswprintf_sを利用する。
                MsvcrtHandler.swprintf(buff, "%" + Display, val);

                orgValue = buff.ToString();
                DisplayValue = _storedItem.DisplayValue;
            }

            if (Type_size.type.Equals(2))
            {
                // int型
                orgValue = ConvertBytesToInt(ref temp);
                DisplayValue = _storedItem.DisplayValue;
            }

            if (Type_size.type.Equals(3))
            {
                // unsigned int型
                orgValue = ConvertBytesToUint(ref temp);
                DisplayValue = _storedItem.DisplayValue;
            }

            // Validation runs again on the restored text, so InputDataStatus reflects that text
            // instead of the None that Upload sets.
            CheckValidation(DisplayValue);

            RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// ValueをByte配列に変換.
        /// </summary>
        /// <param name="str">表示値に入力されている値.</param>
        /// <param name="byteSize">ITEMの使用Byte数.</param>
        /// <returns>Byte配列.</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            // A null string is rejected before the try block, so it reaches the caller as an
            // exception. Any failure inside the try, including the unknown-type case, comes back
            // as null.
            if (str == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // The numeric type code is cast to the ValueType enum, and each case hands the
                // text to the converter for that type, together with the item's byte size.
                switch ((Welbetor.Dds.Hart.ValueType)Type_size.type)
                {
                    case Welbetor.Dds.Hart.ValueType.FLOAT:
                        return ConvertFloatToBytes(str, byteSize);
                    case Welbetor.Dds.Hart.ValueType.DOUBLE:
                        return ConvertDoubleToBytes(str, byteSize);
                    case Welbetor.Dds.Hart.ValueType.INTEGER:
                        return ConvertIntToBytes(str, byteSize);
                    case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                        return ConvertUintToBytes(str, byteSize);
                    default:
                        throw new System.NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets Get Download value.
        /// </summary>
        public sealed override System.Collections.Generic.Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                // A new dictionary is built on every read, and it holds at most one entry, keyed
                // by SymName. The entry is added only if bit 0x2 of Handling is set (for example,
                // Handling 3 qualifies and 1 does not) and validation left the status at Modified.
                Dictionary<string, byte[]> resultlist = new Dictionary<string, byte[]>();

                // Handlingデータが2(R/W)であるかつ入力チェック
                if (((int)Handling & 0x2) != 0 && InputDataStatus == inputDataStates.Modified)
                {
                    // ItemAttribute
                    byte[] temp = this.StringConverterToByteData(DisplayValue, (int)Type_size.size);

                    // Byte配列化できたらリスト追加
                    resultlist.Add(SymName, temp);
                }

                return resultlist;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Compar Data.
        /// </summary>
        /// <param name="input">Data.</param>
        /// <returns>Inspection results.</returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Check Data Size.
        /// </summary>
        /// <param name="input">Data.</param>
        /// <returns>Inspection results.</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// A min/max limit as the variable's own type writes it: for a FLOAT variable the limit is
        /// taken through float and its shortest text, so a limit held as 0.100000001490116 compares
        /// as 0.1, the value a user types; other types keep the double as it is.
        /// </summary>
        private double FormatFLOATAndDOUBLEValue(double value)
        {
            if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT))
            {
                return double.Parse(((float)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Check Data Min - Max.
        /// </summary>
        /// <param name="input">Data.</param>
        /// <returns>Inspection results.</returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            // intかuintのチェック
            if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER)
                || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)
                || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT)
                || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
            {
                double data;
                // Parsing uses the current culture. The input must be at or above every entry in
                // Misc.min_val and at or below every entry in Misc.max_val. For example, with
                // minimums {0, 10}, an input of 5 fails on 10. Empty lists impose no limit, and
                // types other than these four always pass.
                if (double.TryParse(input, out data))
                {
                    foreach (var min in Misc.min_val)
                    {
                        var minValue = FormatFLOATAndDOUBLEValue(min);
                        if (data < minValue)
                        {
                            return inputDataStates.MinMaxRangeError;
                        }
                    }

                    foreach (var max in Misc.max_val)
                    {
                        var maxValue = FormatFLOATAndDOUBLEValue(max);
                        if (data > maxValue)
                        {
                            return inputDataStates.MinMaxRangeError;
                        }
                    }
                }
                else
                {
                    // Text that does not parse is reported as a range error here. CheckValidation
                    // has normally already stopped such input at the digit check.
                    return inputDataStates.MinMaxRangeError;
                }
            }

            return inputDataStates.Modified;
        }

        /// <summary>
        /// Check Data Format.
        /// </summary>
        /// <param name="input">Data.</param>
        /// <returns>Inspection results.</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            // This exception is not caught by CheckValidation, so a missing edit format escapes
            // from validation itself.
            if (Edit == null)
            {
                throw new System.ArgumentNullException();
            }

            StringBuilder buff = new StringBuilder();

            // 型がintかunsigned intのみ判定が有効
            if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER)
                || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED))
            {
                int data;
                uint udata;
                // Signed parsing is tried first. For UNSIGNED, values above int.MaxValue are
                // parsed as uint and reinterpreted bit for bit, so 4294967295 becomes data -1.
                // Text such as "1.5", which passed the digit check, fails both parses and ends in
                // FormatError.
                bool parsed = int.TryParse(input, out data);
                if (!parsed
                    && Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)
                    && uint.TryParse(input, out udata))
                {
                    data = unchecked((int)udata);
                    parsed = true;
                }

                if (parsed)
                {
                    // Int型であるため、FORMATの%fを%dに変換し、値をStringに格納
                    Edit = FormatHelper.ConvertIfNotSupportedFormat(Edit, (Welbetor.Dds.Hart.ValueType)Type_size.type);
                    // Edit is passed through FormatHelper.ConvertIfNotSupportedFormat before
                    // printing, and the converted format is stored back into Edit.
                    MsvcrtHandler.swprintf(buff, "%" + Edit, data);

                    // 表示できた値はスペースを含む可能性があるためスペースを削除する
                    string formatted = buff.ToString();
                    // Leading spaces from a width specifier are dropped, so "   42" becomes "42".
                    // A string made only of spaces stays unchanged.
                    for (int i = 0; i < formatted.Length; i++)
                    {
                        if (formatted[i] != ' ')
                        {
                            formatted = formatted.Substring(i);
                            break;
                        }
                    }

                    // 値をIntパースして入力値と比較し、ずれていたらFormatエラー
                    long reparsed = long.Parse(formatted);
                    // Only the low 32 bits are compared, so an unsigned value printed as
                    // 4294967295 and reparsed as a long still matches the data of -1. Any format
                    // that changes the number makes this comparison fail.
                    if (unchecked((uint)data != (uint)reparsed))
                    {
                        return inputDataStates.FormatError;
                    }
                    return inputDataStates.Modified;
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }

            if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT) || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
            {
                // DOUBLE、FLOAT型の場合
                double data;
                // An empty Edit becomes "f" and is stored back. Printed with "%f", 1.5 gives
                // "1.500000", which reparses to 1.5 and is accepted. 1.2345678 gives "1.234568",
                // which does not reparse to the same value, so the input is rejected.
                if (double.TryParse(input, out data))
                {
                    // FORMAT指定がない場合は"f"が指定されたことにする。
                    if (Edit.Equals(string.Empty))
                    {
                        Edit = "f";
                    }

                    // 値をStringに変換
                    MsvcrtHandler.swprintf(buff, "%" + Edit, data);

                    string formatted = buff.ToString();
                    for (int i = 0; i < formatted.Length; i++)
                    {
                        if (formatted[i] != ' ')
                        {
                            formatted = formatted.Substring(i);
                            break;
                        }
                    }

                    // When the input uses a comma, the dots in the formatted text become commas,
                    // so both strings are read with the same culture-dependent decimal separator
                    // when parsing.
                    if (input.Contains(','))
                    {
                        // ドイツ語の場合はカンマが
                        formatted = formatted.Replace('.', ',');
                    }

                    double reparsed;
                    // 数値->String->Doubleしたもの→元のDouble値が違う場合はFormatエラーとする
                    if (!double.TryParse(formatted, out reparsed))
                    {
                        return inputDataStates.FormatError;
                    }
                    else
                    {
                        // The comparison is exact equality with no tolerance, so any digit lost by
                        // the format's precision produces FormatError.
                        if (data != reparsed)
                        {
                            return inputDataStates.FormatError;
                        }
                    }

                    return inputDataStates.Modified;
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }

            // Types other than the four numeric ones are not format-checked.
            return inputDataStates.Modified;
        }

        /// <summary>
        /// Check Data Date Format.
        /// </summary>
        /// <param name="input">Data.</param>
        /// <returns>Inspection results.</returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Check Data Is Digit.
        /// </summary>
        /// <param name="input">Data.</param>
        /// <returns>Inspection results.</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            // Only the four numeric types are tested, and any other type passes. double.TryParse
            // accepts an exponent, thousands separators and surrounding whitespace, so "1e3"
            // passes while "abc" gives NotNumberError. Integer types also accept "1.5" here, and
            // the format check rejects it later.
            inputDataStates state = inputDataStates.Modified;
            if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER)
          || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)
          || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT)
          || Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
            {
                double check = 0.0;
                bool result = double.TryParse(input, out check);

                if (!result)
                {
                    state = inputDataStates.NotNumberError;
                }
            }

            return state;
        }
    }
}
