using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read prognosis alarm time request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartReadPrognosisAlarmTimeRequestHandler : ReadPrognosisAlarmTimeRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisAlarmTimeRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadPrognosisAlarmTimeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Reads "Prognosis alarm time"; the reply bytes come back in BitConverter order, the same order the
        /// write handler sends.
        /// </summary>
        protected override bool ReadPrognosisAlarmTime(out ushort prognosisAlarmTimeValue, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("Prognosis alarm time", out readParameterResponse))
            {
                byte[] bytes = (readParameterResponse.Value as BinaryByteArrayValue).Value;
                prognosisAlarmTimeValue = BitConverter.ToUInt16(bytes, 0);
                error = null;
                return true;
            }

            prognosisAlarmTimeValue = 0;
            error = readParameterResponse.ErrorInfo;
            return false;
        }
    }
}
