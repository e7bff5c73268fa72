/*
 * Presents a numeric EDDL variable (FLOAT, DOUBLE, INTEGER or UNSIGNED) for viewing and editing.
 * Upload turns the raw ItemValue bytes into text according to Type_size.type, using the display
 * format through a printf-style call and, for the floating types, the Misc.scale factor.
 * CheckValidation runs the entered text through a chain of checks that stops at the first failure
 * and leaves its result in InputDataStatus. DownloadItem turns DisplayValue back into bytes only
 * when the item is writable and that status is Modified. All of these read the inherited
 * Type_size, Display, Edit, Misc and Handling state.
 */
using System;
using System.Linq;

using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;

using System.Windows;
using System.Windows.Controls;

using System.Text;

using System.Collections.Generic;
using Welbetor.Dtm.EddlViewControl.Properties;


namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlNumericVariableViewModel : EddlVariableViewModelBase
    {
        /// <summary>
        /// static create function
        /// </summary>
        /// <param name="_item"></param>
        /// <returns></returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            // BaseItem is set through the object initializer, right after the parameterless
            // constructor runs.
            return new EddlNumericVariableViewModel()
            {
                BaseItem = _item
            };
        }

        /// <summary>
        /// Check whether target data valid or not.
        /// </summary>
        /// <param name="inputData">target data to check</param>
        public override void CheckValidation(string inputData)
        {
            inputDataStates _inputDataStatus = inputDataStates.None;

            // The comparison comes first, so text equal to the uploaded value ends as None with no
            // error message and skips every later check.
            _inputDataStatus = CompareData(inputData);
            if (_inputDataStatus.Equals(inputDataStates.None))
            {
                InputDataStatus = _inputDataStatus;
                return;
            }

            // Example: "abc" stops here with NotNumberError. Because this check runs first,
            // CheckDataMinMax never sees text that double.TryParse cannot read.
            _inputDataStatus = CheckDataIsDigit(inputData);
            if (_inputDataStatus.Equals(inputDataStates.NotNumberError))
            {
                InputDataStatus = _inputDataStatus;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // The range check uses the raw input, while the format check below uses the trimmed
            // text.
            _inputDataStatus = CheckDataMinMax(inputData);
            if (_inputDataStatus.Equals(inputDataStates.MinMaxRangeError))
            {
                InputDataStatus = _inputDataStatus;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // Example for INTEGER: "1e3" passes the two checks above because double.TryParse
            // accepts an exponent, but int.TryParse fails in CheckDataFormat, so it ends here as
            // FormatError.
            _inputDataStatus = CheckDataFormat(inputData.Trim());
            if (_inputDataStatus.Equals(inputDataStates.FormatError))
            {
                InputDataStatus = _inputDataStatus;
                CreateErrorMessage(InputDataStatus, inputData);
                return;
            }

            // Only text that passed every check reaches Modified, which DownloadItem needs before
            // it sends anything.
            InputDataStatus = inputDataStates.Modified;
        }

        /// <summary>
        /// Create variable data.
        /// </summary>
        /// <param name="mainFrame">communication function of main frame</param>
        /// <param name="_view">view port</param>
        public override void Create(ref IWpfEddlCommunicateFunction mainFrame, ref ContentControl _view)
        {
            base.Create(ref mainFrame, ref _view);
        }

        /// <summary>
        /// Upload value data from target device.
        /// </summary>
        /// <returns></returns>
        public override bool Upload(bool all_parameter = true)
        {
            StringBuilder buffer = new StringBuilder();

            if (ItemValue == null)
            {
                // With no value read, this returns true with empty text, and InputDataStatus and
                // RunningUpload are left as they were because the lines at the end are not
                // reached.
                orgValue = "";
                DisplayValue = "";
                return true;
            }

            byte[] read_val = ItemValue;
            double f_buf;
            double d_buf;
            switch ((Welbetor.Dds.Hart.ValueType)Type_size.type)
            {
                case Welbetor.Dds.Hart.ValueType.FLOAT:
                    // BitConverter reads the first four bytes in machine byte order, and the
                    // result is multiplied by the scale. Example: the bytes of 2.5f with scale 10
                    // give 25, which "%g" prints as "25".
                    f_buf = BitConverter.ToSingle(read_val, 0) * Misc.scale;
                    if (Display == null || Display.Equals(""))
                    {
                        // An empty display format falls back to "g" and is stored back into
                        // Display, so later uploads reuse it.
                        Display = "g";
                    }
                    // A char plus a string makes a string, so this builds a format such as "%g".
                    Msvcrt.swprintf(buffer, '%' + Display, f_buf);
                    orgValue = buffer.ToString();
                    DisplayValue = orgValue;
                    break;
                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                    // Same as FLOAT, but eight bytes are read as a double.
                    d_buf = BitConverter.ToDouble(read_val, 0) * Misc.scale;
                    if (Display == null || Display.Equals(""))
                    {
                        Display = "g";
                    }
                    Msvcrt.swprintf(buffer, '%' + Display, d_buf);
                    orgValue = buffer.ToString();
                    DisplayValue = orgValue;
                    break;
                case Welbetor.Dds.Hart.ValueType.INTEGER:
                    orgValue = ConvertBytesToInt(ref read_val);
                    DisplayValue = orgValue;
                    break;
                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                    orgValue = ConvertBytesToUint(ref read_val);
                    DisplayValue = orgValue;
                    break;
                // Any other type leaves orgValue and DisplayValue untouched, yet still resets the
                // status below.
                default:
                    break;
            }

            // None marks the shown text as matching the device, so DownloadItem returns nothing
            // until the user enters a new value that passes validation.
            InputDataStatus = inputDataStates.None;
            RunningUpload = Visibility.Hidden;
            return true;
        }

        /// <summary>
        /// Download data down to target device.
        /// </summary>
        /// <returns></returns>
        public override bool Download()
        {
            return base.Download();
        }

        /// <summary>
        /// this function is for making key and value pair.
        /// </summary>
        public sealed override Dictionary<string, byte[]> DownloadItem
        {
            get
            {
                Dictionary<string, byte[]> _result = new Dictionary<string, byte[]>();

                // Both conditions are needed: the WRITE bit of the Handling flags, and an entry
                // that passed CheckValidation. Otherwise an empty dictionary is returned.
                if ((Handling & Handling.WRITE) !=0 && InputDataStatus == inputDataStates.Modified)
                {
                    // The value goes under the key SymName. When conversion fails,
                    // StringConverterToByteData gives null, and that null is what gets added.
                    byte[] buffer = StringConverterToByteData(DisplayValue, (int)Type_size.size);
                    _result.Add(SymName, buffer);
                }
                return _result;
            }
        }

        /// <summary>
        /// dispose.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }


        protected byte[] StringConverterToByteData(string str, int byteSize)
        {
            // The null check sits outside the try, so this exception reaches the caller instead of
            // turning into null.
            if (str == null)
            {
                throw new System.ArgumentNullException();
            }
            try
            {
                switch ((Welbetor.Dds.Hart.ValueType)Type_size.type)
                {
                    case Welbetor.Dds.Hart.ValueType.FLOAT:
                        return ConvertFloatToBytes(str, byteSize);
                    case Welbetor.Dds.Hart.ValueType.DOUBLE:
                        return ConvertDoubleToBytes(str, byteSize);
                    case Welbetor.Dds.Hart.ValueType.INTEGER:
                        return ConvertIntToBytes(str, byteSize);
                    case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                        return ConvertUintToBytes(str, byteSize);
                    default:
                        // This throw is inside the try, so an unknown type ends in the catch below
                        // and yields null like any conversion failure.
                        throw new System.NotSupportedException("ValueType is unknown");
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Compares data with the uploaded data.
        /// </summary>
        /// <param name="input">user inputed data</param>
        /// <returns></returns>
        protected override inputDataStates CompareData(string input)
        {
            return base.CompareData(input);
        }

        /// <summary>
        /// Check data size is correct.
        /// </summary>
        /// <param name="input">inputed data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataSize(string input)
        {
            return base.CheckDataSize(input);
        }

        /// <summary>
        /// Check data min and max.
        /// </summary>
        /// <param name="input">inputed data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataMinMax(string input)
        {
            // Only the four numeric types are range-checked; any other type goes straight to
            // Modified.
            if (((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.INTEGER) ||
                ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.UNSIGNED) ||
                ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.FLOAT) ||
                ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.DOUBLE))
            {
                double editValue;
                if (double.TryParse(input, out editValue))
                {
                    // The value must be at least every entry of min_val and at most every entry of
                    // max_val. Example: with min_val {0, 10}, an entry of 5 fails against 10.
                    foreach (double min in Misc.min_val)
                    {
                        double minVal = (double)min;
                        if (editValue < minVal)
                        {
                            return inputDataStates.MinMaxRangeError;
                        }
                    }
                    foreach (double max in Misc.max_val)
                    {
                        double maxVal = (double)max;
                        if (editValue > maxVal)
                        {
                            return inputDataStates.MinMaxRangeError;
                        }
                    }
                }
                else
                {
                    // Text that double.TryParse cannot read counts as out of range here.
                    return inputDataStates.MinMaxRangeError;
                }
            }
            return inputDataStates.Modified;
        }

        /// <summary>
        /// Check input string is in correct format.
        /// </summary>
        /// <param name="input">inputed data</param>
        /// <returns>result</returns>
        protected override inputDataStates CheckDataFormat(string input)
        {
            // Edit must not be null; an empty Edit is allowed and gets a default below.
            if (Edit == null)
            {
                throw new ArgumentNullException();
            }

            StringBuilder _stringbuilder = new StringBuilder();

            // Integer types are checked by a round trip: parse, format with the edit format, parse
            // back, then compare. Example: "300" with "%d" prints "300" and reads back equal, so
            // it is Modified.
            if (((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.INTEGER) ||
            ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.UNSIGNED))
            {
                int inputValue;
                uint uintValue;
                // INTEGER is parsed as int; UNSIGNED input above int.MaxValue is parsed as uint.
                bool parsed = int.TryParse(input, out inputValue);
                if (!parsed
                    && ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.UNSIGNED)
                    && uint.TryParse(input, out uintValue))
                {
                    // The uint is reinterpreted as an int. Example: 4000000000 becomes -294967296,
                    // which "%d" prints as such. Comparing both sides as uint at the end turns
                    // them back into 4000000000, so they match.
                    inputValue = unchecked((int)uintValue);
                    parsed = true;
                }
                if (parsed)
                {
                    if (Edit.Equals(string.Empty))
                    {
                        // The default "d" is stored back into Edit.
                        Edit = "d";
                    }
                    Msvcrt.swprintf(_stringbuilder, '%' + Edit, inputValue);
                    string outputData = _stringbuilder.ToString();
                    // Only leading spaces are dropped. Example: "%3d" of 5 gives "  5", which
                    // becomes "5". A string made only of spaces stays as it is.
                    for (int i = 0; i < outputData.Length; i++)
                    {
                        if (outputData[i].Equals(' '))
                        {
                            continue;
                        }
                        else
                        {
                            string temporary = outputData.Substring(i);
                            outputData = temporary;
                            break;
                        }
                    }
                    // long.Parse throws if the formatted text is not a plain integer, for example
                    // when the edit format adds a sign or a prefix it cannot read.
                    long testValue = long.Parse(outputData);
                    // Only the low 32 bits are compared, which lets the uint reinterpretation
                    // above compare equal.
                    if (unchecked((uint)inputValue != (uint)testValue))
                    {
                        return inputDataStates.FormatError;
                    }
                    else
                    {
                        return inputDataStates.Modified;
                    }
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }

            if (((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.FLOAT) ||
                ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.DOUBLE))
            {
                // Floating types take the same round trip, with "f" as the default format, which
                // prints six decimals. Example: "1.5" prints as "1.500000", reads back as 1.5, and
                // is Modified.
                double inputValue;
                if (double.TryParse(input, out inputValue))
                {
                    if (Edit.Equals(string.Empty))
                    {
                        Edit = "f";
                    }
                    Msvcrt.swprintf(_stringbuilder, '%' + Edit, inputValue);
                    string outputData = _stringbuilder.ToString();
                    for (int i = 0; i < outputData.Length; i++)
                    {
                        if (outputData[i].Equals(' '))
                        {
                            continue;
                        }
                        else
                        {
                            string temporary = outputData.Substring(i);
                            outputData = temporary;
                            break;
                        }
                    }
                    // When the user typed a comma, the printed '.' is turned into ',' so the text
                    // parses back with the same decimal separator the entry used.
                    if (input.Contains(','))
                    {
                        outputData = outputData.Replace('.', ',');
                    }
                    double testValue;
                    if (!double.TryParse(outputData, out testValue))
                    {
                        return inputDataStates.FormatError;
                    }
                    // Exact comparison. Example: with "%.1f", input 2.26 prints as "2.3", which is
                    // not equal, so it is a FormatError; 2.5 prints as "2.5" and passes.
                    if (inputValue != testValue)
                    {
                        return inputDataStates.FormatError;
                    }
                    else
                    {
                        return inputDataStates.Modified;
                    }
                }
                else
                {
                    return inputDataStates.FormatError;
                }
            }
            // Types that are neither integer nor floating are not format-checked.
            return inputDataStates.Modified;
        }

        /// <summary>
        /// Check data is correct date format.
        /// </summary>
        /// <param name="input">inputed data</param>
        /// <returns>result</returns>
        protected override inputDataStates CheckDataDateFormat(string input)
        {
            return base.CheckDataDateFormat(input);
        }

        /// <summary>
        /// Check whether input string is digit or not.
        /// </summary>
        /// <param name="input">inputed data</param>
        /// <returns></returns>
        protected override inputDataStates CheckDataIsDigit(string input)
        {
            inputDataStates _result = inputDataStates.Modified;
            if (((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.INTEGER) ||
            ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.UNSIGNED) ||
                ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.FLOAT) ||
                ((Welbetor.Dds.Hart.ValueType)Type_size.type).Equals(Welbetor.Dds.Hart.ValueType.DOUBLE))
            {
                double _buffer;
                // double.TryParse with its default styles also accepts surrounding whitespace,
                // thousands separators and exponents, so this check only rejects text that is not
                // a number at all.
                bool tryparseResult = double.TryParse(input, out _buffer);
                if (!tryparseResult)
                {
                    _result = inputDataStates.NotNumberError;
                }
            }
            return _result;
        }
    }
}
