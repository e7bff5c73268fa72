namespace Welbetor.IA.Rcct.Common.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Rcct.Common.DataTypes.Actions;

    /// <summary>
    /// This tells the host which actions to show. Raise OnFunctionChanged after changing either
    /// collection, so the host re-reads them.
    /// </summary>
    public interface IFunctionProvider
    {
        /// <summary>
        /// Gets a collection of functions provided by the function
        /// </summary>
        IEnumerable<RcctApplicationSpecificActionItem> CustomActions { get; }

        /// <summary>
        /// Gets a collection of the standard functions supported by the function
        /// </summary>
        IEnumerable<RcctStandardActionItem> StandardActions { get; }

        /// <summary>
        /// Raised when the function has changed and the host needs to update the actions
        /// </summary>
        event EventHandler OnFunctionChanged;

        /// <summary>
        /// Called by the host when a function is invoked
        /// </summary>
        /// <param name="actionId">Id of the function that has been invoked</param>
        void InvokeCustomAction(int actionId);

        /// <summary>
        /// Called by the host when a function is invoked
        /// </summary>
        /// <param name="actionId">Id of the function that has been invoked</param>
        void InvokeStandardAction(RcctStandardActionId actionId);
    }
}
