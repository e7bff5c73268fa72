/*
 * Holds one bit-enumerated device variable as two parallel states: a loaded value
 * (`orgValueEnum`/`DisplayValueEnum`, shown through `BitEnumValues`) and an offline edit value
 * (`DisplayValueEnumOffline`, shown through `BitEnumValuesOffline`). `Create` must run before
 * `Upload`, `IsChanged` or `LoadPersistentData`, since those walk the selectable lists it builds
 * from `_enumValues`. `Upload` turns raw bytes into a bit mask and marks every entry whose value
 * shares a bit with it, producing a comma list for display and a "+"-prefixed line list for
 * tooltips. The write paths turn the masks back into reversed byte arrays for the main frame, and
 * `CheckValidation` keeps `InputDataStatus` in step with the offline value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Linq;
using Fdt.Dtm.Ui;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using EDD = Welbetor.Dds.Hart;
using System.Runtime;
using Welbetor.Dtm.QualeNor;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.Windows.Media.Effects;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    #region EDDL Offline Variable View Model classes
    internal class EddlOfflineBitEnumVariableViewModel : EddlOfflineVariableViewModelBase
    {
        private System.Collections.ObjectModel.ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValues = null;
        private System.Collections.ObjectModel.ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> _bitEnumValuesOffline = null;
        private string _displayValueToolTip;
        private string _displayValueToolTipOffline;

        protected EddlOfflineBitEnumVariableViewModel() : base()
        { }
        public static IEddlBaseItem CreateInstance(EDD.IItemBaseInformation _item1,
            EDD.IItemBaseInformation _item2)
        {
            EddlOfflineBitEnumVariableViewModel instance = new EddlOfflineBitEnumVariableViewModel();
            instance.BaseItem = _item1;
            instance.EditBaseItem = _item2;
            // Both masks start at zero, so no bits are set until `Upload` or `LoadPersistentData`
            // fills them.
            instance.DisplayValueEnum = 0;
            instance.DisplayValueEnumOffline = 0;
            instance.orgValueEnum = 0;
            instance.orgValueEnumOffline = 0;
            return instance;
        }

        public System.Collections.ObjectModel.ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValues
        {
            get { return _bitEnumValues; }
            private set { _bitEnumValues = value; OnPropertyChanged("BitEnumValues"); }
        }
        public System.Collections.ObjectModel.ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> BitEnumValuesOffline
        {
            get { return _bitEnumValuesOffline; }
            private set { _bitEnumValuesOffline = value; OnPropertyChanged("BitEnumValuesOffline"); }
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

        public override bool IsChanged
        {
            get
            {
                // Rebuilds the display text from the loaded mask in the same way `Upload` does.
                // For example, with entries A=0x1 and B=0x4 and a mask of 5, the text is "A, B, ",
                // which trims to "A, B". Any difference from `DisplayValue` counts as a change.
                var sb = new System.Text.StringBuilder();
                foreach (var item in this.BitEnumValues)
                {
                    // Compare AND
                    if ((this.orgValueEnum & item.ObjectData.value) != 0)
                    {
                        sb.AppendFormat("{0}, ", item.ObjectData.desc);
                    }
                }
                if(sb.ToString().Trim().TrimEnd(',') != DisplayValue)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsEnabled { get; set; }
        /// <summary>
        /// Builds the two selection lists only on the first call. Later calls keep the existing
        /// lists and their selection states.
        /// </summary>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            this.IsEnabled = !(this.IsReadOnly);
            this.CopyButtonEnabled = this.IsCopyButtonEnabled();

            // The two lists are built separately from the same `_enumValues`, so ticking an entry
            // in the offline list does not tick it in the loaded list. Every entry starts
            // unselected and is editable only when the item is not read-only.
            if (this.BitEnumValues == null || this.BitEnumValuesOffline == null)
            {
                ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> editbitEnumValues = new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();
                foreach (ENUM_VALUE item in this._enumValues)
                {
                    EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> so = new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(
                        item
                        , false
                        , !this.IsReadOnly
                    );

                    editbitEnumValues.Add(so);
                }
                this.BitEnumValues = editbitEnumValues;

                ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> offlinebitEnumValues = new ObservableCollection<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>>();
                foreach(ENUM_VALUE item in this._enumValues)
                {
                    EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> so = new EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>(
                        item
                        , false
                        , !this.IsReadOnly
                    );

                    offlinebitEnumValues.Add(so);
                }
                this.BitEnumValuesOffline = offlinebitEnumValues;
            }
            //Reset Copy(From Device) spinner
            RunningUpload = Visibility.Hidden;
        }

        public override bool Upload(bool all_parameter = true)
        {
            // With no device bytes, both the loaded value and the display text become empty, but
            // the mask keeps its previous value.
            if (this.ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
            }
            else
            {
                // The bytes are reversed before conversion. Every outgoing buffer in this class is
                // reversed again, so both directions use the same byte order. The conversion
                // result is parsed as an unsigned mask.
                var reversedItemValue = this.ItemValue.Reverse().ToArray();
                this.orgValueEnum = uint.Parse(this.ConvertBytesToEnum(ref reversedItemValue));
                this.DisplayValueEnum = this.orgValueEnum;

                var sb = new System.Text.StringBuilder();
                var sbJa = new System.Text.StringBuilder();
                // An entry is selected when any of its bits is set, not only when all of them are.
                // With mask 0x6 and an entry of value 0x3, that entry is still selected.
                foreach (var item in this.BitEnumValues)
                {
                    // Compare AND
                    if ((this.orgValueEnum & item.ObjectData.value) != 0)
                    {
                        item.IsSelected = true;
                        sb.AppendFormat("{0}, ", item.ObjectData.desc);
                        sbJa.AppendFormat("+{0}\n", item.ObjectData.desc);
                    }
                    else
                    {
                        item.IsSelected = false;
                    }
                }
                // Trim removes the trailing space and TrimEnd the trailing comma, leaving "A, B".
                // The tooltip instead gets one "+desc" line per selected entry.
                this.orgValue = sb.ToString().Trim().TrimEnd(',');
                this.DisplayValue = this.orgValue;
                this.DisplayValueToolTip = sbJa.ToString().Trim().TrimEnd('\n');

                this.InputDataStatus = inputDataStates.None;
                this.RunningUpload = Visibility.Hidden;
            }
            // The offline baseline is copied from the loaded state after it is refreshed.
            // `CompareData` later judges offline edits against this mask.
            this.orgValueOffline = this.orgValue;
            this.orgValueEnumOffline = this.orgValueEnum;
            this.displayValueOffline = this.displayValue;

            if (this.ItemValueOffline != null)
            {
                var reversedItemValue = this.ItemValueOffline.Reverse().ToArray();
                // Uses the offline converter but follows the same steps as the loaded-value branch
                // above.
                this.DisplayValueEnumOffline = uint.Parse(this.ConvertBytesToEnumOffline(ref reversedItemValue));

                var sb = new System.Text.StringBuilder();
                var sbJ = new System.Text.StringBuilder();
                foreach (var item in this.BitEnumValuesOffline)
                {
                    // Compare AND
                    if ((this.displayValueEnumOffline & item.ObjectData.value) != 0)
                    {
                        item.IsSelected = true;
                        sb.AppendFormat("{0}, ", item.ObjectData.desc);
                        sbJ.AppendFormat("+{0}\n", item.ObjectData.desc);
                    }
                    else
                    {
                        item.IsSelected = false;
                    }
                }

                // Raised by hand because changing `IsSelected` on entries does not replace the
                // collection.
                OnPropertyChanged("BitEnumValuesOffline");
                this.DisplayValueOffline = sb.ToString().Trim().TrimEnd(',');
                this.DisplayValueToolTipOffline = sbJ.ToString().Trim().TrimEnd('\n');
                this.CurrentEditValue = this.displayValueEnumOffline.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Sets `displayValueEnumOffline` again and recomputes `InputDataStatus` against
                // the new baseline.
                CheckValidation(DisplayValueEnumOffline);

                // Cleared so that a later `Upload` does not apply the same offline bytes again.
                this.ItemValueOffline = null;
            }
            //Reset Copy(From Device) spinner
            RunningUpload = Visibility.Hidden;

            CopyButtonEnabled = IsCopyButtonEnabled();
            return true;
        }

        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            // The stored result is compared with what `DownloadItem` would send now. A mismatch
            // means the device did not take the value, so the item stays `Modified`.
            if (resultList.ContainsKey(symName) && DownloadItem.ContainsKey(symName))
            {
                if (!ByteArrayEquals(resultList[symName], DownloadItem[symName]))
                {
                    this.InputDataStatus = inputDataStates.Modified;
                    return true;
                }
            }

            // On a match, or when either side has no entry for `symName`, the offline edit becomes
            // the new baseline and the status is reset.
            this.orgValueEnumOffline = this.displayValueEnumOffline;
            this.InputDataStatus = inputDataStates.None;
            return true;
        }

        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (!persistentData.ContainsKey(SymName))
                return;
            // A stored user input wins over the device value. This matches `SavePersistentData`,
            // which writes an empty user input when nothing was modified.
            DisplayValue = string.IsNullOrEmpty(persistentData[SymName].UserInputValue) ? persistentData[SymName].DeviceValue : persistentData[SymName].UserInputValue;
            DisplayValueOffline = persistentData[SymName].UserInputValue;
            Unit = persistentData[SymName].Unit;

            // Stored text uses "+" separators. Each part is trimmed and matched against entry
            // descriptions by exact text, so unknown names are ignored.
            var displayValueSplit = new List<string>(DisplayValue.Split('+'));
            var strList = new List<string>();
            foreach (string item in displayValueSplit)
            {
                strList.Add(item.Trim());
            }
            DisplayValueEnum = 0;

            var sbJ = new System.Text.StringBuilder();
            foreach (var item in this.BitEnumValues)
            {
                if (strList.Contains(item.ObjectData.desc))
                {
                    item.IsSelected = true;
                    // The value is OR-ed, so selected entries that share bits count them once.
                    DisplayValueEnum |= item.ObjectData.value;
                    sbJ.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
                else
                    item.IsSelected = false;
            }
            DisplayValueToolTip = sbJ.ToString().Trim().TrimEnd('\n');
            // For example, "A+B" gives DisplayValueEnum 0x5 (A=0x1, B=0x4) and display text "A,B".
            // The restored text has no space after the comma.
            DisplayValue = DisplayValue.Replace('+', ',');

            CheckValidation(DisplayValueEnum);
        }

        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (persistentData == null)
                return;
            // Commas are turned into "+" for storage, the form that `LoadPersistentData` splits
            // on.
            string dispVal = DisplayValue.Replace(',', '+');
            if (InputDataStatus == inputDataStates.Modified)
            {
                // The display value is kept as the user input only while the item is `Modified`.
                PersistentData PD = new PersistentData("0", "", SymName, "0", Label, this.OrgValueEditPanelDisplay.Replace(',', '+'), Unit, dispVal);
                persistentData[SymName] = PD;
            }
            else
            {
                PersistentData PD = new PersistentData("0", "", SymName, "0", Label, this.OrgValueEditPanelDisplay.Replace(',', '+'), Unit, "");
                persistentData[SymName] = PD;
            }
        }

        /// <summary>
        /// A null string throws outside the try block, so it reaches the caller. An unsupported
        /// value type, or any failure inside the conversion, returns null instead.
        /// </summary>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
                throw new ArgumentNullException();
            try
            {
                // The value type is read from `Type_size`, the loaded-value metadata. The offline
                // variant below reads the same field but calls the offline converter.
                EDD.ValueType t = (EDD.ValueType)(int)Type_size.type;
                switch (t)
                {
                    case EDD.ValueType.ENUMERATED:
                    case EDD.ValueType.BIT_ENUMERATED:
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

        /// <summary>
        /// Merges the selection into the loaded mask. Every bit covered by a listed entry is
        /// cleared and then replaced by the selected bits, while bits that no entry covers keep
        /// their device value. For example, org 0x13, entries 0x1 and 0x2, and selection 0x2 give
        /// 0x13 &amp; ~0x1 &amp; ~0x2 = 0x10, and 0x10 | 0x2 = 0x12.
        /// </summary>
        protected byte[] DisplayAndMaskValueToByteDataOffline(uint dispValEnumOffline , int byteSize, uint orgValEnum, IEnumerable<EddlBitEnumVariableView.SelectableObject<ENUM_VALUE>> bitEnumVals)
        {
            uint currentValue = orgValEnum;
            foreach(var item in bitEnumVals)
            {
                currentValue &= ~item.ObjectData.value;
            }

            currentValue |= dispValEnumOffline;

            return this.StringConverterToByteData(currentValue.ToString(), (int)Type_size.size);
        }

        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            if (str == null)
                throw new ArgumentNullException();
            try
            {
                EDD.ValueType t = (EDD.ValueType)(int)Type_size.type;
                switch (t)
                {
                    case EDD.ValueType.ENUMERATED:
                    case EDD.ValueType.BIT_ENUMERATED:
                        return ConvertEnumToBytesOffline(str, byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Yields one entry only for a writable item in the `Modified` state. Otherwise the
        /// dictionary is empty, and `Download` then treats the item as accepted.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                var downloadItem = new Dictionary<string, byte[]>();
                if (((this.Handling & EDD.Handling.Write) == EDD.Handling.Write) && (this.InputDataStatus == inputDataStates.Modified))
                {
                    // Merges `DisplayValueEnum` into the loaded mask through `BitEnumValues`, so
                    // bits outside the defined entries are sent unchanged.
                    var displayValueBytes = this.DisplayAndMaskValueToByteDataOffline(this.DisplayValueEnum, (int)this.Type_sizeOffline.size, this.orgValueEnum, this.BitEnumValues);
                    // A failed conversion gives null, and the item is then left out.
                    if (displayValueBytes != null)
                    {
                        downloadItem.Add(this.SymName, displayValueBytes.Reverse().ToArray());
                    }
                }

                return downloadItem;
            }
        }

        public override void UploadDragonXData()
        {
            // Blank string
            if (this.DisplayValueEnumOffline == 0u) { return; }
            if (MainFrame == null) { throw new ArgumentNullException("mainFrame"); }

            // if write only, do it.
            if (((this.Handling & EDD.Handling.Write) == EDD.Handling.Write) && (this.ParameterState == ParametersSummaryState.IsModified))
            {
                var offlineValueBytes = StringConverterToByteDataOffline(this.DisplayValueEnumOffline.ToString(), (int)Type_sizeOffline.size);
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, offlineValueBytes.Reverse().ToArray());
                MainFrame.SetDatasetValue(this.SymName, offlineValueBytes.Reverse().ToArray());
            }
        }

        public override void PresetDragonXData()
        {
            // Blank string
            if (this.DisplayValueEnumOffline == 0u) { return; }
            if (MainFrame == null) { throw new ArgumentNullException("mainFrame"); }

            // if write only, do it.
            if (((this.Handling & EDD.Handling.Write) == EDD.Handling.Write))
            {
                var offlineValueBytes = StringConverterToByteDataOffline(this.DisplayValueEnumOffline.ToString(), (int)Type_sizeOffline.size);
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, offlineValueBytes.Reverse().ToArray());
            }
        }

        /// <summary>
        /// Writes the loaded-side `DisplayValueEnum` sized by `Type_size`, not the offline value,
        /// to the reference function id and to the dataset reference value.
        /// </summary>
        public override void UploadRefDragonXData()
        {
            if (MainFrame == null) { throw new ArgumentNullException("mainFrame"); }
            // if only write and modified
            if (((this.Handling & EDD.Handling.Write) == EDD.Handling.Write) && (this.InputDataStatus == inputDataStates.Modified))
            {
                var displayValueBytes = StringConverterToByteData(this.DisplayValueEnum.ToString(), (int)Type_size.size);
                MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, displayValueBytes.Reverse().ToArray());
                // The reference dataset call needs the offline communication interface on the main
                // frame.
                var item = MainFrame as IOfflineCommunicateFunction;
                item.SetDatasetRefValue(SymName, displayValueBytes.Reverse().ToArray(), false);
            }
        }

        public override byte[] GetEditValueBuffer()
        {
            // Invariant culture keeps the decimal text independent of the user's locale before it
            // is converted back to bytes.
            var displayValueBytes = StringConverterToByteDataOffline(this.DisplayValueEnumOffline.ToString(System.Globalization.CultureInfo.InvariantCulture), (int)Type_sizeOffline.size);
            return displayValueBytes.Reverse().ToArray();
        }

        public override byte[] GetDisplayValueBuffer()
        {
            // The same as `GetEditValueBuffer`, but for the loaded value and its type metadata.
            var displayValueBytes = StringConverterToByteData(this.DisplayValueEnum.ToString(System.Globalization.CultureInfo.InvariantCulture), (int)Type_size.size);
            return displayValueBytes.Reverse().ToArray();
        }

        public override bool CanApplyToDataset()
        {
            if (((this.Handling & EDD.Handling.Write) == EDD.Handling.Write) && (this.ParameterState == ParametersSummaryState.IsModified))
                return true;

            return false;
        }

        public override void CheckValidation(uint inputData)
        {
            inputDataStates result = inputDataStates.None;
            // The offline mask is stored before any check, so even a read-only or non-writable
            // item takes the new value. Only the status is forced to `None` for those items.
            this.displayValueEnumOffline = inputData;
            if ((this.Handling & EDD.Handling.Write) != EDD.Handling.Write || HasFlag(QualOffline, EDD.QualifierType.READ_ONLY_ITEM))
            {
                this.InputDataStatus = inputDataStates.None;
                return;
            }
            // Any result other than `None` is reported as `Modified`. With the `CompareData`
            // override below, the only outcomes are `None` and `Modified`.
            result = this.CompareData(inputData.ToString());
            if (!result.Equals(inputDataStates.None))
            {
                this.InputDataStatus = inputDataStates.Modified;
                return;
            }
            this.InputDataStatus = result;
        }
        /// <summary>
        /// Copies the loaded value into the offline state and reselects offline entries that share
        /// a bit with it, using the same rule as `Upload`. Only the tooltip is rebuilt, because the
        /// display text is copied directly.
        /// </summary>
        public override void CopyLoadVariables2OfflineVariables()
        {
            DisplayValueOffline = this.DisplayValue;
            DisplayValueEnumOffline = this.DisplayValueEnum;

            var sb = new System.Text.StringBuilder();
            var sbJa = new System.Text.StringBuilder();
            foreach (var item in this.BitEnumValuesOffline)
            {
                // Compare AND
                if ((this.DisplayValueEnumOffline & item.ObjectData.value) != 0)
                {
                    item.IsSelected = true;
                    sb.AppendFormat("{0}, ", item.ObjectData.desc);
                    sbJa.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
                else
                {
                    item.IsSelected = false;
                }
            }

            DisplayValueToolTipOffline = sbJa.ToString().Trim().TrimEnd('\n');
            UnitOffline = Unit;
            CheckValidation(DisplayValueOffline);
            CheckValidation(DisplayValueEnumOffline);
            // A zero mask is passed as an empty string, treating "no bits set" as a blank
            // parameter.
            SetParameterState(this.DisplayValueEnumOffline == 0 ? string.Empty : this.DisplayValueEnumOffline.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        protected override inputDataStates CompareData(string input)
        {
            // Plain text equality against the offline baseline. `CheckValidation` passes
            // `uint.ToString()`, so both sides use the same formatting. For example, baseline 5
            // and input "5" give `None`, while input "4" gives `Modified`.
            if (input.Equals(orgValueEnumOffline.ToString()))
                return inputDataStates.None;

            return inputDataStates.Modified;
        }
        /// <summary>
        /// These checks do nothing beyond the base class. Only `CompareData` decides the status of
        /// a bit-enumerated value here.
        /// </summary>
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
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
    }
    #endregion
}
