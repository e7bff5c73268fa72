/*
 * Answers a bus-identification request with the fixed bus name "Hart" and returns null for any
 * other message type.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    internal class GetBusIdRequestHandler : ServiceRequestHandler
    {
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // The type check is the only condition, and a match builds a new response on each
            // call.
            if (requestMessage is GetBusIdRequestMessage)
            {
                return new GetBusIdResponseMessage() { BusId = "Hart" };
            }
            return null;
        }
    }
}
