/*
 * View model for an ASCII or packed-ASCII string variable. Upload decodes the read bytes up to the
 * first zero byte and keeps the trimmed text as the original value. CheckValidation compares edits
 * against that value and checks their length against the type size, and DownloadItem encodes the
 * edited text back into bytes. Unlike the bit-enumeration view model, no byte reversal is applied
 * in either direction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlStrVariableViewModel : EddlVariableViewModelBase
    {
        protected EddlStrVariableViewModel() : base()
        {
        }

        public new static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlStrVariableViewModel() { BaseItem = _item };
        }

        /// <summary>
        /// A null ItemValue clears only the display text; orgValue keeps its previous contents.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            if (ItemValue == null)
            {
                DisplayValue = "";
                return true;
            }

            var rData = ItemValue;
            var tmp = ConvertBytesToStr(ref rData, 1);
            orgValue = tmp.Trim();
            DisplayValue = orgValue;
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;
            return true;
        }

        /// <summary>
        /// Stops after CompareData when the input matches the original, leaving the status None.
        /// Otherwise only the length is checked, and an over-long value gets DataSizeError and an
        /// error message. Example: with a type size of 8, "ABCDEFGHI" (9 characters) is an error.
        /// </summary>
        public override void CheckValidation(String inputData)
        {
            InputDataStatus = inputDataStates.Modified;

            // 入力されたデータを比較する
            InputDataStatus = CompareData(inputData);
            if (InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }

            // string型のサイズチェック
            InputDataStatus = CheckDataSize(inputData);

            if (InputDataStatus.Equals(inputDataStates.DataSizeError))
            {
                // 入力値不正のためエラー。
                CreateErrorMessage(InputDataStatus, inputData);
            }
        }

        /// <summary>
        /// Maps each byte to the char with the same code, and from the first zero byte onward
        /// writes zeros. It then trims zeros from both ends. Example: 'A', 'B', 0, 'C' becomes
        /// "AB", and a zero first byte gives an empty string.
        /// </summary>
        private String ConvertBytesToStr(ref Byte[] bytes, Int32 byteSize)
        {
            var sblist = new char[bytes.Length];

            var find0 = false;
            for (var cnt = 0; cnt < bytes.Length; cnt++)
            {
                if (bytes[cnt] == 0)
                {
                    find0 = true;
                }
                if (find0)
                {
                    sblist[cnt] = Convert.ToChar(0);
                }
                else
                {
                    sblist[cnt] = Convert.ToChar(bytes[cnt]);
                }
            }
            var wStr = new string(sblist);
            return wStr.Trim(new[] { '\0' });
        }

        /// <summary>
        /// Packed ASCII text is upper-cased before encoding. Any other type, or any exception,
        /// gives null, while a null string throws before the try block.
        /// </summary>
        protected new byte[] StringConverterToByteData(String str, Int32 byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                switch ((ValueType)Type_size.type)
                {
                    case ValueType.ASCII:
                        return ConvertStrToBytes(str, byteSize);
                    case ValueType.PACKED_ASCII:
                        String pstr = str.ToUpper();
                        return ConvertStrToBytes(pstr, byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public sealed override Dictionary<String, Byte[]> DownloadItem
        {
            get
            {
                var retDict = new Dictionary<String, Byte[]>();
                if ((Handling & Welbetor.Dds.Hart.Handling.Write) == Welbetor.Dds.Hart.Handling.Write)
                {
                    if (InputDataStatus == inputDataStates.Modified)
                    {
                        // The result is stored as returned, so a failed conversion puts a null
                        // entry under SymName.
                        var tmpData = StringConverterToByteData(DisplayValue, (Int32)Type_size.size);
                        retDict.Add(SymName, tmpData);
                    }
                }
                return retDict;
            }
        }

        protected override inputDataStates CompareData(String input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Counts characters, not encoded bytes. A value that passes returns Modified rather than
        /// None.
        /// </summary>
        protected override inputDataStates CheckDataSize(String input)
        {
            var retState = inputDataStates.Modified;
            if (input.Length > Type_size.size)
            {
                retState = inputDataStates.DataSizeError;
            }
            return retState;
        }

        protected override inputDataStates CheckDataMinMax(String input)
        {
            return base.CheckDataMinMax(input);
        }

        protected override inputDataStates CheckDataFormat(String input)
        {
            return base.CheckDataFormat(input);
        }

        protected override inputDataStates CheckDataDateFormat(String input)
        {
            return base.CheckDataDateFormat(input);
        }

        protected override inputDataStates CheckDataIsDigit(String input)
        {
            return base.CheckDataIsDigit(input);
        }
    }
}
