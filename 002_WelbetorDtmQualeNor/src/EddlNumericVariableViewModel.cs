using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;

using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.QualeNor
{
	/// <summary>
	/// HART Numeric variable member class
	/// </summary>
	public class EddlNumericVariableViewModel : EddlVariableViewModelBase
	{
        /// <summary>
		/// Creates the eddl numeric item.
		/// </summary>
		/// <returns>EddlVariableViewModelBase instance</returns>
        public new static Fdt.Dtm.Infrastructure.IEddlBaseItem CreateInstance(Welbetor.Dds.Hart.IItemBaseInformation _item)
        {
            var ins = new EddlNumericVariableViewModel();
            ins.BaseItem = _item;
            return ins;
        }


        /// <summary>
        /// Check validation of user input data in ui.
        /// </summary>
		/// <param name="inputData">User input data</param>
        public override void CheckValidation(string inputData)
        {
            // Compare
            inputDataStates compareResult = inputDataStates.None;
            // An unchanged value ends validation with status None, so no error message is built
            // and DownloadItem later sends nothing for this item.
            compareResult = CompareData(inputData);
            if (compareResult.Equals(inputDataStates.None))
            {
                InputDataStatus = compareResult;
                return;
            }

            // 数値のチェック
            compareResult = CheckDataIsDigit(inputData);
            if (compareResult.Equals(inputDataStates.NotNumberError))
            {
                InputDataStatus = compareResult;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // MinMax
            compareResult = CheckDataMinMax(inputData);
            if (compareResult.Equals(inputDataStates.MinMaxRangeError))
            {
                InputDataStatus = compareResult;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // Format
            compareResult = CheckDataFormat(inputData.Trim());
            if (compareResult.Equals(inputDataStates.FormatError))
            {
                InputDataStatus = compareResult;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }


            // Only Modified makes DownloadItem include this item, so every check must pass before
            // the value can be written.
            InputDataStatus = inputDataStates.Modified;     // Status: Modified
        }

        /// <summary>
        /// Creates the specified main.
        /// </summary>
        /// <param name="mainFrame">
        /// EDDL command interface
        /// </param>
        /// <param name="_view">Content of EDDL menu</param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame,
            ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
        }

        /// <summary>
        /// Uploads the specified all parameter.
        /// </summary>
        /// <param name="all_parameter">if set to <c>true</c> [all parameter].</param>
        /// <returns>
        ///   <c>true</c> if [is command success] [the specified all parameter]; otherwise, <c>false</c>.
        /// </returns>
        public override bool Upload(bool all_parameter = true)
        {
			var stringBuilder = new StringBuilder();
			var bytes = ItemValue;

			// A null value is shown as empty and still counts as a successful upload; status and
			// the upload indicator are left unchanged on this path.
			if (bytes == null)
			{
				orgValue = "";
				DisplayValue = "";
				return true;
			}
			
			double dValue;
			double fValue;

			//	float	
			if (Type_size.type.Equals(4u))
			{
				// The raw value is multiplied by Misc.scale before display, so the text shown is
				// the scaled value, not the device value.
				fValue = BitConverter.ToSingle(bytes, 0) * Misc.scale;

				// An empty display format falls back to "g", which is stored back into Display so
				// later uploads reuse it.
				if (Display == null || Display.Equals(""))
				{
					Display = "g";
				}

				// The format string is built as '%' plus Display, so Display holds a printf-style
				// format without the percent sign, such as "g" or "8.3f".
				Msvcrt.swprintf(stringBuilder, '%' + Display, fValue);
				orgValue = stringBuilder.ToString();
				DisplayValue = orgValue;
			}

			//	double
			if (Type_size.type.Equals(5u))
			{
				dValue = BitConverter.ToDouble(bytes, 0) * Misc.scale;
				if (Display == null || Display.Equals(""))
				{
					Display = "g";
				}
				Msvcrt.swprintf(stringBuilder, '%' + Display, dValue);
				orgValue = stringBuilder.ToString();
				DisplayValue = orgValue;
			}

			//	int
			if (Type_size.type.Equals(2u))
			{
				orgValue = ConvertBytesToInt(ref bytes);
				DisplayValue = orgValue;
			}

			//	uint
			if (Type_size.type.Equals(3u))
			{
				orgValue = ConvertBytesToUint(ref bytes);
				DisplayValue = orgValue;
			}
            // A fresh upload resets the status so the shown value counts as unchanged until the
            // user edits it.
            InputDataStatus = inputDataStates.None;
            RunningUpload = System.Windows.Visibility.Hidden;
			return true;
        }

        /// <summary>
        /// Downloads this instance.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is command success] [the specified all parameter]; otherwise, <c>false</c>.
        /// </returns>
		public override bool Download()
		{
			return base.Download();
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
				// Any conversion failure, including an unknown type, is caught and turned into a
				// null result instead of an exception.
				switch ((ValueType)Type_size.type)
				{
					case ValueType.FLOAT:
						return ConvertFloatToBytes(str, byteSize);
					case ValueType.DOUBLE:
						return ConvertDoubleToBytes(str, byteSize);
					case ValueType.INTEGER:
						return ConvertIntToBytes(str, byteSize);
					case ValueType.UNSIGNED:
						return ConvertUintToBytes(str, byteSize);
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
        /// <returns>General communication class</returns>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                var retDic = new Dictionary<string, byte[]>();

                if (this.InputDataStatus == inputDataStates.Modified)
                {
                    // The text shown in the UI is what gets converted, and the declared item size
                    // is passed as the byte length.
                    var strbyteData = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                    // A failed conversion still adds the symbol to the dictionary, with a null
                    // byte array as its value.
                    retDic.Add(this.SymName, strbyteData);
                }
                return retDic;
            }
        }

        /// <summary>
        /// Compares the Simple data of user input and Current data.
        /// </summary>
		/// <param name="input">User input data</param>
        /// <returns>
        /// (inputDataStates.None) Data is same
        /// (inputDataStates.Modified) Data is different
        /// </returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Checks the size of the data.
        /// </summary>
		/// <param name="input">User input data</param>
        /// <returns>
        /// (inputDataStates.Modified) Data size is ok
        /// (inputDataStates.DataSizeError) Data size is over
        /// </returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }


        /// <summary>
        /// Checks the minimum maximum range of the data.
        /// </summary>
		/// <param name="input">User input data</param>
        /// <returns>
        /// (inputDataStates.Modified) Data is in min-max range
        /// (inputDataStates.MinMaxRangeError) Data is out of min-max range
        /// </returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            inputDataStates status;
            var valueType = (ValueType)Type_size.type;
            // Only the four numeric types are range-checked; any other type passes as Modified.
            if (valueType.Equals(ValueType.INTEGER) || valueType.Equals(ValueType.UNSIGNED)
                || valueType.Equals(ValueType.FLOAT) || valueType.Equals(ValueType.DOUBLE))
            {
                double intValue;
                if (double.TryParse(input, out intValue))
                {
                    // Every listed minimum and maximum must hold, so the tightest bound in each
                    // list decides the result. For example, minimums 0 and 10 reject 5.
                    foreach (double minVal in Misc.min_val)
                    {
                        double value = (double)minVal;
                        if (intValue < value)
                        {
                            status = inputDataStates.MinMaxRangeError;
                            return status;
                        }
                    }
                    foreach (double maxVal in Misc.max_val)
                    {
                        double value = (double)maxVal;
                        if (intValue > value)
                        {
                            status = inputDataStates.MinMaxRangeError;
                            return status;
                        }
                    }
                }
                else
                {
                    // Text that does not parse is reported here as a range error, but
                    // CheckValidation never gets this far, because CheckDataIsDigit has already
                    // rejected it.
                    return inputDataStates.MinMaxRangeError;
                }
            }
            return inputDataStates.Modified;
        }
        /// <summary>
        /// Checks the format of the data.
        /// </summary>
		/// <param name="input">User input data</param>
        /// <returns>
        /// (inputDataStates.Modified) Data is correct
        /// (inputDataStates.FormatError) Data is incorrect format
        /// </returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            // Edit must be set, even if empty, because an empty Edit is replaced with a default
            // below.
            if (Edit == null)
                throw new ArgumentNullException();

            var block = new StringBuilder();
            var valueType = (ValueType)Type_size.type;
            if (valueType.Equals(ValueType.INTEGER) || valueType.Equals(ValueType.UNSIGNED))
            {
                int intResult;
                uint uintResult;
                // Integer types are parsed as a signed int; unsigned text above the int range is
                // parsed as a uint. Text outside both fails as a format error.
                bool parsed = int.TryParse(input, out intResult);
                if (!parsed && valueType.Equals(ValueType.UNSIGNED) && uint.TryParse(input, out uintResult))
                {
                    intResult = unchecked((int)uintResult);
                    parsed = true;
                }
                if (parsed)
                {
                    if (Edit.Equals(string.Empty))
                    {
                        Edit = "d";
                    }
                    // Formatting through the edit pattern and parsing the result back shows
                    // whether that pattern can hold the value; any change counts as a format
                    // error.
                    Msvcrt.swprintf(block, '%' + Edit, intResult);

                    string result = block.ToString();
                    // Leading spaces from a width field are removed before the text is parsed
                    // back.
                    for (int i = 0; i < result.Length; i++)
                    {
                        if (result[i] != ' ')
                        {
                            string tmp = result.Substring(i);
                            result = tmp;
                            break;
                        }
                    }
                    long overFlow = long.Parse(result);
                    if (unchecked((uint)intResult != (uint)overFlow))
                    {
                        return inputDataStates.FormatError;
                    }
                    return inputDataStates.Modified;
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }
            else if (valueType.Equals(ValueType.FLOAT) || valueType.Equals(ValueType.DOUBLE))
            {
                double floatResult;
                if (double.TryParse(input, out floatResult))
                {
                    if (Edit.Equals(string.Empty))
                    {
                        Edit = "f";
                    }
                    Msvcrt.swprintf(block, '%' + Edit, floatResult);
                    
                    string result = block.ToString();
                    for (int i = 0; i < result.Length; i++)
                    {
                        if (result[i] != ' ')
                        {
                            string tmp = result.Substring(i);
                            result = tmp;
                            break;
                        }
                    }
                    double overFlow = double.Parse(result);
                    // The check uses exact equality, so a value with more decimals than the edit
                    // pattern keeps, such as 1.2345 under "%.2f", is rejected.
                    if (floatResult != overFlow) // Precision Issue
                    {
                        return inputDataStates.FormatError;
                    }
                    return inputDataStates.Modified;
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }
            else
            {
                return inputDataStates.Modified;
            }
        }

        /// <summary>
        /// Checks the data date format.
        /// </summary>
        /// <param name="input">User input data</param>
        /// <returns>
        /// 	(inputDataStates.Modified)	Data is correct
        ///		(inputDataStates.FormatError)	Data is incorrect format
        /// </returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Checks the data is digit.
        /// </summary>
        /// <param name="input">User input data</param>
        /// <returns>
        /// 	(inputDataStates.Modified)	Data is digit
        ///		(inputDataStates.NotNumberError)	Data is not digit
        /// </returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            // Non-numeric types always pass this check.
            inputDataStates ret = inputDataStates.Modified;
            var valueType = (ValueType)Type_size.type;
            if (valueType.Equals(ValueType.INTEGER) || valueType.Equals(ValueType.UNSIGNED)
               || valueType.Equals(ValueType.FLOAT) || valueType.Equals(ValueType.DOUBLE))
            {
                double intValue;
                bool check = double.TryParse(input, out intValue);
                if (!check)
                {
                    ret = inputDataStates.NotNumberError;
                }
            }
            return ret;
        }
	}
}
