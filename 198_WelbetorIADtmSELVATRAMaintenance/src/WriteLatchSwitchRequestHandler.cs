using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The write latch switch request handler.
    /// </summary>
    public abstract class WriteLatchSwitchRequestHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Set LatchSwitch.
        /// </summary>
        protected abstract bool SetLatchSwitch(LatchSwitchTypes latchSwitchTypes, out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteLatchSwitchRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public WriteLatchSwitchRequestHandler(IFunctionComponentAdaptor componentAdaptor)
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
            // The message is cast because its LatchSwitch value is the input to the write. Any
            // other type, or null, gets a null reply.
            var message = requestMessage as WriteLatchSwitchRequestMessage;
            if (message != null)
            {
                try
                {
                    ParameterAccessError error = null;
                    // The LatchSwitch value is passed through unchecked, so any range check is
                    // left to the override.
                    bool result = SetLatchSwitch(message.LatchSwitch, out error);

                    return new WriteLatchSwitchResponseMessage()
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
                return new WriteLatchSwitchResponseMessage()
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
