using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OutputHandler
{
    public partial class GetOutputHandler : RequestHandler
    {
        public GetOutputHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }

        /// <summary>
        /// Anything that is not a GetSimulatedOutputRequestMessage is treated as a
        /// GetSensorOutputRequestMessage. Passing any other type makes the cast null and throws on
        /// RequestId.
        /// </summary>
        private static string GetRequestId(OfcRequestMessage requestMessage)
        {
            var getSimulatedOutputRequestMessage = requestMessage as GetSimulatedOutputRequestMessage;

            if (getSimulatedOutputRequestMessage == null)
            {
                var getSensorOutputRequestMessage = requestMessage as GetSensorOutputRequestMessage;

                return getSensorOutputRequestMessage.RequestId;
            }
            return getSimulatedOutputRequestMessage.RequestId;
        }
    }
}
