/*
 * Reads one latched waveform snapshot from the device: the sampling frequency, ten TP2 data
 * parameters and ten P data parameters, all in one batched ReadParameter call. A successful read
 * is handed to ParseWaveData, which yields the frequency, a signed TP2 list and an unsigned P
 * list. A parse failure is reported as COMM_ERROR with NaN/null outputs. A failed read gives the
 * same NaN/null outputs plus the first per-response error. Three private helpers convert raw
 * values: one splits a number into 16 single-bit flags, one reads bytes as two's-complement
 * sbytes, and one maps a byte to a signed value by its top bit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read TP2 and P wave data
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public partial class HartReadTP2AndPWaveDatasRequestHandler : ReadTP2AndPWaveDatasRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadTP2AndPWaveDatasRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadTP2AndPWaveDatasRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Reads the tp2 and P wave data.
        /// </summary>
        /// <param name="latchSamplingFrequency">Latch sampling frequency</param>
        /// <param name="tp2Wave">TP2 wave data</param>
        /// <param name="pWave">P wave data</param>
        /// <param name="error">The read parameter response information</param>
        /// <returns>true, if read parameter successed. Else false.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool ReadTP2AndPWaveData(out float latchSamplingFrequency, out List<int> tp2Wave, out List<uint> pWave, out ParameterAccessError error)
        {
            // error stays null only when both the read and the parse succeed.
            error = null;

            // The ids are grouped in three blocks, the frequency first, then TP2 data 1 to 10,
            // then P data 1 to 10, and they are requested in this order.
            string[] ids = new string[]
                {
                    "Latch sampling frequency",

                    "Latch TP2 data 1",
                    "Latch TP2 data 2",
                    "Latch TP2 data 3",
                    "Latch TP2 data 4",
                    "Latch TP2 data 5",
                    "Latch TP2 data 6",
                    "Latch TP2 data 7",
                    "Latch TP2 data 8",
                    "Latch TP2 data 9",
                    "Latch TP2 data 10",

                    "Latch P data 1",
                    "Latch P data 2",
                    "Latch P data 3",
                    "Latch P data 4",
                    "Latch P data 5",
                    "Latch P data 6",
                    "Latch P data 7",
                    "Latch P data 8",
                    "Latch P data 9",
                    "Latch P data 10"
                };

            List<ReadParameterResponseInfo> resps = null;
            // ret is false when the batch read fails, and resps is then searched for the device's
            // error.
            var ret = this.ComponentAdaptor.ReadParameter(ids.ToList(), out resps);

            if (ret)
            {
                // ret is reused so that a parse failure also makes the method return false.
                ret = ParseWaveData(resps, out latchSamplingFrequency, out tp2Wave, out pWave);
                if (!ret)
                {
                    // The outputs are reset so that a parse failure gives the same NaN/null
                    // markers as a failed read.
                    latchSamplingFrequency = float.NaN;
                    tp2Wave = null;
                    pWave = null;

                    // A parse failure carries no device error, so a generic COMM_ERROR with an
                    // empty code is reported.
                    error = new ParameterAccessError
                    {
                        Error = DataAccessError.COMM_ERROR,
                        ErrorCode = string.Empty
                    };
                }
            }
            else
            {
                // NaN and null mark that no waveform was read.
                latchSamplingFrequency = float.NaN;
                tp2Wave = null;
                pWave = null;

                foreach (var resp in resps)
                {
                    // The first response with a non-None error is kept, and null entries and
                    // entries without error info are skipped; if none qualifies, error stays null
                    // while false is returned.
                    if (resp != null && resp.ErrorInfo != null && resp.ErrorInfo.Error != DataAccessError.None)
                    {
                        error = resp.ErrorInfo;
                        break;
                    }
                }
            }

            // This is true only when both the read and the parse succeeded.
            return ret;
        }

        /// <summary>
        /// Coners the latch P data value.
        /// </summary>
        /// <param name="vortexpulseData">The vortexpulse data.</param>
        /// <returns>uint[].</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        private uint[] ConverLatchPDataValue(uint vortexpulseData)
        {
            // Convert.ToString with base 2 gives the most significant bit first, so reversing the
            // characters puts bit i at index i; for example, 6 gives "110", which becomes "011".
            char[] binary = Convert.ToString(vortexpulseData, 2).ToCharArray().Reverse().ToArray();

            // The result always has 16 entries; bits above 15 are dropped, and missing high bits
            // stay 0.
            uint[] array = new uint[16];
            for (int i = 0; i < 16; i++)
            {
                // The length check covers short binary strings; for example, 5 ("101") gives
                // array[0]=1, array[1]=0, array[2]=1, and the rest 0.
                if (i < binary.Length && binary[i] == '1')
                {
                    array[i] = 1;
                }
                else
                {
                    array[i] = 0;
                }
            }

            return array;
        }

        /// <summary>
        /// Gets the sy tes.
        /// </summary>
        /// <param name="myBytes">My bytes.</param>
        /// <returns>sbyte[].</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        private List<sbyte> GetSBytes(byte[] myBytes)
        {
            List<sbyte> sbyteList = new List<sbyte>();
            foreach (var myB in myBytes)
            {
                sbyte sb = 0;
                // Bytes above 0x80 are shifted down by 256 to give two's-complement negatives; for
                // example, 0xFF gives 255 - 256 = -1.
                if (myB > 0x80)
                {
                    sb = (sbyte)(myB - 0x100);
                }
                else
                {
                    // Smaller bytes keep their value; for example, 0x7F stays 127.
                    sb = (sbyte)(myB);
                }

                sbyteList.Add(sb);
            }
            return sbyteList;
        }

        /// <summary>
        /// Gets the s byte.
        /// </summary>
        /// <param name="myByte">My byte.</param>
        /// <returns>sbyte.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        private sbyte GetSByte(byte myByte)
        {
            sbyte data = 0;
            // Here a set top bit means a positive result: the top bit is stripped and the low
            // seven bits become the value, so 0x85 gives 5.
            if (myByte > 0x7F)
            {
                data = (sbyte)(myByte - 0x80);
            }
            else
            {
                // Bytes with the top bit clear give the negated value; for example, 0x05 gives -5,
                // and 0x00 gives 0.
                data = (sbyte)(0 - myByte);
            }

            return data;
        }
    }
}
