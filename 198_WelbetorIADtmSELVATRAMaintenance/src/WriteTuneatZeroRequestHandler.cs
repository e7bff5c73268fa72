using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The Write Tuneat Zero handler.
    /// </summary>
    public abstract class WriteTuneatZeroRequestHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Write Tuneat Zero.
        /// </summary>
        protected abstract bool WriteTuneatZero(out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteTuneatZeroRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public WriteTuneatZeroRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            // A null adaptor is accepted here. Logging then does nothing.
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Process the request message from DD block
        /// </summary>
        /// <param name="requestMessage">
        /// The message.
        /// </param>
        /// <returns>
        /// The <see cref="AdvanceFunctionResponseMessage"/>.
        /// </returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Only the type is checked because the request carries no value; the action itself is
            // the whole request. Any other type, or null, gets a null reply.
            if (requestMessage is WriteTuneatZeroRequestMessage)
            {
                try
                {
                    ParameterAccessError error = null;
                    // The reply takes the result and error exactly as the override sets them.
                    bool result = WriteTuneatZero(out error);

                    return new WriteTuneatZeroResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error
                    };
                }
                catch
                {
                }
                // This is reached only when the write throws. The exception is dropped, and the
                // reply has IsSucceed false and no ErrorInfo.
                return new WriteTuneatZeroResponseMessage()
                {
                    IsSucceed = false
                };
            }
            else
            {
                return null;
            }
        }
    }
}
