namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dyf.Fcw.Datatypes;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;

    /// <summary>
    /// The function provider interface.
    /// </summary>
    public interface IFunctionProvider
    {
        /// <summary>
        /// OnFunctionChanged event
        /// </summary>
        event EventHandler OnFunctionChanged;

        /// <summary>
        /// Gets custom action items.
        /// </summary>
        IEnumerable<FcwApplicationSpecificActionItem> CustomActions { get; }

        /// <summary>
        /// Gets standard action items.
        /// </summary>
        IEnumerable<FcwStandardActionItem> StandardActions { get; }

        /// <summary>
        /// Invoke custom action.
        /// </summary>
        /// <param name="actionId">
        /// The action id.
        /// </param>
        void InvokeCustomAction(int actionId);

        /// <summary>
        /// Invoke standard action.
        /// </summary>
        /// <param name="actionId">
        /// The action id.
        /// </param>
        void InvokeStandardAction(FcwStandardActionId actionId);
    }
}
