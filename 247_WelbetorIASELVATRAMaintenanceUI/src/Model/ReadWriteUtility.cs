/*
 * Sends an activation request through the function context's data access agent and reports the
 * outcome through a callback. UpdateActivateState hands a single request to ProcessMessage. The
 * response handler reduces the first reply to one activated flag before invoking the caller's
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class ReadWriteUtility
    {
        private MaintenanceFunctionContext functionContext;

        public ReadWriteUtility(MaintenanceFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }

        public MaintenanceFunctionContext FunctionContext
        {
            get
            {
                return this.functionContext;
            }
        }

        /// <summary>
        /// Returns true only for an ActivateResponseMessage whose IsActivated is set.
        /// </summary>
        private Boolean HandleUpdateActivateStateResponse(AdvFuncResponseMessage response)
        {
            var activateResponse = response as ActivateResponseMessage;
            Boolean isActivated = false;
            if (activateResponse != null && activateResponse.IsActivated)
            {
                isActivated = true;
            }
            return isActivated;
        }

        public bool UpdateActivateState(Welbetor.IA.Device.AdvFunc.Datatypes.Message.ActivateRequestMessage request, Action<bool, string> onUpdated)
        {
            try
            {
                FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {  
                        Boolean isActivated = false; 
                        // Only the first response is examined. An empty list, or a first item that
                        // is not an AdvFuncResponseMessage, leaves the flag false.
                        AdvFuncResponseMessage response = responses.FirstOrDefault() as AdvFuncResponseMessage;
                        if (response != null)
                        {
                            // A response that is not an ActivateResponseMessage counts as
                            // not activated.
                            isActivated = HandleUpdateActivateStateResponse(response);
                        }
                        // The callback always gets an empty message string, whether activation
                        // succeeded or not.
                        onUpdated.Invoke(isActivated, string.Empty);
                    });

                // True only means the request was handed to ProcessMessage without an exception.
                // The activation result comes only through onUpdated.
                return true;

            }
            catch
            {
                // Any exception from handing over the request is swallowed and reported only as
                // false.
                return false;
            }
        }
    }
}
