/*
 * Holds one enumerated device parameter for offline editing, where the stored value is an unsigned
 * number and the user sees the matching entry's description. Create builds EnumsOffline from the
 * variable's enum list, Upload decodes online and offline bytes into numbers, and CheckValidation
 * records a chosen number and sets InputDataStatus. RefreshCurrentEnumItem turns the offline
 * number, or a pending description, into the cached DisplayEnumValue the view binds to.
 * uint.MaxValue marks no choice; the dataset push methods then skip the value or, for the
 * reference dataset, send an empty buffer. Persistent data holds descriptions, which loading maps
 * back to numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;
using Fdt.Dtm.Infrastructure;
using System.Collections.ObjectModel;
using Window = System.Windows;

using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Ui;
using xa = System.Windows;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// ViewModel about EDDL Offline ENUM Variable.
    /// </summary>
    public class EddlOfflineEnumVariableViewModel : EddlOfflineVariableViewModelBase
    {
        /// <summary>
        /// Entries shown to the user; Create replaces the whole collection, so bindings learn of it
        /// through the EnumsOffline change notice.
        /// </summary>
        protected ObservableCollection<ENUM_VALUE> _enumValuesOffline = new ObservableCollection<ENUM_VALUE>();
        /// <summary>
        /// Cached entry for the current offline number; null until RefreshCurrentEnumItem finds a
        /// match.
        /// </summary>
        private ENUM_VALUE displayEnumValue;
        /// <summary>
        /// Description of an entry loaded before the entry list holds it; "" when none is pending.
        /// </summary>
        private string DisplayValueOfflineLoadValue = "";

        #region Constructor
        protected EddlOfflineEnumVariableViewModel() : base() { }

        #endregion

        #region CreateInstance Method
        /// <summary>
        /// Create Instance.
        /// </summary>
        /// <param name="_item1">IItemBaseInformation Interface of instance. </param>
        /// <param name="_item2">IItemBaseInformation Interface of instance. </param>
        /// <returns>IEddlItem Interface of instance. </returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            EddlOfflineEnumVariableViewModel EnumVariableView = new EddlOfflineEnumVariableViewModel { BaseItem = _item1, EditBaseItem = _item2 };
            return EnumVariableView;
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Set in Create from the inverse of IsReadOnly.
        /// </summary>
        public bool IsEnabled { get; set; }

        public ObservableCollection<ENUM_VALUE> EnumsOffline
        {
            get { return _enumValuesOffline; }
            protected set { _enumValuesOffline = value; }
        }

        /// <summary>
        /// Description of the first entry whose value equals the offline original number, or an
        /// empty string when none matches, as before Create has filled the list.
        /// </summary>
        public override string OrgValueEditPanelDisplay
        {
            get
            {
                var item = EnumsOffline.Where(t => t.value == orgValueEnumOffline);
                if (item.FirstOrDefault() != null)
                {
                    return item.FirstOrDefault().desc;
                }

                return "";
            }
        }

        /// <summary>
        /// Compares numbers, not text, so only a different number counts as a change.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                return orgValueEnumOffline != EditingValueEnum;
            }
        }

        /// <summary>
        /// Refreshes lazily; while no entry matches, every read repeats the lookup.
        /// </summary>
        public ENUM_VALUE DisplayEnumValue
        {
            get
            {
                if (null == displayEnumValue)
                {
                    RefreshCurrentEnumItem();
                }

                return displayEnumValue;
            }
        }

        /// <summary>
        /// First resolves a pending description: the first entry with exactly that description sets
        /// the offline number and its decimal text, and the pending value is cleared so it applies
        /// once. With pending "High" and an entry {2, "High"}, DisplayValueEnumOffline becomes 2
        /// and DisplayValueOffline "2".
        /// </summary>
        private void RefreshCurrentEnumItem()
        {
            if ("" != DisplayValueOfflineLoadValue)
            {
                var list = from one in _enumValuesOffline where one.desc.Equals(DisplayValueOfflineLoadValue) select one.value;
                if (0 != list.Count())
                {
                    DisplayValueEnumOffline = list.ElementAt(0);
                    DisplayValueOffline = Convert.ToString(list.ElementAt(0));
                    DisplayValueOfflineLoadValue = "";
                }
            }

            // With a non-empty list and a real number, the cache takes the first entry with that
            // value, or null if none has it; the uint.MaxValue sentinel or an empty list clears
            // it.
            if (null != _enumValuesOffline && 0 < _enumValuesOffline.Count && uint.MaxValue != DisplayValueEnumOffline)
            {
                displayEnumValue = _enumValuesOffline.Where(i => i.value == DisplayValueEnumOffline).FirstOrDefault();
                return;
            }

            displayEnumValue = null;
        }

        /// <summary>
        /// Raises the change notice without touching the cache, so the binding rereads
        /// DisplayEnumValue, which refreshes only if the cache is null.
        /// </summary>
        public void NotifyRefreshCurrentEnumItem()
        {
            OnPropertyChanged("DisplayEnumValue");
        }
        #endregion

        #region Create Method
        /// <summary>
        /// Create a EddlOfflineEnumViewModel instance.
        /// </summary>
        /// <param name="mainFrame">IWpfEddlCommunicateFunction interface of instance.</param>
        /// <param name="_view">Content of instance.</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            IsEnabled = (!IsReadOnly);
            CopyButtonEnabled = IsCopyButtonEnabled();

            RunningUpload = Window.Visibility.Hidden;

            // The list is rebuilt on every Create, so entries from an earlier call do not linger.
            _enumValuesOffline = new ObservableCollection<ENUM_VALUE>();
            ENUM_VALUE none = new ENUM_VALUE();
            none.value = uint.MaxValue;
            none.help = "";
            none.desc = "";

            // Entries come from EditBaseItem, which must be an IVariable; entries with an empty
            // description are left out, and the rest are copied field by field into new objects.
            IVariable variable = EditBaseItem as IVariable;
            foreach (Welbetor.Dds.Hart.ENUM_VALUE item in variable.enums)
            {
                if (0 != item.desc.Length)
                {
                    ENUM_VALUE _item = new ENUM_VALUE();
                    _item.desc = item.desc;
                    _item.help = item.help;
                    _item.value = item.value;
                    _enumValuesOffline.Add(_item);
                }
            }
            OnPropertyChanged("EnumsOffline");

            // Refreshing after the list is filled lets a pending description or the current number
            // resolve against the new entries before the view is told.
            RefreshCurrentEnumItem();
            OnPropertyChanged("DisplayEnumValue");
        }

        public override void ResetValues()
        {
            base.ResetValues();
        }

        #endregion


        /// <summary>
        /// Upload
        /// </summary>
        /// <param name="all_parameter"></param>
        /// <returns></returns>
        public override bool Upload(bool all_parameter = true)
        {
            // A null ItemValue clears DisplayValue only. Otherwise the decoded text is parsed with
            // uint.Parse, which throws unless it is a plain unsigned decimal, and becomes the
            // original and shown number with status None.
            if (null == ItemValue)
            {
                DisplayValue = "";
            }
            else
            {
                byte[] worker = ItemValue;

                // XXX - Convert Byte Array to string
                string ret = ConvertBytesToEnum(ref worker);

                // XXX - trim a space character
                orgValue = ret.Trim();
                DisplayValue = orgValue;
                orgValueEnum = uint.Parse(DisplayValue);
                DisplayValueEnum = orgValueEnum;
                InputDataStatus = inputDataStates.None;
                RunningUpload = Window.Visibility.Hidden;
            }

            // Offline originals come from the online ones, as in the date view model; the offline
            // display value is replaced below if offline bytes exist.
            orgValueOffline = orgValue;
            orgValueEnumOffline = orgValueEnum;
            displayValueOffline = displayValue;
            // Offline bytes replace the mirrored offline value with their own number and text,
            // then the cached entry is refreshed; clearing ItemValueOffline keeps a later Upload
            // from applying them again.
            if (ItemValueOffline != null)
            {
                byte[] worker = ItemValueOffline;

                // XXX - Convert Byte Array to string
                string ret = ConvertBytesToEnumOffline(ref worker);

                // XXX - trim a space character
                DisplayValueOffline = ret.Trim();
                CurrentEditValue = ret.Trim();
                DisplayValueEnumOffline = uint.Parse(DisplayValueOffline);
                RefreshCurrentEnumItem();
                ItemValueOffline = null;
            }

            // Both notices are raised even without offline bytes, because the offline original
            // number, and with it its description, changed above.
            OnPropertyChanged("DisplayEnumValue");
            OnPropertyChanged("OrgValueEditPanelDisplay");
            RunningUpload = Window.Visibility.Hidden;
            CopyButtonEnabled = IsCopyButtonEnabled();
            return true;
        }


        /// <summary>
        /// Always returns true. Modified is set only when the result list and this model's
        /// DownloadItem both hold SymName with different bytes; otherwise the offline number
        /// becomes the offline original and the status resets to None.
        /// </summary>
        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            if (resultList.ContainsKey(symName) &&
               DownloadItem.ContainsKey(symName) &&
               !ByteArrayEquals(resultList[symName], DownloadItem[symName]))
            {
                // XXX : preset data is different from original data
                //       So, The data is changed
                InputDataStatus = inputDataStates.Modified;

                return true;
            }
            else
            {
                orgValueEnumOffline = displayValueEnumOffline;
                InputDataStatus = inputDataStates.None;

                return true;
            }
        }

        #region Persistent Data Load/Save
        /// <summary>
        /// Load Persistent Data
        /// </summary>
        /// <param name="persistentData">PersistentData</param>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // Nothing happens without an entry under SymName.
            if (false == persistentData.ContainsKey(SymName))
            {
                return;
            }

            // The stored text is a description, preferring a non-empty user input over the device
            // value, and is matched against _enumValues rather than EnumsOffline; the first
            // match's number becomes DisplayValueEnum.
            var list = from one in _enumValues where one.desc.Equals(string.IsNullOrEmpty(persistentData[SymName].UserInputValue) ? persistentData[SymName].DeviceValue : persistentData[SymName].UserInputValue) select one.value;
            if (0 != list.Count())
            {
                DisplayValueEnum = list.ElementAt(0);
            }

            // Runs even when no description matched, so the current DisplayValueEnum is validated
            // and copied into the offline fields either way.
            CheckValidation(DisplayValueEnum);

            Unit = persistentData[SymName].Unit;
        }

        /// <summary>
        /// Save Persistent Data
        /// </summary>
        /// <param name="persistentData">PersistentData</param>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (null == persistentData)
            {
                return;
            }

            // Maps DisplayValueEnum back to its description in _enumValues; with no match nothing
            // is written and any earlier entry under SymName stays.
            var list = from one in _enumValues where one.value == DisplayValueEnum select one.desc;
            if (0 == list.Count())
            {
                return;
            }

            // The description goes into the final argument only while Modified; otherwise that
            // argument is empty.
            if (inputDataStates.Modified == InputDataStatus)
            {
                PersistentData data = new PersistentData("0" /* not supported */, "" /* not supported */, SymName, "0", Label, OrgValueEditPanelDisplay, Unit, list.ElementAt(0));
                persistentData[SymName] = data;
            }
            else
            {
                PersistentData data = new PersistentData("0" /* not supported */, "" /* not supported */, SymName, "0", Label, OrgValueEditPanelDisplay, Unit, "");
                persistentData[SymName] = data;
            }
        }

        #endregion

        /// <summary>
        /// A null string throws before the try and reaches the caller; any failure inside it,
        /// including a type other than ENUMERATED, returns null. Checks the online Type_size.
        /// </summary>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (null == str)
            {
                // does not support null conversion
                throw new ArgumentNullException();
            }
            try
            {
                ValueType type = (ValueType)Type_size.type;
                if (ValueType.ENUMERATED == type)
                {   // 6
                    return ConvertEnumToBytes(str, byteSize);
                }
                else
                {
                    throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same contract, but checks Type_sizeOffline and encodes with the offline converter.
        /// </summary>
        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            if (null == str)
            {
                // does not support null conversion
                throw new ArgumentNullException();
            }
            try
            {
                ValueType type = (ValueType)Type_sizeOffline.type;
                if (ValueType.ENUMERATED == type)
                {   // 6
                    return ConvertEnumToBytesOffline(str, byteSize);
                }
                else
                {
                    throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Empty unless the item is writable and Modified; then SymName maps to the offline number
        /// encoded from its decimal text, or null if encoding fails.
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> ret = new Dictionary<string, byte[]>();

                if ((Handling.Write == (Handling & Handling.Write))
                    && inputDataStates.Modified == InputDataStatus)
                {
                    byte[] buf = StringConverterToByteDataOffline(DisplayValueEnumOffline.ToString(), (int)Type_sizeOffline.size);
                    ret.Add(SymName, buf);
                }

                return ret;
            }
        }

        /// <summary>
        /// Copy the parameter value to Dragon X
        /// </summary>
        public override void UploadDragonXData()
        {
            // The uint.MaxValue sentinel means no choice, so nothing is pushed.
            if (uint.MaxValue == DisplayValueEnumOffline)
            {
                return;
            }

            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Only writable items whose ParameterState is Invalidate are preset under the frame's
            // own FunctionId and written to the dataset, matching CanApplyToDataset.
            if (Handling.Write == (Handling & Handling.Write)
                && ParametersSummaryState.Invalidate == ParameterState
            )
            {
                byte[] buf = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);

                // Preset
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, buf);

                MainFrame.SetDatasetValue(SymName, buf);
            }
        }

        public override void PresetDragonXData()
        {
            if (uint.MaxValue == DisplayValueEnumOffline)
            {
                return;
            }

            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Presets any writable item that has a choice, regardless of ParameterState, and
            // leaves the dataset untouched.
            if (Handling.Write == (Handling & Handling.Write))
            {
                byte[] buf = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);

                // Preset
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, buf);
            }
        }



        /// <summary>
        /// Unlike the other push methods, this makes no Handling or status test; MainFrame must
        /// also implement IOfflineCommunicateFunction.
        /// </summary>
        public override void UploadRefDragonXData()
        {
            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // A real online number is encoded from DisplayValue, preset under the reference
            // function id, then set with false as the final flag; the sentinel instead sends an
            // empty buffer with the flag true.
            if (uint.MaxValue != DisplayValueEnum)
            {
                byte[] buf = StringConverterToByteData(DisplayValue, (int)Type_size.size);

                // Preset
                MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, buf);

                IOfflineCommunicateFunction parent = MainFrame as IOfflineCommunicateFunction;
                parent.SetDatasetRefValue(SymName, buf, false);
            }
            else
            {
                IOfflineCommunicateFunction parent = MainFrame as IOfflineCommunicateFunction;

                byte[] buf = new byte[0];

                parent.SetDatasetRefValue(SymName, buf, true);
            }
        }

        /// <summary>
        /// Obtain the parameter value as a byte array 
        /// </summary>
        /// <returns></returns>
        public override byte[] GetEditValueBuffer()
        {
            // Encodes the offline decimal text, giving null on any conversion failure.
            byte[] variableValue = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
            return variableValue;
        }

        /// <summary>
        /// Obtain the parameter value as a byte array 
        /// </summary>
        /// <returns></returns>
        public override byte[] GetDisplayValueBuffer()
        {
            // The invariant ToString returns the same string, so the online text is encoded
            // unchanged.
            byte[] variableValue = StringConverterToByteData(
                                        DisplayValue.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                        (int)Type_size.size);
            return variableValue;
        }

        public override bool CanApplyToDataset()
        {
            // No choice means nothing to apply; otherwise the test matches UploadDragonXData.
            if (uint.MaxValue == DisplayValueEnumOffline)
            {
                return false;
            }


            if ((Handling.Write == (Handling & Handling.Write))
                && (ParametersSummaryState.Invalidate == ParameterState))
            {
                return true;
            }
            return false;
        }

        #region CheckValidation
        /// <summary>
        /// The number and its decimal text are stored in the offline fields before any check, so
        /// items that are not writable or are read-only still keep the choice, with status None.
        /// </summary>
        public override void CheckValidation(uint inputData)
        {
            inputDataStates ret = inputDataStates.None;

            displayValueEnumOffline = inputData;
            displayValueOffline = displayValueEnumOffline.ToString();

            if ((Handling.Write != (Handling & Handling.Write))
               || HasFlag(QualOffline, QualifierType.READ_ONLY_ITEM))
            {
                InputDataStatus = inputDataStates.None;
                return;
            }

            // Equal to the offline original gives None and any other number Modified; with an
            // original of 3, choosing 3 gives None and choosing 5 gives Modified.
            ret = CompareData(inputData.ToString());
            if (ret.Equals(inputDataStates.None))
            {
                InputDataStatus = ret;
                RefreshCurrentEnumItem();
            }

            else
            {
                InputDataStatus = inputDataStates.Modified;
                // Refreshes the shown item for a change as for a return to the original choice.
                RefreshCurrentEnumItem();
            }

        }
        #endregion

        /// <summary>
        /// Resets the status without changing any value.
        /// </summary>
        public void InputNoneStatus()
        {
            InputDataStatus = inputDataStates.None;
        }

        /// <summary>
        /// Compares decimal text, so "3" matches an original of 3, while "03" would not.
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
        /// These overrides forward to the base class unchanged.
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


        /// <summary>
        /// Like PresetDragonXData but also requires ParameterState Invalidate; it presets only and
        /// does not write the dataset.
        /// </summary>
        internal void PresetDragronXData()
        {
            if (uint.MaxValue == DisplayValueEnumOffline)
            {
                return;
            }

            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            if (Handling.Write == (Handling & Handling.Write)
                && ParametersSummaryState.Invalidate == ParameterState
            )
            {
                byte[] buf = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);

                // Preset
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, buf);
            }
        }
    }
}
