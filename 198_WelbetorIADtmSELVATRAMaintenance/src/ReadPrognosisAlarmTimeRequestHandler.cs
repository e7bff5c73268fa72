/*
 * Turns a read-prognosis-alarm-time request into a ReadPrognosisAlarmTimeResponseMessage holding a
 * ushort value, a success flag and an error. All three come from an abstract read supplied by a
 * subclass. Requests of other types return null. Exceptions from the read or from building the
 * reply are caught and answered with a reply whose only set field is IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisAlarmTimeRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisAlarmTimeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisAlarmTimeRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    ushort prognosisAlarmTimeValue = 0;
                    bool reqResult = false;

                    {
                        // The ushort value and error are forwarded unchanged; a false result still
                        // carries whatever value the override assigned.
                        reqResult = ReadPrognosisAlarmTime(out prognosisAlarmTimeValue, out responseError);
                    }

                    {
                        ReadPrognosisAlarmTimeResponseMessage message = new ReadPrognosisAlarmTimeResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisAlarmTimeValue = prognosisAlarmTimeValue;
                        return message;
                    }
                }
                catch { }

                // Only an exception leads here; ErrorInfo and PrognosisAlarmTimeValue are left as
                // the response constructor sets them.
                ReadPrognosisAlarmTimeResponseMessage res = new ReadPrognosisAlarmTimeResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// The value arrives as a ushort, so it is limited to 0 through 65535.
        /// </summary>
        protected abstract bool ReadPrognosisAlarmTime(out ushort prognosisAlarmTimeValue, out ParameterAccessError error);
    }
}
