using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.Properties;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Extends abstract class of EDDL view model root for blob data (BINARY data)
    /// 
    /// This type corresponds to blob type in EDDL. 
    /// </summary>
    class EddlBlobVariableViewModelBase : EddlVariableViewModelBase
    {
        /// <summary>
        /// Casts this instance to its own type, so members reached through Base_ resolve against
        /// the blob view model rather than the base.
        /// </summary>
        protected new EddlBlobVariableViewModelBase Base_ { get { return (EddlBlobVariableViewModelBase)this; } }
        /// <summary>
        /// Starts as an empty string so bindings never see null before the first upload.
        /// </summary>
        protected string displayValue = "";
        /// <summary>
        /// Display value of blob data, it shows in text box.
        /// </summary>
        public new string DisplayValue
        {
            get
            {
                return displayValue;
            }
            set
            {
                displayValue = value;
            }
        }
        /// <summary>
        /// Defines initialized data of DisplayValue.
        /// </summary>
        public string BlobDataTemplate
        {
            get { return Resources.STR_BLOB_DATA_TEMPLATE; }
        }
        /// <summary>
        /// When some error occurs, it shows some error message.
        /// </summary>
        public new string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            protected set
            {
                errorMessage = value;
                // Raises "BlobErrorMessage" rather than "ErrorMessage", so a view bound to
                // ErrorMessage is not notified by this setter.
                OnPropertyChanged("BlobErrorMessage");
            }
        }

        /// <summary>
        /// Indicates total blob size (line count).
        /// </summary>
        protected uint TotalSize { get; set; }
        /// <summary>
        /// Indicates number of "Undefined" line at bottom of data.
        /// </summary>
        protected uint UndefinedSize { get; set; }

        /// <summary>
        /// Defaults to one row; Upload uses the larger of this and Misc.ROW_COUNT as the row count.
        /// </summary>
        protected uint blobRowCount = 1U;
        /// <summary>
        /// The number of rows defined by blob.
        /// If insufficient, it complements the Undefined string.
        /// </summary>
        protected uint BlobRowCount
        {
            set
            {
                blobRowCount = value;
            }    
        }
        
        public EddlBlobVariableViewModelBase()
            : base()
        {
        }

        /// <summary>
        /// Create object of EDDL variable view model for blob data.
        /// </summary>
        /// <param name="_item"> base information of the item</param>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            return new EddlBlobVariableViewModelBase()
            {
                BaseItem = _item
            };
        }

        /// <summary>
        /// The function to decide wheteher empty.
        /// If data size is 0, returns since it is no data.
        /// </summary>
        /// <param name="bytes"> target converted bytes data.</param>
        /// <returns>if byte data is null OR 0, return true; else return false</returns>
        public static bool IsDataEmpty(byte[] bytes)
        {
            // Treats null and a zero-length array the same, so callers need only this one test for
            // "no data".
            return (bytes == null || bytes.Length == 0);
        }

        /// <summary>
        /// The function to split buffer in string.
        /// If \r\n found, it makes new line with string.
        /// </summary>
        /// <param name="buffer"> source target buffer </param>
        /// <returns></returns>
        public static string SplitBufferField(string buffer)
        {
            // Splits on '\n' alone; a preceding '\r' stays at the end of each piece, so "a\r\nb"
            // rejoins as "a\r\r\nb".
            char[] split_lf = { '\n' };
            string result = "";
            // RemoveEmptyEntries drops blank lines, so "a\n\nb" becomes "a\r\nb" and a trailing
            // newline is lost.
            string[] str = buffer.Split(split_lf, StringSplitOptions.RemoveEmptyEntries);
            for (int ii = 0; ii < str.Length; ii++)
            {
                // The separator goes only between pieces, so a single line gets no "\r\n" and an
                // empty input returns "".
                if (0 < ii)
                {
                    result += "\r\n";
                }
                result += str[ii];
            }
            return result;
        }

        /// <summary>
        /// Mark as creating array of undefined string.
        /// </summary>
        /// <param name="just"> current size*28 of displayvalue </param>
        /// <param name="required"> required size for display </param>
        /// <returns></returns>
        public string MakeBuffer(int just, int required)
        {
            // Returns an empty string when just is not below required, so no undefined marker is
            // added.
            StringBuilder tmp = new StringBuilder();
            // Complements the area below the data
            if (just < required)
            {
                // Adds one line break per missing unit. For example, just 10 and required 13 give
                // three breaks followed by the undefined text.
                for (int ii = just; ii < required; ii++)
                {
                    tmp.Append(Environment.NewLine);
                }
                tmp.Append(Resources.STR_BLOB_UNDEFINED);
            }
            return tmp.ToString();
        }

        /// <summary>
        /// Mark as checking point to update.
        /// </summary>
        /// <param name="input"></param>
        public override void CheckValidation(string input)
        {
        }

        /// <summary>
        /// Mark as initialization of EDDL view model from base_ class definition.
        /// </summary>
        /// <param name="mainFrame"></param>
        /// <param name="_view"></param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
        }

        /// <summary>
        /// Mark as uploading binary data.
        /// This data conducts communication with EDD.
        /// </summary>
        /// <returns></returns>
        public override bool Upload(bool all_parameter = true)
        {
            // The cast throws InvalidCastException if BaseItem is not an IVariableBINARY, and it
            // runs before the null check below.
            IVariableBINARY _item = (IVariableBINARY)Base_.BaseItem;
            if (_item == null)
            {
                throw new ArgumentNullException("_item is null");
            }
            // A null ItemValue counts as a failed read: the error text is set, the progress
            // indicator is hidden and false is returned.
            if (ItemValue == null)
            {
                // if return data is null, it means "Undefined".
                ErrorMessage = Resources.STR_BLOB_GET_ERROR;
                RunningUpload = Visibility.Hidden;
                return false;
            }

            string buffer = null;
            if (ItemValue != null)
            {
                foreach (var data in ItemValue)
                {
                    // Stops at the first NUL byte, so padding after the text is not shown.
                    if (data == '\0') break;
                    // Each byte is appended as one char, which maps byte values straight to code
                    // points below 256.
                    buffer += (char)data;
                }
            }
            // buffer stays null when the first byte is NUL or ItemValue is empty, which gives an
            // empty orgValue.
            if (string.IsNullOrEmpty(buffer)) orgValue = "";
            else orgValue = SplitBufferField(buffer);

            TotalSize = _item.persistent.size;
            // The second argument counts rows times four times Misc.MSG_COLUMN_COUNT. With 5 rows
            // and 28 columns, that is 5 * 112 = 560.
            DisplayValue = MakeBuffer(orgValue.Length, ((blobRowCount > Misc.ROW_COUNT) ? (int)blobRowCount : (int)Misc.ROW_COUNT) * (Misc.MSG_COLUMN_COUNT * 4));

            // Uses Misc.ROW_COUNT even when blobRowCount is larger, and strips Environment.NewLine
            // before counting. If the text is longer than the capacity, the uint subtraction wraps
            // around.
            UndefinedSize = (uint)(Misc.ROW_COUNT * (Misc.MSG_COLUMN_COUNT * 4)) - (uint)orgValue.Replace(Environment.NewLine, "").Length;

            // Overwrites the padded buffer assigned above, so only the trimmed device text is
            // shown.
            DisplayValue = orgValue;

            return true;
        }

        /// <summary>
        /// Mark as downloading data.
        /// Binary download is done by HostFrame, so do not conduct comunication directly.
        /// </summary>
        /// <returns></returns>
        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// this function is for making key and value pair.
        /// </summary>
        public override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                return base.DownloadItem;
            }
        }

        /// <summary>
        /// Dispose EDDL view object.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Mark as comparing data between written date and already existed data.
        /// 
        /// If text data is updated, the result will be "Modified"
        /// Otherwise, "None"
        /// </summary>
        /// <param name="input"> string data of user edit box</param>
        /// <returns></returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Mark as checking data size with input byte data.
        /// Always true.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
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
}
