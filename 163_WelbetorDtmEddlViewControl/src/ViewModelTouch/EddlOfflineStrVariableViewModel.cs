using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Ui;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// Offline edit model for Visible_String and Packed_ASCII variables. Validation checks only
    /// whether the value changed and how long it is.
    /// </summary>
    public class EddlOfflineStrVariableViewModel : EddlOfflineVariableViewModelBase
    {

        /// <summary>
        /// constructor
        /// </summary>
        protected EddlOfflineStrVariableViewModel()
        {

        }

        /// <summary>
        /// Create new instance
        /// </summary>
        /// <param name="_item1">Device item</param>
        /// <param name="_item2">Temp Device item</param>
        /// <returns></returns>
        public new static IEddlBaseItem CreateInstance(Welbetor.Dds.Hart.IItemBaseInformation _item1, Welbetor.Dds.Hart.IItemBaseInformation _item2)
        {
            // Instances are built only through this factory. The first item is the device side and
            // the second is the edit side.
            EddlOfflineStrVariableViewModel instance = new EddlOfflineStrVariableViewModel();
            instance.BaseItem = _item1;
            instance.EditBaseItem = _item2;
            return instance;
        }

        /// <summary>
        /// Enable/Disable TextBox
        /// </summary>
        public bool IsEnabled
        {
            get;
            set;
        }


        /// <summary>
        /// Initialize parameters and binding with item data
        /// </summary>
        /// <param name="mainFrame">FDT function of framework</param>
        /// <param name="_view">View of the item</param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, ref ContentControl  _view)
        {
            base.Create(ref mainFrame, ref _view);

            // The unit comes from the edit item, so EditBaseItem must be an IVariable.
            UnitOffline = ((Welbetor.Dds.Hart.IVariable)EditBaseItem).misc.unit;

            IsEnabled = !IsReadOnly;

            CopyButtonEnabled = IsCopyButtonEnabled();
        }

        /// <summary>
        /// update online data
        /// </summary>
        /// <returns>return true is sucessful, otherwise return false</returns>
        public override bool Upload(bool all_parameter = true)
        {
            if (ItemValue == null)
            {
                // When no device data exists, only DisplayValue is cleared, so orgValue keeps its
                // previous contents.
                DisplayValue = "";
            }
            else
            {
                var data = ItemValue;
                string str = "";
      
                // Trailing blanks are trimmed, so padded device strings compare equal to the text
                // the user typed.
                str = ConvertBytesToStr(ref data, 1);
                orgValue = str.Trim();
                DisplayValue = orgValue;
                InputDataStatus = inputDataStates.None;
                RunningUpload = Visibility.Hidden;
            }

            orgValueOffline = orgValue;
            orgValueEnumOffline = orgValueEnum;
            displayValueOffline = displayValue;

            // Unlike the numeric model, this always overwrites the edit display with the bytes
            // read, so no pending offline edit survives.
            if (ItemValueOffline != null)
            {
                var data = ItemValueOffline;
                string str = "";
       
                str = ConvertBytesToStr(ref data, 1);
                CurrentEditValue = str.Trim();
                DisplayValueOffline = str.Trim();
                ItemValueOffline = null;
            }
        
            RunningUpload = Visibility.Hidden;

            CopyButtonEnabled = IsCopyButtonEnabled();

            return true;
        }


        /// <summary>
        /// check the device memory is updated from online.
        /// </summary>
        /// <param name="resultList">the latest data that read from device</param>
        /// <returns>if device memory is updated, it returns true, </returns>
        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            // Returns true on every path. The status stays Modified only when the string read back
            // differs from the string this item would write.
            if (resultList.ContainsKey(symName) && DownloadItem.ContainsKey(symName) && !ByteArrayEquals(resultList[symName], DownloadItem[symName]))
            {
                InputDataStatus = inputDataStates.Modified;
                return true;
            }
            // The offline original is rebuilt by converting the edit display to bytes and back.
            // This applies the same size limit and, for Packed_ASCII, the same upper-casing that
            // the device sees.
            byte[] value = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
            orgValueOffline = ConvertBytesToStr(ref value, (int)Type_sizeOffline.size);
            InputDataStatus = inputDataStates.None;
            return true;
        }

        /// <summary>
        /// Compared by byte array
        /// </summary>
        /// <param name="x">byte array 1</param>
        /// <param name="y">byte array 2</param>
        /// <returns>
        /// true  : Byte array are equal
        /// false : Byte array are not equal
        /// </returns>
        public override bool ByteArrayEquals(byte[] x, byte[] y)
        {
            // Arrays count as equal when they decode to the same trimmed text. Bytes after the
            // first zero and trailing blanks are ignored, for example "AB\0x" equals "AB  ".
            string xText = ConvertBytesToStr(ref x, 1).Trim();
            string yText = ConvertBytesToStr(ref y, 1).Trim();
            return (xText == yText);
        }

        /// <summary>
        /// check device alarm user input value validation
        /// </summary>
        /// <param name="inputData">user input data</param>
        public override void CheckValidation(String inputData)
        {
            // Validation first sets the status to Modified. A non-writable item then drops it to
            // None.
            InputDataStatus = inputDataStates.Modified;

            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != Welbetor.Dds.Hart.Handling.Write || HasFlag(QualOffline, Welbetor.Dds.Hart.QualifierType.READ_ONLY_ITEM))
            {
                InputDataStatus = inputDataStates.None;
            }
            else
            {
                InputDataStatus = CompareData(inputData);

                // Check if input data is less than or equal to the maximum number of characters
                if (InputDataStatus.Equals(inputDataStates.None))
                {
                    return;
                }
                // For strings, length is the only check after the change test. Anything that
                // passes stays Modified without an error message.
                InputDataStatus = CheckDataSize(inputData);
                if (InputDataStatus.Equals(inputDataStates.DataSizeError))
                {
                    CreateErrorMessage(InputDataStatus, inputData);
                    return;
                }
            }
        }

        /// <summary>
        /// Load persistent data
        /// </summary>
        /// <param name="persistentData">persistantData of HistoryData</param>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // A symbol with no stored entry keeps its current value. A null dictionary is not
            // guarded here.
            if (persistentData.ContainsKey(this.SymName))
            {
                // A saved user input takes precedence over the device value, and the restored text
                // is then validated against the current size.
                this.DisplayValue = string.IsNullOrEmpty(persistentData[this.SymName].UserInputValue)
                    ? persistentData[this.SymName].DeviceValue
                    : persistentData[this.SymName].UserInputValue;
                this.Unit = persistentData[this.SymName].Unit;

                //Check Persistent Data Validation when load in new dataset
                CheckValidation(DisplayValue);
            }
        }

        /// <summary>
        /// Save persistent data
        /// </summary>
        /// <param name="persistentData">persistantData of HistoryData</param>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (persistentData == null)
            {
                return;
            }
            // Only a Modified item stores its text as the user input. Any other status stores an
            // empty string, so the device value is restored on load.
            if (this.InputDataStatus == inputDataStates.Modified)
            {
                PersistentData oPersistentData = new PersistentData("0", "", this.SymName, "0", Label, OrgValueEditPanelDisplay, Unit, DisplayValue);
                persistentData[this.SymName] = oPersistentData;
            }
            else
            {
                PersistentData oPersistentData = new PersistentData("0", "", this.SymName, "0", Label, OrgValueEditPanelDisplay, Unit, "");
                persistentData[this.SymName] = oPersistentData;
            }
        }

        /// <summary>
        /// convert bytes to string
        /// </summary>
        /// <param name="bytes">byte data</param>
        /// <param name="byteSize">byte size</param>
        /// <returns>the converted string</returns>
        private string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            // Each byte becomes one char, so this is a Latin-1 style decoding, not a multi-byte
            // one. The byteSize argument is not used.
            char[] byteToChar = new char[bytes.Length];
            String str;
            bool is_end = false;

            for (int idx = 0; idx < bytes.Length; idx++)
            {
                // Once a zero byte is seen, every later byte is also zeroed, so garbage after the
                // terminator never reaches the text.
                if (bytes[idx] == 0)
                {
                    is_end = true;
                }
                if (is_end)
                {
                    // In the case of '\0'
                    byteToChar[idx] = Convert.ToChar(0);
                }
                else
                {
                    byteToChar[idx] = Convert.ToChar(bytes[idx]);
                }
            }
            str = new string(byteToChar);

            // Leading and trailing NUL characters are removed. Blank padding remains, which is why
            // callers trim it separately.
            return str.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// convert string data to byte data
        /// </summary>
        /// <param name="str">A String to be converted.</param>
        /// <param name="byteSize">Byte size set</param>
        /// <returns>A byte array converted from the text.</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                switch (Type_size.type)
                {
                    case (uint)Welbetor.Dds.Hart.ValueType.VISIBLESTRING:
                        return ConvertStrToBytes(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                        // Packed_ASCII values are upper-cased before conversion.
                        return ConvertStrToBytes(str.ToUpper(), byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                // Any conversion failure, including an unknown value type, returns null instead of
                // throwing. Callers must handle a null buffer.
                return null;
            }
        }

        /// <summary>
        /// convert string data to byte data
        /// </summary>
        /// <param name="str">A String to be converted.</param>
        /// <param name="byteSize">Byte size set</param>
        /// <returns>A byte array converted from the text.</returns>
        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // The offline converter switches on the edit-side Type_sizeOffline, unlike the
                // numeric model's offline converter.
                switch (Type_sizeOffline.type)
                {
                    case (uint)Welbetor.Dds.Hart.ValueType.VISIBLESTRING:
                        return ConvertStrToBytes(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                        return ConvertStrToBytes(str.ToUpper(), byteSize);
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
        /// Read users input data
        /// </summary>
        /// <returns>
        /// Dictionary
        ///     string : Command member name string
        ///     ByteArray[] : Byte array data of the value to be written to the command member
        /// </returns>
        public override sealed Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                var result = new Dictionary<string, byte[]>();

                // Only writable, Modified items produce an entry, and the bytes come from
                // DisplayValue.
                if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && InputDataStatus == inputDataStates.Modified)
                {
                    var data = StringConverterToByteDataOffline(DisplayValue, (int)Type_sizeOffline.size);
                    result.Add(SymName, data);
                }

                return result;
            }
        }

        /// <summary>
        /// current EditValue download to device
        /// </summary>
        /// <returns></returns>
        public override void UploadDragonXData()
        {
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }
            // Preset and dataset are written with the same bytes, and only after the parameter
            // summary reaches PreSetFinished.
            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && ParameterState == ParametersSummaryState.PreSetFinished)
            {
                var data = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, data);
                MainFrame.SetDatasetValue(SymName, data);
            }
        }

        /// <summary>
        /// set to driver
        /// </summary>
        /// <returns></returns>
        public override void PresetDragonXData()
        {
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }
            // The driver is preset without checking the parameter state, and the dataset is not
            // updated.
            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0)
            {
                var data = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, data);
            }
        }

        /// <summary>
        ///  set to dataset
        /// </summary>
        /// <returns></returns>
        public override void UploadRefDragonXData()
        {
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Unlike the numeric model, an empty modified value is still converted and written,
            // never sent as the empty-array reset.
            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && InputDataStatus == inputDataStates.Modified)
            {
                var data = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, data);

                // This uses the "as" cast, so MainFrame must implement
                // IOfflineCommunicateFunction, or oduf is null.
                var oduf = MainFrame as IOfflineCommunicateFunction;
                oduf.SetDatasetRefValue(SymName, data, false);
            }
        }


        /// <summary>
        /// Get Value of Edit Value Buffer
        /// </summary>
        /// <returns>The byte array of Edit Value.</returns>
        public override byte[] GetEditValueBuffer()
        {
            byte[] result = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
            return result;
        }

        /// <summary>
        /// Get Value of DisplayValue Buffer
        /// </summary>
        /// <returns>The byte array of DisplayValue.</returns>
        public override byte[] GetDisplayValueBuffer()
        {
            byte[] result = StringConverterToByteData(DisplayValue.ToString(System.Globalization.CultureInfo.InvariantCulture), (int)Type_size.size);
            return result;
        }

        /// <summary>
        /// check CanApplyToDataset
        /// </summary>
        /// <returns>true:can apply</returns>
        public override bool CanApplyToDataset()
        {
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return false;
            }

            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && ParameterState == ParametersSummaryState.PreSetFinished)
            {
                return true;
            }
            return false;
        }

        #region "CheckdataParameter"
        /// <summary>
        /// Compare the current value data with the input value
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns>Return check result(inputDataStates)</returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Check if input data is valid for the number of characters
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns>Return check result(inputDataStates)</returns>
        protected override inputDataStates CheckDataSize(String input)
        {
            inputDataStates ret_state = inputDataStates.Modified;
            // The length limit counts chars against the edit-side byte size. For example, with
            // size 8, "ABCDEFGHI" (9 chars) fails and 8 chars pass.
            if (input.Length > Type_sizeOffline.size)
            {

                //error: DataSizeError
                ret_state = inputDataStates.DataSizeError;
            }
            return ret_state;
        }

        /// <summary>
        /// Check if input data is within Min/Max range
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns>Return check result(inputDataStates)</returns>
        protected override inputDataStates CheckDataMinMax(String input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Check if data length is valid Format
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns>Return check result(inputDataStates)</returns>
        protected override inputDataStates CheckDataFormat(String input)
        {
            return base.CheckDataFormat(input);
        }

        /// <summary>
        /// Check if Date Format type is ok
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns>Return check result(inputDataStates)</returns>
        protected override inputDataStates CheckDataDateFormat(String input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Check if input data is a Digit
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns>Return check result(inputDataStates)</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
        #endregion
    }
}
