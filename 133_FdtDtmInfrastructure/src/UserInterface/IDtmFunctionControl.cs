using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Functions;

namespace Fdt.Dtm.Infrastructure.UserInterface
{
    /// <summary>
    /// Interface for DTM functions. Implemented by a user control.
    /// The interface uses the _GuiFunction class as the argument type, because
    /// the property GuiComponent shall not be directly visible for the API client.
    /// </summary>
    public interface IDtmFunctionControl
    {
        /// <summary>
        /// Event handler for <see cref="IDtmSystemSubscription.DtmSystemGuiLabelChanged" />.
        /// </summary>
        void OnDtmSystemGuiLabelChanged();

        /// <summary>
        /// Event handler for the WPF loaded event.
        /// </summary>
        void OnDtmFunctionInit();

        /// <summary>
        /// Event handler for the WPF UnLoaded-event.
        /// </summary>
        void OnDtmFunctionClose(ProgressCallback progress, object asyncState);

        /// <summary>
        /// Event handler for <see cref="IDtmFunctionDiagnosticsSubscription.DtmFunctionSpecificEventOccurred" />.
        /// </summary>
        void OnDtmSpecificEventOccurred(DtmEventMessage eventMessage);

        /// <summary>
        /// Event handler for <see cref="IDtmFunctionActionSubscription.DtmFunctionAction" />.
        /// </summary>
        void InvokeStandardAction(StandardActionId action);

        /// <summary>
        /// Event handler for <see cref="IDtmFunctionActionSubscription.DtmFunctionAction" />.
        /// Invoke custom functon action that was registered by the DTM.
        /// </summary>
        /// <param name="actionId">The custom action to be activated.</param>
        void InvokeCustomAction(int actionId);

        /// <summary>
        /// Dispatch execution of an action to the dispatcher of the GUI component.
        /// </summary>
        /// <param name="action">The action to be dispatched (not <c>null</c>).</param>
        /// <param name="synchronously">Execute the action synchronously (and block).</param>
        void DispatchCall(Action action, bool synchronously = false);

        /// <summary>
        /// Internal.
        /// </summary>
        void SetFunction(GuiFunction function);

        /// <summary>
        /// Event handler for <see cref="IDtmOperationSubscription.UseOfOnlineFunctionAllowedChanged" />.
        /// </summary>
        void OnUseOfOnlineFunctionAllowedChanged(bool allowed, string errorMessage, DeviceTypeCheckResult devTypeChkResult);
    }
}
