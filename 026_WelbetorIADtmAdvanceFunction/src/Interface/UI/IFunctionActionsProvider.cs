using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface.UI
{
    /// <summary>
    /// Gives the frame the actions of a user control and raises OnFunctionActionsChanged when the
    /// set changes.
    /// </summary>
    public interface IFunctionActionsProvider
    {
        /// <summary>
        /// Raised when actions are added, changed or removed, so callers read the action lists
        /// again.
        /// </summary>
        event FunctionActionsChanged OnFunctionActionsChanged;

        /// <summary>
        /// Invokes a custom action on the user control. Identification 
        /// of the action to be called is done via actionID argument.
        /// </summary>
        /// <param name="actionID">ActionID to invoke</param>
        void InvokeCustomAction (int actionID);

        /// <summary>
        /// Invokes a standard action on the user control. Identification of the 
        /// action to be called is done via actionID argument
        /// </summary>
        /// <param name="actionID">The action identifier.</param>
        void InvokeStandardAction (StandardActionId actionID);

        /// <summary>
        /// This property returns the Standard Action Array of the user control
        /// </summary>
        IEnumerable<StandardActionItem> StandardActions { get; }

        /// <summary>
        /// This property returns the Custom Action Array of the user control
        /// </summary>
        IEnumerable<ApplicationSpecificActionItem> CustomActions { get; }

    }
}
