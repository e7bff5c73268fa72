using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.Common;
using System.Linq;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Parameters
{
    /// <summary>
    /// represents the HartSymbolReadParser
    /// </summary>
    public class HartSymbolReadParser : IReadResponseParser
    {
        /// <summary>
        /// Parse response
        /// </summary>
        /// <param name="value">Parameter value</param>
        /// <returns>the data value</returns>
        public DataValue Parse(DataValue value)
        {
            return value;
        }
    }

    /// <summary>
    /// represents the HartASCIIArrayReadResponseParser
    /// </summary>
    public class HartASCIIArrayReadResponseParser : IReadResponseParser
    {
        /// <summary>
        /// Initializes a new instance of the HartASCIIArrayReadResponseParser class.
        /// </summary>
        /// <param name="resStart">Response start byte</param>
        /// <param name="resLength">Response length</param>
        /// <param name="reverse">Reverse or not</param>
        public HartASCIIArrayReadResponseParser(int resStart, byte resLength, bool reverse = true)
        {
            // The offset is shifted by two bytes past the response start. For example, a resStart
            // of 0 with resLength 4 takes bytes 2 to 5 of the response.
            this.ByteOffset = resStart + 2;
            this.ByteSize = resLength;
            this.Reverse = reverse;
        }

        /// <summary>
        /// Gets or sets ByteOffset
        /// </summary>
        public int ByteOffset { get; set; }

        /// <summary>
        /// Gets or sets ByteSize
        /// </summary>
        public byte ByteSize { get; set; }

        /// <summary>
        /// Gets or sets reverse
        /// </summary>
        public bool Reverse { get; set; }

        /// <summary>
        /// Parse response
        /// </summary>
        /// <param name="value">Parameter value</param>
        /// <returns>the data value</returns>
        public DataValue Parse(DataValue value)
        {
            // A value that is not a BinaryByteArrayValue makes the cast null, and the next access
            // throws, because this parser has no catch.
            var byteArrayValue = value as BinaryByteArrayValue;

            System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte>();
            if (this.Reverse)
            {
                result = byteArrayValue.Value.Skip(this.ByteOffset).Take(this.ByteSize).Reverse().ToList();
            }
            else
            {
                result = byteArrayValue.Value.Skip(this.ByteOffset).Take(this.ByteSize).ToList();
            }

            // Trailing zero bytes are stripped after any reversal, so with Reverse set it is the
            // zeros at the start of the raw slice that get removed.
            while (result != null && result.Count > 0 && result.Last() == 0)
            {
                result.RemoveAt(result.Count - 1);
            }

            return new BinaryByteArrayValue(result.ToArray());
        }
    }

    /// <summary>
    /// represents the HartReadResponseParser
    /// </summary>
    public class HartReadResponseParser : IReadResponseParser
    {
        /// <summary>
        /// Initializes a new instance of the HartReadResponseParser class.
        /// </summary>
        /// <param name="resStart">Response start byte</param>
        /// <param name="resLength">Response length</param>
        /// <param name="reverse">Reverse or not</param>
        public HartReadResponseParser(int resStart, byte resLength, bool reverse = true)
        {
            // Uses the same two-byte shift as the ASCII parser, so both take the same slice for
            // equal arguments.
            this.ByteOffset = resStart + 2;
            this.ByteSize = resLength;
            this.Reverse = reverse;
        }

        /// <summary>
        /// Gets or sets offeset
        /// </summary>
        public int ByteOffset { get; set; }

        /// <summary>
        /// Gets or sets ByteSize
        /// </summary>
        public byte ByteSize { get; set; }

        /// <summary>
        /// Gets or sets reverse
        /// </summary>
        public bool Reverse { get; set; }

        /// <summary>
        /// Parse response
        /// </summary>
        /// <param name="value">Parameter value</param>
        /// <returns>the data value</returns>
        public virtual DataValue Parse(DataValue value)
        {
            try
            {
                var byteArrayValue = value as BinaryByteArrayValue;
                if (this.Reverse)
                {
                    // Take stops at the end of the array, so a short response yields fewer bytes
                    // than ByteSize and does not throw.
                    return new BinaryByteArrayValue(byteArrayValue.Value.Skip(this.ByteOffset).Take(this.ByteSize).Reverse().ToArray());
                }
                else
                {
                    return new BinaryByteArrayValue(byteArrayValue.Value.Skip(this.ByteOffset).Take(this.ByteSize).ToArray());
                }
            }
            catch (System.Exception ex)
            {
                ex.GetType();
            }

            // Any failure, including a value that is not a byte array, ends up as a null result
            // for the caller.
            return null;
        }
    }
}
