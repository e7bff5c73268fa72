using System;
using System.Text;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Write prognosis alarm time request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartWritePrognosisAlarmTimeRequestHandler : WritePrognosisAlarmTimeRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartWritePrognosisAlarmTimeRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartWritePrognosisAlarmTimeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Writes the prognosis alarm time.
        /// </summary>
        /// <param name="prognosisAlarmTimeValue">Prognosis alarm time value</param>
        /// <param name="error">Write parameter error</param>
        /// <returns>True, if write parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool WritePrognosisAlarmTime(ushort prognosisAlarmTimeValue, out ParameterAccessError error)
        {
            WriteParameterResponseInfo resp = null;

            // The ushort is sent as two bytes in BitConverter's order, which is the host's byte
            // order (little-endian on .NET Framework for Windows). For example, 300 is sent as
            // 0x2C 0x01.
            var ret = this.ComponentAdaptor.WriteParameter("Prognosis alarm time",
                                                           new BinaryByteArrayValue(BitConverter.GetBytes(prognosisAlarmTimeValue)), out resp);

            if (ret)
            {
                error = null;
                return true;
            }
            else
            {
                // On failure the device's error from the write response is returned; the adaptor
                // is expected to fill resp.
                error = resp.ErrorInfo;
                return false;
            }
        }
    }
}
