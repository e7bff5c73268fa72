namespace Welbetor.IA.ExpandFcw.UI.NaturalGasSetup
{
    using System;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Natural gas context interface
    /// </summary>
    internal interface INaturalGasContext
    {
        /// <summary>
        /// Gets a flag that indicates whether this instance is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        bool IsValid { get; }

        /// <summary>
        /// Initializeds with the specified Fcw context.
        /// </summary>
        /// <param name="fcwContext">The FCW context.</param>
        /// <param name="initializedCompleted">The initialized completed.</param>
        void Initialized(IFcwContext fcwContext, Action<Result> initializedCompleted);

        /// <summary>
        /// Saves the specified callback.
        /// </summary>
        /// <param name="callback">The callback.</param>
        void Save(Action<Result> callback);
    }
}
