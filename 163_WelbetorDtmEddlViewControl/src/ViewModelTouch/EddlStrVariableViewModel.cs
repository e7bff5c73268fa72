/*
 * Handles an online string variable. Upload decodes the device bytes into text, stopping at the
 * first zero byte. CheckValidation compares the edited text with the original and then checks its
 * length against the type size. DownloadItem encodes DisplayValue back to bytes, as ASCII or
 * upper-cased PACKED_ASCII, when the item is writable and Modified. RestoreValue rebuilds the
 * original from a stored item while keeping that item's display text.
 */
using System.Collections.Generic;
using Welbetor.Dds.Hart;

using Fdt.Dtm.Ui;
using Fdt.Dtm.Infrastructure;
using System;
using System.Windows;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// EddlStrVariableViewModel 
    /// </summary>
    public class EddlStrVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// The constructor is protected, so instances are obtained through CreateInstance.
        /// </summary>
        protected EddlStrVariableViewModel() : base() 
        {
        }

        /// <summary>
        /// Create an EddlStrVariableViewModel 
        /// </summary>
        /// <param name="_item">Item information.</param>
        /// <returns>New EddlStrVariableViewModel</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            var item = new EddlStrVariableViewModel()
            {
                BaseItem = _item
            };
            return item;
        }

        /// <summary>
        /// Upload 
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            // Work Original value and editting value 
            if (this.ItemValue == null)
            {
                // With no device bytes only DisplayValue is cleared. The method returns before
                // touching orgValue, EditingValue, InputDataStatus or RunningUpload.
                this.DisplayValue = "";
                return true;
            }
            byte[] _item = this.ItemValue;
            string buf = this.ConvertBytesToStr(ref _item, 1);
            this.orgValue = buf.Trim();
            this.DisplayValue = this.orgValue;
            // Original, display and editing text are all set to the same decoded value, so the
            // input starts out unmodified.
            this.EditingValue = this.orgValue;
            this.InputDataStatus = inputDataStates.None;

            this.RunningUpload = Visibility.Hidden;

            return true;
        }

        /// <summary>
        /// Restore Value
        /// </summary>
        public override void RestoreValue()
        {
            // Without a stored item, the current DisplayValue is simply revalidated.
            if(this._storedItem == null)
            {
                this.CheckValidation(this.DisplayValue);
            }
            else
            {
                this.ItemValue = this._storedItem.ItemValue;
                if (this.ItemValue == null)
                {
                    this.orgValue = "";
                    this.DisplayValue = "";
                    this.RunningUpload = Visibility.Hidden;
                    return;
                }

                byte[] _item = this.ItemValue;
                string buf = this.ConvertBytesToStr(ref _item, 1);
                this.orgValue = buf.Trim();
                // orgValue comes from the stored bytes, but DisplayValue comes from the stored
                // display text. CheckValidation then marks the input Modified when the two differ.
                this.DisplayValue = _storedItem.DisplayValue;
                this.CheckValidation(this.DisplayValue);

                this.RunningUpload = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Check Validation of Input Data
        /// </summary>
        /// <param name="inputData">Input data.</param>
        public override void CheckValidation(string inputData)
        {
            // Only the comparison and the length check run here. The min/max, format and digit
            // overrides are not called by this method.
            this.InputDataStatus = inputDataStates.Modified;

            #region Compare
            this.InputDataStatus = this.CompareData(inputData);
            // Returning on None leaves the status as None for input equal to the original.
            if (this.InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }
            #endregion Compare

            #region check Date Size
            this.InputDataStatus = this.CheckDataSize(inputData);
            if (this.InputDataStatus.Equals(inputDataStates.DataSizeError))
            {
                // Only a size error produces an error message. Any other result leaves the status
                // as returned by CheckDataSize, which is Modified.
                this.CreateErrorMessage(this.InputDataStatus, inputData);
                return;
            }
            #endregion check Date Size
        }
        /// <summary>
        /// Convert byte to string
        /// </summary>
        /// <param name="bytes">input data.</param>
        /// <param name="byteSize">data size.</param>
        /// <returns>Converted string</returns>
        #region Convert
        private string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            // Each byte becomes the char with the same code. From the first zero byte on, every
            // char is forced to zero, and zeros are then trimmed from both ends. Example: bytes
            // 'A', 'B', 0, 'C' give "AB". A zero as the first byte gives an empty string.
            char[] _data = new char[bytes.Length];
            string retStr;
            bool isNull = false;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)      //to ignore trailing 00 bytes read from dragon
                {
                    isNull = true;
                }
                if (isNull)
                {
                    _data[i] = Convert.ToChar(0);
                }
                else
                {
                    _data[i] = Convert.ToChar(bytes[i]);
                }

            }

            retStr = new string(_data);

            return retStr.Trim(new char[] { '\0' });
        }
        #endregion Convert

        /// <summary>
        /// StringConverterToByteData
        /// </summary>
        /// <param name="str">The string to be converted</param>
        /// <returns>Converted values code</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                // A null string throws before the try block, so the caller sees the exception
                // rather than a null result.
                throw new System.ArgumentNullException();
            }

            // An unsupported value type, or any exception from the conversion, yields null.
            try
            {
                switch ((Welbetor.Dds.Hart.ValueType)Type_size.type)
                {
                    case Welbetor.Dds.Hart.ValueType.ASCII:
                        return this.ConvertStrToBytes(str, byteSize);        // Tail blank is deletion

                    case Welbetor.Dds.Hart.ValueType.PACKED_ASCII:
                        // PACKED_ASCII text is upper-cased before conversion.
                        return this.ConvertStrToBytes(str.ToUpper(), byteSize);     // Only the capital letter is effective

                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// DownloadItem for EDD 
        /// </summary>
        public sealed override Dictionary<string, Byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, Byte[]> _ret = new Dictionary<string, Byte[]>();
                // A value is produced only when the Write bit is set and the input is Modified. It
                // carries whatever StringConverterToByteData returns for DisplayValue.
                if ((this.Handling & Handling.Write) == Handling.Write && this.InputDataStatus == inputDataStates.Modified)
                {
                    byte[] byteValue = StringConverterToByteData(this.DisplayValue, (int)this.Type_size.size);
                    _ret.Add(this.SymName, byteValue);
                }
                return _ret;
            }
        }

        /// <summary>
        /// Compare Data
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        #region CompareData
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        } // end CompareData
        #endregion


        /// <summary>
        /// check Data Size
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        #region checkDataSize
        protected override inputDataStates CheckDataSize(string input)// checkDataSize
        {
            // The character count is compared with Type_size.size. Example: with a size of 8,
            // eight characters pass and nine give DataSizeError.
            inputDataStates ret = inputDataStates.Modified;

            if (input.Length > Type_size.size)
            {
                ret = inputDataStates.DataSizeError;
            }
            return ret;
        }// end checkDataSize
        #endregion



        /// <summary>
        /// Check Data Min and Max
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        #region CheckDataMinMax
        protected override inputDataStates CheckDataMinMax(string input)// CheckMinMax
        {
            return base.CheckDataMinMax(input);
        }
        #endregion

        /// <summary>
        /// Check Data Format (default: success!!)
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        #region CheckDataFormat
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input); 
        }
        #endregion

        #region CheckDataDateFormat
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }
        #endregion

        /// <summary>
        /// Check Data Is Digit
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        #region CheckDataIsDigit
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        } 
        #endregion

    } //  EddlStrVariableViewModel  Class
} // namespac
