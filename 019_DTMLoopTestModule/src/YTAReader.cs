/*
 * Reads range values, write-protect, loop current and primary value from one device type in three
 * HART requests, one per call, chosen by the inherited m_readPointer. Step 0 sends command 15,
 * step 1 command 2 and step 2 command 1. Each step lists its reply fields in order in
 * m_replyPacket, pads unmapped bytes with "dummy" entries, and records the command in
 * m_currentCmd. A call returns false after sending, and true once the pointer passes step 2 or the
 * state is not parameter reading.
 */
using System.Collections;
using BelneDor;

namespace DTMLoopTestModule
{
    public class YTAReader : DeviceReader
    {
        public YTAReader()
        {
        }

        protected override bool ReadMemoryNext()
        {
            if (state != EnumServiceState.SVCSTATE_READ_PARAM)
                return true;

            bool result = false;
            ArrayList updatePar = new ArrayList();
            m_replyPacket = new ArrayList();
            ParInfo par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                        ":s", TValueType.vtString);
            ParInfo par2;

            switch (m_readPointer)
            {
                case 0:
                    updatePar = null;
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                    // Reply layout: 3 skipped bytes, upper and lower range values, a skipped
                    // 4-byte float, write_protect and 1 trailing byte, totalling the 17 passed as
                    // the last argument.
                    par.ByteLength = 3;
                    m_replyPacket.Add(par);
                    par2 = m_parList.GetItemByID("PV_URV");
                    m_replyPacket.Add(par2);
                    par2 = m_parList.GetItemByID("PV_LRV");
                    m_replyPacket.Add(par2);
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtFloat);
                    par.ByteLength = 4;
                    m_replyPacket.Add(par);
                    par2 = m_parList.GetItemByID("write_protect");
                    m_replyPacket.Add(par2);
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                    par.ByteLength = 1;
                    m_replyPacket.Add(par);

                    m_currentCmd = new HARTCommand(15, 0, 17);
                    m_comModule.DHrtPrmCmd(new HARTCommand(15, 0, 17), updatePar, m_replyPacket);
                    break;

                case 1:
                    updatePar = null;
                    // Command 2 reply: loop current into analog_output_value, then percent of
                    // range; the two fields make the 8 bytes passed below.
                    par2 = m_parList.GetItemByID("analog_output_value");
                    m_replyPacket.Add(par2);
                    par2 = m_parList.GetItemByID("PV_percent_range");
                    m_replyPacket.Add(par2);

                    m_currentCmd = new HARTCommand(2, 0, 8);
                    m_comModule.DHrtPrmCmd(new HARTCommand(2, 0, 8), updatePar, m_replyPacket);
                    break;

                case 2:
                    updatePar = null;
                    m_replyPacket.Clear();
                    par2 = m_parList.GetItemByID("pressure_units");
                    m_replyPacket.Add(par2);
                    par2 = m_parList.GetItemByID("pressure_value");
                    m_replyPacket.Add(par2);

                    m_currentCmd = new HARTCommand(1, 0, 5);
                    m_comModule.DHrtPrmCmd(new HARTCommand(1, 0, 5), updatePar, m_replyPacket);
                    break;

                default:
                    result = true;
                    break;
            }
            m_readPointer++;

            return result;
        }
    }
}
