using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.UnitHandler
{
    public partial class GetCurrentUnitsHandler : RequestHandler
    {
        private readonly GetCurrentUnitsResponseMessage getCurrentUnitsResponseMessage = new GetCurrentUnitsResponseMessage();

        public GetCurrentUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }
    }
}
