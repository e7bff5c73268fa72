namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using System.Collections.Generic;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;

    /// <summary>
    /// The FCW context interface.
    /// </summary>
    public interface IFcwContext
    {
        /// <summary>
        /// Gets culture ID.
        /// </summary>
        int CultureID { get; }

        /// <summary>
        /// Gets access proxy agent.
        /// </summary>
        IUiDataAccessProxyAgent UiDataAccessProxyAgent { get; }

        /// <summary>
        /// Gets FCW UI function.
        /// </summary>
        IFcwUiFunction FcwUiFunction { get; }

        /// <summary>
        /// Set custom action items.
        /// </summary>
        /// <param name="customActions">
        /// Custom action items.
        /// </param>
        void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions);

        /// <summary>
        /// Set standard action items.
        /// </summary>
        /// <param name="standardActions">
        /// Standard action item.
        /// </param>
        void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions);
    }
}
