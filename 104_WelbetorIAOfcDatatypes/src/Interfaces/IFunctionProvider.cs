using System.Collections.Generic;
using Welbetor.IA.Ofc.Datatypes.Actions;

namespace Welbetor.IA.Ofc.Interfaces
{
    /// <summary>
    /// Provides frame function
    /// </summary>
    public interface IFunctionProvider
    {
        #region - Events -
        /// <summary>
        /// Request program flow change to caller system
        /// </summary>
        event System.EventHandler OnFunctionChanged;
        #endregion

        #region - Public Methods -
        /// <summary>
        /// call an action by ActionId.
        /// </summary>
        /// <param name="actionId"></param>
        void InvokeCustomAction(int actionId);

        /// <summary>
        /// call an action by OfcStandardActionId.
        /// </summary>
        /// <param name="actionId"></param>
        void InvokeStandardAction(OfcStandardActionId actionId);
        #endregion

        #region - Properties-
        /// <summary>
        /// A collection of defined action 
        /// </summary>
        IEnumerable<OfcApplicationSpecificActionItem> CustomActions { get; }

        /// <summary>
        /// A collection of Ofc standard action 
        /// </summary>
        IEnumerable<OfcStandardActionItem> StandardActions { get; }
        #endregion
    }
}
