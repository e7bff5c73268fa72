/*
 * Supplies the host with three application-specific buttons (execute, clear, close) and three
 * standard buttons (cancel, apply, help), and routes their presses to the shared
 * FlowCoefficientViewModel. Both lists are built on first read of their properties.
 * Enable/DisableActions switch every custom item on or off, raise OnFunctionChanged with the list,
 * and toggle the view model's busy indicator. ProcessActions raises the same event and then asks
 * the view model for its protocol.
 */
using System;

namespace Welbetor.IA.Ofc.UI.Context
{
    using System.Collections.Generic;
    using System.Windows;

    using Welbetor.IA.Ofc.Datatypes.Actions;
    using Welbetor.IA.Ofc.Resource.Properties;
    using Welbetor.IA.Ofc.UI.ViewModels;
    using Welbetor.IA.Ofc.Interfaces;

 /// <summary>
 /// Ofc Standard and Custom Action Provider.
 /// </summary>
    public class FunctionProvider : IFunctionProvider
    {
        /// <summary>
        /// Ids given to the three custom items in LoadCustomActions and matched in
        /// InvokeCustomAction, so the two places must stay in step.
        /// </summary>
        private const int ExecuteActionId = 1;
        private const int ClearActionId = 2;
        private const int CloseActionId = 3;

        /// <summary>
        /// Both lists stay null until their property is first read, and they are filled only there.
        /// </summary>
        private List<OfcStandardActionItem> standardActions;
        private List<OfcApplicationSpecificActionItem> customActions;
        
        private readonly FlowCoefficientViewModel flowCoefficientViewModel;

        /// <summary>
        /// Event to handle all action changes.
        /// </summary>
        public event EventHandler OnFunctionChanged;

        /// <summary>  
        /// Initialization.  
        /// </summary>
        /// <param name="flowCoefficient">FlowCoefficientViewModel.</param>
        public FunctionProvider(FlowCoefficientViewModel flowCoefficient)
        {
            flowCoefficientViewModel = flowCoefficient;
        }

        /// <summary>
        /// The list is assigned before LoadCustomActions runs because that method adds into the
        /// field. Later reads return the same three items, so Enabled changes made by
        /// Enable/DisableActions persist.
        /// </summary>
        public IEnumerable<OfcApplicationSpecificActionItem> CustomActions
        {
            get
            {
                if (this.customActions == null)
                {
                    this.customActions = new List<OfcApplicationSpecificActionItem>();
                    this.LoadCustomActions();
                }

                return this.customActions;
            }
        }

        public IEnumerable<OfcStandardActionItem> StandardActions
        {
            get
            {
                if (this.standardActions == null)
                {
                    this.standardActions = new List<OfcStandardActionItem>();
                    this.LoadStandardActions();
                }

                return this.standardActions;
            }
        }

        /// <summary>
        /// Called when [custom action].
        /// </summary>
        /// <param name="actionId">The action id.</param>
        public void InvokeCustomAction(int actionId)
        {
            // Ids other than 1, 2 and 3 fall through and do nothing.
            switch (actionId)
            {
                case ExecuteActionId:
                    flowCoefficientViewModel.Execute();
                    break;
                case ClearActionId:
                    flowCoefficientViewModel.Reset();
                    break;
                case CloseActionId:
                    flowCoefficientViewModel.Close();
                    break;
            }
        }

        public void InvokeStandardAction(OfcStandardActionId actionId)
        {
            // Only Help is handled. Cancel and Apply, offered without active support in
            // LoadStandardActions, are ignored here.
            switch (actionId)
            {
                case OfcStandardActionId.Help:
                    flowCoefficientViewModel.Help();
                    break;
            }
        }
        
        public void ProcessActions()
        {
            // With no subscriber, neither the event nor GetProtocol happens. With one, handlers
            // run with a null sender and null args before the protocol is fetched.
            if (this.OnFunctionChanged != null)
            {
                this.OnFunctionChanged(null, null);
                flowCoefficientViewModel.GetProtocol();
            }
        }

        /// <summary>
        /// Relies on customActions having been built by the CustomActions getter and on
        /// OnFunctionChanged having a subscriber. Handlers receive the list as sender, and the busy
        /// indicator is hidden once the buttons are usable again.
        /// </summary>
        public void EnableActions() 
        {
            customActions.ForEach(x => x.Enabled = true);
            this.OnFunctionChanged(customActions, new EventArgs());
            flowCoefficientViewModel.EnableBusyIndicator = Visibility.Collapsed;
        }

        /// <summary>
        /// Mirror of EnableActions: every custom button is disabled and the busy indicator is
        /// shown, so the view signals work in progress while Execute, Clear and Close cannot be
        /// pressed.
        /// </summary>
        public void DisableActions()
        {
            customActions.ForEach(x => x.Enabled = false);
            this.OnFunctionChanged(customActions, new EventArgs());
            flowCoefficientViewModel.EnableBusyIndicator = Visibility.Visible;
        }

        private void LoadCustomActions()
        {            
            // No onInvoke delegate is given, so presses are handled by id through
            // InvokeCustomAction.
            this.customActions.Add(new OfcApplicationSpecificActionItem(isActiveSupported: true, actionId: ExecuteActionId, buttonLabel: Resources.Execute, toolTip: Resources.Execute, onInvoke: null));
            this.customActions.Add(new OfcApplicationSpecificActionItem(isActiveSupported: true, actionId: ClearActionId, buttonLabel: Resources.Clear, toolTip: Resources.Clear, onInvoke: null));
            this.customActions.Add(new OfcApplicationSpecificActionItem(isActiveSupported: true, actionId: CloseActionId, buttonLabel: Resources.Close, toolTip: Resources.Close, onInvoke: null));
        }

        private void LoadStandardActions()
        {
            this.standardActions.Add(new OfcStandardActionItem(isActiveSupported: false, actionId: OfcStandardActionId.Cancel, buttonLabel: Resources.Cancel));
            this.standardActions.Add(new OfcStandardActionItem(isActiveSupported: false, actionId: OfcStandardActionId.Apply, buttonLabel: Resources.Apply));
            this.standardActions.Add(new OfcStandardActionItem(isActiveSupported: true, actionId: OfcStandardActionId.Help, buttonLabel: Resources.Help));
        }
    }
}
