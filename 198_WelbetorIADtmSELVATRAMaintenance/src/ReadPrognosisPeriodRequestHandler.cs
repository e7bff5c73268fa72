/*
 * Handles a read-prognosis-period request by calling an abstract read a subclass implements. It
 * returns a ReadPrognosisPeriodResponseMessage with the ushort period, the success flag and the
 * error. Requests of other types yield null. An exception during the read or the building of the
 * reply is swallowed, and a reply with only IsSucceed = false is sent back instead.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisPeriodRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisPeriodRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisPeriodRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    ushort prognosisPeriodValue = 0;
                    bool reqResult = false;

                    {
                        // The period and error are forwarded as returned; a false result does not
                        // clear the period.
                        reqResult = ReadPrognosisPeriod(out prognosisPeriodValue, out responseError);
                    }

                    {
                        ReadPrognosisPeriodResponseMessage message = new ReadPrognosisPeriodResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisPeriodValue = prognosisPeriodValue;
                        return message;
                    }
                }
                catch { }

                // Reached only after an exception; no ErrorInfo is attached, so the failure has no
                // error detail.
                ReadPrognosisPeriodResponseMessage res = new ReadPrognosisPeriodResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// The period comes back as a ushort, limited to 0 through 65535.
        /// </summary>
        protected abstract bool ReadPrognosisPeriod(out ushort prognosisPeriodValue, out ParameterAccessError error);
    }
}
