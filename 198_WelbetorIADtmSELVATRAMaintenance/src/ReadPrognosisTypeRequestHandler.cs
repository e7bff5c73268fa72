/*
 * Serves a read-prognosis-type request by calling an abstract read a subclass provides. It wraps
 * the returned PrognosisTypeTypes value, success flag and error in a
 * ReadPrognosisTypeResponseMessage. Non-matching request types get null. Any exception in the read
 * or while filling the reply results in a reply carrying only IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisTypeRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisTypeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisTypeRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    PrognosisTypeTypes prognosisTypeType = (PrognosisTypeTypes)3;
                    bool reqResult = false;

                    {
                        // The enum value and error pass into the reply unchanged, whether or not
                        // this returns true; the value is not checked against the defined members.
                        reqResult = ReadPrognosisType(out prognosisTypeType, out responseError);
                    }

                    {
                        ReadPrognosisTypeResponseMessage message = new ReadPrognosisTypeResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisTypeType = prognosisTypeType;
                        return message;
                    }
                }
                catch { }

                // Reached only after an exception; PrognosisTypeType and ErrorInfo are left as the
                // response type initialises them.
                ReadPrognosisTypeResponseMessage res = new ReadPrognosisTypeResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// Overrides must assign both outs; the bool return becomes IsSucceed.
        /// </summary>
        protected abstract bool ReadPrognosisType(out PrognosisTypeTypes prognosisTypeType, out ParameterAccessError error);
    }
}
