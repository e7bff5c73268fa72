using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Read prognosis level request handler
    /// </summary>
    /// <Project>IA V2.01 HART UTILITIES CONNECTION PACKAGE </Project>
    /// <ProjectCode>V201100</ProjectCode>
    /// <CreateDate>2016-07-15</CreateDate>
    public class HartReadPrognosisLevelRequestHandler : ReadPrognosisLevelRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadPrognosisLevelRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        /// <CreateDate>2016/7/15</CreateDate>
        public HartReadPrognosisLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Reads "Prognosis level"; the reply bytes come back in BitConverter order, the same order the
        /// write handler sends.
        /// </summary>
        protected override bool ReadPrognosisLevel(out float prognosisLevelValue, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("Prognosis level", out readParameterResponse))
            {
                byte[] bytes = (readParameterResponse.Value as BinaryByteArrayValue).Value;
                prognosisLevelValue = BitConverter.ToSingle(bytes, 0);
                error = null;
                return true;
            }

            prognosisLevelValue = float.NaN;
            error = readParameterResponse.ErrorInfo;
            return false;
        }
    }
}
