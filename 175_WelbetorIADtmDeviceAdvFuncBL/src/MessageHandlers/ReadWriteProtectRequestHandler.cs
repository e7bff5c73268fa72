using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Read Write Protect Request Handler
    /// </summary>
    public abstract class ReadWriteProtectRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets the component adaptor.
        /// </summary>
        /// <value>
        /// The component adaptor.
        /// </value>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadWriteProtectRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public ReadWriteProtectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Readwrites the protect.
        /// </summary>
        /// <param name="isWriteProtect">if set to <c>true</c> [is write protect].</param>
        /// <param name="error">The error.</param>
        /// <returns></returns>
        protected abstract bool ReadWriteProtect(out bool isWriteProtect, out ParameterAccessError error);

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Any request that is not a ReadWriteProtectRequestMessage gets null, so the caller
            // can try the next handler.
            if (requestMessage is ReadWriteProtectRequestMessage)
            {
                try
                {
                    // Starts as protected so that, if the subclass returns without setting a
                    // meaningful state, the screen sees the device as locked.
                    bool isWriteProtect = true;
                    ParameterAccessError error = null;
                    // The subclass sets both the result and the error. A failed read may still
                    // carry a protection state, and it is passed on as is.
                    bool result = this.ReadWriteProtect(out isWriteProtect, out error);

                    ReadWriteProtectResponseMessage response = new ReadWriteProtectResponseMessage();
                    response.IsSucceed = result;
                    response.ErrorInfo = error;
                    // IsProtected is copied even when result is false. The screen should check
                    // IsSucceed before trusting it.
                    response.IsProtected = isWriteProtect;
                    return response;
                }
                catch
                {
                }

                // Reached only when ReadWriteProtect or building the response throws. The
                // exception is swallowed, and the reply carries no error info and the default
                // IsProtected.
                ReadWriteProtectResponseMessage failResult = new ReadWriteProtectResponseMessage();
                failResult.IsSucceed = false;
                return failResult;
            }
            else
            {
                return null;
            }
        }
    }
}
