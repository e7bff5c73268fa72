/*
 * Reads one device type through HART requests, one per call, with the step chosen by the inherited
 * m_readPointer. ReadInitShowParam sends command 15 to fill write_protect. ReadMemoryNext sends
 * command 128 to fill percent of range, pressure units and value, and the analog output value.
 * Each request lists its reply fields in order in m_replyPacket, with "dummy" entries whose
 * ByteLength covers bytes no named parameter takes. A call returns false after sending, and true
 * once the pointer passes its last step or the service state does not match.
 */
using System.Collections;
using BelneDor;

namespace DTMLoopTestModule
{
    public class AXRReader : DeviceReader
    {
        public AXRReader()
        {
        }

        protected override bool ReadInitShowParam()
        {
            // In any other state it reports done at once, sending nothing and leaving
            // m_readPointer as it is.
            if (state != EnumServiceState.SVCSTATE_READ_INIT_SHOW)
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
                    m_replyPacket.Clear();

                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);

                    // 15 bytes are skipped before write_protect; with that one-byte field and the
                    // one trailing byte below, the layout totals the 17 passed as the command's
                    // last argument.
                    par.ByteLength = 15;

                    m_replyPacket.Add(par);
                    par2 = m_parList.GetItemByID("write_protect");
                    m_replyPacket.Add(par2);
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                    par.ByteLength = 1;
                    m_replyPacket.Add(par);

                    // Kept in m_currentCmd so the response handler can tell which command a reply
                    // answers; DYFReader's handler reads CommandNum from it.
                    m_currentCmd = new HARTCommand(15, 0, 17);
                    m_comModule.DHrtPrmCmd(new HARTCommand(15, 0, 17), updatePar, m_replyPacket);
                    break;
                default:
                    result = true;
                    break;
            }
            // Incremented on every call, so the call after case 0 lands in default and returns
            // true.
            m_readPointer++;

            return result;
        }

        protected override bool ReadMemoryNext()
        {
            if (state != EnumServiceState.SVCSTATE_READ_PARAM)
                return true;

            bool result = false;
            ArrayList updatePar = new ArrayList();
            m_replyPacket = new ArrayList();
            
            m_replyPacket.Clear();
            
            
            ParInfo par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                        ":s", TValueType.vtString);
            

            ParInfo par2;
            
            switch (m_readPointer)
            {


                case 0:
                    updatePar = null;
                    // Command 128 layout: 1 skipped byte, percent of range, pressure units,
                    // pressure value, 1 skipped byte, analog output value, 1 skipped byte; the
                    // three skipped bytes plus the named fields make the 16 passed below.
                    par.ByteLength = 1;
                    m_replyPacket.Add(par);
                                    
                    par2 = m_parList.GetItemByID("AXR_PV_percent_range");
                    m_replyPacket.Add(par2);

                    par2 = m_parList.GetItemByID("pressure_units");
                    m_replyPacket.Add(par2);
                    par2 = m_parList.GetItemByID("pressure_value");
                    m_replyPacket.Add(par2);
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                    par.ByteLength = 1;
                    m_replyPacket.Add(par);

                    par2 = m_parList.GetItemByID("analog_output_value");
                    m_replyPacket.Add(par2);

                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                    par.ByteLength = 1; 
                    m_replyPacket.Add(par);
                    m_currentCmd = new HARTCommand(128, 0, 16);
                    

                    m_comModule.DHrtPrmCmd(new HARTCommand(128, 0, 16), updatePar, m_replyPacket);
                    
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
