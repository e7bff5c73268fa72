/*
 * Answers a read-prognosis-result-parameters request by calling an abstract read a subclass
 * implements. The read returns two uint values, the estimate time and the result, along with a
 * success flag and an error. These go into a ReadPrognosisResultParamtersResponseMessage. Other
 * request types get null. An exception in the read or reply building yields a reply with only
 * IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisResultParamtersRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisResultParamtersRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisResultParamtersRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    uint prognosisEstimateTimeValue = 0;
                    uint prognosisResultValue = 0;
                    bool reqResult = false;

                    {
                        // Both uint values and the error reach the reply in the order the override
                        // assigns them, even when it returns false.
                        reqResult = ReadPrognosisResultParamters(out prognosisEstimateTimeValue, out prognosisResultValue, out responseError);
                    }

                    {
                        ReadPrognosisResultParamtersResponseMessage message = new ReadPrognosisResultParamtersResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisEstimateTimeValue = prognosisEstimateTimeValue;
                        message.PrognosisResultValue = prognosisResultValue;

                        return message;
                    }
                }
                catch { }

                // Exception path: PrognosisEstimateTimeValue, PrognosisResultValue and ErrorInfo
                // keep the response constructor's values.
                ReadPrognosisResultParamtersResponseMessage res = new ReadPrognosisResultParamtersResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// Overrides must assign all three outs before returning; the bool return becomes
        /// IsSucceed, and both values are uint, so they range from 0 to 4294967295.
        /// </summary>
        protected abstract bool ReadPrognosisResultParamters(out uint prognosisEstimateTimeValue, out uint prognosisResultValue, out ParameterAccessError error);
    }
}
