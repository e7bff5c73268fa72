using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read TLA request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartReadTLARequestMessageHandler : ReadTLARequestMessageHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadTLARequestMessageHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadTLARequestMessageHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Reads "TLA"; the reply bytes come back in BitConverter order, the same order the
        /// write handler sends.
        /// </summary>
        protected override bool ReadTLA(out float tlaValue, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("TLA", out readParameterResponse))
            {
                byte[] bytes = (readParameterResponse.Value as BinaryByteArrayValue).Value;
                tlaValue = BitConverter.ToSingle(bytes, 0);
                error = null;
                return true;
            }

            tlaValue = float.NaN;
            error = readParameterResponse.ErrorInfo;
            return false;
        }
    }

}
