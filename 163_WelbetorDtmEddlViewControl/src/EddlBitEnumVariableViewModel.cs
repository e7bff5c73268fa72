/*
 * View model for a bit-enumerated device variable. Create turns the item's enumeration entries
 * into selectable check-box items, Upload decodes the read bytes into a bit mask and marks each
 * entry whose bits are set, and DownloadItem encodes an edited mask back into bytes. The mask that
 * was read is kept in orgValueEnum, so CheckValidation can flag a change and bits not covered by
 * any entry survive a write. Bytes are reversed both on read and on write, so both directions use
 * the same byte order.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.EddlViewControl
{
    class EddlBitEnumVariableViewModel : EddlVariableViewModelBase
    {
        #region Private Member
        private ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValues = null;
        private string _displayValueToolTip = null;
        #endregion // Private Member
        public new static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlBitEnumVariableViewModel() { BaseItem = _item };
        }
        public ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValues
        {
            get { return _bitEnumValues; }
            private set { _bitEnumValues = value; OnPropertyChanged("BitEnumValues"); }
        }
        public string DisplayValueToolTip
        {
            get { return _displayValueToolTip; }
            set { _displayValueToolTip = value; OnPropertyChanged("DisplayValueToolTip"); }
        }
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Entries start unselected and are enabled only for writable items; Upload sets their
        /// selection later.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
            IsEnabled = !IsReadOnly ? true : false;
            var enumlist = new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();

            foreach (var e in _enumValues)
            {
                var data = new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(e, false, !IsReadOnly);
                enumlist.Add(data);
            }
            BitEnumValues = enumlist;
            RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// An entry counts as selected when any of its bits is set in the read value. Example: a
        /// read value of 5 with entries 1, 2 and 4 selects 1 and 4, and shows their descriptions
        /// joined by ", ". A null ItemValue clears the text fields and still reports success.
        /// </summary>
        public override Boolean Upload(Boolean all_parameter = true)
        {
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";
                return true;
            }

            var rData = ItemValue.Reverse().ToArray();
            orgValueEnum = UInt32.Parse(ConvertBytesToEnum(ref rData));
            DisplayValueEnum = orgValueEnum;
            var sb = new StringBuilder();
            var toolTipBuilder = new StringBuilder();
            foreach (var v in BitEnumValues)
            {
                if ((orgValueEnum & v.ObjectData.value) != 0)
                {
                    v.IsSelected = true;
                    sb.AppendFormat("{0}, ", v.ObjectData.desc);
                    toolTipBuilder.AppendFormat("+{0}\n", v.ObjectData.desc);
                }
                else
                {
                    v.IsSelected = false;
                }
            }
            orgValue = sb.ToString().Trim().TrimEnd(',');
            DisplayValue = orgValue;
            DisplayValueToolTip = toolTipBuilder.ToString().Trim().TrimEnd('\n');
            // The value just read becomes the baseline for comparison, so the edit status returns
            // to None.
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;
            return true;
        }

        public override Boolean Download()
        {
            return base.Download();
        }

        /// <summary>
        /// Clears every bit owned by any listed entry from the original value, then ORs in the
        /// displayed mask, so bits outside all entries keep the state they had when read. Example:
        /// original 0x0D with entries 1, 2 and 4 and a displayed mask of 2. Masking leaves 0x08,
        /// and the OR gives 0x0A. The result is passed on as decimal text.
        /// </summary>
        protected byte[] DisplayAndMaskValueToByteData(UInt32 dispValEnum, Int32 byteSize, UInt32 orgValEnum, IEnumerable<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> bitEnumVals)
        {
            UInt32 tmporgValue = orgValEnum;
            foreach (var mask in bitEnumVals)
            {
                tmporgValue = tmporgValue & ~mask.ObjectData.value;
            }
            tmporgValue = tmporgValue | dispValEnum;
            return StringConverterToByteData(tmporgValue.ToString(), (Int32)Type_size.size);
        }

        /// <summary>
        /// Hides the base conversion for calls made from this class. Only enumerated and
        /// bit-enumerated types are converted. Any other type, or any exception during conversion,
        /// gives null. A null string throws before the try block, so that exception reaches the
        /// caller.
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
                    case ValueType.ENUMERATED:
                    case ValueType.BIT_ENUMERATED:
                        return ConvertEnumToBytes(str, byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public override Dictionary<String, Byte[]> DownloadItem
        {
            get
            {
                var retDict = new Dictionary<String, Byte[]>();
                // Returns an empty dictionary unless the item is writable and its mask has changed
                // since the last read.
                if ((Handling & Welbetor.Dds.Hart.Handling.Write) == Welbetor.Dds.Hart.Handling.Write)
                {
                    if (InputDataStatus == inputDataStates.Modified)
                    {
                        var tmpData = DisplayAndMaskValueToByteData(DisplayValueEnum, (Int32)Type_size.size,
                                                                    orgValueEnum, BitEnumValues);
                        // Reversed to match the reversal applied when reading in Upload. A failed
                        // conversion gives null, and the item is then left out.
                        if (tmpData != null)
                        {
                            retDict.Add(SymName, tmpData.Reverse().ToArray());
                        }
                    }
                }
                return retDict;
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so the display text becomes the mask as a decimal
        /// number. The status is None when that number equals the read mask, and Modified
        /// otherwise.
        /// </summary>
        public override void CheckValidation(UInt32 inputData)
        {
            var result = inputDataStates.None;
            displayValueEnum = inputData;
            displayValue = displayValueEnum.ToString();
            result = CompareData(inputData.ToString());
            if (result.Equals(inputDataStates.None))
            {
                InputDataStatus = result;
                return;
            }
            InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// Compares decimal strings against the read mask, so the input must be a number formatted
        /// the same way.
        /// </summary>
        protected override inputDataStates CompareData(String input)
        {
            if (input.Equals(orgValueEnum.ToString()))
            {
                return inputDataStates.None;
            }
            return inputDataStates.Modified;
        }

        /// <summary>
        /// These remaining checks pass straight to the base class.
        /// </summary>
        protected override inputDataStates CheckDataSize(String input)
        {
            return base.CheckDataSize(input);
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
