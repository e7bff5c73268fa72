using System.Collections.Generic;
using Welbetor.IA.Fcw.Datatypes.Actions;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// FCW internal interface
    /// </summary>
    public interface IFcwContext
    {
        /// <summary>
        /// CultureID
        /// </summary>
        int CultureID { get; }

        /// <summary>
        /// Returns the Proxy agent of the current wizard
        /// </summary>
        IUiDataAccessProxyAgent UiDataAccessProxyAgent { get; }

        
        /// <summary>
        /// Returns the internal FCW function handler
        /// </summary>
        IFcwUiFunction FcwUiFunction { get; }

        /// <summary>
        /// Sets the available custom application actions
        /// </summary>
        /// <param name="customActions">Application list of available custom application actions </param>
        void SetCustomActions(  IEnumerable<FcwApplicationSpecificActionItem> customActions );

        /// <summary>
        /// Sets the available standard actions
        /// </summary>
        /// <param name="standardActions">List-type object containing standard FCW actions</param>
        void SetStandardActions( IEnumerable<FcwStandardActionItem> standardActions );
    }
}
