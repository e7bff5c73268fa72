using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using System;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// HART Write Prognosis Period Request Handler
    /// </summary>
    public class HartWritePrognosisPeriodRequestHandler : WritePrognosisPeriodRequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="componentAdaptor">Adaptor</param>
        public HartWritePrognosisPeriodRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Write Prognosis Pariod
        /// </summary>
        /// <param name="prognosisPeriodValue">Prognosis afect period</param>
        /// <param name="error">Parameter Access Error</param>
        /// <returns>True if success</returns>
        protected override bool WritePrognosisPeriod(ushort prognosisPeriodValue, out ParameterAccessError error)
        {
            // Write data
            WriteParameterResponseInfo responseInfo = null;
            // The value goes out as the two bytes BitConverter produces in host byte order; on a
            // little-endian host 300 (0x012C) is sent as 0x2C, 0x01. The parameter is addressed by
            // the name "Prognosis period".
            if (this.ComponentAdaptor.WriteParameter("Prognosis period"
                , new BinaryByteArrayValue(BitConverter.GetBytes(prognosisPeriodValue))
                , out responseInfo))
            {
                // An out parameter must be assigned on every path, so success reports a null
                // error.
                error = null;
                return true;
            }
            
            // Write fail
            error = responseInfo.ErrorInfo;
            // The caller gets the device's access error from the response info the adaptor set for
            // the failed write.
            return false;
        }
    }
}
