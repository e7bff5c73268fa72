using System.Collections.Generic;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Ui;
using System;
using Fdt.Dtm.Infrastructure;
using System.Windows;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// EddlTimeValueVariableViewModel is datetime variable view model class. 
    /// </summary>
    public class EddlTimeValueVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// TS_SEC_SCALE_FACTOR
        /// </summary>
        const UInt32 TS_SEC_SCALE_FACTOR = 32000;

        /// <summary>
        /// TS_SEC_PER_MIN
        /// </summary>
        const UInt32 TS_SEC_PER_MIN = 60;

        /// <summary>
        /// TS_MIN_PER_HR
        /// </summary>
        const UInt32 TS_MIN_PER_HR = 60;

        /// <summary>
        /// TS_HRS_PER_DAY
        /// </summary>
        const UInt32 TS_HRS_PER_DAY = 24;

        protected EddlTimeValueVariableViewModel() : base() 
        { 
        }

        /// <summary>
        /// Create an EddlTimeValueVariableViewModel 
        /// </summary>
        /// <param name="_item">Item information.</param>
        /// <returns>New EddlTimeValueVariableViewModel</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            var item = new EddlTimeValueVariableViewModel()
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
                // A missing device value clears the display and returns early. orgValue, the input
                // state and RunningUpload are left unchanged.
                this.DisplayValue = "";
                return true;
            }
            byte[] _item = this.ItemValue;
            string buf = this.ConvertBytesToTimeValueStr(ref _item);
            this.orgValue = buf.Trim();
            this.DisplayValue = this.orgValue;
            this.EditingValue = this.orgValue;
            // The freshly read device value becomes the baseline, so the input state is reset to
            // unmodified.
            this.InputDataStatus = inputDataStates.None;
            this.RunningUpload = Visibility.Hidden;

            return true;
        }

        /// <summary>
        /// Restore Value
        /// </summary>
        public override void RestoreValue()
        {
            if (this._storedItem == null)
            {
                // Without a stored item the method returns without validating again, unlike the
                // string view model.
                return;
            }
            this.ItemValue = this._storedItem.ItemValue;
            if (this.ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
                this.RunningUpload = Visibility.Hidden;
                return;
            }

            byte[] _item = this.ItemValue;
            string buf = this.ConvertBytesToTimeValueStr(ref _item);
            this.orgValue = buf.Trim();
            this.DisplayValue = this._storedItem.DisplayValue;
            this.CheckValidation(this.DisplayValue);

            this.RunningUpload = Visibility.Hidden;
        }

        /// <summary>
        /// Check Validation of Input Data
        /// </summary>
        /// <param name="inputData">Input data.</param>
        public override void CheckValidation(string inputData)
        {
            // The input is compared with the original value, and a changed value that cannot be
            // converted for writing is a format error.
            this.InputDataStatus = inputDataStates.Modified;

            #region Compare
            this.InputDataStatus = this.CompareData(inputData);
            if (this.InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }
            #endregion Compare

            if (this.StringConverterToByteData(inputData, (int)this.Type_size.size) == null)
            {
                this.InputDataStatus = inputDataStates.DateFormatError;
            }
        }

        /// <summary>
        /// Convert byte to string
        /// </summary>
        /// <param name="bytes">input data.</param>
        /// <returns>Converted string</returns>
        private string ConvertBytesToTimeValueStr(ref byte[] bytes)
        {
            // The scale and display format from the variable's misc data decide how the raw bytes
            // are formatted as a time string.
            return Fdt.Dtm.Infrastructure.ConvertHelper.ConvertBytesToTimeValueStr(this.Type_size.size, Misc.scale, Display, ref bytes);
        }
        /// <summary>
        /// Convert string to byte 
        /// </summary>
        /// <param name="str">input string</param>
        /// <param name="byteSize">data szie</param>
        /// <returns>Converted byte</returns>
        private byte[] ConvertTimeValueStrToByte(String str, int byteSize)
        {
            return ConvertHelper.ConvertTimeValueStrToByte(str, byteSize);
        }
        /// <summary>
        /// StringConverterToByteData
        /// </summary>
        /// <param name="str">The string to be converted</param>
        /// <param name="byteSize">Number of bytes</param>
        /// <returns>Converted values code</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new System.ArgumentNullException();
            }

            try
            {
                // Only the TIME_VALUE type can be encoded. Other types, or a failed conversion,
                // return null.
                switch ((Welbetor.Dds.Hart.ValueType)Type_size.type)
                {
                    case Welbetor.Dds.Hart.ValueType.TIME_VALUE:
                        return ConvertTimeValueStrToByte(str, byteSize);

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
        /// DownloadItem
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> _ret = new Dictionary<string, byte[]>();
                if ((this.Handling & Handling.Write) == Handling.Write && this.InputDataStatus == inputDataStates.Modified)
                {
                    // Can add a null buffer when the conversion fails.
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
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        } // end CompareData

        /// <summary>
        /// check For Correct Data Size
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        } // end CheckDataSize

        /// <summary>
        /// check For Correct Data Minimum and Maximum
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataMinMax(string input)// CheckMinMax
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Check Data Format (default: success!!)
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }

        protected override inputDataStates CheckDataDateFormat(String input)
        {
            return DateUtility.CheckDataTimeFormat(input);
        }

        /// <summary>
        /// check Data Is Digit
        /// </summary>
        /// <param name="input">Input data</param>
        /// <returns>inputDataStates</returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            return base.CheckDataIsDigit(input);
        }

    } //  EddlTimeValueVariableViewModel  Class
} // namespac
