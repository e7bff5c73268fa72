using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using DataAccessError = Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Write latch switch request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartWriteLatchSwitchRequestHandler : WriteLatchSwitchRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartWriteLatchSwitchRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartWriteLatchSwitchRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Sets the latch switch.
        /// </summary>
        /// <param name="latchSwitchTypes">Latch switch</param>
        /// <param name="error">Write parameter response information</param>
        /// <returns>True, if write parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool SetLatchSwitch(LatchSwitchTypes latchSwitchTypes, out ParameterAccessError error)
        {
            // NO_CHANGE has no device code, so it is rejected locally with an internal error before
            // anything is sent.
            if (latchSwitchTypes == LatchSwitchTypes.NO_CHANGE)
            {
                error = new ParameterAccessError
                {
                    Error = DataAccessError.INTERNAL_ERROR,
                    ErrorCode = string.Empty
                };
                return false;
            }

            // Each switch type maps to the one-byte code the device expects, from 0x00 for NOT_LATCHED
            // up to 0x05. Any value not listed falls back to 0x00, the NOT_LATCHED code.
            byte latchSwitch = 0x00;
            switch (latchSwitchTypes)
            {
                case LatchSwitchTypes.NOT_LATCHED:
                    latchSwitch = 0x00;
                    break;
                case LatchSwitchTypes.LATCH_NOW:
                    latchSwitch = 0x01;
                    break;
                case LatchSwitchTypes.ALARM_REC_1:
                    latchSwitch = 0x02;
                    break;
                case LatchSwitchTypes.ALARM_REC_2:
                    latchSwitch = 0x03;
                    break;
                case LatchSwitchTypes.ALARM_REC_3:
                    latchSwitch = 0x04;
                    break;
                case LatchSwitchTypes.ALARM_REC_4:
                    latchSwitch = 0x05;
                    break;
            }

            WriteParameterResponseInfo resp = null;
            // The code is written as a single raw byte to the "Latch switch" parameter.
            var ret = this.ComponentAdaptor.WriteParameter("Latch switch",
                                                           new BinaryByteArrayValue(new byte[] { latchSwitch }), out resp);
            if (ret)
            {
                error = null;
                return true;
            }
            else
            {
                // On failure the device's own error from the write response is passed up. This
                // assumes the adaptor has filled resp.
                error = resp.ErrorInfo;
                return false;
            }
        }
    }
}
