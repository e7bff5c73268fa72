/*
 * View model for a date variable: it decodes the raw three-byte value into a short date string for
 * display and encodes edited text back into bytes for download. Upload and RestoreValue decode
 * ItemValue. CheckValidation sets InputDataStatus for an edit, and DownloadItem emits bytes only
 * when that status is Modified and the variable is writable. Change detection parses both strings
 * as DateTime, so two texts naming the same day count as unchanged.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using System.Windows.Media.Animation;
using Welbetor.Dtm.EddlViewControl.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    public class EddlDateVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// If either string fails to parse, the value counts as changed; an empty EditingValue
        /// therefore always reports a change.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                DateTime editingValue;
                DateTime displayValue;
                if (!DateTime.TryParse(EditingValue, out editingValue) || !DateTime.TryParse(DisplayValue, out displayValue))
                {
                    return true;
                }
                return !(editingValue.CompareTo(displayValue) == 0);
            }
        }

        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlDateVariableViewModel eddlVariable = new EddlDateVariableViewModel();
            eddlVariable.BaseItem = _item;

            return eddlVariable;
        }
        /// <summary>
        /// A null ItemValue only clears DisplayValue and leaves orgValue, EditingValue and the
        /// status as they were. Otherwise all three strings get the decoded date and the status is
        /// reset to None.
        /// </summary>
        public override bool Upload(bool all_parameter=true)
        {
            if(ItemValue == null)
            {
                this.DisplayValue = "";
                return true;
            }

            var bytes = ItemValue;

            string value = ConvertBytesToDateStr(ref bytes, 1);
            orgValue = value.Trim();
            this.DisplayValue = this.orgValue;
            this.EditingValue = orgValue;

            InputDataStatus = inputDataStates.None;

            RunningUpload = Visibility.Hidden;

            return true;
        }

        /// <summary>
        /// The original value comes from the stored item's bytes while DisplayValue comes from its
        /// text. A pending edit is therefore restored, and CheckValidation recomputes whether it
        /// differs.
        /// </summary>
        public override void RestoreValue()
        {
            if(_storedItem == null)
            {
                return;
            }

            this.ItemValue = _storedItem.ItemValue;
            if (ItemValue == null)
            {
                this.orgValue = "";
                this.DisplayValue = "";
                this.RunningUpload = Visibility.Hidden;
                return;
            }

            var bytes = ItemValue;

            string value = ConvertBytesToDateStr(ref bytes, 1);
            orgValue = value.Trim();
            this.DisplayValue = ((EddlVariableViewModelBase)_storedItem).DisplayValue;

            CheckValidation(this.DisplayValue);

            RunningUpload = Visibility.Hidden;
        }
        /// <summary>
        /// The Modified status set first is replaced by CompareData. Input equal to the original
        /// ends as None; otherwise the status becomes the result of the date format check, and a
        /// DateFormatError also builds the error message.
        /// </summary>
        public override void CheckValidation(string inputData)
        {
            this.InputDataStatus = inputDataStates.Modified;
            this.InputDataStatus = this.CompareData(inputData);
            if (this.InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }
            this.InputDataStatus = this.CheckDataDateFormat(inputData);
            if(this.InputDataStatus.Equals(inputDataStates.DateFormatError))
            {
                this.CreateErrorMessage(this.InputDataStatus, inputData);
                return;
            }
        }
        /// <summary>
        /// Byte 0 is the day, byte 1 the month and byte 2 the year minus 1900. A zero day or month
        /// yields an empty string. An impossible date such as month 13 makes the DateTime
        /// constructor throw, which is caught and also yields empty. The text follows the current
        /// culture's short date pattern.
        /// </summary>
        private string ConvertBytesToDateStr(ref byte[] bytes, int byteSize)
        {
            string ret = "";
            if (bytes[0] == 0 || bytes[1] == 0)
            {
                return ret.Trim('\0');
            }
            try
            {
                DateTime newDate = new DateTime((int)bytes[2] + 1900, (int)bytes[1], (int)bytes[0]);
                ret =  newDate.ToShortDateString();
            }
            catch { }
            return ret.Trim('\0');
        }

        private byte[] ConvertDateStrToByte(string str, int byteSize)
        {            
            return DateUtility.ConvertDateStrToByte(str, byteSize);
        }

        /// <summary>
        /// Only DATE variables convert; other types throw inside the try and return null. A null
        /// string throws ArgumentNullException before the try and reaches the caller.
        /// </summary>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null) throw new ArgumentNullException();
            try
            {
                Welbetor.Dds.Hart.ValueType type = (Welbetor.Dds.Hart.ValueType)(int)Type_size.type;
                switch (type)
                {
                    case Welbetor.Dds.Hart.ValueType.DATE:
                        return ConvertDateStrToByte(str, byteSize);
                    default:
                        throw new NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override sealed Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> returnList = new Dictionary<string, byte[]>();
                // Handling must include the Write bit and the input must be Modified. The entry is
                // keyed by SymName, and its value can be null when conversion fails.
                if (((int)Handling & (int)Welbetor.Dds.Hart.Handling.Write) != 0 && this.InputDataStatus == inputDataStates.Modified)
                {
                    byte[] downloadValue = StringConverterToByteData(this.DisplayValue, (int)Type_size.size);
                    returnList.Add(this.SymName, downloadValue);
                }
                return returnList;
            }
        }
        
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
        /// <summary>
        /// Uses the same DateUtility helper that encodes the date for download.
        /// </summary>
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
