/*
 * Answers a read-prognosis-time-parameters request by calling an abstract read a subclass
 * implements. The read produces a start DateTime, a stop DateTime, a uint period, a success flag
 * and an error. All of these go into a ReadPrognosisTimeParamtersResponseMessage. Requests of any
 * other type get null. An exception during the read or the reply setup is swallowed, and the
 * caller receives a reply with only IsSucceed = false.
 */
using System;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisTimeParamtersRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisTimeParamtersRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisTimeParamtersRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    DateTime prognosisStartTimeValue = DateTime.MaxValue;
                    DateTime prognosisStopTimeValue = DateTime.MaxValue;
                    uint prognosisPeriodValue = 0;
                    bool reqResult = false;

                    {
                        // All three values and the error are forwarded as the override set them,
                        // even on a false result, with no check that start comes before stop.
                        reqResult = ReadPrognosisTimeParamters(out prognosisStartTimeValue, out prognosisStopTimeValue, out prognosisPeriodValue, out responseError);
                    }

                    {
                        ReadPrognosisTimeParamtersResponseMessage message = new ReadPrognosisTimeParamtersResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisStartTimeValue = prognosisStartTimeValue;
                        message.PrognosisStopTimeValue = prognosisStopTimeValue;
                        message.PrognosisPeriodValue = prognosisPeriodValue;

                        return message;
                    }
                }
                catch { }

                // Exception path: start, stop, period and ErrorInfo are not set, so they hold the
                // response constructor's values.
                ReadPrognosisTimeParamtersResponseMessage res = new ReadPrognosisTimeParamtersResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// The period here is a uint, while ReadPrognosisPeriodRequestHandler reads its period as a
        /// ushort; overrides must assign all four outs.
        /// </summary>
        protected abstract bool ReadPrognosisTimeParamters(out DateTime prognosisStartTimeValue, out DateTime prognosisStopTimeValue, out uint prognosisPeriodValue, out ParameterAccessError error);
    }
}
