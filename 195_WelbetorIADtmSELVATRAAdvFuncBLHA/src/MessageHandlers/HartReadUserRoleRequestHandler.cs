using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    /// <summary>
    /// Adds no behaviour beyond the base handler and only binds it to the HART component adaptor.
    /// </summary>
    public class HartReadUserRoleRequestHandler : ReadUserRoleRequestHandler
    {
        public HartReadUserRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { 

        }
    }
}
