namespace Welbetor.IA.DRS.Service.UI.AFP
{
    using global::Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using global::Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
    using System.Collections.Generic;

    /// <summary>
    /// This class is a data provider for back-stages and toolbox menu items.
    /// </summary>
    public class FunctionProvider : IFunctionProvider
    {
        #region Events
        /// <summary>
        /// Event is raised when the custom actions of this DTM are changed.
        /// </summary>
        public event FunctionChangedEventHandler OnFunctionChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the <see cref="T:Welbetor.IA.AdvanceFunction.UI.DataTypes.YStandardActionItem" /> of this DTM back-stage.
        /// </summary>
        public IEnumerable<YStandardActionItem> StandardActions => null;

        /// <summary>
        /// Gets the <see cref="T:Welbetor.IA.AdvanceFunction.UI.DataTypes.YApplicationSpecificActionItem" /> lists of this DTM toolbox action buttons.
        /// </summary>
        public IEnumerable<YApplicationSpecificActionItem> CustomActions => null;
        #endregion

        #region Methods
        /// <summary>
        /// Called when to invoke standard action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public void InvokeStandardAction(YStandardActionId actionId)
        {
            // Do nothing
        }

        /// <summary>
        /// InvokeCustomAction method
        /// called when to invoke custom action
        /// </summary>
        /// <param name="actionId">Custom action identifier, Identifier is the range from 0 to 99.</param>
        public void InvokeCustomAction(int actionId)
        {
            // Do nothing
        }

        /// <summary>
        /// Call this method when you want to raise on function changed event.
        /// </summary>
        public void RaiseOnFunctionChangedEvent()
        {
            // Checking for subscribers first avoids invoking a null delegate when no handler is
            // attached.
            if (this.OnFunctionChanged != null)
            {
                // The arguments carry StandardActions and CustomActions, which are always null
                // here, so listeners receive no menu actions from this provider.
                FunctionChangedEventArgs e = new FunctionChangedEventArgs(this.StandardActions, this.CustomActions);
                this.OnFunctionChanged(this, e);
            }
        }
        #endregion
    }
}
