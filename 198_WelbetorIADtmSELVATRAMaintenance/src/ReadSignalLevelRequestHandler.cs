/*
 * Handles a read-signal-level request by calling the abstract ReadSignalLevel a subclass supplies.
 * It returns the float level, success flag and error in a ReadSignalLevelResponseMessage. Other
 * request types yield null. An exception thrown by the read or while building the reply is caught
 * and answered with a reply with only IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadSignalLevelRequestHandler : MaintenanceRequestHandler
    {
        public ReadSignalLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadSignalLevelRequestMessage)
            {
                try
                {
                    float responseValue = float.NaN;
                    ParameterAccessError responseError = null;
                    // reqResult is a bool, taken from the abstract method's return, and it becomes
                    // IsSucceed; the level is sent even when it is false.
                    var reqResult = this.ReadSignalLevel(out responseValue, out responseError);

                    {
                        ReadSignalLevelResponseMessage message = new ReadSignalLevelResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.SignalLevel = responseValue;

                        return message;
                    }
                }
                catch { }

                // Only an exception leads here, so SignalLevel and ErrorInfo keep the response
                // constructor's values.
                ReadSignalLevelResponseMessage res = new ReadSignalLevelResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// Overrides must assign both outs before returning, as C# requires of out parameters.
        /// </summary>
        protected abstract bool ReadSignalLevel(out float signalLevel, out ParameterAccessError error);
    }
}
