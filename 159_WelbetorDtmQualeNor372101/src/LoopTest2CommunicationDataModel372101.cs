/*
 * Drives a loop test over two command numbers: command 130 reads an I/O test block, and command
 * 140 writes that block back whole. A read caches each field of the response in its own buffer and
 * records the test mode word, keeping the first word seen as the previous mode. Both write
 * requests rebuild the full block from those buffers and change only one field, either the test
 * mode word or one analog test value, so a read must run before any write. The test mode counts as
 * on when the byte chosen by CheckTestModeBit, which depends on platform endianness, is non-zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.Dtm.QualeNor;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;

namespace Welbetor.Dtm.QualeNor._372101
{
    public class LoopTest2CommunicationDataModel372101 : LoopTestCommunicationDataModel372101
    {
        /// <summary>
        /// REC_IO_SIMULATE_H and REC_IO_SIMULATE_L form the two-byte prefix of every command 140
        /// request; their values 0 and 10 match the data sent with command 130.
        /// </summary>
        protected byte REC_IO_SIMULATE_H;
        protected byte REC_IO_SIMULATE_L;

        /// <summary>
        /// Fields cached from the last command 130 response and reused verbatim when command 140
        /// requests are built; they stay null until a response arrives.
        /// </summary>
        protected byte[] v_io_test_hart_ao_test;
        protected byte[] v_io_test_hart_ao_test_val_0;
        protected byte[] v_io_test_hart_ao_test_val_1;
        protected byte[] v_io_test_hart_do_test;
        protected byte[] v_io_test_hart_do_test_val;
        protected byte[] v_io_test_hart_cal_do_test;
        protected byte[] v_io_test_hart_cal_do_test_val;
        protected UInt16 v_buf_target_contact_output;

        public LoopTest2CommunicationDataModel372101(LoopTestDataModel dataModel)
            : base(dataModel)
        {
            NeedTakeBackTestValue = false;
            NeedTakeBackTestMode = true;
            REC_IO_SIMULATE_H = 0;
            REC_IO_SIMULATE_L = 10;
            v_buf_target_contact_output = 2;
        }

        /// <summary>
        /// Returns false until a read has stored a mode; after that, the stored word is tested.
        /// </summary>
        public override bool IsPreviousTestModeState()
        {
            if (PreviousTestMode == null)
            {
                return false;
            }
            else
            {
                return CheckTestModeBit(PreviousTestMode);
            }
        }

        /// <summary>
        /// Same rule as above, applied to the mode from the latest read.
        /// </summary>
        public override bool IsCurrentTestModeState()
        {
            if (CurrentTestMode == null)
            {
                return false;
            }
            else
            {
                return CheckTestModeBit(CurrentTestMode);
            }
        }

        #region "Protected Method"
        protected override void CreateCommunicationDataDict()
        {

            LoopTestCommunicationData cmd130 = new LoopTestCommunicationData(
                "",
                130,
                0,
                (2)
                );
            // Request data 0, 10 uses the same values as the REC_IO_SIMULATE prefix.
            cmd130.Data = new byte[2] { 0, 10 };
            cmd130.CheckResponseData = (resp) =>
            {
                if (resp == null) { return false; }

                // Fixed offsets past the first four bytes: 4 to 5 hold the test mode word, 6 to 9
                // and 10 to 13 the two analog test values, then 2-byte fields at 14, 16, 18 and
                // 20. A short response gives shorter arrays rather than an exception.
                v_io_test_hart_ao_test = resp.Skip(4).Take(2).ToArray();
                v_io_test_hart_ao_test_val_0 = resp.Skip(6).Take(4).ToArray();
                v_io_test_hart_ao_test_val_1 = resp.Skip(10).Take(4).ToArray();
                v_io_test_hart_do_test = resp.Skip(14).Take(2).ToArray();
                v_io_test_hart_do_test_val = resp.Skip(16).Take(2).ToArray();
                v_io_test_hart_cal_do_test = resp.Skip(18).Take(2).ToArray();
                v_io_test_hart_cal_do_test_val = resp.Skip(20).Take(2).ToArray();

                // Called only after every buffer is set, because it copies the freshly parsed mode
                // word.
                UpdateTestMode();

                return true;
            };

            LoopTestCommunicationData cmd140_testmode = new LoopTestCommunicationData(
                "",
                140,
                0,
                (22)
                );
            cmd140_testmode.CreateRequestData = (data) =>
            {
                byte[] target = new byte[2];
                // The second byte of the cached mode word becomes 2 when CheckTestMode accepts
                // data, otherwise 0. The change is made in place, so the cache holds the requested
                // word until the next read.
                if (CheckTestMode(data))
                {
                    v_io_test_hart_ao_test[1] = 2;
                    target = v_io_test_hart_ao_test;
                }
                else
                {
                    v_io_test_hart_ao_test[1] = 0;
                    target = v_io_test_hart_ao_test;
                }

                // Example with a full response cached: mode word {0,0} and CheckTestMode true give
                // 0, 10, 0, 2, followed by the other 16 cached bytes, 20 bytes in all.
                cmd140_testmode.Data = MakeTestModeCommand140(target);
            };

            LoopTestCommunicationData cmd140_testvalue = new LoopTestCommunicationData(
                "",
                140,
                0,
                (22)
                );
            cmd140_testvalue.CreateRequestData = (data) =>
            {
                // Only the second analog test value is replaced by data; data must be four bytes
                // long to keep the later fields at their offsets.
                cmd140_testvalue.Data = MakeCommand140(data);
            };

            // Dictionary.Add throws on repeated keys, so this method may run only once per
            // instance.
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestMode, cmd130);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestMode, cmd140_testmode);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestValue, cmd140_testvalue);
        }

        /// <summary>
        /// Example: on a little-endian machine {0,2} is reversed to {2,0}, index 0 holds 2 and the
        /// result is true; {0,0} gives false. On big-endian the first byte is tested instead.
        /// </summary>
        protected override bool CheckTestModeBit(byte[] testMode)
        {
            byte[] targetByte = new byte[2];
            #region "For little endian architecture"
            byte[] convertedData = testMode;
            if (BitConverter.IsLittleEndian)
            {
                convertedData = testMode.Reverse().ToArray();
            }
            #endregion "For little endian architecture"

            if (convertedData[(1 - 1)] == targetByte[0])
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the command 130 field layout, with testvalue in the test mode word slot at bytes 2
        /// to 3 of the request.
        /// </summary>
        protected virtual byte[] MakeTestModeCommand140(byte[] testvalue)
        {
            return new byte[2] { REC_IO_SIMULATE_H, REC_IO_SIMULATE_L }.Concat(testvalue).Concat(v_io_test_hart_ao_test_val_0).Concat(v_io_test_hart_ao_test_val_1).Concat(v_io_test_hart_do_test).Concat(v_io_test_hart_do_test_val).Concat(v_io_test_hart_cal_do_test).Concat(v_io_test_hart_cal_do_test_val).ToArray();
        }

        /// <summary>
        /// Uses the same layout, with testvalue in the second analog value slot at bytes 8 to 11 of
        /// the request.
        /// </summary>
        protected virtual byte[] MakeCommand140(byte[] testvalue)
        {
            return new byte[2] { REC_IO_SIMULATE_H, REC_IO_SIMULATE_L }.Concat(v_io_test_hart_ao_test).Concat(v_io_test_hart_ao_test_val_0).Concat(testvalue).Concat(v_io_test_hart_do_test).Concat(v_io_test_hart_do_test_val).Concat(v_io_test_hart_cal_do_test).Concat(v_io_test_hart_cal_do_test_val).ToArray();
        }

        protected virtual void UpdateTestMode()
        {
            // A fresh copy keeps CurrentTestMode unchanged when the command 140 request later
            // edits the cached mode word in place.
            byte[] currentTestMode = new byte[2];
            v_io_test_hart_ao_test.CopyTo(currentTestMode, 0);
            CurrentTestMode = currentTestMode;
            SetPreviousTestMode();
        }

        /// <summary>
        /// Only the first read sets PreviousTestMode; later reads leave it as is, so it keeps the
        /// mode seen on that first read.
        /// </summary>
        protected void SetPreviousTestMode()
        {
            if (PreviousTestMode == null)
            {
                byte[] previousTestMode = new byte[2];
                CurrentTestMode.CopyTo(previousTestMode, 0);
                PreviousTestMode = previousTestMode;
            }
        }

        #endregion //"Protected Method" 
    }
}
