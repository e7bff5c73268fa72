/*
 * Models one simulated device parameter: its name, declared value type, byte length, current
 * value, and counters that make reads or writes fail on demand. LoadFromElement builds a parameter
 * from a Parameter XML element, turning the Value text into either a StringValue or a
 * BinaryByteArrayValue of raw bytes according to ValueType. GetElement and GetDatasetElement turn
 * the parameter back into XML text. GetReadData hands out a copy sized to ByteLength, WriteData
 * replaces the value when its kind matches the type, and HitRead/HitWrite count the failure
 * counters down. Each XML step catches its own exception, so one bad attribute leaves only that
 * field at its default.
 */
namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;

    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

    public class SimulatorParameter
    {
        /// <summary>
        /// Failure counters used by HitRead and HitWrite. Zero or a negative value never fails, 1
        /// fails on every call, and n greater than 1 allows n-1 successful calls before failing
        /// from then on.
        /// </summary>
        private int readExceptionHit = 0;
        private int writeExceptionHit = 0;
        /// <summary>
        /// None stores and returns values with no conversion; String keeps a StringValue; every
        /// other type keeps its raw bytes in a BinaryByteArrayValue.
        /// </summary>
        public enum ValueTypes
        {
            None,
            Byte,
            ByteArray,
            Float,
            Uint16,
            Uint32,
            String,
            ASCII,
        }

        /// <summary>
        /// Matched by exact string equality when GetDatasetElement looks for the original
        /// parameter.
        /// </summary>
        public string ID { get; set; }

        public ValueTypes ValueType { get; set; }

        /// <summary>
        /// Sets the length of the byte array returned by GetReadData and the number of bytes
        /// decoded for ASCII text.
        /// </summary>
        public int ByteLength { get; set; }

        public DataValue Value { get; set; }

        public int ReadExceptionHit
        {
            get
            {
                return this.readExceptionHit;
            }

            set
            {
                this.readExceptionHit = value;
            }
        }
        public int WriteExceptionHit
        {
            get
            {
                return this.writeExceptionHit;
            }

            set
            {
                this.writeExceptionHit = value;
            }
        }

        /// <summary>
        /// Returns a new object rather than the stored one. None gives null; String gives a copy of
        /// the text, or an empty StringValue if the stored value is not a StringValue; every other
        /// type gives exactly ByteLength bytes.
        /// </summary>
        public DataValue GetReadData()
        {
            if (this.ValueType == ValueTypes.None)
            {
                return null;
            }
            else if (this.ValueType == ValueTypes.String)
            {
                StringValue strValue = new StringValue();
                StringValue valueInstanc = this.Value as StringValue;
                if (valueInstanc != null)
                {
                    strValue.Value = valueInstanc.Value;
                }

                return strValue;
            }
            else
            {
                BinaryByteArrayValue binaryValue = new BinaryByteArrayValue();
                // Starts zero-filled, so a stored value that is not binary reads back as
                // ByteLength zero bytes.
                binaryValue.Value = new byte[this.ByteLength];

                BinaryByteArrayValue bValue = this.Value as BinaryByteArrayValue;
                if (bValue != null)
                {
                    // Pads or truncates to ByteLength. For example, with ByteLength 4 and stored
                    // bytes {0x12,0x34}, the read returns {0x12,0x34,0x00,0x00}.
                    binaryValue.Value = this.GetBytes(bValue.Value, ByteLength);
                }

                return binaryValue;
            }
        }

        /// <summary>
        /// Copies the first len bytes of srcBytes and fills any position past its end with 0, so
        /// the result is always len long.
        /// </summary>
        private byte[] GetBytes(byte[] srcBytes, int len)
        {
            List<byte> desBytes = new List<byte>();
            for (int i = 0; i < len; i++)
            {
                if (srcBytes.Count() > i)
                {
                    desBytes.Add(srcBytes[i]);
                }
                else
                {
                    desBytes.Add(0);
                }
            }

            return desBytes.ToArray();
        }

        /// <summary>
        /// Returns false and leaves the old value in place when the incoming value's kind does not
        /// match ValueType. None accepts any object as given, including null. Binary types also
        /// need a non-null byte array. The incoming length is not checked against ByteLength;
        /// GetReadData pads or trims it when it is read.
        /// </summary>
        public bool WriteData(DataValue value)
        {
            bool rt = true;
            if (this.ValueType == ValueTypes.None)
            {
                this.Value = value;
            }
            else if (this.ValueType == ValueTypes.String)
            {
                StringValue strValue = value as StringValue;
                if (strValue != null)
                {
                    this.Value = new StringValue(strValue.Value);
                }
                else
                {
                    rt = false;
                }
            }
            else
            {
                BinaryByteArrayValue bValue = value as BinaryByteArrayValue;
                if (bValue != null)
                {
                    byte[] val = bValue.Value;
                    if (val != null)
                    {
                        // Wraps the incoming array in a new value object rather than keeping the
                        // caller's wrapper.
                        this.Value = new BinaryByteArrayValue(val);
                    }
                    else
                    {
                        rt = false;
                    }
                }
                else
                {
                    rt = false;
                }
            }

            return rt;
        }

        /// <summary>
        /// Reads each attribute in its own try, so a missing or bad attribute only leaves that
        /// field at its default: ID null, ValueType None, ByteLength 0, Value null. Value is parsed
        /// after ValueType and ByteLength because the conversion depends on both. For example,
        /// ValueType "uint16" is accepted because the enum parse ignores case, and Value "258"
        /// becomes BitConverter bytes, {0x02,0x01} on a little-endian machine.
        /// </summary>
        public static SimulatorParameter LoadFromElement(XElement elem)
        {
            SimulatorParameter sp = new SimulatorParameter();
            try
            {
                sp.ID = elem.Attribute(SimulatorDefine.Attr_Name).Value;
            }
            catch { }

            try
            {
                sp.ValueType = (ValueTypes)Enum.Parse(typeof(ValueTypes), elem.Attribute(SimulatorDefine.Attr_ValueType).Value, true);
            }
            catch { }

            try
            {
                sp.ByteLength = int.Parse(elem.Attribute(SimulatorDefine.Attr_DataByteLentgh).Value);
            }
            catch { }

            try
            {
                sp.Value = ConvertToDataValue(elem.Attribute(SimulatorDefine.Attr_Value).Value, sp.ValueType, sp.ByteLength);
            }
            catch { }

            try
            {
                // The counters and CommunicationError are assigned only when their attribute is
                // present, so files that lack them leave these at 0, which means no failure.
                if (elem.Attribute(SimulatorDefine.Attr_ReadExceptionHit) != null)
                {
                    sp.ReadExceptionHit = int.Parse(elem.Attribute(SimulatorDefine.Attr_ReadExceptionHit).Value);
                }
            }
            catch { }

            try
            {
                if (elem.Attribute(SimulatorDefine.Attr_WriteExceptionHit) != null)
                {
                    sp.WriteExceptionHit = int.Parse(elem.Attribute(SimulatorDefine.Attr_WriteExceptionHit).Value);
                }
            }
            catch { }

            try
            {
                if (elem.Attribute(SimulatorDefine.Attr_CommunicationError) != null)
                {
                    sp.CommunicationError = int.Parse(elem.Attribute(SimulatorDefine.Attr_CommunicationError).Value);
                }
            }
            catch { }

            return sp;
        }

        /// <summary>
        /// Writes the name, type, length, value text and both counters. XAttribute throws on a null
        /// value, so a null ID, or a None-type parameter whose value text is null, simply leaves
        /// that attribute out.
        /// </summary>
        public XElement GetElement()
        {
            XElement elem = new XElement(SimulatorDefine.Element_Parameter);
            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_Name, this.ID));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_ValueType, this.ValueType.ToString()));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_DataByteLentgh, this.ByteLength.ToString()));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(
                    SimulatorDefine.Attr_Value,
                    ConvertDataValueToString(this.Value, this.ValueType, this.ByteLength)));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_ReadExceptionHit, this.ReadExceptionHit));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_WriteExceptionHit, this.WriteExceptionHit));
            }
            catch { }

            return elem;
        }

        /// <summary>
        /// Writes the current value and, when the list holds a parameter with the same ID, adds
        /// that parameter's type and the current bytes reinterpreted as that type.
        /// OriginalValueType is added before the conversion, so if the conversion throws or gives
        /// null, the element keeps the type but has no OriginalValue. This happens when the current
        /// value is not binary or the original type is String or None. Because these steps share
        /// one try, a failure in the Value conversion skips both original attributes.
        /// </summary>
        public XElement GetDatasetElement(List<SimulatorParameter> orignalParamets)
        {
            XElement elem = new XElement(SimulatorDefine.Element_Parameter);
            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_Name, this.ID));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(SimulatorDefine.Attr_ValueType, this.ValueType.ToString()));
            }
            catch { }

            try
            {
                elem.Add(new XAttribute(
                    SimulatorDefine.Attr_Value,
                    ConvertDataValueToString(this.Value, this.ValueType, this.ByteLength)));

                SimulatorParameter originalParameter = orignalParamets.Find(p => p.ID == this.ID);
                if (originalParameter != null)
                {
                    elem.Add(new XAttribute(SimulatorDefine.Attr_OriginalValueType, originalParameter.ValueType));
                    elem.Add(new XAttribute(
                        SimulatorDefine.Attr_OriginalValue,
                        ConvertFromDataValue(
                        this.Value as BinaryByteArrayValue,
                        originalParameter.ValueType,
                        originalParameter.ByteLength)));
                }
            }
            catch { }

            return elem;
        }

        /// <summary>
        /// Inverse of ConvertToDataValue for save. Byte writes the first byte in decimal, ByteArray
        /// writes upper-case hex, Float uses the invariant culture (bytes of 1.5f give "1.5"),
        /// Uint16 and Uint32 read the first 2 or 4 bytes in machine order, and ASCII decodes at
        /// most len bytes. None gives null. A value of the wrong kind or too short throws, and the
        /// caller catches it.
        /// </summary>
        private string ConvertDataValueToString(DataValue dataValue, ValueTypes type, int len)
        {
            string s = null;
            switch (type)
            {
                case ValueTypes.Byte:
                    byte[] v = (dataValue as BinaryByteArrayValue).Value;
                    s = v[0].ToString();
                    break;
                case ValueTypes.ByteArray:
                    s = ConvertByteArrayToString((dataValue as BinaryByteArrayValue).Value, len);
                    break;
                case ValueTypes.Float:
                    float f = BitConverter.ToSingle((dataValue as BinaryByteArrayValue).Value, 0);
                    s = f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case ValueTypes.Uint16:
                    UInt16 u16 = BitConverter.ToUInt16((dataValue as BinaryByteArrayValue).Value, 0);
                    s = u16.ToString();
                    break;
                case ValueTypes.Uint32:
                    UInt32 u32 = BitConverter.ToUInt32((dataValue as BinaryByteArrayValue).Value, 0);
                    s = u32.ToString();
                    break;
                case ValueTypes.String:
                    s = (dataValue as StringValue).Value;
                    break;
                case ValueTypes.ASCII:
                    s = ConvertByteArrayToACII((dataValue as BinaryByteArrayValue).Value, len);
                    break;
                default:
                    break;
            }

            return s;
        }

        /// <summary>
        /// Parse errors throw to LoadFromElement, which then leaves Value null. For example, Byte
        /// "7" gives {0x07}, ByteArray "0A1B" gives {0x0A,0x1B}, and Float "1.5" is parsed with the
        /// invariant culture. An unknown or None type gives null.
        /// </summary>
        private static DataValue ConvertToDataValue(string value, ValueTypes type, int len)
        {
            DataValue dataValue = null;
            switch (type)
            {
                case ValueTypes.Byte:
                    byte v = byte.Parse(value);
                    dataValue = new BinaryByteArrayValue(new byte[] { v });
                    break;
                case ValueTypes.ByteArray:
                    byte[] bytes = ParseByteArray(value);
                    dataValue = new BinaryByteArrayValue(bytes);
                    break;
                case ValueTypes.Float:
                    float f = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    dataValue = new BinaryByteArrayValue(BitConverter.GetBytes(f));
                    break;
                case ValueTypes.Uint16:
                    UInt16 u16 = UInt16.Parse(value);
                    dataValue = new BinaryByteArrayValue(BitConverter.GetBytes(u16));
                    break;
                case ValueTypes.Uint32:
                    UInt32 u32 = UInt32.Parse(value);
                    dataValue = new BinaryByteArrayValue(BitConverter.GetBytes(u32));
                    break;
                case ValueTypes.String:
                    dataValue = new StringValue(value);
                    break;
                case ValueTypes.ASCII:
                    byte[] acBytes = ParseACIIToByteArray(value, len);
                    dataValue = new BinaryByteArrayValue(acBytes);
                    break;
                default:
                    break;
            }

            return dataValue;
        }

        /// <summary>
        /// Unlike ConvertDataValueToString, this takes lengths from the array itself. The String
        /// and None types fall to the default branch and give null.
        /// </summary>
        private static string ConvertFromDataValue(BinaryByteArrayValue value, ValueTypes type, int len)
        {
            string s = null;
            switch (type)
            {
                case ValueTypes.Byte:
                    s = value.Value[0].ToString();
                    break;
                case ValueTypes.ByteArray:
                    s = ConvertByteArrayToString(value.Value.ToArray(), value.Value.Length);
                    break;
                case ValueTypes.Float:
                    s = (BitConverter.ToSingle(value.Value.ToArray(), 0)).ToString();
                    break;
                case ValueTypes.Uint16:
                    s = BitConverter.ToUInt16(value.Value.ToArray(), 0).ToString();
                    break;
                case ValueTypes.Uint32:
                    s = BitConverter.ToUInt32(value.Value.ToArray(), 0).ToString();
                    break;
                case ValueTypes.ASCII:
                    s = ConvertByteArrayToACII(value.Value.ToArray(), value.Value.Length);
                    break;
                default: // string and else
                    break;
            }

            return s;
        }

        /// <summary>
        /// Encoding.ASCII turns each character outside 0-127 into '?', so the result has one byte
        /// per character.
        /// </summary>
        private static byte[] ParseACIIToByteArray(string value, int bytelen)
        {
            return Encoding.ASCII.GetBytes(value);
        }

        /// <summary>
        /// Bytes above 127 decode as '?'.
        /// </summary>
        private static string ConvertByteArrayToACII(byte[] byteArray, int len)
        {
            // Reads at most len bytes, fewer if the array is shorter.
            return Encoding.ASCII.GetString(byteArray, 0, Math.Min(len, byteArray.Length));
        }

        /// <summary>
        /// Reads two hex digits per byte; a trailing odd character is ignored. For example, "ABC"
        /// gives {0xAB}, and a non-hex pair throws FormatException.
        /// </summary>
        private static byte[] ParseByteArray(string value)
        {
            List<byte> bytes = new List<byte>();
            int max = value.Length;
            for (int i = 0; i < max - 1; i += 2)
            {
                bytes.Add(byte.Parse(value.Substring(i, 2), System.Globalization.NumberStyles.HexNumber));
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Writes every byte of the array as two upper-case hex digits, for example {0x0A,0xFF}
        /// gives "0AFF", which ParseByteArray reads back to the same bytes.
        /// </summary>
        private static string ConvertByteArrayToString(byte[] bytes, int len)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Trace with ReadExceptionHit 3: the first call lowers it to 2 and returns true, the
        /// second lowers it to 1 and returns true, and the third and every later call return false.
        /// </summary>
        public bool HitRead()
        {
            if (this.ReadExceptionHit == 1)
            {
                return false;
            }
            else if (this.ReadExceptionHit > 1)
            {
                --this.ReadExceptionHit;
            }

            return true;
        }

        /// <summary>
        /// Applies the same count-down rule as HitRead to WriteExceptionHit.
        /// </summary>
        public bool HitWrite()
        {
            if (this.WriteExceptionHit == 1)
            {
                return false;
            }
            else if (this.WriteExceptionHit > 1)
            {
                --this.WriteExceptionHit;
            }

            return true;
        }

        /// <summary>
        /// Set only from the CommunicationError attribute when it is present; otherwise it stays 0.
        /// </summary>
        public int CommunicationError { get; set; }
    }
}
