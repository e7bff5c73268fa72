using System;
using System.Text;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Write prognosis level request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartWritePrognosisLevelRequestHandler : WritePrognosisLevelRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartWritePrognosisLevelRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartWritePrognosisLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { }

        /// <summary>
        /// Writes the prognosis level.
        /// </summary>
        /// <param name="prognosisLevelValue">Prognosis level value</param>
        /// <param name="error">Read parameter error</param>
        /// <returns>True, if write parameter successed.</returns>
        /// <CreateDate>2016/7/15</CreateDate>
        protected override bool WritePrognosisLevel(float prognosisLevelValue, out ParameterAccessError error)
        {
            WriteParameterResponseInfo resp = null;

            // The float is sent as its four IEEE 754 bytes in host byte order. For example, 1.0f
            // is sent as 00 00 80 3F.
            var ret = this.ComponentAdaptor.WriteParameter("Prognosis level",
                                                           new BinaryByteArrayValue(BitConverter.GetBytes(prognosisLevelValue)), out resp);

            if (ret)
            {
                error = null;
                return true;
            }
            else
            {
                // Passes up the device's error from the write response on failure.
                error = resp.ErrorInfo;
                return false;
            }
        }
    }
}
