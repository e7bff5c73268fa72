/*
 * Triggers the latch-execute action. The request carries no data, so the handler only calls the
 * derived SetLatchExecute and reports its success flag and error. Other message types return null,
 * and any thrown exception becomes a plain failure response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class WriteLatchExecuteRequestHandler : MaintenanceRequestHandler
    {
        //Constructor
        public WriteLatchExecuteRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            ComponentAdaptor = componentAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(
            AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is WriteLatchExecuteRequestMessage)
            {
                try
                {
                    ParameterAccessError error;
                    // Nothing from the request is read; the message type alone selects this
                    // action.
                    bool isSuccessed = SetLatchExecute(out error);

                    return new WriteLatchExecuteResponseMessage
                    {
                        IsSucceed = isSuccessed,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }

                // Reached only when SetLatchExecute throws, and the exception is discarded.
                return new WriteLatchExecuteResponseMessage
                {
                    IsSucceed = false
                };
            }

            return null;
        }

        /// <summary>
        /// Implementations must assign error on every normal return.
        /// </summary>
        protected abstract bool SetLatchExecute(out ParameterAccessError error);
    }
}
