/*
 * Builds the request bytes for the device command "ExecCommand238" and pulls the wanted bytes out
 * of its reply. The send data is a three-byte big-endian address, one length byte and four zero
 * option bytes. A reply is accepted only if byte 0 is zero and bytes 2 to 5 echo the first four
 * send bytes. ByteSize bytes from ByteOffset are then taken and reversed, and any failed check or
 * exception makes ParseResponseData return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers;
using Welbetor.IA.Service.BL.Hart;



namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters.ReadCommands
{
    public class Hart238ReadCommand : HartReadCommand
    {
        public int ByteOffset { get; set; }
        public byte ByteSize { get; set; }

        public uint Address { get; set; }
        public byte Length { get; set; }

        public Hart238ReadCommand(uint address, byte length, int resStart, byte resLength)
            : base("ExecCommand238")
        {
            // The reply carries six header bytes before the data, so resStart 0 gives offset 6.
            this.ByteOffset = resStart + 6;
            this.ByteSize = resLength;
            this.Address = address;
            this.Length = length;
            
        }

        public override DataValue GetSendData()
        {
            // On a little-endian host, address 0x00123456 gives bytes 56 34 12 00; Take(3) keeps
            // 56 34 12 and Reverse sends 12 34 56, dropping the top byte.
            List<byte> sendData = new List<byte>();

            // Addr[3]
            sendData.AddRange(BitConverter.GetBytes(this.Address).Take(3).Reverse());  

            // Length
            sendData.Add(this.Length);  
            
            // OptionAddr[4]
            sendData.AddRange(new byte[4]);  

            return new BinaryByteArrayValue(sendData.ToArray());
        }

        public override DataValue ParseResponseData(DataValue value)
        {
            try
            {
                var respValue = value as BinaryByteArrayValue;
                // A value that is not a BinaryByteArrayValue, or a reply too short for the checks,
                // throws here or in CheckResponseData and ends in the catch. Take stops short
                // without error when the reply has fewer than ByteOffset plus ByteSize bytes.
                var responseBytes = respValue.Value.ToArray();

                // check response bytes
                if (this.CheckResponseData(responseBytes))
                {
                    // Read response bytes
                    return new BinaryByteArrayValue(responseBytes.Skip(ByteOffset).Take(ByteSize).Reverse().ToArray());
                }
            }
            catch (Exception e)
            {
                // The exception is dropped, and control falls to the null return.
                var eType = e.GetType();
            }

            return null;
        }

        private bool CheckResponseData(byte[] responseBytes)
        {
            // The send data is rebuilt from the current properties so the reply's echo is compared
            // against exactly what this command sends.
            byte[] sendData = (this.GetSendData() as BinaryByteArrayValue).Value;
            
            if (responseBytes[0] != 0x00)
            {
                return false;
            }

            // Byte 1 is not checked; bytes 2 to 4 must match the address and byte 5 the length.
            if (responseBytes[2] != sendData[0] || responseBytes[3] != sendData[1] || responseBytes[4] != sendData[2] || responseBytes[5] != sendData[3])
            {
                return false;
            }


            return true;
        }


        public override int GetByteSize()
        {
            // This is the size of the extracted slice, not of the whole reply.
            return this.ByteSize;
        }
    }
}
