/*
 * Answers a read-prognosis-info request with a ReadPrognosisInfoResponseMessage. The reply carries
 * a PrognosisInfo object, a success flag and an error, all produced by an abstract read a subclass
 * implements. Other request types return null. Any exception in the read or the reply setup
 * results in a reply with only IsSucceed = false.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadPrognosisInfoRequestHandler : MaintenanceRequestHandler
    {
        public ReadPrognosisInfoRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadPrognosisInfoRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    PrognosisInfo prognosisinfo = new PrognosisInfo();
                    bool reqResult = false;

                    {
                        // The PrognosisInfo instance the override assigns is what ends up in
                        // PrognosisInfos, including null if the override sets null.
                        reqResult = ReadPrognosisInfo(out prognosisinfo, out responseError);
                    }

                    {
                        ReadPrognosisInfoResponseMessage message = new ReadPrognosisInfoResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;
                        message.PrognosisInfos = prognosisinfo;
                        return message;
                    }
                }
                catch { }

                // Reached only after an exception, so PrognosisInfos and ErrorInfo are whatever
                // the response constructor leaves.
                ReadPrognosisInfoResponseMessage res = new ReadPrognosisInfoResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        /// <summary>
        /// IsSucceed in the reply mirrors this return value.
        /// </summary>
        protected abstract bool ReadPrognosisInfo(out PrognosisInfo infos, out ParameterAccessError error);
    }
}
