/*
 * Turns a text value into a fixed-size packed ASCII payload for a HART write. The constructor
 * takes the packed byte length and works out how many characters fit in it. SetValue fits the text
 * to that character count and packs it, and GetSendData returns a copy of the packed bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    public class WritePackedASCIICommand : HartWriteCommand
    {
        private int packedLength;
        private int inputStringLength;

        public WritePackedASCIICommand(string symbolId, int packedLength)
            : base(symbolId)
        {
            // A length of zero, or one not divisible by three such as 10, throws
            // ArgumentOutOfRangeException.
            if (packedLength == 0 || packedLength % 3 != 0)
            {
                throw new ArgumentOutOfRangeException("packedLength");
            }
            this.packedLength = packedLength;
            // Every three packed bytes hold four characters, so a packedLength of 24 allows 32
            // characters.
            this.inputStringLength = packedLength / 3 * 4;
        }

        /// <summary>
        /// Any reply, including null, is treated as success.
        /// </summary>
        public override bool ParseResponseData(DataValue value)
        {
            return true;
        }

        public DataValue WriteValue { get; set; }

        public override bool SetValue(DataValue value)
        {
            StringValue str_value = value as StringValue;
            if (str_value != null && str_value.Value != null)
            {
                string input_str = str_value.Value;
                // Longer text is cut and shorter text is padded with spaces, so the packer always
                // receives exactly inputStringLength characters.
                if (input_str.Length > inputStringLength)
                {
                    input_str = input_str.Substring(0, inputStringLength);
                }
                StringBuilder sb = new StringBuilder();
                sb.Append(input_str);
                // add space
                while (sb.Length < inputStringLength)
                {
                    sb.Append(" ");
                }
                WriteValue = new BinaryByteArrayValue(PackedASCIIConverter.PackAsciiString(sb.ToString()));
                return true;
            }

            // A value that is not a StringValue, or one with null text, leaves WriteValue
            // unchanged and returns false.
            return false;
        }

        public override DataValue GetSendData()
        {
            List<byte> byteList = new List<byte>();
            byte[] byteValue = (WriteValue as BinaryByteArrayValue).Value;
            byteList.AddRange(byteValue);

            return new BinaryByteArrayValue(byteList.ToArray());
        }
    }
}
