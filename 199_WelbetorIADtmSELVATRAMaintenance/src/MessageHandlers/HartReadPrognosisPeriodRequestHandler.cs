using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read prognosis period request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartReadPrognosisPeriodRequestHandler : ReadPrognosisPeriodRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisPeriodRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadPrognosisPeriodRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { }

        /// <summary>
        /// Reads "Prognosis period"; the reply bytes come back in BitConverter order, the same order the
        /// write handler sends.
        /// </summary>
        protected override bool ReadPrognosisPeriod(out ushort prognosisPeriodValue, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("Prognosis period", out readParameterResponse))
            {
                byte[] bytes = (readParameterResponse.Value as BinaryByteArrayValue).Value;
                prognosisPeriodValue = BitConverter.ToUInt16(bytes, 0);
                error = null;
                return true;
            }

            prognosisPeriodValue = 0;
            error = readParameterResponse.ErrorInfo;
            return false;
        }

    }
}
