using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.License.Management;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler for read signal level request 
    /// </summary>
    public class HartReadSignalLevelRequestHandler : ReadSignalLevelRequestHandler
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadSignalLevelRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadSignalLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Reads "Signal level"; the reply bytes come back in BitConverter order, the same order the
        /// write handler sends.
        /// </summary>
        protected override bool ReadSignalLevel(out float signalLevel, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("Signal level", out readParameterResponse))
            {
                byte[] bytes = (readParameterResponse.Value as BinaryByteArrayValue).Value;
                signalLevel = BitConverter.ToSingle(bytes, 0);
                error = null;
                return true;
            }

            signalLevel = float.NaN;
            error = readParameterResponse.ErrorInfo;
            return false;
        }
        #endregion
    }
}
