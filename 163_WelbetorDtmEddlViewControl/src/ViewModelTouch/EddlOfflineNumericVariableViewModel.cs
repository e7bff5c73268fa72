/*
 * Presents one numeric EDDL variable (float, double, integer or unsigned) in two parallel forms.
 * The online value is decoded from ItemValue with Type_size, Misc and Display. The offline edit
 * value is decoded from ItemValueOffline with Type_sizeOffline, MiscOffline and DisplayOffline.
 * Upload and UploadForDatasetUpdate turn raw bytes into text, and CheckValidation runs user text
 * through a fixed chain of checks and records the outcome in InputDataStatus. That status gates
 * the write paths: DownloadItem, Download, UploadRefDragonXData and the persistent-data save act
 * on Modified values, and the DragonX methods turn offline text back into bytes for MainFrame.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Ui;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// Instances come only from CreateInstance, since the constructor is protected; the class
    /// overrides the base conversion, validation and transfer hooks for numeric value types.
    /// </summary>
    public class EddlOfflineNumericVariableViewModel : EddlOfflineVariableViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        protected EddlOfflineNumericVariableViewModel()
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
            // The `new` static hides the base factory, so callers must call it on this class to
            // get a numeric view model; the first item becomes BaseItem and the second
            // EditBaseItem, with no null checks on either.
            EddlOfflineNumericVariableViewModel instance = new EddlOfflineNumericVariableViewModel();
            instance.BaseItem = _item1;
            instance.EditBaseItem = _item2;
            return instance;
        }

        /// <summary>
        /// Enable/Disable TextBox
        /// </summary>
        public bool IsEnabled
        {
            // Set only by Create, as the inverse of IsReadOnly; nothing else in this class changes
            // it.
            get;
            set;
        }

        /// <summary>
        /// Load persistent data
        /// </summary>
        /// <param name="persistentData">persistantData of HistoryData</param>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            // A symbol with no saved entry leaves the current display value and unit as they are.
            if (persistentData.ContainsKey(this.SymName))
            {
                // A non-empty user input wins over the stored device value, e.g. UserInputValue
                // "12.5" and DeviceValue "10" give "12.5", while UserInputValue "" gives "10".
                this.DisplayValue = string.IsNullOrEmpty(persistentData[this.SymName].UserInputValue)
                    ? persistentData[this.SymName].DeviceValue
                    : persistentData[this.SymName].UserInputValue;
                // The unit is restored as well; the validation that follows runs on the restored
                // text, so a value that no longer passes the range or format checks ends in an
                // error state instead of Modified.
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
            // A null dictionary is ignored, so saving becomes a no-op rather than an exception.
            if (persistentData == null)
            {
                return;
            }
            // Only a Modified item stores its DisplayValue in the last field; every other state
            // stores an empty string there, and the symbol's entry is overwritten either way.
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
        /// check device alarm user input value validation
        /// </summary>
        /// <param name="inputData">user input data</param>
        public override void CheckValidation(String inputData)
        {
            // Starts at None so that an item which is not writable ends with no pending change.
            inputDataStates state = inputDataStates.None;
            // The item counts as editable only when all bits of Handling.Write are set and the
            // offline qualifier lacks READ_ONLY_ITEM; otherwise any input is taken as no change
            // and no error message is built.
            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != Welbetor.Dds.Hart.Handling.Write || HasFlag(QualOffline, Welbetor.Dds.Hart.QualifierType.READ_ONLY_ITEM))
            {
                InputDataStatus = inputDataStates.None;
            }
            else
            {
                // CompareData returning None means the text matches the current value, so the
                // remaining checks are skipped and nothing is marked for writing.
                state = CompareData(inputData);
                if (state.Equals(inputDataStates.None))
                {
                    InputDataStatus = state;
                    return;
                }
                // Check if input data is a Digit when Digit and Min/Max are supported
                state = CheckDataIsDigit(inputData);
                // The checks run in a fixed order and stop at the first failure: number test, then
                // range, then format. Each failure stores its own error state and builds a message
                // from the untrimmed input; e.g. "abc" stops at NotNumberError and never reaches
                // the range check.
                if (state.Equals(inputDataStates.NotNumberError))
                {
                    // error: It isn't a number.
                    InputDataStatus = state;
                    CreateErrorMessage(InputDataStatus, inputData);
                    return;
                }
                // Check if input data is MinMax
                state = CheckDataMinMax(inputData);
                // The range check gets the raw input, while the format check below gets the
                // trimmed text.
                if (state.Equals(inputDataStates.MinMaxRangeError))
                {
                    // error: It isn't within the Min/Max range. 
                    InputDataStatus = state;
                    CreateErrorMessage(InputDataStatus, inputData);
                    return;
                }
                // Check if input data is a valid format
                state = CheckDataFormat(inputData.Trim());
                if (state.Equals(inputDataStates.FormatError))
                {
                    InputDataStatus = state;
                    CreateErrorMessage(InputDataStatus, inputData);
                    return;
                }
                // Reached only when every check passed; Modified is what makes DownloadItem,
                // UploadRefDragonXData and SavePersistentData treat the value as a pending change.
                InputDataStatus = inputDataStates.Modified;
            }
        }

        /// <summary>
        /// Initialize parameters and binding with item data
        /// </summary>
        /// <param name="mainFrame">FDT function of framework</param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            // The base setup runs first; the lines after it read EditBaseItem and IsReadOnly.
            base.Create(ref mainFrame, ref _view);

            // The unit comes from the edit-side item; the cast throws InvalidCastException if
            // EditBaseItem is not an IVariable.
            UnitOffline = ((Welbetor.Dds.Hart.IVariable)EditBaseItem).misc.unit;

            IsEnabled = !IsReadOnly;

            // Copy-button state is computed here and recomputed at the end of each upload.
            CopyButtonEnabled = IsCopyButtonEnabled();
        }

        /// <summary>
        /// update online data
        /// </summary>
        /// <returns>return true is sucessful, otherwise return false</returns>
        public override bool Upload(bool all_parameter = true)
        {
          
            // One buffer is shared by the online and offline formatting steps.
            var formatBuffer = new StringBuilder();
            // With no online bytes, both the original and displayed online values become empty,
            // and this branch leaves InputDataStatus and RunningUpload untouched.
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";
            }
            else
            {
                var data = ItemValue;
                // At most one of the four type branches can match; an unlisted type leaves
                // orgValue and DisplayValue unchanged, but the status reset at the end of this
                // branch still runs.
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT))
                {
                    // Float bytes are read as a 4-byte single from offset 0 and multiplied by the
                    // scale; e.g. a stored 2.5 with scale 2 gives 5, which "%g" prints as "5".
                    double buf = BitConverter.ToSingle(data, 0) * Misc.scale;
                    // An empty display format falls back to "g", and that default is written back
                    // into Display so later calls reuse it.
                    if (Display.Equals(""))
                    {
                        Display = "g";
                    }
                    MsvcrtHandler.swprintf(formatBuffer, "%" + Display, buf);
                    orgValue = formatBuffer.ToString();
                    DisplayValue = orgValue;
                }
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
                {
                    // Same as the float path but reads an 8-byte double.
                    double buf = BitConverter.ToDouble(data, 0) * Misc.scale;
                    if (Display.Equals(""))
                    {
                        Display = "g";
                    }
                    MsvcrtHandler.swprintf(formatBuffer, "%" + Display, buf);
                    orgValue = formatBuffer.ToString();
                    DisplayValue = orgValue;
                }
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER))
                {
                    // Integer and unsigned bytes go through the base conversion helpers with no
                    // scale applied.
                    orgValue = ConvertBytesToInt(ref data);
                    DisplayValue = orgValue;
                }
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED))
                {
                    orgValue = ConvertBytesToUint(ref data);
                    DisplayValue = orgValue;
                }
                // Freshly read data clears any pending edit state.
                InputDataStatus = inputDataStates.None;

                RunningUpload = Visibility.Hidden;
            }
            // The online snapshot is copied into the offline original and display fields whether
            // or not online bytes existed.
            orgValueOffline = orgValue;
            orgValueEnumOffline = orgValueEnum;
            displayValueOffline = displayValue;

            // Resets the shared buffer before the offline side formats into it.
            formatBuffer.Clear();

            // Offline bytes are handled only when present; they are consumed below, so each set is
            // decoded once.
            if (ItemValueOffline != null)
            {
                var data = ItemValueOffline;
               
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT))
                {
                    // Offline decoding uses the offline type, scale and format, which can differ
                    // from the online ones.
                    double buf = BitConverter.ToSingle(data, 0) * MiscOffline.scale;
                    if (DisplayOffline.Equals(""))
                    {
                        DisplayOffline = "g";
                    }
                    MsvcrtHandler.swprintf(formatBuffer, "%" + DisplayOffline, buf);
                    // The previous edit text moves into DisplayValueOffline before
                    // CurrentEditValue takes the freshly decoded value, so an earlier edit stays
                    // visible; only when there was none does the decoded text fill it. E.g.
                    // CurrentEditValue "7" and decoded "5" give DisplayValueOffline "7" and
                    // CurrentEditValue "5".
                    DisplayValueOffline = CurrentEditValue;
                    CurrentEditValue = formatBuffer.ToString();
                    if (string.IsNullOrEmpty(DisplayValueOffline))
                    {
                        DisplayValueOffline = formatBuffer.ToString();
                    }
                }
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
                {
                    double buf = BitConverter.ToDouble(data, 0) * MiscOffline.scale;
                    if (DisplayOffline.Equals(""))
                    {
                        DisplayOffline = "g";
                    }
                    MsvcrtHandler.swprintf(formatBuffer, "%" + DisplayOffline, buf);
                    DisplayValueOffline = CurrentEditValue;
                    CurrentEditValue = formatBuffer.ToString();
                    if (string.IsNullOrEmpty(DisplayValueOffline))
                    {
                        DisplayValueOffline = formatBuffer.ToString();
                    }
                }
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER))
                {
                    // Same keep-the-previous-edit order as the float branches, with the integer
                    // helper called again for the fallback.
                    DisplayValueOffline = CurrentEditValue;
                    CurrentEditValue = ConvertBytesToIntOffline(ref data);
                    if (string.IsNullOrEmpty(DisplayValueOffline))
                    {
                        DisplayValueOffline = ConvertBytesToIntOffline(ref data);
                    }

                }
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED))
                {
                    DisplayValueOffline = CurrentEditValue;
                    CurrentEditValue = ConvertBytesToUintOffline(ref data);
                    if (string.IsNullOrEmpty(DisplayValueOffline))
                    {
                        DisplayValueOffline = ConvertBytesToUintOffline(ref data);
                    }
                }
                // Clearing marks the offline bytes as consumed; the next Upload skips this block
                // until new bytes arrive.
                ItemValueOffline = null; 
            }

            // The busy indicator is hidden on every path, including when ItemValue was null.
            RunningUpload = Visibility.Hidden;     

            CopyButtonEnabled = IsCopyButtonEnabled();

            // Always returns true; nothing here reports failure through the return value.
            return true;
        }

        /// <summary>
        /// update online data for dataset ,Difference from nomal Upload(),it will refresh the item value(not only display value)
        /// </summary>
        /// <param name="all_parameter">
        /// false : read target of libcheck data
        /// true : all member data
        ///</param>
        /// <returns>
        /// true : sucess 
        /// false : fail
        ///</returns>
        public override bool UploadForDatasetUpdate(bool all_parameter = true)
        {

            // Same online decoding as Upload, but this branch leaves InputDataStatus and
            // RunningUpload alone.
            var strbuf = new StringBuilder();
            if (ItemValue == null)
            {
                orgValue = "";
                DisplayValue = "";
            }
            else
            {
                var data = ItemValue;
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT))
                {
                    double buf = BitConverter.ToSingle(data, 0) * Misc.scale;
                    if (Display.Equals(""))
                    {
                        Display = "g";
                    }
                    MsvcrtHandler.swprintf(strbuf, "%" + Display, buf);
                    orgValue = strbuf.ToString();
                    DisplayValue = orgValue;
                }
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
                {
                    double buf = BitConverter.ToDouble(data, 0) * Misc.scale;
                    if (Display.Equals(""))
                    {
                        Display = "g";
                    }
                    MsvcrtHandler.swprintf(strbuf, "%" + Display, buf);
                    orgValue = strbuf.ToString();
                    DisplayValue = orgValue;
                }
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER))
                {
                    orgValue = ConvertBytesToInt(ref data);
                    DisplayValue = orgValue;
                }
                if (Type_size.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED))
                {
                    orgValue = ConvertBytesToUint(ref data);
                    DisplayValue = orgValue;
                }
            }
            strbuf.Clear();
            // Unlike Upload, the offline value replaces both CurrentEditValue and
            // DisplayValueOffline, discarding any earlier edit text so the item shows exactly the
            // decoded bytes.
            if (ItemValueOffline != null)
            {
                var data = ItemValueOffline;
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT))
                {
                    double buf = BitConverter.ToSingle(data, 0) * MiscOffline.scale;
                    if (DisplayOffline.Equals(""))
                    {
                        DisplayOffline = "g";
                    }
                    MsvcrtHandler.swprintf(strbuf, "%" + DisplayOffline, buf);
                    CurrentEditValue = strbuf.ToString();
                    DisplayValueOffline = strbuf.ToString();
                }
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE))
                {
                    double buf = BitConverter.ToDouble(data, 0) * MiscOffline.scale;
                    if (DisplayOffline.Equals(""))
                    {
                        DisplayOffline = "g";
                    }
                    MsvcrtHandler.swprintf(strbuf, "%" + DisplayOffline, buf);
                    CurrentEditValue = strbuf.ToString();
                    DisplayValueOffline = strbuf.ToString();
                }
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER))
                {
                    // The helper runs twice on the same bytes, once per target.
                    CurrentEditValue = ConvertBytesToIntOffline(ref data);
                    DisplayValueOffline = ConvertBytesToIntOffline(ref data);
                }
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED))
                {
                    CurrentEditValue = ConvertBytesToUintOffline(ref data);
                    DisplayValueOffline = ConvertBytesToUintOffline(ref data);
                }
                // Consumed as in Upload, so the same bytes are not decoded again.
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
            // DownloadItem is a computed property, so each access builds a fresh dictionary; it is
            // empty unless a write bit is set and the status is Modified, so any other state skips
            // straight to the reset below.
            if (resultList.ContainsKey(symName) && DownloadItem.ContainsKey(symName) && !ByteArrayEquals(resultList[symName], DownloadItem[symName]))
            {
                // Floats are compared by their converted text, so two byte patterns that render
                // the same string count as equal and fall through to the reset; every other type
                // treats any byte difference as still modified.
                if (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT))
                {
                    //Convert bytes to display string
                    byte[] bytesData1;
                    resultList.TryGetValue(symName, out bytesData1);
                    byte[] bytesData2;
                    DownloadItem.TryGetValue(symName, out bytesData2);
                    string resultText = ConvertBytesToFloat(ref bytesData1);
                    string downloadText = ConvertBytesToFloat(ref bytesData2);

                    if (resultText != downloadText)
                    {
                        // A mismatch leaves the edit pending and reports true.
                        InputDataStatus = inputDataStates.Modified;
                        return true;
                    }
                }
                else
                {
                    InputDataStatus = inputDataStates.Modified;
                    return true;
                }
            }
            // When the device holds what was written, the offline original catches up with the
            // displayed offline value and the pending state is cleared; the result is true on both
            // paths.
            orgValueOffline = displayValueOffline;
            InputDataStatus = inputDataStates.None;
            return true;
        }

        /// <summary>
        /// convert string data to byte data
        /// </summary>
        /// <param name="str">A String to be converted.</param>
        /// <param name="byteSize">Byte size set</param>
        /// <returns>A byte array converted from the text.</returns>
        protected byte[] StringConverterToByteData(string str,int byteSize)
        {
            // A null string throws before the try block, so that error reaches the caller, while
            // conversion failures and unknown types inside the try come back as null.
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // Chooses the converter from the online type; byteSize is passed straight through,
                // and callers pass Type_size.size.
                switch (Type_size.type)
                {
                    case (uint)Welbetor.Dds.Hart.ValueType.FLOAT:
                        return ConvertFloatToBytes(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.DOUBLE:
                        return ConvertDoubleToBytes(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.INTEGER:
                        return ConvertIntToBytes(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.UNSIGNED:
                        return ConvertUintToBytes(str, byteSize);
                    default:
                        // This exception is caught just below, so an unknown type also yields
                        // null.
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// convert value string to byte array
        /// </summary>
        /// <param name="str">A String to be converted.</param>
        /// <param name="byteSize">Byte size set</param>
        /// <returns>A byte array converted from the text.</returns>
        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            // Same contract as StringConverterToByteData: null input throws, any failure inside
            // the switch returns null.
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // This switch checks the edit-side Type_sizeOffline, matching the
                // Type_sizeOffline.size that callers pass.
                switch (Type_sizeOffline.type)
                {
                    case (uint)Welbetor.Dds.Hart.ValueType.FLOAT:
                        return ConvertFloatToBytesOffline(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.DOUBLE:
                        return ConvertDoubleToBytesOffline(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.INTEGER:
                        return ConvertIntToBytesOffline(str, byteSize);
                    case (uint)Welbetor.Dds.Hart.ValueType.UNSIGNED:
                        return ConvertUintToBytesOffline(str, byteSize);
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
                // A new dictionary is built on every read, so callers get a snapshot; it stays
                // empty unless a write bit is set and the input passed validation.
                var result = new Dictionary<string, byte[]>();

                if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && InputDataStatus == inputDataStates.Modified)
                {
                    // The edit value is converted with the offline type and size; a failed
                    // conversion makes StringConverterToByteDataOffline return null.
                    var data = StringConverterToByteDataOffline(EditingValue, (int)Type_sizeOffline.size);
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
            // Blank offline text makes this a no-op, and that test comes before the MainFrame
            // test, so a missing frame raises nothing when there is nothing to send.
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }
            // Same precondition as CanApplyToDataset: a write bit set and the parameter state at
            // PreSetFinished.
            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && ParameterState == ParametersSummaryState.PreSetFinished)
            {
                var data = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);                      
                // The value is preset under the frame's own function id before it is written to
                // the dataset.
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
            // Unlike UploadDragonXData, presetting needs only a write bit, not the PreSetFinished
            // state, and nothing is written to the dataset.
            if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0)
            {
                var data = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, data);
            }
        }

        /// <summary>
        /// DisplayValue download to dataset
        /// </summary>
        /// <returns></returns>
        public override void UploadRefDragonXData()
        {
            // Here the MainFrame test comes first, so a null frame throws even when there is
            // nothing to send.
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }

            if (!string.IsNullOrWhiteSpace(DisplayValue))
            {
                // Works on the online DisplayValue and Type_size rather than the offline values,
                // and only for a validated Modified edit.
                if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && InputDataStatus == inputDataStates.Modified)
                {
                    var data = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                    // Presets under the fixed reference function id, not MainFrame.FunctionId.
                    MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, data);

                    var oduf = MainFrame as IOfflineCommunicateFunction;
                    oduf.SetDatasetRefValue(SymName, data, false);
                }
            }
            else
            {
                // A blank display that is still Modified sends an empty byte array with the last
                // argument true instead of converting text.
                if ((Handling & Welbetor.Dds.Hart.Handling.Write) != 0 && InputDataStatus == inputDataStates.Modified)
                {
                    var oduf = MainFrame as IOfflineCommunicateFunction;
                    byte[] value = new byte[] { };
                    oduf.SetDatasetRefValue(SymName, value, true);
                }
            }
        }

        /// <summary>
        /// Get Value of Edit Value Buffer
        /// </summary>
        /// <returns>The byte array of Edit Value.</returns>
        public override byte[] GetEditValueBuffer()
        {
            // Returns null when conversion fails; a null DisplayValueOffline throws
            // ArgumentNullException from the converter.
            byte[] result = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
            return result;
        }

        /// <summary>
        /// Get Value of DisplayValue Buffer
        /// </summary>
        /// <returns>The byte array of DisplayValue.</returns>
        public override byte[] GetDisplayValueBuffer()
        {
            // ToString with a culture on a string returns the same text, so this converts
            // DisplayValue as shown, using the online type and size.
            byte[] result = StringConverterToByteData(DisplayValue.ToString(System.Globalization.CultureInfo.InvariantCulture), (int)Type_size.size);
            return result;
        }

        /// <summary>
        /// check CanApplyToDataset
        /// </summary>
        /// <returns>true:can apply</returns>
        public override bool CanApplyToDataset()
        {
            // Mirrors the guards of UploadDragonXData, so true here means that method will send
            // the value.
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


        #region "Check Input Data"
        /// <summary>
        /// Check if input data is valid for the number of characters
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataSize(String input)
        {
            // CheckValidation in this class never calls this; the base behaviour is kept
            // unchanged.
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// Check if input data is within Min/Max range
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataMinMax(String input)
        {
            // Applies only to the four numeric types; any other offline type passes with Modified.
            if ((Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE)))
            {
                double writeValue;

                // convert string value to double
                if (double.TryParse(input, out writeValue))
                {
                    //Min value check
                    foreach (double min in MiscOffline.min_val)
                    {
                        // Every listed minimum must hold, so the effective lower limit is the
                        // largest entry; e.g. min_val {0, 10} rejects 5 and accepts 50. Empty
                        // lists impose no limit.
                        if (writeValue < min)
                        {
                            // error: It isn't within the Min/Max range. 
                            return inputDataStates.MinMaxRangeError;
                        }
                    }

                    //Max value check
                    foreach (double max in MiscOffline.max_val)
                    {
                        // Likewise the effective upper limit is the smallest max_val entry; e.g.
                        // max_val {100, 80} rejects 90.
                        if (writeValue > max)
                        {
                            // error: It isn't within the Min/Max range. 
                            return inputDataStates.MinMaxRangeError;
                        }
                    }
                }
                else
                {
                    // Unparsable text counts as a range error here, though CheckValidation has
                    // already rejected it as NotNumberError before calling this.
                    return inputDataStates.MinMaxRangeError;
                }
            }
            return inputDataStates.Modified;
        }

        /// <summary>
        /// Check if data length is valid Format
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataFormat(String input)
        {
            // EditOffline must be set; a null format throws.
            if (EditOffline == null)
            {
                throw new ArgumentNullException();
            }

            StringBuilder buf = new StringBuilder();

            // Check for an Integer type
            if ((Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)))
            {
                // Integer and unsigned input must parse as a 32-bit int, so decimal text such as
                // "1.5" and values above 2147483647 are reported as FormatError.
                int writeValue;

                // convert string value to int
                if (int.TryParse(input, out writeValue))
                {
                    // convert the edit format if needed
                    EditOffline = Welbetor.Dds.Hart.FormatHelper.ConvertIfNotSupportedFormat(EditOffline, (Welbetor.Dds.Hart.ValueType)Type_sizeOffline.type);
                    // Generated strings of user input according to a format string.
                    MsvcrtHandler.swprintf(buf, "%" + EditOffline, writeValue);
                    // The formatted text is stripped of leading spaces only, which width
                    // specifiers add; e.g. a "5d" format turns 42 into "   42", which becomes
                    // "42".
                    string chkvalue = buf.ToString();
                    for (int i = 0; i < chkvalue.Length; i++)
                    {
                        if (chkvalue[i] != ' ')
                        {
                            string tmp = chkvalue.Substring(i);
                            chkvalue = tmp;
                            break;
                        }
                    }
                    // Parsing the formatted text back and comparing it with the input is the
                    // actual check: the value passes only if the edit format can show it without
                    // change.
                    int checkValue = int.Parse(chkvalue);

                    //Check Input data
                    if ((writeValue - checkValue) != 0)
                    {
                        //error: Different values					
                        return inputDataStates.FormatError;
                    }

                    return inputDataStates.Modified;
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }
            // Check for a Float type
            else if ((Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE)))
            {
                //check double format
                double writeValue;

                // convert string value to double
                if (double.TryParse(input, out writeValue))
                {
                    // An empty format falls back to "f" and is kept in EditOffline.
                    if (EditOffline.Equals(String.Empty))
                    {
                        EditOffline = "f";
                    }
                    // Generated strings of user input according to a format string.
                    MsvcrtHandler.swprintf(buf, "%" + EditOffline, writeValue);
                    string chkvalue = buf.ToString();
                    for (int i = 0; i < chkvalue.Length; i++)
                    {
                        if (chkvalue[i] != ' ')
                        {
                            string tmp = chkvalue.Substring(i);
                            chkvalue = tmp;
                            break;
                        }
                    }
                    // Round trip for floats: with "%.2f", 3.14 prints as "3.14" and passes, while
                    // 3.14159 prints as "3.14", parses to a different value and fails; the "f"
                    // default keeps six decimals, so 0.1234567 fails.
                    double checkValue = double.Parse(chkvalue);

                    //Check Input data
                    if (writeValue != checkValue)
                    {
                        //error: Different values						    
                        return inputDataStates.FormatError;
                    }

                    return inputDataStates.Modified;
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }
            // Non-numeric types pass the format check.
            return inputDataStates.Modified;
        }

        /// <summary>
        /// Check if Date Format type is ok
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataDateFormat(String input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Check if input data is a Digit
        /// </summary>
        /// <param name="input">user input data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            // Defaults to Modified, so non-numeric types always pass.
            inputDataStates is_num = inputDataStates.Modified;
            //Check Numeric
            if ((Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.INTEGER)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.UNSIGNED)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.FLOAT)) || (Type_sizeOffline.type.Equals((uint)Welbetor.Dds.Hart.ValueType.DOUBLE)))
            {
                double num;
                // Any text double.TryParse accepts passes, including decimal text for integer
                // types; CheckDataFormat rejects those later.
                bool ret = double.TryParse(input, out num);
                if (!ret)
                {
                    is_num = inputDataStates.NotNumberError;
                }
            }

            return is_num;
        }
        #endregion
    }
}
