/*
 * Handles a read-prognosis-data request by calling the abstract ReadPrognosisData a subclass
 * provides. It places the returned coefficient, list of uint values, success flag and error in a
 * ReadPrognosisDataResponseMessage. Non-matching request types get null. An exception thrown while
 * reading or filling the reply is swallowed and answered by a reply with only IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisDataRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisDataRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisDataRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    float prognosisDataCoef = float.NaN;
                    List<uint> prognosisDatas = null;
                    bool reqResult = false;

                    {
                        // Coefficient and list reach the reply exactly as the override set them,
                        // with no null or NaN check and regardless of the returned flag.
                        reqResult = ReadPrognosisData(out prognosisDataCoef, out prognosisDatas, out responseError);
                    }

                    {
                        ReadPrognosisDataResponseMessage message = new ReadPrognosisDataResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisDataCoef = prognosisDataCoef;
                        message.PrognosisDatas = prognosisDatas;

                        return message;
                    }
                }
                catch { }

                // Exception path: PrognosisDataCoef, PrognosisDatas and ErrorInfo keep the
                // response type's initial values.
                ReadPrognosisDataResponseMessage res = new ReadPrognosisDataResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// Overrides must set the coefficient, the list and the error before returning; the bool
        /// return becomes IsSucceed.
        /// </summary>
        protected abstract bool ReadPrognosisData(out float prognosisDataCoef, out List<uint> prognosisDatas, out ParameterAccessError error);
    }
}
