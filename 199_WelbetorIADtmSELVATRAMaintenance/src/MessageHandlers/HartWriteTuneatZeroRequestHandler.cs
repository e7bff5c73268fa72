using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Write tune at zero request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartWriteTuneatZeroRequestHandler : WriteTuneatZeroRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartWriteTuneatZeroRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartWriteTuneatZeroRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Writes the tuneat zero.
        /// </summary>
        /// <param name="error">The read parameter response information</param>
        /// <returns>True, if write parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool WriteTuneatZero(out ParameterAccessError error)
        {
            // Writing 0x01 to the execute parameter starts the zero tuning on the device. The
            // method returns once the write is acknowledged, not when tuning has finished.
            WriteParameterResponseInfo resp = null;
            var ret = this.ComponentAdaptor.WriteParameter("Tuning at zero exe",
                                                           new BinaryByteArrayValue(new byte[] { 0x01 }), out resp);
            if (ret)
            {
                error = null;
                return true;
            }
            else
            {
                // The error comes from the write response, which the adaptor is expected to fill
                // on failure.
                error = resp.ErrorInfo;
                return false;
            }
        }
    }
}
