/*
 * Maps a loop test onto two device commands: CMD_130 reads a block of simulate settings, and
 * CMD_140 writes that block back with its second 4-byte slot replaced. The CMD_130 handler caches
 * each slot in the fields below. It also copies slot 1 into CurrentTestMode and fixes
 * PreviousTestMode on the first read. Both CMD_140 entries build their request from those cached
 * slots, so a successful read has to come before either write.
 */
using Welbetor.Dtm.QualeNor.LoopTestGeneric;
using System;
using System.Linq;

namespace Welbetor.Dtm.QualeNor._371201
{
    public class LoopTest2CommunicationDataModel371201 : LoopTestCommunicationDataModel371201
    {
        protected byte REC_IO_SIMULATE_H;
        protected byte REC_IO_SIMULATE_L;
        /// <summary>
        /// Slots cached from the last CMD_130 response. MakeCommand140 sends slots 0, 2 and 3 and
        /// both 2-byte slots back unchanged, and replaces slot 1.
        /// </summary>
        protected byte[] v_ao_simulate_ext_host_0;
        protected byte[] v_ao_simulate_ext_host_1;
        protected byte[] v_ao_simulate_ext_host_2;
        protected byte[] v_ao_simulate_ext_host_3;
        protected byte[] v_do_simulate_mode_ext_host;
        protected byte[] v_do_simulate_value_ext_host;
        protected ushort v_buf_target_contact_output;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataModel">LoopTestDataModel Instance</param>
        public LoopTest2CommunicationDataModel371201(LoopTestDataModel dataModel)
            : base(dataModel)
        {
            base.NeedTakeBackTestValue = false;
            base.NeedTakeBackTestMode = true;

            // I/O Simulate set variable id
            REC_IO_SIMULATE_H = 0;
            REC_IO_SIMULATE_L = 1;

            // Buffer
            v_buf_target_contact_output = 2;

        }

        /// <summary>
        /// False until a previous mode is captured; otherwise true when its four bytes are not all
        /// zero.
        /// </summary>
        public override bool IsPreviousTestModeState()
        {
            if (base.PreviousTestMode == null)
            {
                return false;
            }
            return CheckTestModeBit(base.PreviousTestMode);
        }

        public override bool IsCurrentTestModeState()
        {
            if (base.CurrentTestMode == null)
            {
                return false;
            }
            return CheckTestModeBit(base.CurrentTestMode);
        }

        protected override void CreateCommunicationDataDict()
        {
            var cmd130 = new LoopTestCommunicationData(ViewConstants.NV_CMD_READ_IO_4AO_SIMULATE_INFO, Constants.CMD_130,
                0u, 2u);
            cmd130.Data = new byte[]
            {
                0x00,
                0x01
            };
            cmd130.CheckResponseData = ((resp) =>
            {
                if (resp == null)
                {
                    return false;
                }
                // Update Data
                this.v_ao_simulate_ext_host_0 = resp.Skip(4).Take(4).ToArray();
                this.v_ao_simulate_ext_host_1 = resp.Skip(8).Take(4).ToArray();
                this.v_ao_simulate_ext_host_2 = resp.Skip(12).Take(4).ToArray();
                this.v_ao_simulate_ext_host_3 = resp.Skip(16).Take(4).ToArray();
                this.v_do_simulate_mode_ext_host = resp.Skip(20).Take(2).ToArray();
                this.v_do_simulate_value_ext_host = resp.Skip(22).Take(2).ToArray();
                UpdateTestMode();
                return true;
            });
            var cmd140_testmode = new LoopTestCommunicationData(ViewConstants.NV_CMD_READ_IO_4AO_SIMULATE_INFO, Constants.CMD_140,
                0u, 22u);
            cmd140_testmode.CreateRequestData = ((data) =>
            {
                var testmode = new byte[4];
                if (CheckTestMode(data))
                {
                    // The float 4 gives bytes 00 00 80 40 on a little-endian host, reversed below
                    // to 40 80 00 00. The int 0 is four zero bytes in either order.
                    testmode = BitConverter.GetBytes(4f);
                }
                else
                {
                    testmode = BitConverter.GetBytes(0);
                }
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(testmode);
                }
                // CurrentTestMode changes when the request is built, before the device answers.
                base.CurrentTestMode = testmode;
                cmd140_testmode.Data = MakeCommand140(testmode);
            });
            var cmd140_testvalue = new LoopTestCommunicationData(ViewConstants.NV_CMD_READ_IO_4AO_SIMULATE_INFO, Constants.CMD_140,
                0u, 22u);
            cmd140_testvalue.CreateRequestData = ((data) =>
            {
                // The caller's bytes fill slot 1 as given, with no length or byte-order change.
                // Only a 4-byte value keeps the request at 2 + 4×4 + 2×2 = 22 bytes.
                cmd140_testvalue.Data = MakeCommand140(data);
            });
            //OPC_LT_READ_TEST_MODE
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyReadTestMode, cmd130);
            //OPC_LT_WRITE_TEST_MODE
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestMode, cmd140_testmode);
            _communicationDataDict.Add(LoopTestCommunicationDataModel.KeyWriteTestValue, cmd140_testvalue);
        }
        /// <summary>
        /// False only for exactly four zero bytes; any other content or length counts as set.
        /// Reversing first cannot change the all-zero result.
        /// </summary>
        protected override bool CheckTestModeBit(byte[] testMode)
        {
            var testModeBmp = BitConverter.GetBytes(0f);
            byte[] testModeBmptoBrodCastingProtocol;
            testModeBmptoBrodCastingProtocol = testMode;
            if (BitConverter.IsLittleEndian)
            {
                testModeBmptoBrodCastingProtocol = testMode.Reverse().ToArray();
            }
            if (testModeBmptoBrodCastingProtocol.SequenceEqual(testModeBmp))
            {
                return false;
            }

            return true;
        }

        protected virtual byte[] MakeCommand140(byte[] testvalue)
        {
            // Concat throws on a cached slot that is still null, as every slot is until a CMD_130
            // response has been parsed.
            return new byte[] { REC_IO_SIMULATE_H, REC_IO_SIMULATE_L }
            .Concat(v_ao_simulate_ext_host_0)
            .Concat(testvalue)
            .Concat(v_ao_simulate_ext_host_2)
            .Concat(v_ao_simulate_ext_host_3)
            .Concat(v_do_simulate_mode_ext_host)
            .Concat(v_do_simulate_value_ext_host)
            .ToArray();
        }

        protected virtual void UpdateTestMode()
        {
            base.CurrentTestMode = this.v_ao_simulate_ext_host_1;
            SetPreviousTestMode();

        }
        /// <summary>
        /// Keeps the first mode seen: once PreviousTestMode is set, later reads leave it alone.
        /// </summary>
        protected void SetPreviousTestMode()
        {
            if (base.PreviousTestMode == null)
            {
                base.PreviousTestMode = base.CurrentTestMode;
            }
        }
    }
}
