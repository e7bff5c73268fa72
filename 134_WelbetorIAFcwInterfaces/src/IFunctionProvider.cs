using System.Collections.Generic;
using Welbetor.IA.Fcw.Datatypes.Actions;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// Provides frame function
    /// </summary>
    public interface IFunctionProvider
    {
        #region - Events -
        /// <summary>
        /// Request program flow change to caller system
        /// This event is send to outside of Context.System.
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
        /// call an action by FcwActionId.
        /// </summary>
        /// <param name="actionId"></param>
        void InvokeStandardAction(FcwStandardActionId actionId);
        #endregion

        #region - Properties-
        /// <summary>
        /// A collection of defined action 
        /// </summary>
        IEnumerable<FcwApplicationSpecificActionItem> CustomActions { get; }

        /// <summary>
        /// A collection of Fcw standard action 
        /// </summary>
        IEnumerable<FcwStandardActionItem> StandardActions { get; }
        #endregion
    }
}
