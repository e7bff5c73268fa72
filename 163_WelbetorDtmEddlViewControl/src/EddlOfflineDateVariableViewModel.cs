namespace Welbetor.Dtm.EddlViewControl
{
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;
    using Welbetor.Dtm.EddlViewControl;
    using Welbetor.Dtm.EddlViewControl.Common;

    /// <summary>
    /// EddlViewModel for Class of Offline Variable Date Property
    /// </summary>
    public class EddlOfflineDateVariableViewModel : EddlOfflineVariableViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the EddlOfflineDateVariableViewModel class
        /// </summary>
        protected EddlOfflineDateVariableViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EddlOfflineDateVariableViewModel class
        /// </summary>
        /// <param name="_item1">EDD item</param>
        /// <param name="_item2">EDD editing item</param>
        /// <returns>new instance</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item1, IItemBaseInformation _item2)
        {
            // The view model's base item holds the device value and its editing item holds the
            // offline edit; both are set before Create is called.
            EddlOfflineDateVariableViewModel ViewModel = new EddlOfflineDateVariableViewModel();
            ViewModel.BaseItem = _item1;
            ViewModel.EditBaseItem = _item2;
            return ViewModel;
        }

        /// <summary>
        /// Gets or sets a value indicating whether Editable
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="mainFrame">ComDTM Main Frame</param>
        /// <param name="_view">_view</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);

            // Editing follows the read-only state computed by the base Create, so this must run
            // after base.Create.
            this.IsEnabled = !IsReadOnly;
            this.CopyButtonEnabled = true;
        }

        /// <summary>
        /// Upload
        /// </summary>
        /// <param name="all_parameter">all_parameter</param>
        /// <returns>Result</returns>
        public override bool Upload(bool all_parameter = true)
        {
            // No device value means the online column shows empty text and orgValue is left as it
            // was.
            if (this.ItemValue == null)
            {
                this.DisplayValue = string.Empty;
            }
            else
            {
                byte[] workByte = this.ItemValue;
                // The byte size argument is not used by the conversion; the date is always read
                // from the first three bytes.
                string workItemValue = this.ConvertBytesToDateStr(ref workByte, 1);
                this.orgValue = workItemValue.Trim();
                this.DisplayValue = orgValue;
            }

            if (this.ItemValueOffline != null)
            {
                byte[] workByte = this.ItemValueOffline;
                string workItemValue = this.ConvertBytesToDateStr(ref workByte, 1);
                this.DisplayValueOffline = workItemValue.Trim();
                // The offline bytes are cleared after display, so a later Upload only refreshes
                // the offline text when new offline bytes have been loaded.
                this.ItemValueOffline = null;
            }

            RunningUpload = System.Windows.Visibility.Hidden;
            this.CopyButtonEnabled = true;
            return true;
        }

        /// <summary>
        /// Downloadを行う
        /// </summary>
        /// <param name="resultList">リストの内容</param>
        /// <returns>Result</returns>
        public override bool Download(Dictionary<string, byte[]> resultList)
        {
            // Modified is kept only when the returned bytes differ from what this item would
            // write; otherwise the offline text becomes the new baseline and the item counts as
            // unchanged.
            if (resultList.ContainsKey(this.symName) && DownloadItem.ContainsKey(this.symName) && false == ByteArrayEquals(resultList[this.symName], DownloadItem[this.symName]))
            {
                InputDataStatus = inputDataStates.Modified;
                return true;
            }
            else
            {
                //Setting Initial Value
                this.orgValueOffline = this.displayValueOffline;
                InputDataStatus = inputDataStates.None;
                return true;
            }
        }

        /// <summary>
        /// CheckValidation
        /// </summary>
        /// <param name="inputData">inputData</param>
        public override void CheckValidation(string inputData)
        {
            this.InputDataStatus = inputDataStates.Modified;

            // Items without write handling or with a read-only offline qualifier never count as
            // changed, whatever was typed.
            if ((this.Handling & Handling.Write) != Handling.Write || HasFlag(this.QualOffline, QualifierType.READ_ONLY_ITEM) == true)
            {
                this.InputDataStatus = inputDataStates.None;
                return;
            }
            
            //Compare data
            this.InputDataStatus = this.CompareData(inputData);
            // Input equal to the baseline stops here, so the date format check runs only on
            // changed values.
            if (this.InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }

            // After this step the status holds the format result, so a changed value that passes
            // the format check leaves the status that CheckDataDateFormat returned.
            this.InputDataStatus = this.CheckDataDateFormat(inputData);
            if (this.InputDataStatus.Equals(inputDataStates.DateFormatError))
            {
                this.CreateErrorMessage(this.InputDataStatus, inputData);
            }
        }

        /// <summary>
        /// Convert Bytes to yyyy/mm/dd formatted string.
        /// </summary>
        /// <param name="bytes">bytes data</param>
        /// <param name="byteSize">Number of bytes</param>
        /// <returns>yyyy/mm/dd formatted string</returns>
        private string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            string workString = string.Empty;
            // A zero day or month is taken as "no date" and gives an empty string rather than a
            // conversion error.
            if ((bytes[0] == 0) || (bytes[1] == 0))
            {
                return workString.Trim('\0');
            }

            try
            {
                // The bytes are read as day, month and year offset from 1900: bytes 15, 6, 124
                // give 15 June 2024, shown in the short date format of the current culture.
                DateTime date = new DateTime(bytes[2] + 1900, bytes[1], bytes[0]);
                workString = date.ToShortDateString();
            }
            catch
            {
            }

            // An impossible date such as day 31 in month 2 throws inside DateTime, is swallowed,
            // and leaves the empty string.
            return workString.Trim('\0');
        }

        /// <summary>
        /// Convert yyyy/mm/dd formatted string to bytes
        /// </summary>
        /// <param name="str">yyyy/mm/dd formatted string</param>
        /// <param name="byteSize">Value of byte size to require</param>
        /// <returns>bytes data</returns>
        private byte[] ConvertDateStrToByte(string str, int byteSize)
        {
            return DateUtility.ConvertDateStrToByte(str, byteSize);
        }

        /// <summary>
        /// Get Bytes data from value and byte size
        /// </summary>
        /// <param name="str">input string</param>
        /// <param name="byteSize">byte size</param>
        /// <returns>device setting value</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // Only Date types convert; any other type and any conversion failure both give
                // null to the caller instead of an exception.
                Welbetor.Dds.Hart.ValueType byteType = (Welbetor.Dds.Hart.ValueType)(int)Type_size.type;

                switch (byteType)
                {
                    case Welbetor.Dds.Hart.ValueType.DATE:
                        {
                            return this.ConvertDateStrToByte(str, byteSize);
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
                Welbetor.Dds.Hart.ValueType byteType = (Welbetor.Dds.Hart.ValueType)(int)Type_sizeOffline.type;

                switch (byteType)
                {
                    case Welbetor.Dds.Hart.ValueType.DATE:
                        {
                            return this.ConvertDateStrToByte(str, byteSize);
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
                if (((int)this.Handling & (int)Handling.Write) != 0 &&
                    this.InputDataStatus == inputDataStates.Modified)
                {
                    // The offline text is converted with the offline type and size; a failed
                    // conversion still adds the key with a null value.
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
            // Nothing is written while the offline date is blank or whitespace.
            if (string.IsNullOrWhiteSpace(this.DisplayValueOffline))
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
                // The value goes to both the item value for this function and the offline dataset,
                // in this order.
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

            if (((int)this.Handling & (int)Handling.Write) != 0 &&
                this.InputDataStatus == inputDataStates.Modified)
            {
                // The reference copy is built from the device value and its type and size, not
                // from the offline edit.
                byte[] data = this.StringConverterToByteData(this.DisplayValue, (int)Type_size.size);
                this.MainFrame.PreSetItemValue(OFFLINE_DRAGONX_REF_FUNCTION_ID, this.SymName, data);
                IOfflineCommunicateFunction mf = this.MainFrame as IOfflineCommunicateFunction;
                // The last argument is false here, unlike the empty-value write used elsewhere for
                // cleared reference values.
                mf.SetDatasetRefValue(this.SymName, data, false);
            }
        }

        /// <summary>
        /// Compare data
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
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
            return base.CheckDataFormat(input);
        }

        /// <summary>
        /// Check data format
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return DateUtility.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Check data is digit
        /// </summary>
        /// <param name="input">input data</param>
        /// <returns>Data status</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }
    }
}
