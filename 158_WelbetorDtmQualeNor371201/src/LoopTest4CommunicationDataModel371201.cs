/*
 * Moves the AO test slot from ext host 2 to ext host 3, compared with
 * LoopTest3CommunicationDataModel371201, and keeps the inherited hardware check.
 */
using System.Linq;
using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._371201
{
    public class LoopTest4CommunicationDataModel371201 : LoopTest3CommunicationDataModel371201
    {
        public LoopTest4CommunicationDataModel371201(LoopTestDataModel dataModel)
            : base(dataModel)
        {
            // Overrides the 4 set by the LoopTest3 constructor, which runs first.
            v_buf_target_contact_output = 8;
        }

        /// <summary>
        /// 入出力テスト::命令ごとの処理::状態No=0x0140-Command
        /// </summary>
        protected override byte[] MakeCommand140(byte[] testvalue)
        {
            // Only the order differs from the parent: ext host 2 is now sent as stored, and the
            // test value fills slot 3.
            return new byte[] { REC_IO_SIMULATE_H, REC_IO_SIMULATE_L }
                .Concat(v_ao_simulate_ext_host_0)
                .Concat(v_ao_simulate_ext_host_1)
                .Concat(v_ao_simulate_ext_host_2)
                .Concat(testvalue)
                .Concat(v_do_simulate_mode_ext_host)
                .Concat(v_do_simulate_value_ext_host)
                .ToArray();
        }

        protected override void UpdateTestMode()
        {

            // Records slot 3 so the tracked mode matches the slot that MakeCommand140 overwrites.
            CurrentTestMode = v_ao_simulate_ext_host_3;
            SetPreviousTestMode();

        }
    }
}
