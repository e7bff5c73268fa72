/*
 * Holds one date-typed device parameter for offline editing, keeping an online value and an
 * offline value side by side. Upload decodes device bytes (day, month, year) into short date text,
 * CheckValidation sets InputDataStatus as the user edits, and DownloadItem, Download and the
 * dataset push methods encode the offline text back into bytes through DateUtility.
 * InputDataStatus is the shared gate: only Modified values are downloaded or saved with their
 * text. The push methods throw when MainFrame is null.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;
using Fdt.Dtm.Ui;
using Fdt.Dtm.Infrastructure;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Window = System.Windows;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class EddlOfflineDateVariableViewModel : EddlOfflineVariableViewModelBase
    {
        protected EddlOfflineDateVariableViewModel() : base() { }

        /// <summary>
        /// Fills BaseItem from the first argument and EditBaseItem from the second; the constructor
        /// is protected, so this is how callers get an instance.
        /// </summary>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            EddlOfflineDateVariableViewModel viewModel = new EddlOfflineDateVariableViewModel();
            viewModel.BaseItem = _item1;
            viewModel.EditBaseItem = _item2;
            return viewModel;
        }

        /// <summary>
        /// Both strings are parsed as dates, and text that fails to parse on either side counts as
        /// a change, so an empty or half-typed editing value always reports true.
        /// </summary>
        public override bool IsChanged
        {

            get
            {
                DateTime editingValueToDate;
                DateTime displayValueToDate;

                if (false == DateTime.TryParse(EditingValue, out editingValueToDate))
                {
                    return true;
                }

                if (false == DateTime.TryParse(DisplayValue, out displayValueToDate))
                {
                    return true;
                }

                return 0 != editingValueToDate.CompareTo(displayValueToDate);
            }
        }

        /// <summary>
        /// Set in Create from the inverse of IsReadOnly; nothing else in this class updates it.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Does nothing when the dictionary has no entry under SymName. A non-empty user input
        /// value wins over the stored device value, and the chosen text goes through
        /// CheckValidation so that InputDataStatus matches it.
        /// </summary>
        public override void LoadPersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (false == persistentData.ContainsKey(SymName))
            {
                return;
            }

            DisplayValue = string.IsNullOrEmpty(persistentData[SymName].UserInputValue) ? persistentData[SymName].DeviceValue : persistentData[SymName].UserInputValue;
            Unit = persistentData[SymName].Unit;

            CheckValidation(DisplayValue);
        }

        /// <summary>
        /// Always writes an entry under SymName, replacing any earlier one; the final argument
        /// carries DisplayValue only while the status is Modified and is empty otherwise.
        /// </summary>
        public override void SavePersistentData(Dictionary<string, PersistentData> persistentData)
        {
            if (null == persistentData)
            {
                return;
            }

            if (inputDataStates.Modified == InputDataStatus)
            {
                PersistentData data = new PersistentData("0" /* not supported */, "" /* not supported */, SymName, "0", Label, OrgValueEditPanelDisplay, Unit, DisplayValue);
                persistentData[SymName] = data;
            }
            else
            {
                PersistentData data = new PersistentData("0" /* not supported */, "" /* not supported */, SymName, "0", Label, OrgValueEditPanelDisplay, Unit, "");
                persistentData[SymName] = data;
            }
        }

        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
            IsEnabled = (!IsReadOnly);
            CopyButtonEnabled = IsCopyButtonEnabled();
        }

        /// <summary>
        /// A null ItemValue clears DisplayValue and leaves InputDataStatus untouched; otherwise the
        /// decoded, trimmed text becomes both the original and the shown value, with status None.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            if (null == ItemValue)
            {
                DisplayValue = "";
            }
            else
            {
                byte[] worker = ItemValue;

                // XXX - Convert Byte Array to string
                string ret = ConvertBytesToDateStr(ref worker, 1);

                // XXX - trim a space character
                orgValue = ret.Trim();
                DisplayValue = orgValue;
                InputDataStatus = inputDataStates.None;
                RunningUpload = Window.Visibility.Hidden;
            }

            // The offline originals are copied from the online ones before any offline bytes are
            // read, so with no offline bytes the offline side mirrors the device.
            orgValueOffline = orgValue;
            orgValueEnumOffline = orgValueEnum;
            displayValueOffline = displayValue;
            // Offline bytes, when present, set both the edit value and the offline display;
            // clearing ItemValueOffline afterwards keeps a later Upload from applying them again.
            if (ItemValueOffline != null)
            {
                byte[] worker = ItemValueOffline;

                // XXX - Convert Byte Array to string
                string ret = ConvertBytesToDateStr(ref worker, 1);

                // XXX - trim a space character
                CurrentEditValue = ret.Trim();
                DisplayValueOffline = ret.Trim();
                ItemValueOffline = null;
            }
            RunningUpload = Window.Visibility.Hidden;
            CopyButtonEnabled = IsCopyButtonEnabled();

            return true;
        }

        /// <summary>
        /// Always returns true. The status becomes Modified only when the result list and this
        /// model's own DownloadItem both hold SymName with different bytes; in every other case the
        /// offline display becomes the new offline original and the status resets to None.
        /// DownloadItem is rebuilt on each read.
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
                orgValueOffline = displayValueOffline;
                InputDataStatus = inputDataStates.None;

                return true;
            }

        }


        //
        // override from EddlOfflineVariableViewModelBase
        //
        public override void CheckValidation(string inputData)
        {
            InputDataStatus = inputDataStates.Modified;

            // Items without the Write handling bit, or flagged READ_ONLY_ITEM in QualOffline,
            // never count as edited.
            if ((Handling.Write != (Handling & Handling.Write))
               || HasFlag(QualOffline, QualifierType.READ_ONLY_ITEM))
            {
                InputDataStatus = inputDataStates.None;
                return;
            }

            // Input equal to the original, by the base comparison, stops here with None; only
            // changed input gets the date format check.
            InputDataStatus = CompareData(inputData);
            if (InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }

            // The status left behind is the format check's own result, and only DateFormatError
            // produces an error message.
            InputDataStatus = CheckDataDateFormat(inputData);
            if (InputDataStatus.Equals(inputDataStates.DateFormatError))
            {
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }
        }

        /// <summary>
        /// Byte 0 is the day, byte 1 the month and byte 2 the year counted from 1900; byteSize is
        /// not read. For example {15, 3, 124} gives 15 March 2024, formatted by ToShortDateString
        /// in the current culture.
        /// </summary>
        private string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            string ret = "";
            // A zero day or month means no date is set and yields an empty string.
            if (bytes[0] == 0 || bytes[1] == 0)  //no date set
            {
                return ret.Trim('\0');
            }

            // Impossible dates such as month 13 or day 31 in April make the DateTime constructor
            // throw; the catch leaves ret empty, so the caller gets an empty string.
            try
            {
                DateTime dateTime = new DateTime(bytes[2] + 1900, bytes[1], bytes[0]);
                ret = dateTime.ToShortDateString();
            }
            catch
            {   //tolerate bad date values
            }

            return ret.Trim('\0');

        }

        private byte[] ConvertDateStrToByte(string str, int byteSize)
        {
            return DateUtility.ConvertDateStrToByte(str, byteSize);
        }


        /// <summary>
        /// A null string throws ArgumentNullException before the try, so it reaches the caller; any
        /// failure inside the try, including a type other than DATE_AND_TIME, returns null instead.
        /// Checks the online type in Type_size.
        /// </summary>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                // does not support null conversion
                throw new ArgumentNullException();
            }
            try
            {
                ValueType type = (ValueType)Type_size.type;

                if (ValueType.DATE_AND_TIME == type)
                {   // 13
                    return ConvertDateStrToByte(str, byteSize);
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
        /// Same contract as StringConverterToByteData, but checks the type in Type_sizeOffline.
        /// </summary>
        protected byte[] StringConverterToByteDataOffline(string str, int byteSize)
        {
            if (str == null)
            {
                // does not support null conversion
                throw new ArgumentNullException();
            }
            try
            {
                ValueType type = (ValueType)Type_sizeOffline.type;

                if (ValueType.DATE_AND_TIME == type)
                {   // 13
                    return ConvertDateStrToByte(str, byteSize);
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
        /// Yields an empty dictionary unless the item is writable and Modified; then SymName maps
        /// to the encoded DisplayValue, which is null when encoding fails.
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> ret = new Dictionary<string, byte[]>();

                if ((Handling.Write == (Handling & Handling.Write))
                    && inputDataStates.Modified == InputDataStatus)
                {
                    byte[] buf = StringConverterToByteDataOffline(DisplayValue, (int)Type_sizeOffline.size);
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
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }

            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Pushes only writable items whose ParameterState is Invalidate, the same test
            // CanApplyToDataset uses; the buffer is preset under the frame's own FunctionId and
            // then written to the dataset.
            if (Handling.Write == (Handling & Handling.Write)
                && (ParametersSummaryState.Invalidate == ParameterState))
            {
                byte[] buf = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);

                // Preset
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, buf);

                MainFrame.SetDatasetValue(SymName, buf);
            }
        }

        public override void PresetDragonXData()
        {
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
            {
                return;
            }

            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Unlike UploadDragonXData, this presets any writable item regardless of
            // ParameterState and does not write the dataset.
            if (Handling.Write == (Handling & Handling.Write))
            {
                byte[] buf = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);

                // Preset
                MainFrame.PreSetItemValue(MainFrame.FunctionId, SymName, buf);
            }
        }

        public override void UploadRefDragonXData()
        {
            if (null == MainFrame)
            {
                throw new ArgumentNullException("mainFrame");
            }

            // Sends the online DisplayValue, encoded with the online type, under the reference
            // function id, and only for writable Modified items; MainFrame must also implement
            // IOfflineCommunicateFunction for the dataset call.
            if (Handling.Write == (Handling & Handling.Write)
                && inputDataStates.Modified == InputDataStatus)
            {
                byte[] buf = StringConverterToByteData(DisplayValue, (int)Type_size.size);

                // Preset
                MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, SymName, buf);

                IOfflineCommunicateFunction parent = MainFrame as IOfflineCommunicateFunction;
                parent.SetDatasetRefValue(SymName, buf, false);
            }
        }

        /// <summary>
        /// Obtain the parameter value as a byte array 
        /// </summary>
        /// <returns></returns>
        public override byte[] GetEditValueBuffer()
        {
            // Encodes the offline text, giving null on any conversion failure.
            byte[] variableValue = StringConverterToByteDataOffline(DisplayValueOffline, (int)Type_sizeOffline.size);
            return variableValue;
        }

        /// <summary>
        /// Obtain the parameter value as a byte array 
        /// </summary>
        /// <returns></returns>
        public override byte[] GetDisplayValueBuffer()
        {
            // ToString with the invariant culture returns the same string, so the online display
            // text is encoded unchanged.
            byte[] variableValue = StringConverterToByteData(
                    DisplayValue.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    (int)Type_size.size);
            return variableValue;
        }

        /// <summary>
        /// A blank offline value can never be applied; otherwise the answer matches the test
        /// UploadDragonXData makes before writing.
        /// </summary>
        public override bool CanApplyToDataset()
        {
            if (string.IsNullOrWhiteSpace(DisplayValueOffline))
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


        /// <summary>
        /// These overrides forward to the base class; only the date format check is replaced, by
        /// DateUtility.
        /// </summary>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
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

        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return DateUtility.CheckDataDateFormat(input);
        }

        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
    }
}
