using System;
using Welbetor.Dds.Hart;

using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Linq;
using Welbetor.Dtm.EddlViewControl.ViewsTouch;
using System.Collections.Generic;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Windows.Controls;


namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// View model for a bit-enumerated variable, shown as one selectable entry per enum value.
    /// </summary>
    class EddlBitEnumVariableViewModel : EddlVariableViewModelBase
    {

        private ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValues;

        private string _displayValueToolTip;

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlBitEnumVariableViewModel rv = new EddlBitEnumVariableViewModel();
            rv.BaseItem = _item;
            return rv;
        }

        #region EditBitEnumViewModel's Original Proeperties
        /// <summary>
        /// BitEnumValues
        /// </summary>
        public ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValues
        {
            get { return _bitEnumValues; }
            private set
            {
                _bitEnumValues = value;
                OnPropertyChanged("BitEnumValues");
            }
        }

        /// <summary>
        /// DisplayValueToolTip
        /// </summary>
        public string DisplayValueToolTip
        {
            get { return _displayValueToolTip; }
            set
            {
                _displayValueToolTip = value;
                OnPropertyChanged("DisplayValueToolTip");
            }
        }

        /// <summary>
        /// IsEnabled
        /// </summary>
        public bool IsEnabled { get; set; }
        #endregion

        /// <summary>
        /// Whether DisplayValue has changed from OrgValue or not.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                // Rebuilds the selected names in the same "a, b" form Upload and RestoreValue
                // produce, so the text comparison with EditingValue lines up.
                StringBuilder chosenItemName = new StringBuilder();
                foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> item in BitEnumValues)
                {
                    if (item.IsSelected)
                    {
                        chosenItemName.AppendFormat("{0}, ", item.ObjectData.desc);
                    }
                }
                // Trim drops the trailing space before TrimEnd removes the final comma, e.g. "A,
                // B, " becomes "A, B".
                return (chosenItemName.ToString().Trim().TrimEnd(',') != EditingValue);
            }
        }

        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            IsEnabled = !IsReadOnly;
            // One entry per enum value, all unselected; entries are editable only when the
            // variable is not read-only.
            ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> tmpItms =
                    new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();
            foreach (ENUM_VALUE item in _enumValues)
            {
                EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> tmpItm =
                        new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(item, false, !IsReadOnly);
                tmpItms.Add(tmpItm);
            }
            BitEnumValues = tmpItms;

            RunningUpload = Visibility.Hidden;
        }

        public override bool Upload(bool all_parameter = true)
        {
            // Upload from field device. IItemValue is NULL, write out blank.
            if (ItemValue == null)
            {
                // With no device value the text fields are cleared, but orgValueEnum and the bit
                // selections keep their previous state.
                orgValue = "";
                DisplayValue = "";

                RunningUpload = Visibility.Hidden;
                return true;
            }
            // Save value to original value.
            byte[] newdata = ItemValue.Reverse().ToArray();
            orgValueEnum = UInt32.Parse(ConvertBytesToEnum(ref newdata));

            // Save value to display value.
            DisplayValueEnum = orgValueEnum;

            // Save value to dialog value
            EditingValueEnum = orgValueEnum;

            // Set bit status.
            StringBuilder orgValueEnumNames = new StringBuilder();
            StringBuilder displyValueToolTip = new StringBuilder();
            foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> item in BitEnumValues)
            {
                // A bit entry is selected when any of its bits is set, e.g. orgValueEnum 0x05
                // selects entries for 0x01 and 0x04 but not 0x02.
                if ((orgValueEnum & item.ObjectData.value) != 0x00000000)
                {
                    item.IsSelected = true;
                    orgValueEnumNames.AppendFormat("{0}, ", item.ObjectData.desc);
                    // The tooltip lists one selected name per line, each prefixed with "+".
                    displyValueToolTip.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
                else
                {
                    item.IsSelected = false;
                }
            }
            orgValue = orgValueEnumNames.ToString().Trim().TrimEnd(',');
            DisplayValue = orgValue;
            EditingValue = orgValue;
            DisplayValueToolTip = displyValueToolTip.ToString().Trim().TrimEnd('\n');

            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;

            return true;
        }

        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// Set value which then can be written in a pair with SymName for downloading to device.
        /// </summary>
        /// <param name="dispValEnum">New value to set. DisplayValueEnum type.</param>
        /// <param name="byteSize">A byte size of new value to set.</param>
        /// <param name="orgValEnum">Original value which is uploaded before. OrgValueEnum type.</param>
        /// <param name="bitEnumVals">Combined values which are exclusive.</param>
        /// <returns>A byte array of new value to write in a pair with SymName.</returns>
        protected byte[] DisplayAndMaskValueToByteData(uint dispValEnum, int byteSize, uint orgValEnum, IEnumerable<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> bitEnumVals)
        {
            // Exclude exclusive bit patterns from original value.
            uint val = orgValEnum;
            // Clears every listed bit from the original value so only bits outside the list
            // survive and the selection fully replaces them, e.g. org 0x13 with list bits 0x03 and
            // display 0x02 gives 0x12.
            foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> ExClusiveVal in bitEnumVals)
            {
                val &= ~ExClusiveVal.ObjectData.value;
            }

            // Make new value with mask.
            val |= dispValEnum;

            //Make value(conver enum to byte array)
            return StringConverterToByteData(val.ToString(), (int)(Type_size.size));
        }

        /// <summary>
        /// It is String based, Convertion the value according to the variable type.
        /// </summary>
        /// <param name="str">Value describing Hart format.</param>
        /// <param name="byteSize">Length of the value.</param>
        /// <returns>Value which revise details of a Hart format according to variable
        /// type.</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            // Judge the data exists.
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {

                // Only ENUMERATED and BIT_ENUMERATED are converted; any other type, like any
                // conversion failure, gives null.
                switch ((Welbetor.Dds.Hart.ValueType)Type_size.type)
                {
                    #region Variable
                    case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                    case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                        return ConvertEnumToBytes(str, byteSize);
                    #endregion
                    default:
                        // If this exception occurs, there is a program bug.
                        throw new System.NotSupportedException("ValueType is unknown");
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
                Dictionary<string, byte[]> items = new Dictionary<string, byte[]>();

                // Writes an entry only for writable variables whose input is Modified; otherwise
                // the dictionary is empty.
                if ((Handling & Handling.WRITE) == Handling.WRITE)
                {
                    if (InputDataStatus == inputDataStates.Modified)
                    {
                        byte[] data = DisplayAndMaskValueToByteData(DisplayValueEnum, (int)(Type_size.size), orgValueEnum, BitEnumValues);
                        // Reversed back to the order that was reversed on upload. A failed
                        // conversion gives null, and the item is then left out.
                        if (data != null)
                        {
                            items.Add(SymName, data.Reverse().ToArray());
                        }
                    }
                }
                return items;
            }
        }

        public override void RestoreValue()
        {
            // Without a stored snapshot nothing is restored.
            if (_storedItem == null)
            {
                return;
            }
            ItemValue = _storedItem.ItemValue;
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";

                RunningUpload = Visibility.Hidden;
                return;
            }

            byte[] newdata = ItemValue.Reverse().ToArray();
            // orgValue is recomputed from the restored device bytes, while the selection and
            // DisplayValue follow the stored DisplayValueEnum, so the two can differ and mark the
            // input as Modified.
            orgValueEnum = UInt32.Parse(ConvertBytesToEnum(ref newdata));

            // Set bit status.
            StringBuilder orgValueEnumNames = new StringBuilder();
            foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> item in BitEnumValues)
            {
                if ((orgValueEnum & item.ObjectData.value) != 0x00000000)
                {
                    orgValueEnumNames.AppendFormat("{0}, ", item.ObjectData.desc);
                }
            }

            orgValue = orgValueEnumNames.ToString().Trim().TrimEnd(',');

            DisplayValueEnum = _storedItem.DisplayValueEnum;
            // Verify the data
            CheckValidation(DisplayValueEnum);

            StringBuilder displayValueEnumNames = new StringBuilder();
            StringBuilder displyValueToolTip = new StringBuilder();
            foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> item in BitEnumValues)
            {
                if ((_storedItem.DisplayValueEnum & item.ObjectData.value) != 0x00000000)
                {
                    item.IsSelected = true;
                    displayValueEnumNames.AppendFormat("{0}, ", item.ObjectData.desc);
                    displyValueToolTip.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
                else
                {
                    item.IsSelected = false;
                }
            }
            DisplayValue = displayValueEnumNames.ToString().Trim().TrimEnd(',');
            DisplayValueToolTip = displyValueToolTip.ToString().Trim().TrimEnd('\n');


            RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// Status is None only when the value equals orgValueEnum exactly; any other value becomes
        /// Modified.
        /// </summary>
        public override void CheckValidation(uint inputData)
        {
            inputDataStates currentInputState = inputDataStates.None;

            // Compare data.
            currentInputState = CompareData(inputData.ToString());
            if (currentInputState.Equals(inputDataStates.None))
            {
                InputDataStatus = currentInputState;
                return;
            }

            InputDataStatus = inputDataStates.Modified;
        }

        #region Original Functions, not implemeted in UserInterfacePlugIn.
        #region Private method/Protected method
        /// <summary>
        /// Compares the input with the original value and returns whether it was modified.
        /// </summary>
        protected override inputDataStates CompareData(string input)
        {
            // Compared as decimal text of the whole 32-bit value.
            if (input.Equals(orgValueEnum.ToString()))
            {
                return inputDataStates.None;
            }
            else
            {
                return inputDataStates.Modified;
            }
        }

        /// <summary>
        /// Verify value based on bit length defined in EDDL.
        /// </summary>
        /// <param name="input">new input data.</param>
        /// <returns>validation result.</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// Verify value based on minimum/maximum value defined in EDDL, if exists.
        /// </summary>
        /// <param name="input">new input data.</param>
        /// <returns>validation result.</returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Verify value based on formatter, if exists.
        /// </summary>
        /// <param name="input">new input data.</param>
        /// <returns>validation result.</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }

		protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
        #endregion
        #endregion
    }
}
