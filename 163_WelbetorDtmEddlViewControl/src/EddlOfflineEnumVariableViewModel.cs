/*
 * View model for an enumerated variable that keeps an online value and an offline value, each held
 * both as a uint and as its decimal text. Create builds the choice list, starting with a
 * placeholder whose value uint.MaxValue means no selection, followed by the variable's named
 * entries. Upload turns raw bytes into those numbers, and CheckValidation marks the item Modified
 * when the offline choice differs from its baseline. DownloadItem, UploadDragonXData and Download
 * act on the offline value only while the Write handling bit is set and the status is Modified.
 * Persistent data stores descriptions, which are mapped back to numbers on load.
 */
namespace Welbetor.Dtm.EddlViewControl
{
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl;

    /// <summary>
    /// Enum Offline Variable
    /// </summary>
    public class EddlOfflineEnumVariableViewModel : EddlOfflineVariableViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the EddlOfflineEnumVariableViewModel class
        /// </summary>
        protected EddlOfflineEnumVariableViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EddlOfflineEnumVariableViewModel class
        /// </summary>
        /// <param name="_item1">EDD item</param>
        /// <param name="_item2">EDD editing item</param>
        /// <returns>new instance</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            // The constructor is protected, so outside code and subclasses get instances through
            // this factory.
            EddlOfflineEnumVariableViewModel ViewModel = new EddlOfflineEnumVariableViewModel();
            ViewModel.BaseItem = _item1;
            ViewModel.EditBaseItem = _item2;
            return ViewModel;
        }

        /// <summary>
        /// Gets or sets a value indicating whether Editable
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Create for Offline
        /// </summary>
        /// <param name="mainFrame">ComDTM Main Frame</param>
        /// <param name="_view">_view</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            this.IsEnabled = !IsReadOnly;
            this.CopyButtonEnabled = true;
            RunningUpload = System.Windows.Visibility.Hidden;

            // A fresh collection is assigned on every Create before any entries are added.
            this._enumValues = new System.Collections.ObjectModel.ObservableCollection<ENUM_VALUE>();
            // The placeholder gets uint.MaxValue and an empty description, and it is added first;
            // the upload and ref-upload methods treat uint.MaxValue as "nothing chosen".
            ENUM_VALUE dummyValue = new ENUM_VALUE();
            dummyValue.value = uint.MaxValue;
            dummyValue.help = string.Empty;
            dummyValue.desc = string.Empty;
            this.Enums.Add(dummyValue);
            // The variable definition comes from BaseItem cast to IVariable, and its enums feed
            // the list.
            IVariable workItem = this.BaseItem as IVariable;
            foreach (Welbetor.Dds.Hart.ENUM_VALUE enumValue in workItem.enums)
            {
                // Source entries with an empty description are left out, so the placeholder is the
                // only entry with an empty desc.
                if (enumValue.desc.Length == 0)
                {
                    continue;
                }

                // Each kept entry is copied field by field into a new ENUM_VALUE instead of adding
                // the source object itself.
                ENUM_VALUE enumTmpValue = new ENUM_VALUE();
                enumTmpValue.desc = enumValue.desc;
                enumTmpValue.help = enumValue.help;
                enumTmpValue.value = enumValue.value;
                this.Enums.Add(enumTmpValue);
            }
        }

        /// <summary>
        /// ResetValues
        /// </summary>
        public override void ResetValues()
        {
            base.ResetValues();
        }

        /// <summary>
        /// Upload
        /// </summary>
        /// <param name="all_parameter">all_parameter</param>
        /// <returns>Result</returns>
        public override bool Upload(bool all_parameter = true)
        {
            if (this.ItemValue == null)
            {
                this.DisplayValue = string.Empty;
            }
            else
            {
                byte[] workByte = this.ItemValue;
                string workItemValue = this.ConvertBytesToEnum(ref workByte);
                this.orgValue = workItemValue.Trim();
                this.DisplayValue = this.orgValue;
                // The converted text must be a plain unsigned number, because uint.Parse throws a
                // FormatException otherwise.
                this.orgValueEnum = uint.Parse(this.DisplayValue);
                this.DisplayValueEnum = this.orgValueEnum;
            }

            if (this.ItemValueOffline != null)
            {
                byte[] workByte = this.ItemValueOffline;
                string workItemValue = this.ConvertBytesToEnumOffline(ref workByte);
                this.DisplayValueOffline = workItemValue.Trim();
                this.DisplayValueEnumOffline = uint.Parse(this.DisplayValueOffline);
                // ItemValueOffline is cleared after use, so a later Upload leaves the offline
                // display unchanged until new bytes arrive.
                this.ItemValueOffline = null;
            }

            // The change notice for the offline enum value is raised explicitly here, even when no
            // offline bytes were present.
            OnPropertyChanged("DisplayValueEnumOffline");
            RunningUpload = System.Windows.Visibility.Hidden;
            this.CopyButtonEnabled = true;
            return true;
        }

        /// <summary>
        /// Download
        /// </summary>
        /// <param name="resultList">DeviceDictionary</param>
        /// <returns>Result data</returns>
        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            // DownloadItem is rebuilt on each access and is empty unless the item is writable and
            // Modified. The status stays Modified only when the device result for this symbol
            // differs byte-wise from what would be sent.
            if (resultList.ContainsKey(this.symName) && DownloadItem.ContainsKey(this.symName) && false == ByteArrayEquals(resultList[this.symName], DownloadItem[this.symName]))
            {
                InputDataStatus = inputDataStates.Modified;
                return true;
            }
            else
            {
                //Setting Initial Value
                this.orgValueEnumOffline = this.displayValueEnumOffline;
                // Otherwise the current offline enum becomes the new baseline that CompareData
                // checks against.
                InputDataStatus = inputDataStates.None;
                return true;
            }
        }

        /// <summary>
        /// Load data to Item from persistent data
        /// </summary>
        /// <param name="persistentData">persistent data</param>
        public override void LoadPersistentData(Dictionary<string, Welbetor.Dtm.EddlViewControl.PersistentData> persistentData)
        {
            if (persistentData.ContainsKey(this.SymName))
            {
                // The offline baseline is reset to the placeholder before any lookup, so even an
                // early return leaves orgValueEnumOffline at uint.MaxValue.
                this.orgValueOffline = string.Empty;
                this.orgValueEnumOffline = uint.MaxValue;
                // Stored values are descriptions, matched against desc, and the first match wins.
                // An empty DeviceValue matches the placeholder and yields uint.MaxValue.
                var enumValue = _enumValues
                    .Where((one) => one.desc.Equals(persistentData[this.SymName].DeviceValue)).Select((one) => one.value);
                if (enumValue.Count() == 0) 
                { 
                    return;
                }

                this.DisplayValueEnum = enumValue.ElementAt<uint>(0);
                this.DisplayValue = Convert.ToString(enumValue.ElementAt<uint>(0));
                 
                var enumValueOffline = _enumValues
                    .Where((one) => one.desc.Equals(persistentData[this.SymName].UserInputValue)).Select((one) => one.value);
                // If UserInputValue matches no entry, the online value has already been set, but
                // the offline value and Unit are left as they were.
                if (enumValueOffline.Count() == 0) 
                { 
                    return;
                }

                this.DisplayValueEnumOffline = enumValueOffline.ElementAt<uint>(0);
                this.DisplayValueOffline = Convert.ToString(enumValueOffline.ElementAt<uint>(0));

                // With the baseline at uint.MaxValue, any real selection compares as Modified. For
                // example, a loaded value of 3 gives "3", which differs from "4294967295".
                this.CheckValidation(this.DisplayValueOffline);
                this.CheckValidation(this.DisplayValueEnumOffline);
                this.Unit = persistentData[this.SymName].Unit;
            }
        }

        /// <summary>
        /// Save value from Item to Persistent Data
        /// </summary>
        /// <param name="persistentData">persistentData</param>
        public override void SavePersistentData(Dictionary<string, Welbetor.Dtm.EddlViewControl.PersistentData> persistentData)
        {
            // A null dictionary is ignored.
            if (null == persistentData)
            {
                return;
            }

            // Both the online and the offline numbers must map back to a description; if either
            // has no entry, nothing is written.
            var enumValue = _enumValues
                .Where((one) => one.value == DisplayValueEnum).Select((one) => one.desc);
            if (enumValue.Count() == 0) 
            { 
                return;
            }

            var enumValueOffline = _enumValues
                .Where((one) => one.value == DisplayValueEnumOffline).Select((one) => one.desc);
            if (enumValueOffline.Count() == 0) 
            {
                return;
            }

            // Descriptions are saved rather than numbers, matching how LoadPersistentData looks
            // entries up by desc.
            PersistentData data = new PersistentData("0", string.Empty, this.SymName, "0", this.Label, enumValue.ElementAt<string>(0), this.Unit, enumValueOffline.ElementAt<string>(0));
            // The indexer replaces any entry already stored under this symbol.
            persistentData[this.SymName] = data;
        }

        /// <summary>
        /// Get Bytes data from value and byte size
        /// </summary>
        /// <param name="str">input string</param>
        /// <param name="byteSize">byte size</param>
        /// <returns>device setting value</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            // The null check runs outside the try, so ArgumentNullException reaches the caller
            // instead of becoming a null result.
            if (str == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                Welbetor.Dds.Hart.ValueType byteType = (Welbetor.Dds.Hart.ValueType)(int)Type_size.type;

                switch (byteType)
                {
                    // ENUMERATED is the only supported type. Any other type throws
                    // NotSupportedException, and the catch below turns it, like any conversion
                    // error, into a null result.
                    case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                        {
                            return this.ConvertEnumToBytes(str, byteSize);
                        }

                    default:
                        {
                            throw new System.NotSupportedException("ValueType is unknown");
                        }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get Bytes data from value and byte size for Offline
        /// </summary>
        /// <param name="str">input string</param>
        /// <param name="byteSize">byte size</param>
        /// <returns>device setting value</returns>
        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            if (str == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // This method reads the offline type descriptor, while StringConverterToByteData
                // reads the online one.
                Welbetor.Dds.Hart.ValueType byteType = (Welbetor.Dds.Hart.ValueType)(int)Type_sizeOffline.type;

                switch (byteType)
                {
                    case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                        {
                            return this.ConvertEnumToBytesOffline(str, byteSize);
                        }

                    default:
                        {
                            throw new System.NotSupportedException("ValueType is unknown");
                        }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets Download item list
        /// </summary>
        public override sealed Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> workDic = new Dictionary<string, byte[]>();
                // The Write bit and the Modified status must both hold. If conversion fails, the
                // entry is still added, with a null value.
                if (((int)this.Handling & (int)Handling.Write) != 0 &&
                    this.InputDataStatus == inputDataStates.Modified)
                {
                    byte[] data = this.StringConverterToByteDataOffline(this.DisplayValueOffline, (int)Type_sizeOffline.size);
                    workDic.Add(this.SymName, data);
                }

                return workDic;
            }
        }

        /// <summary>
        /// Upload Data to DragonX.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Occurs when mainFrame is null.</exception>
        public override void UploadDragonXData()
        {
            // Nothing is sent while the offline choice is the placeholder; this return comes
            // before the MainFrame check.
            if (uint.MaxValue == this.DisplayValueEnumOffline)
            {
                return;
            }

            if (this.MainFrame == null)
            {
                throw new System.ArgumentNullException("mainFrame");
            }

            if (((int)this.Handling & (int)Handling.Write) != 0 &&
                this.InputDataStatus == inputDataStates.Modified)
            {
                byte[] data = this.StringConverterToByteDataOffline(this.DisplayValueOffline, (int)Type_sizeOffline.size);
                // The value is pre-set under the frame's own FunctionId and then written to the
                // dataset.
                this.MainFrame.PreSetItemValue(this.MainFrame.FunctionId, this.SymName, data);
                this.MainFrame.SetDatasetValue(this.SymName, data);
            }
        }

        /// <summary>
        /// Upload Data to DragonX Ref.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Occurs when mainFrame is null.</exception>
        public override void UploadRefDragonXData()
        {
            if (this.MainFrame == null)
            {
                throw new System.ArgumentNullException("mainFrame");
            }

            // The ref upload uses the online value and Type_size, and it does not depend on
            // Handling or InputDataStatus.
            if (this.DisplayValueEnum != uint.MaxValue)
            {
                byte[] data = this.StringConverterToByteData(this.DisplayValue, (int)Type_size.size);
                this.MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, this.SymName, data);
                IOfflineCommunicateFunction mf = this.MainFrame as IOfflineCommunicateFunction;
                mf.SetDatasetRefValue(this.SymName, data, false);
            }
            else
            {
                // When no online value is chosen, an empty array is passed with the last argument
                // set to true.
                IOfflineCommunicateFunction mf = this.MainFrame as IOfflineCommunicateFunction;
                byte[] dummy = new byte[0];
                mf.SetDatasetRefValue(this.SymName, dummy, true);
            }
        }

        /// <summary>
        /// CheckValidation
        /// </summary>
        /// <param name="inputData">inputData</param>
        public override void CheckValidation(uint inputData)
        {
            inputDataStates status = inputDataStates.None;
            // The value is stored before any check, so the offline number and its decimal text
            // update even for items that are not writable. For example, an input of 3 stores 3 and
            // "3".
            this.displayValueEnumOffline = inputData;
            this.displayValueOffline = this.displayValueEnumOffline.ToString();

            // An item is not writable when Handling lacks the Write flag or QualOffline carries
            // READ_ONLY_ITEM, and such items keep the None status.
            if ((this.Handling & Handling.Write) != Handling.Write || HasFlag(this.QualOffline, QualifierType.READ_ONLY_ITEM) == true)
            {
                this.InputDataStatus = inputDataStates.None;
                return;
            }

            //Compare data
            status = this.CompareData(inputData.ToString());
            // None means the input equals the offline baseline.
            if (status.Equals(inputDataStates.None))
            {
                this.InputDataStatus = status;
                return;
            }

            this.InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// Sets the input status to none
        /// </summary>
        public void InputNoneStatus()
        {
            // Only the status is cleared and the values stay as they are, so DownloadItem then
            // returns an empty dictionary and UploadDragonXData sends nothing.
            this.InputDataStatus = inputDataStates.None;
        }

        /// <summary>
        /// Compare data
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CompareData(string input)
        {
            // The check compares decimal text with the offline enum baseline. With a baseline of
            // 2, the input "2" gives None and "5" gives Modified.
            if (input.Equals(orgValueEnumOffline.ToString()))
            {
                return inputDataStates.None;
            }
            else
            {
                return inputDataStates.Modified;
            }
        }

        /// <summary>
        /// Check data size
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// Check data min max
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Check data format
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            // Size, range and format checks are inherited unchanged; in this class only
            // CompareData has its own logic.
            return base.CheckDataFormat(input);
        }
    }
}
