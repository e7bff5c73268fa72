/*
 * Reads a device that reports either flow or temperature, and changes what it reads and shows to
 * match the device's configuration. ReadInitShowParam sends command 131. OnReceiveResponse parses
 * sensor status, function and analog-output selection from that reply and sets bTemp through
 * IsTempSensor. It then hides one set of parameters, shows the other, and swaps the unit list on
 * pressure_units. ReadMemoryNext runs three HART requests, one per call by m_readPointer. Its
 * steps 1 and 2 branch on bTemp, so the command 131 reply must be handled before them for the
 * branch to match the device.
 */
using System.Collections;
using BelneDor;

namespace DTMLoopTestModule
{
    public class DYFReader : DeviceReader
    {
        /// <summary>
        /// These are device-specific command numbers; OnReceiveResponse spots the type reply by
        /// comparing m_currentCmd.CommandNum with READ_DYF_TYPE.
        /// </summary>
        const int READ_DYF_TYPE = 131;
        const int READ_DYF_TEMP = 144;
        const int READ_TEMP_VALUE = 129;
        const int AO_SEL_TEMP = 1;
        const int AO_SEL_FLOW = 0;

        const int STATUS_DISP = 1;
        const int STATUS_ENUM = 4;
        /// <summary>
        /// This status bit is set to hide a parameter and cleared to show it; |= and &amp;= ~ leave
        /// the other status bits unchanged.
        /// </summary>
        const TStatusType ST_HIDE = (TStatusType)8;

        /// <summary>
        /// These hold the last values from the command 131 reply and stay 0 until that reply is
        /// parsed.
        /// </summary>
        int DYF_SensorStatus;
        int DYF_Function;
        int DYF_AO_Select;

        /// <summary>
        /// Set from IsTempSensor on each type reply; it is false before that, so the flow branch is
        /// the default.
        /// </summary>
        bool bTemp;
        EnumRange unitEnumTemp;
        EnumRange unitEnumFlow;

        public DYFReader()
            : base()
        { 
        }

        /// <summary>
        /// True only when all three hold: sensor status 1, function other than 5, and output on
        /// AO_SEL_TEMP; for example, status 1, function 5, select 1 gives false.
        /// </summary>
        private bool IsTempSensor()
        {
            if (DYF_SensorStatus == 1
                && DYF_Function != 5
                && DYF_AO_Select == AO_SEL_TEMP)
            {
                return true;            
            }
            return false;
        }

        protected override void InitParList()
        {
            // Base parameters are added first; pressure_units is looked up below, so it must
            // already be in the list.
            base.InitParList();

            const TStatusType ST_NORMAL = (TStatusType)1040;

            ParInfo par = new ParInfo("DYF_sensor_status", ST_NORMAL, "", TValueType.VALUE1_BYTE, "Sensor Status", STATUS_DISP);
            m_parList.AddParameter(par);
            par = new ParInfo("DYF_function", ST_NORMAL, "", TValueType.VALUE1_BYTE, "Function", STATUS_DISP);
            m_parList.AddParameter(par);
            par = new ParInfo("DYF_a_out_select", ST_NORMAL, "", TValueType.VALUE1_BYTE, "Analog Out Select", STATUS_DISP);
            m_parList.AddParameter(par);
            par = new ParInfo("DYF_temp_output_curr", ST_NORMAL, "", TValueType.vtFloat, "Temp Output current", STATUS_ENUM);
            m_parList.AddParameter(par);
            par = new ParInfo("DYF_temp_value", ST_NORMAL, "", TValueType.vtFloat, "Temperature(Temp)", STATUS_ENUM);
            par.DisplayFormat = ":.0";
            m_parList.AddParameter(par);

            // Saves the unit list pressure_units starts with, so the flow branch can restore it
            // after the temperature list replaced it.
            par = m_parList.GetItemByID("pressure_units");
            unitEnumFlow = par.EnumRange;

            // This is the unit list used in temperature mode: 0 is degC and 1 is degF.
            unitEnumTemp = new EnumRange();
            unitEnumTemp.AddValueCapPair(0, "degC");
            unitEnumTemp.AddValueCapPair(1, "degF");
        }

        protected override int OnReceiveResponse()
        {
            ParInfo par;
            int ret = base.OnReceiveResponse();
 
            // A negative base result is passed on without changing any parameter state.
            if (ret < 0)
                return ret;
            if (m_currentCmd.CommandNum == READ_DYF_TYPE)
            {
                // Only the three named entries are read; other entries fall through. int.Parse
                // throws if a value's text is not a whole number.
                foreach (ParInfo par1 in m_replyPacket)
                {
                    switch (par1.NameID)
                    {
                        case "DYF_sensor_status":
                            DYF_SensorStatus = int.Parse(par1.Value.ToString());
                            break;
                        case "DYF_function":
                            DYF_Function = int.Parse(par1.Value.ToString());
                            break;
                        case "DYF_a_out_select":
                            DYF_AO_Select = int.Parse(par1.Value.ToString());
                            break;
                    }
                }

                // Both branches set all five parameters, so a later reply with a different
                // configuration fully reverses an earlier one.
                bTemp = IsTempSensor();
                if (bTemp)
                {
                    // In temperature mode, temperature output current and temperature value are
                    // shown, loop current and pressure value are hidden, and pressure_units gets
                    // the degC/degF list.
                    par = m_parList.GetItemByID("DYF_temp_output_curr");
                    par.Status &= ~ST_HIDE;
                    par = m_parList.GetItemByID("analog_output_value");
                    par.Status |= ST_HIDE;
                    par = m_parList.GetItemByID("pressure_value");
                    par.Status |= ST_HIDE;
                    par = m_parList.GetItemByID("DYF_temp_value");
                    par.Status &= ~ST_HIDE;
                    par = m_parList.GetItemByID("pressure_units");
                    par.EnumRange = unitEnumTemp;
                }
                else
                {
                    // Flow mode mirrors the branch above and restores the saved flow unit list.
                    par = m_parList.GetItemByID("DYF_temp_output_curr");
                    par.Status |= ST_HIDE;
                    par = m_parList.GetItemByID("analog_output_value");
                    par.Status &= ~ST_HIDE;
                    par = m_parList.GetItemByID("pressure_value");
                    par.Status &= ~ST_HIDE;
                    par = m_parList.GetItemByID("DYF_temp_value");
                    par.Status |= ST_HIDE;
                    par = m_parList.GetItemByID("pressure_units");
                    par.EnumRange = unitEnumFlow;
                }
            }
            return ret;
        }

        protected override bool ReadInitShowParam()
        {
            // In any other state it reports done without sending or advancing m_readPointer.
            if (state != EnumServiceState.SVCSTATE_READ_INIT_SHOW)
                return true;

            bool result = false;
            ArrayList updatePar = new ArrayList();
            m_replyPacket = new ArrayList();
            ParInfo par;

            switch (m_readPointer)
            {
                case 0:
                    // Command 131 reply: sensor status, function, 8 skipped bytes, then
                    // analog-output select; the three one-byte fields make 11, the last command
                    // argument.
                    updatePar = null;
                    par = m_parList.GetItemByID("DYF_sensor_status");
                    m_replyPacket.Add(par);
                    par = m_parList.GetItemByID("DYF_function");
                    m_replyPacket.Add(par);
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                        ":s", TValueType.vtString);
                    par.ByteLength = 8;
                    m_replyPacket.Add(par);
                    par = m_parList.GetItemByID("DYF_a_out_select");
                    m_replyPacket.Add(par);
                    // Recorded here so OnReceiveResponse treats this reply as the type reply.
                    m_currentCmd = new HARTCommand(READ_DYF_TYPE, 0, 11);
                    m_comModule.DHrtPrmCmd(new HARTCommand(READ_DYF_TYPE, 0, 11), updatePar, m_replyPacket);
                    break;
                default:
                    result = true;
                    break;
            }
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
            ParInfo par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                        ":s", TValueType.vtString);
            ParInfo par2;

            switch (m_readPointer)
            {
                case 0:
                    updatePar = null;
                    par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                    // This is the same command 15 layout YTAReader uses: 3 skipped bytes, upper
                    // and lower range values, a skipped 4-byte float, write_protect and 1 trailing
                    // byte, 17 in all.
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
                    // Flow devices get command 2 with loop current and 4 skipped bytes;
                    // temperature devices get command 144 with temperature output current and
                    // percent of range. Both replies are 8 bytes.
                    if (!bTemp)
                    {
                        par2 = m_parList.GetItemByID("analog_output_value");
                        m_replyPacket.Add(par2);
                        par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                                        ":s", TValueType.vtString);
                        par.ByteLength = 4;
                        m_replyPacket.Add(par);

                        m_currentCmd = new HARTCommand(2, 0, 8);
                        m_comModule.DHrtPrmCmd(new HARTCommand(2, 0, 8), updatePar, m_replyPacket);
                    }
                    else
                    {
                        par2 = m_parList.GetItemByID("DYF_temp_output_curr");
                        m_replyPacket.Add(par2);
                        par2 = m_parList.GetItemByID("PV_percent_range");
                        m_replyPacket.Add(par2);
                        m_currentCmd = new HARTCommand(READ_DYF_TEMP, 0, 8);
                        m_comModule.DHrtPrmCmd(new HARTCommand(READ_DYF_TEMP, 0, 8), updatePar, m_replyPacket);
                    }
                    break;

                case 2:
                    updatePar = null;
                    // Cleared so the packet holds only this step's entries.
                    m_replyPacket.Clear();
                    // Flow uses command 128: 1 skipped byte, percent of range, units and pressure
                    // value, 10 bytes. Temperature uses command 129: 1 skipped byte, units,
                    // temperature value and 5 skipped bytes, 11 bytes, with units decoded by the
                    // degC/degF list.
                    if (!bTemp)
                    {
                        par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                        par.ByteLength = 1;
                        m_replyPacket.Add(par);
                        par2 = m_parList.GetItemByID("PV_percent_range");
                        m_replyPacket.Add(par2);
                        par2 = m_parList.GetItemByID("pressure_units");
                        m_replyPacket.Add(par2);
                        par2 = m_parList.GetItemByID("pressure_value");
                        m_replyPacket.Add(par2);

                        m_currentCmd = new HARTCommand(128, 0, 10);
                        m_comModule.DHrtPrmCmd(new HARTCommand(128, 0, 10), updatePar, m_replyPacket);
                    }
                    else
                    {
                        par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                        par.ByteLength = 1;
                        m_replyPacket.Add(par);
                        par2 = m_parList.GetItemByID("pressure_units");
                        m_replyPacket.Add(par2);
                        par2 = m_parList.GetItemByID("DYF_temp_value");
                        m_replyPacket.Add(par2);
                        par = new ParInfo("dummy", TStatusType.FLAG_NEED_UNPACK,
                            ":s", TValueType.vtString);
                        par.ByteLength = 5;
                        m_replyPacket.Add(par);

                        m_currentCmd = new HARTCommand(READ_TEMP_VALUE, 0, 11);
                        m_comModule.DHrtPrmCmd(new HARTCommand(READ_TEMP_VALUE, 0, 11), updatePar, m_replyPacket);
                    }
                    break;

                default:
                    result = true;
                    break;
            }
            // Incremented on every call; the fourth call falls into default and returns true.
            m_readPointer++;

            return result;
        }
    }
}
