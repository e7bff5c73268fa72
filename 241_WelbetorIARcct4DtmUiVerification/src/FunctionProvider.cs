/*
 * A process-wide singleton stands in for whichever IFunctionProvider was last passed to
 * FunctionProviderChanged, forwarding action invocations to it and caching its action lists.
 * Swapping providers moves one cached handler from the old provider's OnFunctionChanged event to
 * the new one. Change notifications from the current provider then refresh StandardActions and
 * CustomActions and are re-raised to this class's own subscribers. After each swap,
 * InvalidateFunctions pulls the new provider's lists and raises the event at once.
 */
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    public class FunctionProvider : IFunctionProvider
    {
        /// <summary>
        /// Created once in the constructor and reused, so the same delegate instance can be removed
        /// from the old provider's event when the provider changes.
        /// </summary>
        FunctionChangedEventHandler handler;

        public static FunctionProvider Instance
        {
            get;
            private set;
        }

        static FunctionProvider()
        {
            Instance = new FunctionProvider();
        }

        private FunctionProvider()
        {
            this.StandardActions = new List<YStandardActionItem>();
            this.CustomActions = new List<YApplicationSpecificActionItem>();
            // A null list in the event args keeps the cached value, so an event that carries only
            // one kind of action updates only that list.
            this.handler = (s, e) =>
            {
                //the property must be refreshed
                if (e.YStandardActionItems != null)
                    this.StandardActions = e.YStandardActionItems;
                if (e.YApplicationSpecificActionItems != null)
                    this.CustomActions = e.YApplicationSpecificActionItems;

                if (this.OnFunctionChanged != null)
                {
                    this.OnFunctionChanged(s, e);
                }
            };
        }

        public IFunctionProvider CurrentFunctionProvider
        {
            get
            {
                return this.functionProvider;
            }

            private set
            {
                // Detaching before replacing keeps exactly one subscription; assigning the same
                // provider again detaches it and then reattaches it.
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged -= this.handler;
                }
                this.functionProvider = value;
                if (this.functionProvider != null)
                {
                    this.functionProvider.OnFunctionChanged += this.handler;
                }
            }
        }

        public static void FunctionProviderChanged(IFunctionProvider functionProvider)
        {
            FunctionProvider.Instance.CurrentFunctionProvider = functionProvider;
            // The provider must be set first so that RaiseFunctionChanged reads the new one; if it
            // is null, nothing is raised and the previous lists stay cached.
            InvalidateFunctions();
        }

        #region IFunctionProvider

        private IFunctionProvider functionProvider;
        public IEnumerable<YStandardActionItem> StandardActions { get; private set; }

        public IEnumerable<YApplicationSpecificActionItem> CustomActions { get; private set; }

        public void InvokeCustomAction(int actionId)
        {
            // With no current provider, invocations are silently ignored.
            if (this.CurrentFunctionProvider != null)
            {
                this.CurrentFunctionProvider.InvokeCustomAction(actionId);
            }
        }

        public void InvokeStandardAction(YStandardActionId actionId)
        {
            if (this.CurrentFunctionProvider != null)
            {
                this.CurrentFunctionProvider.InvokeStandardAction(actionId);
            }
        }

        public event FunctionChangedEventHandler OnFunctionChanged;

        public static void InvalidateFunctions()
        {
            FunctionProvider.Instance.RaiseFunctionChanged();
        }

        /// <summary>
        /// Copies the provider's lists into the cache before raising, so subscribers reading
        /// StandardActions or CustomActions see the values passed in the event args.
        /// </summary>
        private void RaiseFunctionChanged()
        {
            if (this.CurrentFunctionProvider != null)
            {
                this.StandardActions = this.CurrentFunctionProvider.StandardActions;
                this.CustomActions = this.CurrentFunctionProvider.CustomActions;

                if (this.OnFunctionChanged != null)
                {
                    this.OnFunctionChanged(this.CurrentFunctionProvider,
                        new FunctionChangedEventArgs(this.StandardActions, this.CustomActions));
                }
            }
        }

        #endregion
    }
}
