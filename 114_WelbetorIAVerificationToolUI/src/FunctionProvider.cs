/*
 * Holds one shared instance that stands in for whichever function provider is current, forwarding
 * action calls to it and mirroring its standard and custom action lists. FunctionProviderChanged
 * swaps the current provider, moves the event subscription to it, then copies its lists and raises
 * OnFunctionChanged. Events raised by the current provider update the lists through the stored
 * handler and are passed on. Initialize detaches the provider and empties both lists; with no
 * provider set, invocations do nothing and InvalidateFunctions raises nothing.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.UI
{
    public class FunctionProvider : IFunctionProvider
    {
        public static FunctionProvider Instance { get; private set; }

        static FunctionProvider()
        {
            Instance = new FunctionProvider();
        }
        private FunctionProvider()
        {
            StandardActions = new List<YStandardActionItem>();
            CustomActions = new List<YApplicationSpecificActionItem>();

            // The handler is kept in a field so the setter can unsubscribe the same delegate
            // instance later. A null list in the event args keeps the list already held instead of
            // clearing it.
            handler = (s, e) =>
            {
                if (e.YStandardActionItems != null)
                {
                    StandardActions = e.YStandardActionItems;
                }
                if (e.YApplicationSpecificActionItems != null)
                {
                    CustomActions = e.YApplicationSpecificActionItems;
                }

                if (OnFunctionChanged != null)
                {
                    OnFunctionChanged(s, e);
                }
            };
        }
        /// <summary>
        /// Starts a new function session: detaches the previous page and empties both lists.
        /// </summary>
        public void Initialize()
        {
            // Assigning through the property also unsubscribes the handler from the previous
            // provider, so a stale page can no longer update these lists.
            CurrentFunctionProvider = null;
            StandardActions = new List<YStandardActionItem>();
            CustomActions = new List<YApplicationSpecificActionItem>();
        }

        private FunctionChangedEventHandler handler = null;
        private IFunctionProvider functionProvider = null;
        public IFunctionProvider CurrentFunctionProvider
        {
            get { return functionProvider; }
            // Unsubscribing from the old provider before subscribing to the new one means only one
            // provider's events reach this instance. Setting the same provider again unsubscribes
            // and then resubscribes, so it never ends up subscribed twice.
            private set
            {
                if (functionProvider != null)
                {
                    functionProvider.OnFunctionChanged -= handler;
                }
                functionProvider = value;
                if (functionProvider != null)
                {
                    functionProvider.OnFunctionChanged += handler;
                }
            }
        }
        public static void FunctionProviderChanged(IFunctionProvider functionProvider)
        {
            Instance.CurrentFunctionProvider = functionProvider;
            // Pushes the new provider's lists to listeners right away instead of waiting for that
            // provider to raise its own event.
            FunctionProvider.InvalidateFunctions();
        }

        public IEnumerable<Welbetor.IA.AdvanceFunction.UI.DataTypes.YStandardActionItem> StandardActions { get; private set; }

        public IEnumerable<Welbetor.IA.AdvanceFunction.UI.DataTypes.YApplicationSpecificActionItem> CustomActions { get; private set; }

        public void InvokeCustomAction(int actionId)
        {
            if (CurrentFunctionProvider != null)
            {
                CurrentFunctionProvider.InvokeCustomAction(actionId);
            }
        }

        public void InvokeStandardAction(YStandardActionId actionId)
        {
            if (CurrentFunctionProvider != null)
            {
                CurrentFunctionProvider.InvokeStandardAction(actionId);
            }
        }
        public event FunctionChangedEventHandler OnFunctionChanged;

        public static void InvalidateFunctions()
        {
            Instance.RaiseFunctionChanged();
        }
        private void RaiseFunctionChanged()
        {
            if (CurrentFunctionProvider != null)
            {
                StandardActions = CurrentFunctionProvider.StandardActions;
                CustomActions = CurrentFunctionProvider.CustomActions;

                if (OnFunctionChanged != null)
                {
                    // The current provider, not this shared instance, is passed as the sender.
                    OnFunctionChanged(CurrentFunctionProvider,
                        new FunctionChangedEventArgs(StandardActions, CustomActions));
                }
            }
        }
    }
}
