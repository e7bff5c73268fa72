using System;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.UI.NaturalGasSetup
{
    /// <summary>
    /// This is the contract for the natural gas setup screen. Initialized reports completion
    /// through its callback, not by returning a value.
    /// </summary>
    interface INaturalGasContext
    {
        bool IsValid { get; }

        /// <summary>
        /// Initializes the specified fcw context.
        /// </summary>
        /// <param name="fcwContext">The FCW context.</param>
        /// <param name="initializedCompleted">The initialized completed.</param>
        void Initialized(IFcwContext fcwContext, Action<Result> initializedCompleted);

        /// <summary>
        /// Save natural gas specification data
        /// </summary>
        /// <param name="callback">call back method</param>
        void Save(Action<Result> callback);
    }
}
