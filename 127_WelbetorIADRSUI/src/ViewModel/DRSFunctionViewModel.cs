using System.Collections.Generic;
using WPF.MVVM.Componets;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;


namespace Welbetor.IA.DRS.UI.ViewModel
{
    /// <summary>
    /// Function ViewModel base.
    /// </summary>
    public abstract class DRSFunctionViewModel : DataErrorInfoObject
    {
        private FunctionContext functionContext;

        /// <summary>
        /// Gets the AP-specific action items.
        /// </summary>
        /// <value>
        /// The AP-specific action items.
        /// </value>
        public abstract IEnumerable<YApplicationSpecificActionItem> CustomActions { get; }

        /// <summary>
        /// Gets the common action items.
        /// </summary>
        /// <value>
        /// The common action items.
        /// </value>
        public abstract IEnumerable<YStandardActionItem> StandardActions { get; }

        /// <summary>
        /// Gets the function context.
        /// </summary>
        /// <value>
        /// The function context.
        /// </value>
        public FunctionContext FunctionContext => functionContext;

        /// <summary>
        /// Gets a value indicating whether this <see cref="DRSFunctionViewModel"/> is able to handle UI actions.
        /// </summary>
        /// <value>
        /// <c>true</c> if able to handle UI actions; otherwise, <c>false</c>.
        /// </value>
        public virtual bool ActionEnabled
        {
            get
            {
                // With no context assigned yet, actions are treated as enabled; otherwise they are
                // disabled while the context reports busy.
                return (functionContext == null || !functionContext.IsBusy);
            }
        }

        /// <summary>
        /// Initializes the specified function context.
        /// </summary>
        /// <param name="functionContext">The function context.</param>
        public virtual void Initialize(FunctionContext functionContext)
        {
            // The context is only stored; derived pages that own child view models must pass it on
            // themselves.
            this.functionContext = functionContext;
        }

        /// <summary>
        /// AP-specific actions are invoked.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public virtual void InvokeCustomAction(int actionId)
        {

        }

        /// <summary>
        /// Common actions are invoked.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public virtual void InvokeStandardAction(YStandardActionId actionId)
        {
            
        }
    }
}
