/*
 * Handles a read-prognosis-select request by calling an abstract read a subclass supplies. It puts
 * the returned PrognosisSelectTypes value, success flag and error into a
 * ReadPrognosisSelectResponseMessage. A request of another type returns null. An exception thrown
 * during the read or reply construction is caught and answered with a reply whose only set field
 * is IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisSelectRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisSelectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisSelectRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    PrognosisSelectTypes prognosisSelectType = (PrognosisSelectTypes)5;
                    bool reqResult = false;

                    {
                        // The enum value the override assigns goes into the reply unchanged, with
                        // no check that it is a defined member of PrognosisSelectTypes.
                        reqResult = ReadPrognosisSelect(out prognosisSelectType, out responseError);
                    }

                    {
                        ReadPrognosisSelectResponseMessage message = new ReadPrognosisSelectResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisSelectType = prognosisSelectType;
                        return message;
                    }
                }
                catch { }

                // Reached only after an exception, so PrognosisSelectType and ErrorInfo keep the
                // response type's initial values.
                ReadPrognosisSelectResponseMessage res = new ReadPrognosisSelectResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// IsSucceed in the reply comes from this return value.
        /// </summary>
        protected abstract bool ReadPrognosisSelect(out PrognosisSelectTypes prognosisSelectType, out ParameterAccessError error);
    }
}
