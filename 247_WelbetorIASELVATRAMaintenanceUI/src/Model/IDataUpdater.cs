/*
 * Update contract taking a FunctionContext, with completion reported by callback and by
 * DataUpdatedEvent.
 */
using System;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public interface IDataUpdater
    {
        void Update(FunctionContext context, ExecuteActionCallback onUpdated);
        event EventHandler DataUpdatedEvent;
    }
}
