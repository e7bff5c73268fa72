/*
 * Answers a request that asks whether the DTM is online. Outside simulate mode it reads the online
 * state held by the parameter-access base class. In simulate mode it reads the connection flag of
 * the shared simulator singleton instead.
 */
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    internal class GetDtmOnlineStateRequestHandler : DtmParameterAccessRequestHandler
	{

        IFunctionAdaptor functionAdaptor;

        public GetDtmOnlineStateRequestHandler(IFunctionAdaptor functionComponent)
            : base(functionComponent)
        {
            functionAdaptor = functionComponent;
        }
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as Welbetor.IA.VerificationTool.Datatypes.Messages.GetDtmOnlineStateRequestMessage;
            if (message != null)
            {
                Welbetor.IA.VerificationTool.Datatypes.Messages.GetDtmOnlineStateResponseMessage responseMessage = new Welbetor.IA.VerificationTool.Datatypes.Messages.GetDtmOnlineStateResponseMessage();

                // The simulator singleton picks the source on every call. The live state counts as
                // online only when it equals DtmOnline exactly, and every other state reads as
                // offline.
                if (!Simulator.DtmFunctionSimulator.Instance.IsSimulateMode)
                {
                    responseMessage.DtmIsOnline = this.DtmOnlineState == AdvanceFunction.DataTypes.DtmOnlineState.DtmOnline;
                }
                else
                {
                    // In simulate mode the live device state is not consulted at all.
                    responseMessage.DtmIsOnline = Simulator.DtmFunctionSimulator.Instance.IsConnected;
                }
                
                return responseMessage;
            }
            // Any other request type gets null, so the dispatcher can treat it as not handled by
            // this handler.
            return null;
        }

	}
}
