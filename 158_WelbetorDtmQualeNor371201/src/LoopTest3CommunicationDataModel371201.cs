/*
 * Reads the hardware-devices response to decide whether the advanced AIO bit is set. Builds
 * command 140 with the test value in the ext-host-2 AO slot, which is the same slot UpdateTestMode
 * records as the current mode.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._371201
{
    public class LoopTest3CommunicationDataModel371201 : LoopTest2CommunicationDataModel371201
    {
        protected const byte AIO_HARD_TYPE_ADVANCE = 0x02;
        protected const ushort AIO_MODULE_TYPE = 0x0C00;

        public LoopTest3CommunicationDataModel371201(LoopTestDataModel dataModel)
            : base(dataModel)
        {
            // LoopTest4CommunicationDataModel371201 replaces this 4 with 8.
            v_buf_target_contact_output = 4;
        }

        public override bool IsValidCondition(Dictionary<string, byte[]> responseData)
        {
            return VALID_CONDITION_AIO_ADVANCE(responseData);
        }

        protected bool VALID_CONDITION_AIO_ADVANCE(Dictionary<string, byte[]> responseData)
        {
            bool isBigEnd = true;

            // ToArray makes a copy, so the reversal below leaves the caller's array untouched. A
            // missing key throws KeyNotFoundException.
            byte[] data = responseData["v_hardware_devices"].ToArray() ;
            if (BitConverter.IsLittleEndian == isBigEnd)
            {
                Array.Reverse(data); // Reverse for BigEndian
            }
            // Shift binds tighter than AND. For example, bytes 08 00 read as 0x0800, mask to
            // 0x0800, shift to 2, and AND 2 gives true. Bytes 04 00 shift to 1 and give false.
            return ((BitConverter.ToUInt16(data, 0) & AIO_MODULE_TYPE) >> 10 & AIO_HARD_TYPE_ADVANCE) != 0;
        }

        protected override byte[] MakeCommand140(byte[] testvalue)
        {
            // The test value takes the place of the ext-host-2 slot. The other AO slots and both
            // DO fields are sent as stored.
            return new byte[] { REC_IO_SIMULATE_H, REC_IO_SIMULATE_L }
                .Concat(v_ao_simulate_ext_host_0)
                .Concat(v_ao_simulate_ext_host_1)
                .Concat(testvalue)
                .Concat(v_ao_simulate_ext_host_3)
                .Concat(v_do_simulate_mode_ext_host)
                .Concat(v_do_simulate_value_ext_host)
                .ToArray();
        }

        protected override void UpdateTestMode()
        {

            CurrentTestMode = v_ao_simulate_ext_host_2;
            SetPreviousTestMode();

        }
    }
}
