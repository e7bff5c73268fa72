/*
 * Shows a bit-enumerated EDDL variable as a list of selectable flags, one per enum entry, and
 * turns the device value into the set of flags whose bits are on. Create runs after the base class
 * has copied the variable's metadata, and wraps each entry of _enumValues in a SelectableObject.
 * Upload decodes ItemValue into orgValueEnum, ticks the matching entries, and builds a
 * comma-separated DisplayValue and a tooltip. CheckValidation takes the combined flag word from
 * the view and marks the item Modified when it differs from the uploaded word. DownloadItem then
 * encodes that word back to bytes for writing.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;
using Welbetor.Dtm.QualeNor.Common;

namespace Welbetor.Dtm.QualeNor
{
    class EddlBitEnumVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// One wrapper per enum entry, built in Create; Upload sets and clears IsSelected on these
        /// same objects rather than replacing the collection.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValues;
        string _displayValueToolTip;

        #region [PublicInstanceMethods]

        #region [Create]
        /// <summary>
        /// Only sets BaseItem; Create has to run afterwards, since it reads BaseItem to fill the
        /// metadata and the flag list.
        /// </summary>
        public static Fdt.Dtm.Infrastructure.IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlBitEnumVariableViewModel
            {
                BaseItem = _item,
            };
        }
        public System.Collections.ObjectModel.ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValues
        {
            get
            {
                return _bitEnumValues;
            }
            private set
            {
                _bitEnumValues = value;
                OnPropertyChanged("ItemsSource");
            }
        }

        public string DisplayValueToolTip
        {
            get
            {
                return _displayValueToolTip;
            }
            set
            {
                _displayValueToolTip = value;
                OnPropertyChanged("DisplayValueToolTip");
            }
        }

        public bool IsEnabled { get; set; }
        #endregion
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
            // Checkboxes are enabled only for writable items; IsReadOnly has been settled by the
            // base Create just above.
            IsEnabled = !IsReadOnly;

            ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _tempEnumValues = new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();

            EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> _inputItem;
            foreach (ENUM_VALUE _item in _enumValues)
            {
                // Every entry starts unselected until Upload reads the device value.
                _inputItem = new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(_item, false, !IsReadOnly);
                _tempEnumValues.Add(_inputItem);
            }

            // Assigned once the list is complete, so the setter's change notice fires a single
            // time.
            BitEnumValues = _tempEnumValues;
            RunningUpload = System.Windows.Visibility.Hidden;
        }

        public override bool Upload(bool all_parameter = true)
        {
            // With no device data there is nothing to decode: both texts become empty,
            // orgValueEnum and the flag selections keep their earlier state, and the call still
            // reports success.
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";
                return true;
            }

            // The bytes are reversed before decoding. Example: for a two-byte item, ItemValue
            // {0x00, 0x05} becomes {0x05, 0x00}, which ConvertBytesToEnum widens and returns as
            // "5", parsed here into orgValueEnum.
            byte[] _tmp = ItemValue.Reverse().ToArray();

            orgValueEnum = uint.Parse(ConvertBytesToEnum(ref _tmp));
            DisplayValueEnum = orgValueEnum;
            StringBuilder selectedText = new StringBuilder();
            StringBuilder _toolTipText = new StringBuilder();

            foreach (var _item in BitEnumValues)
            {
                // An entry is selected when any of its bits is set in the word. Example: word 5
                // with entries 1, 2 and 4 selects 1 and 4 and leaves 2 clear.
                if ((orgValueEnum & _item.ObjectData.value) != 0)
                {
                    _item.IsSelected = true;
                    selectedText.AppendFormat("{0}, ", _item.ObjectData.desc);
                    _toolTipText.AppendFormat("+{0}\n", _item.ObjectData.desc);
                }
                else
                {
                    _item.IsSelected = false;
                }
            }
            // Each description was followed by ", ", so Trim drops the final space and TrimEnd the
            // final comma: "A, C, " becomes "A, C". A word with no matching bits gives an empty
            // string.
            orgValue = selectedText.ToString().Trim().TrimEnd(',');
            DisplayValue = orgValue;

            // Each tooltip line is "+" and a description followed by a newline; Trim already
            // removes the last newline.
            DisplayValueToolTip = _toolTipText.ToString().Trim().TrimEnd('\n');
            // A fresh upload discards any pending edit, so the item counts as unchanged.
            InputDataStatus = inputDataStates.None;
            RunningUpload = System.Windows.Visibility.Hidden;
            return true;
        }
        public override bool Download()
        {
            return base.Download();
        }

        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            // A null string throws before the try block and reaches the caller.
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // Both enumerated kinds share the integer encoding; any other type throws
                // NotSupportedException, which the catch below turns into null like any other
                // conversion failure.
                switch ((ValueType)Type_size.type)
                {
                    case ValueType.ENUMERATED:
                    case ValueType.BIT_ENUMERATED:
                        return ConvertEnumToBytes(str, byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> _downloadItem = new Dictionary<string, byte[]>();
                // Only an edited value is written; an unchanged item yields an empty dictionary.
                if (InputDataStatus == inputDataStates.Modified)
                {
                    // DisplayValue holds the decimal number set by CheckValidation. A failed
                    // conversion returns null, and the item is then left out.
                    byte[] _tmpByteData = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                    if (_tmpByteData != null)
                    {
                        // Reversed before being stored under SymName, just as Upload reverses the
                        // received bytes before decoding them.
                        _downloadItem.Add(SymName, _tmpByteData.Reverse().ToArray());
                    }
                }
                return _downloadItem;
            }
        }

        public override void CheckValidation(uint inputData)
        {
            inputDataStates _inputDataStatus= inputDataStates.None;

            // The fields are set directly, so no change notice is raised for the display value
            // here. Example: with orgValueEnum 5, input 5 leaves the status None and input 7 marks
            // it Modified.
            displayValueEnum = inputData;
            displayValue = displayValueEnum.ToString();
            _inputDataStatus = CompareData(inputData.ToString());
            if (_inputDataStatus.Equals(inputDataStates.None))
            {
                InputDataStatus = _inputDataStatus;
                return;
            }
            InputDataStatus = inputDataStates.Modified;
            return;
        }

        protected override inputDataStates CompareData(string input)
        {
            // Compared as the decimal text of the whole flag word, not as the description list
            // held in orgValue.
            if (input.Equals(orgValueEnum.ToString()))
            {
                return inputDataStates.None;
            }

            return inputDataStates.Modified;
        }

        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }
        #endregion
    }
}
