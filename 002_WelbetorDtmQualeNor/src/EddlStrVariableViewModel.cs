using System;
using System.Collections.Generic;

using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.QualeNor
{
	/// <summary>
	/// HART String variable member class
	/// </summary>
	public class EddlStrVariableViewModel : EddlVariableViewModelBase
	{
        protected EddlStrVariableViewModel():base()
        {
        }

        /// <summary>
        /// Creates the eddl string item.
        /// </summary>
        /// <param name="_item"> HART DD variable</param>
        /// <returns>EddlVariableViewModelBase instance</returns>
        public new static Fdt.Dtm.Infrastructure.IEddlBaseItem CreateInstance(Welbetor.Dds.Hart.IItemBaseInformation _item)
        {
            var ins = new EddlStrVariableViewModel();
            ins.BaseItem = _item;
            return ins;
        }

        /// <summary>
        /// Converts the current Upload value byte data to UI data.
        /// </summary>
        /// <param name="all_parameter">if set to <c>true</c> (All data convert), <c>false</c> (not convert)</param>
        /// <returns>
        ///   <c>true</c> Ok, <c>false</c> The data is not exist or given data is incorrect</returns>
        public override bool Upload(bool all_parameter = true)
        {
            if (ItemValue == null)
            {
                // A null value leaves orgValue and the status untouched and still reports success.
                DisplayValue = ""; // lets say empty string is returned
                return true;
            }
            byte[] bytes = ItemValue;

            // The size argument is not used by ConvertBytesToStr; the whole byte array is
            // converted.
            string result = ConvertBytesToStr(ref bytes, 1);
            // Surrounding spaces are removed, so orgValue holds the trimmed text that later
            // comparisons use.
            orgValue = result.Trim();
            DisplayValue = orgValue;
            InputDataStatus = inputDataStates.None;
            RunningUpload = System.Windows.Visibility.Hidden;
            return true;
        }

        /// <summary>
        /// Checks the validation of inputed data.
        /// </summary>
        /// <param name="inputData">
        ///  Inputed data (quoted from the Edit box)
        /// </param>
        public override void CheckValidation(string inputData)
        {
            // This first assignment is overwritten straight away by the comparison result.
            InputDataStatus = inputDataStates.Modified;
            // Compare
            InputDataStatus = CompareData(inputData);
            if (InputDataStatus.Equals(inputDataStates.None))
            {
                return;
            }
            // Size
            InputDataStatus = CheckDataSize(inputData);
            // The message call receives the size-check status, which may be Modified when no error
            // was found.
            CreateErrorMessage(InputDataStatus, inputData);
        }

        /// <summary>
        /// Conversion from Byte to  Simple Data.
        /// </summary>
        /// <param name="bytes">Byte</param>
        /// <param name="byteSize">Size of DisplayValue as byteArray</param>
        /// <returns>String data</returns>
        private string ConvertBytesToStr(ref byte[] bytes, int byteSize)
        {
            var result = "";
            var convbuf = new char[bytes.Length];
            bool zeroFill = false;

            for (int i = 0; i < bytes.Length; i++)
            {
                // The first zero byte ends the text; every byte after it is blanked, even if it is
                // not zero.
                if (bytes[i] == 0x0)
                {
                    zeroFill = true;
                }
                if (zeroFill)
                {
                    convbuf[i] = System.Convert.ToChar(0x0);
                }
                else
                {
                    // Each byte is mapped directly to the character with the same code, so only
                    // single-byte text survives the round trip.
                    convbuf[i] = System.Convert.ToChar(bytes[i]);
                }
            }
            result = new string(convbuf);
            return result.Trim(new char[] { (char)0 });
        }

        /// <summary>
        /// Converts the UI data of string to the byte array per type.
        /// </summary>
        /// <param name="str">String data of UI</param>
        /// <param name="byteSize">Byte size of Data</param>
        /// <returns>Converted UI data of byte array</returns>
        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                switch ((ValueType)Type_size.type)
                {
                    case ValueType.ASCII:
                        return ConvertStrToBytes(str, byteSize);
                    case ValueType.PACKED_ASCII:	// <AZ>In case of capital only
                        // Packed values are upper-cased before conversion, so lower-case input is
                        // stored in capitals.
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
        /// Gets the communication data.
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                var retDic = new Dictionary<string, byte[]>();

                if (this.InputDataStatus == inputDataStates.Modified)
                {
                    var strbyteData = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                    retDic.Add(this.SymName, strbyteData);
                }
                return retDic;
            }
        }

        /// <summary>
		/// Compare with origline data and setting data
		/// </summary>
		/// <param name="input">Setting data</param>
		/// <returns>
		/// return (inputDataStates.None) Same Data
		/// return (inputDataStates.Modified) Different Data
		/// </returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Checks the proper data size.
        /// </summary>
        /// <param name="input">User input data</param>
        /// <returns>
        /// (inputDataStates.Modified)	Data size is correct
        /// (inputDataStates.DataSizeError) Data size is incorrect
        /// </returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            inputDataStates ret = inputDataStates.Modified;
            uint size  = Type_size.size;
            // Size is measured in characters and compared with the item's declared byte size; a
            // string of exactly that size is allowed.
            if (size < input.Length)
            {
                ret = inputDataStates.DataSizeError;
            }
            return ret;
        }


        /// <summary>
        /// Checks the data minmax.
        /// </summary>
        /// <param name="input">User input data</param>
        /// <returns>
        /// 	(inputDataStates.Modified)	Data is min-max
        ///		(inputDataStates.MinMaxError)	Data is min-max error
        /// </returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            return base.CheckDataMinMax(input);
        }

        /// <summary>
        /// Checks the data format.
        /// </summary>
        /// <param name="input">User input data</param>
        /// <returns>
        /// 	(inputDataStates.Modified)	Data is correct
        ///		(inputDataStates.FormatError)	Data is incorrect format
        /// </returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            return base.CheckDataFormat(input);
        }
    }
}
