/*
 * Moves a device block into the mode set on its BlockMode and later back, through the adaptor's
 * device data access. EnterTargetMode first reads the permitted and target values into their
 * CurrentMode fields and only then writes new ones. RestoreTargetMode writes those saved values
 * back, so it relies on an earlier successful read on the same BlockMode. Each read or write sends
 * both parameters in one batch and succeeds only when exactly two responses return and none has
 * error info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    public static class BlockModeUtility
    {
        public static bool EnterTargetMode(IFunctionAdaptor adaptor, BlockMode block)
        {
            // The && short-circuits, so nothing is written when the read fails, and the
            // CurrentMode values come from the device before the mode changes.
            return ReadCurrentMode(adaptor, block) && WriteTargetMode(adaptor, block);
        }

        public static bool RestoreTargetMode(IFunctionAdaptor adaptor, BlockMode block)
        {
            return WriteBackCurrentMode(adaptor, block);
        }

        private static bool WriteTargetMode(IFunctionAdaptor adaptor, BlockMode block)
        {
            // Create request parameters writing into device
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(block.Permitted.SymbolId, ""))
                {
                    // The target bits are ORed into the permitted value read from the device,
                    // keeping its existing bits: reading 0x08 with target 0x80 writes 0x88.
                    Value = new BinaryBitArrayValue(ConvertInt32ToBitArray(block.Permitted.CurrentMode | block.Permitted.TargetMode)),
                },
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(block.Target.SymbolId, ""))
                {
                    Value = new BinaryBitArrayValue(ConvertInt32ToBitArray(block.Target.TargetMode)),
                },
            };

            // Start processing write
            IAsyncResult result = adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);

            // Process return results WriteResponseInfo
            List<WriteResponseInfo> responseInfos = adaptor.DeviceDataAccess.EndWrite(result).Cast<WriteResponseInfo>().ToList();

            // A null list, a count other than two, or any response with error info falls through
            // to false, with no indication of which parameter failed.
            if (responseInfos != null && responseInfos.Count == 2)
            {
                // error check
                if (responseInfos.Where(t => t.ErrorInfo != null).Count() == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ReadCurrentMode(IFunctionAdaptor adaptor, BlockMode block)
        {
            // Create request parameters reading from device
            List<ReadRequestInfo> requests = new List<ReadRequestInfo>()
            {
                new ReadRequestInfo(Guid.NewGuid(), new Parameter(block.Permitted.SymbolId, ""), 0,DataAttributeType.Value),
                new ReadRequestInfo(Guid.NewGuid(), new Parameter(block.Target.SymbolId, ""), 0,DataAttributeType.Value),
            };

            // Start processing read
            IAsyncResult result = adaptor.DeviceDataAccess.BeginRead(requests, null, null, null);

            // Process return results ReadResponseInfo
            List<ReadResponseInfo> responseInfos = adaptor.DeviceDataAccess.EndRead(result).Cast<ReadResponseInfo>().ToList();

            if (responseInfos != null && responseInfos.Count == 2)
            {
                // error check
                if (responseInfos.Where(t => t.ErrorInfo != null).Count() == 0)
                {
                    // Responses are matched by parameter ID, not by position; the local names are
                    // crossed with the symbols they look up, yet each CurrentMode is filled from
                    // its own symbol's response.
                    var permitted = responseInfos.Find(r => r.Parameter.ID == block.Target.SymbolId);
                    block.Target.CurrentMode = ConvertBitArrayToInt32((permitted.DataValue as BinaryBitArrayValue).Value);

                    var target = responseInfos.Find(r => r.Parameter.ID == block.Permitted.SymbolId);
                    block.Permitted.CurrentMode = ConvertBitArrayToInt32((target.DataValue as BinaryBitArrayValue).Value);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the CurrentMode values back unchanged; on a BlockMode fresh from the factory
        /// these are still 0, since only ReadCurrentMode sets them.
        /// </summary>
        private static bool WriteBackCurrentMode(IFunctionAdaptor adaptor, BlockMode block)
        {
            // Create request parameters writing into device
            List<WriteRequestInfo> requests = new List<WriteRequestInfo>()
            {
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(block.Permitted.SymbolId, ""))
                {
                    Value = new BinaryBitArrayValue(ConvertInt32ToBitArray(block.Permitted.CurrentMode))
                },
                new WriteRequestInfo(Guid.NewGuid(), new Parameter(block.Target.SymbolId, ""))
                {
                    Value = new BinaryBitArrayValue(ConvertInt32ToBitArray(block.Target.CurrentMode))
                },
            };

            // Start processing write
            IAsyncResult result = adaptor.DeviceDataAccess.BeginWrite(requests, null, null, null);

            // Process return results WriteResponseInfo
            List<WriteResponseInfo> responseInfos = adaptor.DeviceDataAccess.EndWrite(result).Cast<WriteResponseInfo>().ToList();

            if (responseInfos != null && responseInfos.Count == 2)
            {
                // エラーチェック
                if (responseInfos.Where(t => t.ErrorInfo != null).Count() == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the bits into Length / 8 bytes, pads with zero bytes to four and reads the first
        /// four as an int; an 8-bit array holding 0x88 becomes 88 00 00 00, giving 136, and an
        /// empty array gives 0.
        /// </summary>
        private static int ConvertBitArrayToInt32(BitArray binaryBitValue)
        {
            if (binaryBitValue.Count > 0)
            {
                byte[] bmetab = new byte[binaryBitValue.Length / 8];
                binaryBitValue.CopyTo(bmetab, 0);

                List<byte> data = new List<byte>();
                data.AddRange(bmetab);

                while (data.Count < 4)
                {
                    data.Add(0);
                }

                bmetab = data.ToArray();

                return BitConverter.ToInt32(bmetab, 0);
            }

            return 0;
        }

        /// <summary>
        /// GetBytes yields four bytes in the platform's byte order, so every result has 32 bits,
        /// which ConvertBitArrayToInt32 turns back into the same int.
        /// </summary>
        private static BitArray ConvertInt32ToBitArray(int value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return new BitArray(bytes.ToArray());
        }
    }
}
