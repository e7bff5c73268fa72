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
    /// The Read TLA request handler.
    /// </summary>
    public abstract class ReadTLARequestMessageHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Read TLA.
        /// </summary>
        protected abstract bool ReadTLA(out float tlaValue, out ParameterAccessError error);

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadTLARequestMessageHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">
        /// The component Adaptor.
        /// </param>
        public ReadTLARequestMessageHandler(IFunctionComponentAdaptor componentAdaptor)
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
            // Only the type is checked because the read takes no input. Any other type, or null,
            // gets a null reply.
            if (requestMessage is ReadTLARequestMessage)
            {
                try
                {
                    var tlaValue = float.NaN;
                    ParameterAccessError error = null;
                    // The override must assign tlaValue. NaN is only a placeholder and is overwritten
                    // before the reply is built.
                    bool result = ReadTLA(out tlaValue, out error);

                    return new ReadTLAResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error,
                        TLAValue = tlaValue
                    };
                }
                catch
                {
                }
                // This is reached only when the read throws. The exception is dropped, and the
                // reply has IsSucceed false, no ErrorInfo, and TLAValue at the type's default
                // rather than NaN.
                return new ReadTLAResponseMessage()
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
