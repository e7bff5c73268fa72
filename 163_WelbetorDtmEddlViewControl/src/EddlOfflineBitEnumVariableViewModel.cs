/*
 * Holds one bit-enumerated variable in two copies: a device-side value and an offline value the
 * user edits. Each copy is kept as a flag integer, a comma-separated text of flag names, a tooltip
 * and a list of selectable flags. Create builds the two flag lists from _enumValues, Upload
 * decodes raw bytes into them, and LoadPersistentData and SavePersistentData carry the texts to
 * and from a dictionary keyed by SymName. CheckValidation compares the offline integer with
 * orgValueEnumOffline to set InputDataStatus. A Modified status gates DownloadItem and the two
 * DragonX upload methods, which turn an integer back into reversed bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welbetor.Dds.Hart;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dtm.EddlViewControl.ViewModels;
using Welbetor.Dtm.EddlViewControl.Views;
using System.Collections.ObjectModel;
using ValueType = Welbetor.Dds.Hart.ValueType;


namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// A flag is set when a bitwise AND of the integer with its ENUM_VALUE.value is nonzero, so one
    /// integer can select several entries at once.
    /// </summary>
    class EddlOfflineBitEnumVariableViewModel : EddlOfflineVariableViewModelBase
    {
        /// <summary>
        /// Instances are built through CreateInstance rather than directly.
        /// </summary>
        protected EddlOfflineBitEnumVariableViewModel()
        {
        }

        /// <summary>
        /// _item1 becomes BaseItem and _item2 becomes EditBaseItem. All four flag integers start at
        /// 0, meaning no flag is set, until Upload or LoadPersistentData fills them.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            return new EddlOfflineBitEnumVariableViewModel
            {
                BaseItem = _item1,
                EditBaseItem = _item2,

                DisplayValueEnum = 0,
                DisplayValueEnumOffline = 0,
                orgValueEnum = 0,
                orgValueEnumOffline = 0
            };
        }

        private ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValues;
        /// <summary>
        /// Device-side flag list, with each entry wrapping one ENUM_VALUE and a selected state. It
        /// is assigned only in Create, and bindings are told through OnPropertyChanged.
        /// </summary>
        public ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValues
        {
            get
            {
                return _bitEnumValues;
            }
            private set
            {
                _bitEnumValues = value;
                OnPropertyChanged("BitEnumValues");
            }
        }

        private ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValuesOffline;
        /// <summary>
        /// Offline flag list. It is built from the same _enumValues but with separate entry
        /// objects, so selections here do not change BitEnumValues.
        /// </summary>
        public ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValuesOffline
        {
            get
            {
                return _bitEnumValuesOffline;
            }
            private set
            {
                _bitEnumValuesOffline = value;
                OnPropertyChanged("BitEnumValuesOffline");
            }
        }

        private string _displayValueToolTip;
        /// <summary>
        /// Device-side flag names, one per line, each prefixed with '+'.
        /// </summary>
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

        private string _displayValueToolTipOffline;
        /// <summary>
        /// Offline flag names in the same '+name' per-line form as DisplayValueToolTip.
        /// </summary>
        public string DisplayValueToolTipOffline
        {
            get
            {
                return _displayValueToolTipOffline;
            }
            set
            {
                _displayValueToolTipOffline = value;
                OnPropertyChanged("DisplayValueToolTipOffline");
            }
        }

        /// <summary>
        /// Set in Create to the inverse of IsReadOnly.
        /// </summary>
        public bool IsEnabled { get; set; }
        #region IEddlBaseItem

        /// <summary>
        /// The lists are rebuilt only when either one is still null, so a later Create keeps the
        /// existing selections. When rebuilt, both lists are replaced, every entry starts
        /// unselected, and entries are editable unless IsReadOnly.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
            IsEnabled = !IsReadOnly;

            CopyButtonEnabled = true;

            if (BitEnumValues == null 
                || BitEnumValuesOffline == null)
            {
                ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> observableCollection = new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();

                foreach (var v in _enumValues)
                {
                    EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> so = new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(v, false, !IsReadOnly);
                    observableCollection.Add(so);
                }

                BitEnumValues = observableCollection;

                // A fresh collection with fresh entries, so the two lists share no objects.
                observableCollection = new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();

                foreach (var v in _enumValues)
                {
                    EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> so = new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(v, false, !IsReadOnly);
                    observableCollection.Add(so);
                }

                BitEnumValuesOffline = observableCollection;
            }
            RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// Decodes ItemValue into the device side and ItemValueOffline into the offline side. A
        /// null source clears that side's text. Returns true on every path.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";
            }
            else
            {
                byte[] array = ItemValue.Reverse().ToArray();
                // ConvertBytesToEnum yields decimal text that uint.Parse turns into the flag
                // integer; text that is not a valid uint makes uint.Parse throw.
                orgValueEnum = uint.Parse(this.ConvertBytesToEnum(ref array));

                DisplayValueEnum = orgValueEnum;

                StringBuilder sb = new StringBuilder();
                StringBuilder sbToolTip = new StringBuilder();
                foreach (var boolV in BitEnumValues)
                {
                    // Example: with orgValueEnum 0x05 and flags 0x01 "A", 0x02 "B", 0x04 "C",
                    // entries A and C are selected, the text becomes "A, C" and the tooltip
                    // "+A\n+C".
                    if ((orgValueEnum & boolV.ObjectData.value) != 0)
                    {
                        boolV.IsSelected = true;
                        sb.AppendFormat("{0}, ", boolV.ObjectData.desc);
                        sbToolTip.AppendFormat("+{0}\n", boolV.ObjectData.desc);
                    }
                    else
                    {
                        boolV.IsSelected = false;
                    }
                }

                // Trim removes the trailing space of the last "name, " and TrimEnd then drops the
                // final comma; with no flag set the text is empty.
                orgValue = sb.ToString().Trim().TrimEnd(',');
                DisplayValue = orgValue;
                DisplayValueToolTip = sbToolTip.ToString().Trim().TrimEnd('\n');
            }

            if (ItemValueOffline == null)
            {
                orgValueOffline = "";
                DisplayValueOffline = "";
            }
            else
            {
                byte[] array = ItemValueOffline.Reverse().ToArray();
                // orgValueEnumOffline is left as it was, so the CheckValidation below compares the
                // decoded value with the earlier offline baseline.
                DisplayValueEnumOffline = uint.Parse(this.ConvertBytesToEnumOffline(ref array));

                StringBuilder sb = new StringBuilder();
                StringBuilder sbToolTip = new StringBuilder();
                foreach (var boolV in BitEnumValuesOffline)
                {
                    if ((displayValueEnumOffline & boolV.ObjectData.value) != 0)
                    {
                        boolV.IsSelected = true;
                        sb.AppendFormat("{0}, ", boolV.ObjectData.desc);
                        sbToolTip.AppendFormat("+{0}\n", boolV.ObjectData.desc);
                    }
                    else
                    {
                        boolV.IsSelected = false;
                    }
                }
                // Raised after the entries were changed in place, so bindings re-read the offline
                // list.
                OnPropertyChanged("BitEnumValuesOffline");

                DisplayValueOffline = sb.ToString().Trim().TrimEnd(',');
                DisplayValueToolTipOffline = sbToolTip.ToString().Trim().TrimEnd('\n');

                // Clearing ItemValueOffline makes the next Upload take the empty branch for the
                // offline side unless new bytes have been assigned by then.
                CheckValidation(displayValueEnumOffline);
                ItemValueOffline = null;
            }
            RunningUpload = Visibility.Hidden;
            CopyButtonEnabled = true;
            return true; // initialize only.
        }

        /// <summary>
        /// If the device result for symName differs byte for byte from what DownloadItem would send
        /// now, the item stays Modified. Otherwise the current offline integer becomes the baseline
        /// orgValueEnumOffline and the status is cleared. A missing key on either side counts as a
        /// match. Returns true on every path.
        /// </summary>
        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            if (resultList.ContainsKey(symName) && DownloadItem.ContainsKey(symName))
            {
                if (!(ByteArrayEquals(resultList[symName], DownloadItem[symName])))
                {
                    InputDataStatus = inputDataStates.Modified;
                    return true;
                }
            }
            orgValueEnumOffline = displayValueEnumOffline;

            InputDataStatus = inputDataStates.None;
            return true;
        }

        /// <summary>
        /// Does nothing when SymName has no entry. The saved texts separate flag names with '+';
        /// each part is trimmed and matched exactly against the flag descriptions to rebuild the
        /// integers, selections and tooltips.
        /// </summary>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (persistentData.ContainsKey(SymName) == false)
            {
                return;
            }

            orgValueOffline = "";
            // With the offline baseline at 0, a nonzero loaded offline value can come out as
            // Modified in the CheckValidation at the end.
            orgValueEnumOffline = 0;
            DisplayValue = persistentData[SymName].DeviceValue;
            DisplayValueOffline = persistentData[SymName].UserInputValue;
            Unit = persistentData[SymName].Unit;

            // Example: "A, C" saved as "A+ C" splits into "A" and " C", which trim to "A" and "C".
            // Parts that match no flag description are ignored.
            List<string> list = new List<string>(DisplayValue.Split('+'));
            List<string> arrayDisplayValue = new List<string>();
            foreach (var val in list)
            {
                arrayDisplayValue.Add(val.Trim());
            }

            DisplayValueEnum = 0;
            StringBuilder sb = new StringBuilder();
            foreach (var boolVal in BitEnumValues)
            {
                if (arrayDisplayValue.Contains(boolVal.ObjectData.desc) == true)
                {
                    boolVal.IsSelected = true;
                    // Flags are OR-ed; a name found twice in the saved text is still added once,
                    // because the loop runs over the flag list.
                    DisplayValueEnum |= boolVal.ObjectData.value;
                    sb.AppendFormat("+{0}\n", boolVal.ObjectData.desc);
                }
                else
                {
                    boolVal.IsSelected = false;
                }
            }
            // The loaded device integer becomes the base that DownloadItem later merges offline
            // flags into.
            orgValueEnum = DisplayValueEnum;
            DisplayValueToolTip = sb.ToString().Trim().TrimEnd('\n');

            list = new List<string>(DisplayValueOffline.Split('+'));
            List<string> arrayDisplayValueOffline = new List<string>();
            foreach (var val in list)
            {
                arrayDisplayValueOffline.Add(val.Trim());
            }

            DisplayValueEnumOffline = 0;
            sb = new StringBuilder();
            foreach (var boolVal in BitEnumValuesOffline)
            {
                if (arrayDisplayValueOffline.Contains(boolVal.ObjectData.desc) == true)
                {
                    boolVal.IsSelected = true;
                    DisplayValueEnumOffline |= boolVal.ObjectData.value;
                    sb.AppendFormat("+{0}\n", boolVal.ObjectData.desc);
                }
                else
                {
                    boolVal.IsSelected = false;
                }
            }
            DisplayValueToolTipOffline = sb.ToString().Trim().TrimEnd('\n');

            // The separators are turned back into commas only after both flag sets are rebuilt, so
            // "A+ C" is shown again as "A, C".
            DisplayValue = DisplayValue.Replace('+', ',');
            DisplayValueOffline = DisplayValueOffline.Replace('+', ',');

            // The offline status is computed against the baseline of 0 set above.
            CheckValidation(DisplayValueEnumOffline);
        }

        /// <summary>
        /// A null dictionary is ignored. Commas become '+' in the form LoadPersistentData splits
        /// on, and any earlier entry for SymName is overwritten.
        /// </summary>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (persistentData == null)
            {
                return;
            }
            string displayValue = DisplayValue.Replace(',', '+');
            string displayValueOffline = DisplayValueOffline.Replace(',', '+');

            PersistentData pDataTemp = new PersistentData("0", "", SymName, "0", Label, displayValue, Unit, displayValueOffline);
            persistentData[SymName] = pDataTemp;
        }

        /// <summary>
        /// Throws for a null str. Otherwise it converts through ConvertEnumToBytes for
        /// BIT_ENUMERATED and ENUMERATED types. Any failure, including the NotSupportedException
        /// raised for other types, is caught and gives null.
        /// </summary>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            byte[] array;
            try
            {
                switch ((ValueType)(int)Type_size.type)
                {
                    case ValueType.BIT_ENUMERATED:
                    case ValueType.ENUMERATED:
                        array = this.ConvertEnumToBytes(str, byteSize);
                        return array;
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                array = null;
            }

            return array;
        }

        /// <summary>
        /// Clears from orgValEnum every bit owned by a listed flag, then ORs in dispValEnumOffline,
        /// so bits outside the flag list keep their original value. Example: orgValEnum 0x13, flags
        /// 0x01 and 0x02, dispValEnumOffline 0x02: 0x13 &amp; ~0x03 = 0x10, then 0x10 | 0x02 =
        /// 0x12.
        /// </summary>
        protected byte[] DisplayAndMaskValueToByteDataOffline(uint dispValEnumOffline, int byteSize, uint orgValEnum, IEnumerable<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> bitEnumVals)
        {
            uint _mask = orgValEnum;
            foreach (EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> val in bitEnumVals)
            {
                _mask &= ~val.ObjectData.value;
            }
            _mask |= dispValEnumOffline;
            return this.StringConverterToByteData(_mask.ToString(), (int)Type_size.size);
        }

        /// <returns>byte[] or null</returns>
        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            //整数値に変換する
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            byte[] array;
            try
            {
                switch ((ValueType)(int)Type_size.type)
                {
                    case ValueType.BIT_ENUMERATED:
                    case ValueType.ENUMERATED:
                        array = this.ConvertEnumToBytesOffline(str, byteSize);
                        return array;
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                array = null;
            }

            return array;
        }

        /// <summary>
        /// Empty unless the item is writable and InputDataStatus is Modified. The value sent is the
        /// offline flags merged into the device baseline orgValueEnum by
        /// DisplayAndMaskValueToByteDataOffline.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> ret = new Dictionary<string, byte[]>();
                if ((Handling & Handling.WRITE) != 0 && InputDataStatus == inputDataStates.Modified)
                {
                    //書き込みデータを文字列から整数値に変更する
                    byte[] array = DisplayAndMaskValueToByteDataOffline(DisplayValueEnumOffline, (int)Type_sizeOffline.size, orgValueEnum, BitEnumValues);

                    // Bytes are kept in the reverse of the converter's order, the same way Upload
                    // reverses ItemValue before converting, so both directions must change
                    // together. A failed conversion gives null, and the item is then left out.
                    if (array != null)
                    {
                        ret.Add(SymName, array.Reverse().ToArray());
                    }
                }
                return ret;
            }
        }
        #endregion

        /// <summary>
        /// Returns early when the offline integer is 0, before MainFrame is checked. Otherwise, for
        /// a writable Modified item, the offline integer is converted to bytes and sent reversed
        /// both as a preset under MainFrame.FunctionId and as the dataset value.
        /// </summary>
        public override void UploadDragonXData()
        {
            if (DisplayValueEnumOffline == 0)
            {
                return;
            }
            
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }
            if ((Handling & Handling.WRITE) != 0
                && InputDataStatus == inputDataStates.Modified)
            {
                //書き込みデータを文字列から整数値に変更する
                byte[] array = StringConverterToByteDataOffline(DisplayValueEnumOffline.ToString(), (int)Type_sizeOffline.size);
                // Each call gets its own reversed copy of the converted bytes.
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, array.Reverse().ToArray());
                MainFrame.SetDatasetValue(SymName, array.Reverse().ToArray());
            }
        }

        /// <summary>
        /// Like UploadDragonXData, but it sends the device-side DisplayValueEnum under
        /// OFFLINE_DRAGONX_REF_FUNCTION_ID and has no early return on 0. The ref dataset value is
        /// set only when MainFrame also implements IOfflineCommunicateFunction.
        /// </summary>
        public override void UploadRefDragonXData()
        {
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }
            if ((Handling & Handling.WRITE) != 0
                && InputDataStatus == inputDataStates.Modified)
            {
                byte[] array = StringConverterToByteData(DisplayValueEnum.ToString(), (int)Type_size.size);
                MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, array.Reverse().ToArray());
                IOfflineCommunicateFunction func = MainFrame as IOfflineCommunicateFunction;
                if (func != null)
                    func.SetDatasetRefValue(SymName, array.Reverse().ToArray(), false);
            }
        }

        /// <summary>
        /// Stores inputData in displayValueEnumOffline first, even when the item is not writable or
        /// is read-only offline; those cases always give None. Otherwise CompareData compares the
        /// decimal text of inputData with orgValueEnumOffline.
        /// </summary>
        public override void CheckValidation(uint inputData)
        {
            inputDataStates state = inputDataStates.None;
            displayValueEnumOffline = inputData;

            if ((Handling & Handling.WRITE) != Handling.WRITE || HasFlag(QualOffline, QualifierType.READ_ONLY_ITEM))
            {
                InputDataStatus = inputDataStates.None;
                return;
            }
            //initialized value と compare data して、違ったら modified
            state = CompareData(inputData.ToString());

            if (state.Equals(inputDataStates.None))
            {
                InputDataStatus = state;
                return;
            }

            InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// Copies the device text, integer and unit to the offline side, reselects the offline
        /// flags from the copied integer, and reruns validation against the offline baseline.
        /// </summary>
        public override void CopyLoadVariables2OfflineVariables()
        {
            DisplayValueOffline = DisplayValue;
            DisplayValueEnumOffline = DisplayValueEnum;

            StringBuilder sb = new StringBuilder();
            StringBuilder sbToolTip = new StringBuilder();
            foreach (var boolV in BitEnumValuesOffline)
            {
                // Flags are taken from the copied display value.
                if ((DisplayValueEnumOffline & boolV.ObjectData.value) != 0)
                {
                    boolV.IsSelected = true;
                    sb.AppendFormat("{0}, ", boolV.ObjectData.desc);
                    sbToolTip.AppendFormat("+{0}\n", boolV.ObjectData.desc);
                }
                else
                {
                    boolV.IsSelected = false;
                }
            }
            DisplayValueToolTipOffline = sbToolTip.ToString().Trim().TrimEnd('\n');

            UnitOffline = Unit;
            CheckValidation(DisplayValueOffline);
            // This uint call sets InputDataStatus on every path and runs last, so its result is
            // the status that remains.
            CheckValidation(DisplayValueEnumOffline);
        }

        /// <summary>
        /// Compares decimal text: with orgValueEnumOffline 5, input "5" gives None and "7" gives
        /// Modified.
        /// </summary>
        protected override inputDataStates CompareData(string input)
        {
            if (input.Equals(orgValueEnumOffline.ToString()))
            {
                return inputDataStates.None;
            }
            return inputDataStates.Modified;
        }

        /// <summary>
        /// Passes straight through to the base class check.
        /// </summary>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        protected override inputDataStates CheckDataMinMax(string input)
        {
            //入力値のMIN/MAXチェックをしないまでも良いかもしれない。選択肢から選ぶので。。
            return base.CheckDataMinMax(input);
        }

        protected override inputDataStates CheckDataFormat(string input)
        {
            //入力値のFormatチェックをしないまでも良いかもしれない。選択肢から選ぶので。。
            return base.CheckDataFormat(input);
        }

        /// <summary>
        /// Delegates unchanged to the base class, as do the other format checks here.
        /// </summary>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }

        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
    }
}
