/*
 * Answers a read-current-role status request by calling an abstract read that subclasses
 * implement. It then packs the read's success flag, error and role value into a
 * ReadCurrentRoleStatusResponseMessage. Any other request type gets null. An exception thrown
 * while reading or building the reply is caught and turned into a bare failure reply.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers
{
    public abstract class ReadCurrentRoleRequestHandler : MaintenanceRequestHandler
    {
        /// <summary>
        /// Keeps the adaptor in the ComponentAdaptor member inherited from
        /// MaintenanceRequestHandler.
        /// </summary>
        public ReadCurrentRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;

        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is ReadCurrentRoleStatusRequestMessage)
            {
                try
                {
                    ParameterAccessError responseError = null;
                    uint roleValue = 0;
                    bool reqResult = false;

                    {
                        // The role value and error go into the reply even when this returns false,
                        // so a failed read still passes on the error the override reported.
                        reqResult = ReadCurrentrole(out roleValue, out responseError);
                    }

                    {
                        ReadCurrentRoleStatusResponseMessage message = new ReadCurrentRoleStatusResponseMessage();
                        message.IsSucceed = reqResult;
                        message.ErrorInfo = responseError;

                        message.CurrentRoleValue = roleValue;


                        return message;
                    }
                }
                catch { }

                // Reached only after an exception; ErrorInfo and CurrentRoleValue keep whatever
                // the response constructor gives them.
                ReadCurrentRoleStatusResponseMessage res = new ReadCurrentRoleStatusResponseMessage();
                res.IsSucceed = false;
                return res;
            }
            else return null;
        }

        protected abstract bool ReadCurrentrole(out uint currentRole, out ParameterAccessError error);
    }
}
