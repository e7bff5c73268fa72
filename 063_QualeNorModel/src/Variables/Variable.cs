/*
 * Base model for one device parameter value, holding a ParameterInfo descriptor and a typed local
 * value kept by each subclass. Read calls CommInterface.CommExReadFF and hands the bytes to
 * OnReadResponse, which converts them to the local value and then to display text; Write sends the
 * bytes from CreateWriteRequest through CommExWriteFF. User edits go the other way: setting
 * DisplayValue parses the text into the local value through ConvertToLocalValue(string), then sets
 * InvalidValue and Modified by comparing against DisplayInitValue, the text recorded at the last
 * read or reset. NumericalVariable adds optional range checks, and the concrete types here cover
 * strings, 16-bit unsigned integers, packed date-times, floats and bit strings. Communication
 * failures raise VariableCommException, and bad response data raises VariableInvalidDataException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WPF.MVVM.Componets;

namespace QualeNor.Model.Variables
{
    /// <summary>
    /// 变量
    /// </summary>
    public abstract class Variable : ObservableObject
    {
        /// <summary>
        /// The subclass's local value as an object, for callers that need the number or text rather
        /// than its display form.
        /// </summary>
        public abstract object Value { get; }

        /// <summary>
        /// 将本地值转成显示值的过程
        /// </summary>
        /// <returns></returns>
        protected abstract String ConvertToDisplayValue();

        /// <summary>
        /// 将本地值转成写入请求的过程
        /// </summary>
        /// <returns></returns>
        public abstract byte[] CreateWriteRequest();

        /// <summary>
        /// 将读取请求转成本地值的过程
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        protected abstract bool ConvertToLocalValue(byte[] byteArray);

        /// <summary>
        /// 将显示值转成本地值的过程
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected abstract bool ConvertToLocalValue(String value);

        /// <summary>
        /// 构建variable的ParameterInfo信息
        /// </summary>
        public virtual ParameterInfo ParameterInfo { get; set; }

        /// <summary>
        /// 参数名
        /// </summary>
        public String Name
        {
            // These descriptor accessors read ParameterInfo on every access and return a neutral
            // default, such as an empty string or a size of zero, when there is no descriptor.
            get
            {
                if (ParameterInfo == null)
                    return "";
                else
                    return ParameterInfo.Name;
            }
        }

        /// <summary>
        /// 模块标识(即Block Tag)
        /// </summary>
        public String BlockTag
        {
            get
            {
                if (ParameterInfo == null)
                    return "";
                else
                    return ParameterInfo.BlockTag;
            }
        }

        /// <summary>
        /// 参数名标识(即Parameter)
        /// </summary>
        public String ParameterName
        {
            get
            {
                if (ParameterInfo == null)
                    return "";
                else
                    return ParameterInfo.Parameter;
            }
        }

        public String SubParameterName
        {
            get
            {
                if (ParameterInfo == null)
                    return "";
                else
                    return ParameterInfo.SubParameter;
            }
        }

        /// <summary>
        /// 参数所占字节大小
        /// </summary>
        public virtual int BytesSize
        {
            get
            {
                // With no descriptor the size is 0, so the string and bit-string converters work
                // on zero bytes.
                if (ParameterInfo == null)
                    return 0;
                else
                    return ParameterInfo.ValueBytesSize;
            }
        }

        /// <summary>
        /// 是否反转字节序
        /// </summary>
        public virtual bool BytesReverse
        {
            get
            {
                // False means the integer types read and write the most significant byte first.
                if (ParameterInfo == null)
                    return false;
                else
                    return ParameterInfo.BytesReverse;
            }
        }

        /// <summary>
        /// 参数类型
        /// </summary>
        public TValueType Type
        {
            get
            {
                if (ParameterInfo == null)
                    return TValueType.VALTYPE_OBJECT;
                else
                    return ParameterInfo.ValueType;
            }
        }

        /// <summary>
        /// 显示格式
        /// </summary>
        public String DisplayFormat
        {
            get
            {
                if (ParameterInfo == null)
                    return "";
                else
                    return ParameterInfo.DisplayFormat;
            }
        }

        /// <summary>
        /// 是否只读属性
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                // A parameter is writable only if its Access flags include WRITE; a variable
                // without a descriptor counts as read-only.
                if (ParameterInfo == null)
                    return true;
                else
                    return (ParameterInfo.Access & ParameterAccessibility.WRITE) == 0;
            }
        }

        /// <summary>
        /// 枚举值信息
        /// </summary>
        public virtual List<EnumInfo> EnumList
        {
            get
            {
                if (ParameterInfo == null)
                    return null;
                else
                    return ParameterInfo.EnumList;
            }
        }

        /// <summary>
        /// 其他属性
        /// </summary>
        public ParameterAttr ParameterAttr
        {
            get
            {
                // Without a descriptor the attribute falls back to Static.
                if (ParameterInfo == null)
                    return ParameterAttr.Static;
                else
                    return ParameterInfo.ParameterAttr;
            }
        }

        private bool isConstant = false;
        /// <summary>
        /// 是否常量，对于常量，除初始化外，不会再更新值（ 比如设备型号等）
        /// </summary>
        public bool IsConstant
        {
            // For constants, Read and Write return true at once, and the DisplayValue getter
            // rebuilds the text from the local value on every access.
            get { return isConstant; }
            set
            {
                isConstant = value;
                this.RaisePropertyChanged("IsConstant");
            }
        }

        private bool modified = false;
        public virtual bool Modified
        {
            get { return modified; }
            set
            {
                // The change event is raised on every set, even when the value stays the same, so
                // bound views refresh each time.
                modified = value;
                this.RaisePropertyChanged("Modified");
            }
        }

        private bool invalidValue = false;
        /// <summary>
        /// 无效值
        /// </summary>
        public bool InvalidValue
        {
            get { return invalidValue; }
            set
            {
                invalidValue = value;
                this.RaisePropertyChanged("InvalidValue");
            }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public Variable Unit { get; set; }

        /// <summary>
        /// Label标签
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 格式化参数符号
        /// </summary>
        /// <param name="blocktag"></param>
        /// <param name="parameter"></param>
        /// <param name="subParameter"></param>
        /// <returns></returns>
        public static String FormatParamSymbol(string blocktag, string parameter, string subParameter)
        {
            // A missing subparameter drops the third part: ("BLOCK", "PARAM", null) gives
            // "BLOCK.PARAM", and ("BLOCK", "PARAM", "SUB") gives "BLOCK.PARAM.SUB".
            if (string.IsNullOrEmpty(subParameter))
                return string.Format("{0}.{1}", blocktag, parameter);
            else
                return string.Format("{0}.{1}.{2}", blocktag, parameter, subParameter);
        }

        public virtual bool Read()
        {
            if (IsConstant)
                return true;
            // The receive buffer is a fixed 100 bytes, and its capacity goes in a one-element
            // array passed by reference; the subclass parsers take what they need from the start
            // of the buffer.
            byte[] recvBuff = new byte[100];
            Int16[] recvBuffLen = new Int16[1] { 100 };
            string symbol = FormatParamSymbol(BlockTag, ParameterName, SubParameterName);
            int ret = CommInterface.CommExReadFF(BlockTag, ParameterName, string.IsNullOrEmpty(SubParameterName) ? "" : SubParameterName, ref recvBuff, ref recvBuffLen);
            // A negative return code means the transfer failed; the message names the parameter in
            // BLOCK.PARAM.SUB form.
            if (ret < 0)
            {
                throw new VariableCommException(
                    String.Format(Resource.Strings.Error_FailedToReadParameter, symbol));
            }

            // A parse failure becomes an exception as well, so callers see either true or an
            // exception, never false.
            if (!OnReadResponse(recvBuff))
            {
                throw new VariableInvalidDataException(
                    String.Format(Resource.Strings.Error_FailedToParseReadResponse, symbol));
            }

            return true;
        }

        public virtual bool Write()
        {
            if (IsConstant)
                return true;
            byte[] request = CreateWriteRequest();
            // A null request is the only case where Write returns false without throwing.
            if (request == null)
                return false;
            // The length is narrowed to Int16, so a request must stay within 32767 bytes.
            Int16 recvBufLen = (Int16)(request.Count());
            int ret = CommInterface.CommExWriteFF(BlockTag,
                ParameterName, string.IsNullOrEmpty(SubParameterName) ? "" : SubParameterName,
                request, recvBufLen);
            if (ret < 0)
            {
                throw new VariableCommException(
                    String.Format(Resource.Strings.Error_FailedToWriteParameter,
                    FormatParamSymbol(BlockTag, ParameterName, SubParameterName)));
            }
            return true;
        }

        /// <summary>
        /// "----" is the placeholder shown before the first read and after a reset to default.
        /// </summary>
        private String displayValue = "----";
        /// <summary>
        /// 显示值
        /// </summary>
        public virtual String DisplayValue
        {
            get
            {
                // For constants the text is rebuilt from the local value on every get, so a
                // constant's display follows the parsed value rather than the stored text.
                if (IsConstant)
                    displayValue = ConvertToDisplayValue();
                return displayValue;
            }
            set
            {
                // The field is written before OnDisplayValueModified runs, because CheckModified
                // compares this new text against displayInitValue.
                displayValue = value;
                OnDisplayValueModified(value);
                this.RaisePropertyChanged("DisplayValue");
            }
        }

        private string displayInitValue = "----";
        /// <summary>
        /// 初始显示值
        /// </summary>
        public string DisplayInitValue
        {
            get { return displayInitValue; }
            set
            {
                displayInitValue = value;
                this.RaisePropertyChanged("DisplayInitValue");
            }
        }

        public virtual bool OnReadResponse(byte[] response)
        {
            if (ConvertToLocalValue(response))
            {
                // The field is assigned directly rather than through the DisplayValue setter, so a
                // device read never goes through the user-edit parsing; the property change is
                // raised by hand below.
                displayValue = ConvertToDisplayValue();
                Modified = false;
                InvalidValue = false;
                // The freshly read text becomes the baseline for CheckModified, so later edits are
                // measured against the device value.
                SetDisplayInitValue();
                this.RaisePropertyChanged("DisplayValue");
                return true;
            }
            else
                return false;
        }
        
        /// <summary>
        /// A successful parse clears InvalidValue and lets CheckModified decide Modified; a failed
        /// parse marks the variable both invalid and modified, so a bad entry still counts as a
        /// pending change.
        /// </summary>
        protected void OnDisplayValueModified(String value)
        {
            if (ConvertToLocalValue(value))
            {
                InvalidValue = false;
                Modified = CheckModified();
            }
            else
            {
                InvalidValue = true;
                Modified = true;
            }
        }

        protected virtual bool CheckModified()
        {
            // This is a plain string comparison: with a baseline of "12", typing "12" leaves
            // Modified false, but typing "12.0" sets it even though the parsed number is the same.
            if (displayInitValue != displayValue)
                return true;
            else
                return false;
        }

        protected virtual void SetDisplayInitValue()
        {
            // Goes through the DisplayValue getter, so a constant's baseline is rebuilt from its
            // local value.
            DisplayInitValue = DisplayValue;
        }
        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="toDefaultValue">是否重置为默认值</param>
        public virtual void ResetVariable(bool toDefaultValue)
        {
            // With toDefaultValue or an invalid entry the text returns to "----"; otherwise the
            // current text, edited or not, becomes the new baseline, so pending edits stop
            // counting as modified. The local value is not touched.
            if (toDefaultValue || InvalidValue)
                displayValue = "----";
            SetDisplayInitValue();
            InvalidValue = false;
            Modified = false;
            this.RaisePropertyChanged("DisplayValue");
            this.RaisePropertyChanged("DisplayInitValue");
        }
    }

    /// <summary>
    /// 表示字符串变量
    /// </summary>
    public class VariableVisibleString : Variable
    {
        String localValue;

        public override object Value
        {
            get { return localValue; }
        }

        /// <summary>
        /// Null becomes an empty string; text longer than BytesSize is still stored, but the call
        /// returns false.
        /// </summary>
        protected override bool ConvertToLocalValue(string value)
        {
            localValue = value != null ? value.ToString() : "";
            if (localValue.Length > BytesSize)
                return false;
            return true;
        }

        protected override String ConvertToDisplayValue()
        {
            if (localValue == null)
                return "";
            // Leading and trailing whitespace is trimmed for display only; localValue keeps it.
            return localValue.Trim();
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < BytesSize)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            String value = "";
            String ch = "";
            for (int i = 0; i < BytesSize; i++)
            {
                // A zero byte ends the string early: with BytesSize 4, the bytes 'k', 'b', 0, 'x'
                // read as "kb".
                if (byteArray[i] == 0) break;
                ch = Encoding.ASCII.GetString(byteArray, i, 1);
                value += ch;
            }
            localValue = value;
            return true;
        }

        public override byte[] CreateWriteRequest()
        {
            // The request is exactly BytesSize bytes: shorter text is padded with zeros and longer
            // text is cut, so "abc" with BytesSize 5 gives 61 62 63 00 00.
            byte[] array = Encoding.ASCII.GetBytes(localValue);
            List<byte> lst = new List<byte>();
            for (int i = 0; i < BytesSize; i++)
            {
                if (array.Length > i)
                    lst.Add(array[i]);
                else
                    lst.Add((byte)0);
            }
            return lst.ToArray();
        }
    }

    /// <summary>
    /// 数值变量
    /// </summary>
    public abstract class NumericalVariable<T> : Variable where T : IComparable<T>
    {
        /// <summary>
        /// 数值范围
        /// 如果数值范围不存在，则不进行范围检查
        /// </summary>
        public virtual List<ValueRange<T>> Ranges { get; set; }

        /// <summary>
        /// 检查值是否在范围之内
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public virtual bool CheckValueRange(T val)
        {
            // No ranges means no limits; otherwise the ranges act as a union, so with [0,10] and
            // [20,30] the value 25 passes and 15 fails.
            if (Ranges == null || Ranges.Count <= 0)
                return true;

            bool ret = false;
            foreach (ValueRange<T> range in Ranges)
            {
                ret = range.IsValueInRange(val);
                if (ret) break;
            };
            return ret;
        }
    }

    /// <summary>
    /// 表示unsigned int变量
    /// </summary>
    public class VariableUInt16 : NumericalVariable<UInt16>
    {
        UInt16 localValue;

        public override object Value
        {
            get { return localValue; }
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < BytesSize)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            // BytesReverse puts the least significant byte first: bytes 01 02 read as 513 when
            // reversed and 258 otherwise.
            if (BytesReverse)
            {
                localValue = (UInt16)((byteArray[1] << 8) + byteArray[0]);
            }
            else
            {
                localValue = (UInt16)((byteArray[0] << 8) + byteArray[1]);
            }
            return true;
        }

        public override byte[] CreateWriteRequest()
        {
            byte[] array = new byte[2];
            if (BytesReverse)
            {
                array[1] = (byte)(localValue >> 8);
                array[0] = (byte)(localValue & 0xFF);
            }
            else
            {
                array[0] = (byte)(localValue >> 8);
                array[1] = (byte)(localValue & 0xFF);
            }
            return array;
        }

        protected override String ConvertToDisplayValue()
        {
            return localValue.ToString();
        }

        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                // Null text throws on ToString and, like a parse or overflow error, is caught and
                // reported as false; localValue is assigned before the range check, so it keeps an
                // out-of-range number.
                localValue = Convert.ToUInt16(value.ToString());
                return this.CheckValueRange(localValue);
            }
            catch
            {

            }
            return false;
        }
    }
    /// <summary>
    /// 表示日期和时间
    /// </summary>
    public class VairableDateTime : Variable
    {
        public UInt64 localValue;
        public override object Value
        {
            get { return localValue; }
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < 7)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            // Byte 0 is least significant and byte 6 most, so the seven bytes pack into the low 56
            // bits of localValue.
            localValue = (UInt64)byteArray[6] << 48;
            localValue += (UInt64)byteArray[5] << 40;
            localValue += (UInt64)byteArray[4] << 32;
            localValue += (UInt64)byteArray[3] << 24;
            localValue += (UInt64)byteArray[2] << 16;
            localValue += (UInt64)byteArray[1] << 8;
            localValue += (UInt64)byteArray[0];
            return true;
        }

        public override byte[] CreateWriteRequest()
        {
            // At least seven bytes are sent; any bytes after the seventh, up to BytesSize, stay
            // zero.
            byte[] array = new byte[BytesSize < 7 ? 7 : BytesSize];
            array[6] = (byte)((localValue & (UInt64)0x00FF000000000000) >> 48);
            array[5] = (byte)((localValue & (UInt64)0xFF0000000000) >> 40);
            array[4] = (byte)((localValue & (UInt64)0xFF00000000) >> 32);
            array[3] = (byte)((localValue & (UInt64)0xFF000000) >> 24);
            array[2] = (byte)((localValue & (UInt64)0xFF0000) >> 16);
            array[1] = (byte)((localValue & (UInt64)0xFF00) >> 8);
            array[0] = (byte)((localValue & (UInt64)0xFF));
            return array;
        }

        protected override String ConvertToDisplayValue()
        {
            // A zero value shows as empty text rather than a date.
            if (localValue == 0)
                return String.Empty;
            // The year is byte 6 added to 2000, the month is the low six bits of byte 5, the day
            // is the low five bits of byte 4, the hour is the low five bits of byte 3, and the
            // minute is the low six bits of byte 2.
            UInt64 year = (localValue & 0x00FF000000000000) >> 48;
            UInt64 month = (localValue & 0x00003F0000000000) >> 40;
            UInt64 day = (localValue & 0x0000001F00000000) >> 32;
            UInt64 hour = (localValue & 0x000000001F000000) >> 24;
            UInt64 minute = (localValue & 0x00000000003F0000) >> 16;
            // Bytes 0 and 1 form a milliseconds count with byte 0 as the high byte: bytes 75 30
            // give 30000, which is 30 seconds and 0 ms.
            UInt64 second = (((localValue & 0xFF) << 8) + ((localValue & 0xFF00) >> 8)) / 1000;
            UInt64 millisecond = (((localValue & 0xFF) << 8) + ((localValue & 0xFF00) >> 8)) % 1000;
            DateTime time = new DateTime();
            try
            {
                // Hour values 24 to 31 wrap to 0 to 7; a month or day of 0, or any other
                // impossible date, makes the constructor throw, and the illegal-data label is
                // shown.
                time = new DateTime((int)year + 2000, (int)month, (int)(day % 32), (int)(hour % 24), (int)minute, (int)second, (int)millisecond);
            }
            catch (Exception)
            {
                return Resource.Strings.IllegalData_Label;
            }
            if (String.IsNullOrEmpty(DisplayFormat))
            {
                return time.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                return string.Format("{0" + this.DisplayFormat + "}", time);
            }
        }

        protected override bool ConvertToLocalValue(string value)
        {
            // Text input is not supported, so assigning DisplayValue on a date-time variable
            // throws.
            throw new NotSupportedException();
        }

    }

    /// <summary>
    /// 表示浮点数变量
    /// </summary>
    public class VariableFloat : NumericalVariable<float>
    {
        public float localValue;

        public override object Value
        {
            get { return localValue; }
        }

        public override byte[] CreateWriteRequest()
        {
            // The value is always sent big-endian, whatever BytesReverse says: 1.0f goes out as 3F
            // 80 00 00.
            byte[] bufferTemp = BitConverter.GetBytes(localValue);

            byte[] buffer = new byte[4];
            if (BitConverter.IsLittleEndian)
            {
                buffer[0] = bufferTemp[3];
                buffer[1] = bufferTemp[2];
                buffer[2] = bufferTemp[1];
                buffer[3] = bufferTemp[0];
            }
            else
            {
                Array.Copy(bufferTemp, 0, buffer, 0, 4);
            }
            return buffer;
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < BytesSize)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            byte[] bufferTemp = new byte[4];
            // Only the first four bytes are read, most significant first, regardless of
            // BytesReverse.
            Array.Copy(byteArray, 0, bufferTemp, 0, 4);

            if (BitConverter.IsLittleEndian)
                Array.Reverse(bufferTemp);

            localValue = BitConverter.ToSingle(bufferTemp, 0);

            return true;
        }

        protected override String ConvertToDisplayValue()
        {
            String display = String.Empty;

            if (!string.IsNullOrEmpty(this.DisplayFormat))
            {
                // DisplayFormat needs its leading colon, as in ":F2" for two decimal places.
                display = string.Format("{0" + this.DisplayFormat + "}", Value);
            }
            else
            {
                display = QualeNor.Model.DataUtility.Float2String((float)Value);
            }
            return display;
        }

        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                localValue = Convert.ToSingle(value.ToString());
                return this.CheckValueRange(localValue);
            }
            catch
            {

            }
            return false;
        }
    }

    /// <summary>
    /// 表示位字符串，如SDCS Wiring Status
    /// </summary>
    public class VariableBitString : Variable
    {
        UInt64 localValue;
        public override object Value
        {
            get { return localValue; }
        }

        protected override String ConvertToDisplayValue()
        {
            return localValue.ToString();
        }

        public override byte[] CreateWriteRequest()
        {
            // BytesSize must not exceed 8, or Array.Copy has too few source bytes; on a
            // little-endian host the least significant bytes of localValue are taken first.
            byte[] array = new byte[BytesSize];
            byte[] temp = BitConverter.GetBytes(localValue);
            Array.Copy(temp, array, BytesSize);
            return InvertBitString(array);
        }

        public static byte[] InvertBitString(byte[] byteArray)
        {
            List<Byte> list = new List<byte> { };
            if (byteArray != null)
            {
                foreach (Byte array in byteArray)
                {
                    byte var = 0x00;
                    for (int j = 0; j < 8; j++)
                    {
                        // Reverses the bit order inside each byte and keeps the byte order: 0x01
                        // becomes 0x80, and 0x03 becomes 0xC0.
                        var |= (byte)(((array >> (7 - j)) & 1) << j);
                    }
                    list.Add(var);
                }
            }
            return list.ToArray();
        }

        protected override bool ConvertToLocalValue(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Count() < BytesSize)
            {
                throw new VariableInvalidDataException(Resource.Strings.Error_BytesNotEnough);
            }
            byte[] temp = new byte[BytesSize];
            Array.Copy(byteArray, temp, BytesSize);
            temp = InvertBitString(temp);

            List<byte> list = new List<byte>();
            list.AddRange(temp);
            // Padding to eight bytes lets BitConverter read a UInt64 from a shorter bit string; on
            // a little-endian host the first device byte becomes the lowest byte.
            while (list.Count < 8)
            {
                list.Add((byte)0);
            }
            this.localValue = BitConverter.ToUInt64(list.ToArray(), 0);
            return true;
        }

        protected override bool ConvertToLocalValue(string value)
        {
            try
            {
                // Accepts any unsigned 64-bit decimal text, with no range or size check.
                localValue = Convert.ToUInt64(value);
                return true;
            }
            catch
            {

            }
            return false;
        }
    }

    /// <summary>
    /// 表示变量通讯异常
    /// </summary>
    public class VariableCommException : Exception
    {
        /// <summary>
        /// Thrown by Read and Write when the communication call returns a negative code.
        /// </summary>
        public VariableCommException(String message) : base(message)
        {
        }
    }

    /// <summary>
    /// 表示变量数据无效异常
    /// </summary>
    public class VariableInvalidDataException : Exception
    {
        /// <summary>
        /// Thrown when the response bytes are too few for the type, or when a read response cannot
        /// be parsed.
        /// </summary>
        public VariableInvalidDataException(String message) : base(message)
        {
        }
    }
}
