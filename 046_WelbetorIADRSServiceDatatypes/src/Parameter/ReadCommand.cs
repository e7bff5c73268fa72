/*
 * Models read commands. Each one holds a symbol id, builds the payload to send with GetSendData,
 * and turns the device's reply into the wanted value with ParseResponseData. SymbolReadCommand
 * sends nothing and returns a copy of the reply. The byte-array commands check header bytes of the
 * reply, then take ByteSize bytes starting at a fixed header length plus the caller's offset. A
 * reply that fails its check, or that causes an exception because it is null, not a byte array or
 * too short, yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes.Parameter
{
    public abstract class ReadCommand
    {
        public ReadCommand(string symbolId) { this.SymbolID = symbolId; }
        public string SymbolID { get; private set; }
        public abstract DataValue GetSendData();
        public abstract DataValue ParseResponseData(DataValue value);

        /// <summary>
        /// The default of -1 means there is no fixed result size. Each slicing command overrides it
        /// to return ByteSize.
        /// </summary>
        public virtual int GetByteSize() { return -1; }
    }

    public class SymbolReadCommand : ReadCommand
    {
        public SymbolReadCommand(string symbolId) : base(symbolId) { }
        public override DataValue GetSendData()
        {
            // A symbol read carries no payload, so null is sent.
            return null;
        }
        public override DataValue ParseResponseData(DataValue value)
        {
            DataValue retData = null;
            if (value != null)
            {
                // The copy is a new DataValue object, so the result is a separate object from the
                // reply.
                retData = value.CopyDataValue();
            }
            return retData;
        }
    }

    public class Hart238ReadCommand : ReadCommand
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }
        public UInt32 Address { get; set; }
        public byte Length { get; set; }

        /// <summary>
        /// Reads the whole block: the result is all length bytes of the data.
        /// </summary>
        public Hart238ReadCommand(UInt32 address, byte length) : this(address, length, 0, length)
        {
        }

        public Hart238ReadCommand(UInt32 address, byte length, int resStart, byte resLength) : base("ExecCommand238")
        {
            // The reply has six bytes before the data: an error code, one byte that is not
            // checked, and four echoed bytes. So resStart 0 maps to reply index 6.
            ByteOffset = resStart + 6;
            ByteSize = resLength;
            Address = address;
            Length = length;
        }

        public override DataValue GetSendData()
        {
            List<byte> sendData = new List<byte>();
            // Only the low three address bytes are sent, most significant first. On a
            // little-endian host, address 0x00123456 gives 56 34 12 00; Take(3) keeps 56 34 12 and
            // Reverse gives 12 34 56.
            sendData.AddRange(BitConverter.GetBytes(Address).Take(3).Reverse());
            sendData.Add(Length);
            // Four zero bytes pad the payload to eight bytes.
            sendData.AddRange(new byte[4]);
            return new BinaryByteArrayValue(sendData.ToArray());
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {
                var resData = value as BinaryByteArrayValue;

                if (CheckResponseData(resData.Value.ToArray()))
                {
                    // Reverse flips the byte order of the slice. For example, reply bytes 6 to 9
                    // of 01 02 03 04, with offset 0 and size 4, become 04 03 02 01.
                    return new BinaryByteArrayValue(resData.Value.Skip(ByteOffset).Take(ByteSize).Reverse().ToArray());
                }
            }
            catch (Exception e)
            {
                // Any exception is swallowed, such as one from a null reply or from a reply too
                // short to index, and the method returns null.
                e.GetType();
            }
            return null;
        }

        private bool CheckResponseData(byte[] responseBytes)
        {
            // The payload is rebuilt from Address and Length so it can be compared with the bytes
            // the reply echoes.
            var sendData = (GetSendData() as BinaryByteArrayValue).Value;
            // Check Error Code 0:No Error
            if (responseBytes[0] != 0)
            {
                return false;
            }

            //Check Address
            if ((responseBytes[2] != sendData[0]) ||
                (responseBytes[3] != sendData[1]) ||
                (responseBytes[4] != sendData[2]) ||
                (responseBytes[5] != sendData[3]))
            {
                return false;
            }
            return true;
        }

        public override int GetByteSize()
        {
            return ByteSize;
        }
    }

    public class Hart232ReadCommand : ReadCommand
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }

        public Hart232ReadCommand(int resStart, byte resLength) : base("ExecCommand232")
        {
            // Two header bytes come before the data, so resStart 0 maps to reply index 2. The
            // slice is not reversed here.
            ByteOffset = resStart + 2;
            ByteSize = resLength;
        }

        public override DataValue GetSendData()
        {
            // A single zero byte is sent as the payload.
            byte[] sendData = new byte[1];
            return new BinaryByteArrayValue(sendData);
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {
                var resData = value as BinaryByteArrayValue;

                // The reply is sliced only when the error byte is 0 (no error).
                if (resData.Value.ToArray()[0] == 0)
                {
                    return new BinaryByteArrayValue(resData.Value.Skip(ByteOffset).Take(ByteSize).ToArray());
                }
            }
            catch (Exception e)
            {
                e.GetType();
            }
            return null;
        }

        public override int GetByteSize()
        {
            return ByteSize;
        }
    }

    public class ModuleReadCommand : ReadCommand
    {
        public byte Module { get; set; }
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }

        public override int GetByteSize()
        {
            return ByteSize;
        }

        public ModuleReadCommand(string symbolId, byte module, int resStart, byte resLength) : base(symbolId)
        {
            Module = module;
            // Index 2 must echo Module, so with resStart 0 the module byte becomes the first byte
            // of the result.
            ByteOffset = resStart + 2;
            ByteSize = resLength;
        }

        public override DataValue GetSendData()
        {
            byte[] sendData = new byte[1];
            sendData[0] = Module;
            return new BinaryByteArrayValue(sendData);
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {
                var resData = value as BinaryByteArrayValue;

                if (CheckResponseData(resData.Value.ToArray()))
                {
                    return new BinaryByteArrayValue(resData.Value.Skip(ByteOffset).Take(ByteSize).ToArray());
                }
            }
            catch (Exception e)
            {
                e.GetType();
            }
            return null;
        }

        private bool CheckResponseData(byte[] responseBytes)
        {
            // Check Error Code 0:No Error
            if (responseBytes[0] != 0)
            {
                return false;
            }

            // Check Module
            if (responseBytes[2] != Module)
            {
                return false;
            }
            return true;
        }
    }

    public class Hart225ReadCommand : ReadCommand
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }

        public Hart225ReadCommand(int resStart, byte resLength) : base("ExecCommand225")
        {
            // Only the error byte is checked. The data is sliced from reply index resStart + 2 and
            // is not reversed.
            ByteOffset = resStart + 2;
            ByteSize = resLength;
        }

        public override DataValue GetSendData()
        {
            byte[] sendData = new byte[1];
            return new BinaryByteArrayValue(sendData);
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {
                var resData = value as BinaryByteArrayValue;

                if (CheckResponseData(resData.Value.ToArray()))
                {
                    return new BinaryByteArrayValue(resData.Value.Skip(ByteOffset).Take(ByteSize).ToArray());
                }
            }
            catch (Exception e)
            {
                e.GetType();
            }
            return null;
        }
        private bool CheckResponseData(byte[] responseBytes)
        {
            // Check Error Code 0:No Error
            if (responseBytes[0] != 0)
            {
                return false;
            }
            return true;
        }

        public override int GetByteSize()
        {
            return ByteSize;
        }
    }
}
