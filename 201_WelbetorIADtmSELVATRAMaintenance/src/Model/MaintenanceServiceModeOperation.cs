/*
 * Adapts service-mode entry for maintenance functions to the shared MaintenanceFunctionContext.
 * EnterServiceMode forwards to Context.EnterServiceMode and passes its result and args on
 * unchanged to the caller's callback.
 */
using System;
using Welbetor.IA.SELVATRA.Maintenance.UI.Extentions;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model
{
    public class MaintenanceServiceModeOperation : Welbetor.IA.Device.AdvFunc.UI.Model.ServiceModeOperation
    {
        public Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext Context { get; private set; }
        public Welbetor.IA.SELVATRA.Maintenance.UI.Model.WriteBackParameters Parameters { get; private set; }
        /// <summary>
        /// Context and parameters are required; a null one throws ArgumentNullException naming it.
        /// </summary>
        public MaintenanceServiceModeOperation(Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext context, Welbetor.IA.SELVATRA.Maintenance.UI.Model.WriteBackParameters parameters)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            Context = context;
            Parameters = parameters;
        }

        public override void EnterServiceMode(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            // The lambda only relays the result, so the caller sees exactly what the context
            // reports.
            Context.EnterServiceMode((result, args) =>
                {
                    onEntered(result, args);
                });
        }

        public override void LeaveServiceMode(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onLeft)
        {
        }
    }
}
