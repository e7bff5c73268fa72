using System.Collections.Concurrent;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    /// <summary>
    /// The Write TLA request handler.
    /// </summary>
    public abstract class WriteTLARequestMessageHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Write TLA.
        /// </summary>
        protected abstract bool WriteTLA(float tlaValue, out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteTLARequestMessageHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public WriteTLARequestMessageHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            // A null adaptor is accepted here. TraceLogger then returns null and all logging
            // helpers do nothing.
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
            // Only a WriteTLARequestMessage is handled. Any other request type, including null,
            // gets a null reply instead of a response message.
            var message = requestMessage as WriteTLARequestMessage;
            if (message != null)
            {
                try
                {
                    var tlaV = message.TLAValue;
                    ParameterAccessError error = null;
                    // The reply takes both the success flag and the error from the device-specific
                    // write. Because error is an out parameter, it holds whatever the override
                    // assigns, even when the write succeeds.
                    bool result = WriteTLA(tlaV, out error);

                    return new WriteTLAResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error
                    };                   
                }
                catch
                {
                }
                // This is reached only when the write throws. The exception is dropped, and the
                // reply carries IsSucceed false with no ErrorInfo, so the caller cannot see the
                // cause.
                return new WriteTLAResponseMessage()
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
