/*
 * Serves a read-prognosis-level request by calling an abstract read a subclass supplies. It wraps
 * the returned float level, success flag and error in a ReadPrognosisLevelResponseMessage. A
 * request of any other type gets null. An exception during the read or reply building is caught
 * and answered with a reply carrying only IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisLevelRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisLevelRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisLevelRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    float prognosisLevelValue = float.NaN;
                    bool reqResult = false;

                    {
                        // The level and error pass to the reply unchanged, even when this returns
                        // false.
                        reqResult = ReadPrognosisLevel(out prognosisLevelValue, out responseError);
                    }

                    {
                        ReadPrognosisLevelResponseMessage message = new ReadPrognosisLevelResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisLevelValue = prognosisLevelValue;
                        return message;
                    }
                }
                catch { }

                // Exception path: PrognosisLevelValue and ErrorInfo are not set, so they hold the
                // response type's initial values.
                ReadPrognosisLevelResponseMessage res = new ReadPrognosisLevelResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// Overrides must assign both outs, as C# requires; the bool return becomes IsSucceed.
        /// </summary>
        protected abstract bool ReadPrognosisLevel(out float prognosisLevelValue, out ParameterAccessError error);
    }
}
