using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.UI.Interface
{
    /// <summary>
    /// Receivers read both action lists from the event args, so a handler can replace all displayed
    /// items in one update.
    /// </summary>
    public delegate void FunctionChangedEventHandler(object sender, FunctionChangedEventArgs e);

    /// <summary>
    /// Defines the interface between the advanced function UI and a client that provides the actions to be performed on the UI.
    /// </summary>
    public interface IFunctionProvider
    {
        /// <summary>
        /// Invokes a custom action on the client that provides functionality.
        /// </summary>
        /// <param name="actionId">The id of the method on the client to invoke.</param>
        void InvokeCustomAction(int actionId);

        /// <summary>
        /// Invokes a standard action on the client that provides functionality.
        /// </summary>
        /// <param name="actionId">The id of the method on the client to invoke.</param>
        void InvokeStandardAction(YStandardActionId actionId);

        /// <summary>
        /// Occurs when the client requires either standard functionality updated 
        /// or application specific functionality updates.  
        /// This will be called when the UI first loads to get initial state and when the clients functionality state changes.
        /// </summary>        
        event FunctionChangedEventHandler OnFunctionChanged;

        /// <summary>
        /// Gets the list of all standard actions that can be performed on the client provided to the UI.
        /// </summary>
        IEnumerable<YStandardActionItem> StandardActions { get; }

        /// <summary>
        /// Gets the list of all custom actions that can be performed on the client provided to the UI.
        /// </summary>
        IEnumerable<YApplicationSpecificActionItem> CustomActions { get; }
    }
}
