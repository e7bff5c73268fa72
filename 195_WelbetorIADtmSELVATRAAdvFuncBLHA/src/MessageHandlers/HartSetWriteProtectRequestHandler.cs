/*
 * Handles a set-write-protect request for HART devices.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    public class HartSetWriteProtectRequestHandler : SetWriteProtectRequestHandler
    {
        public HartSetWriteProtectRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {

        }
        /// <summary>
        /// Performs no device access: every call, whatever the password, returns true with a null
        /// error.
        /// </summary>
        protected override bool SetWriteProtect(string password, out ParameterAccessError error)
        {
            error = null;
            return true;
        }
    }
}
