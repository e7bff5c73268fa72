using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.EJX910.Service.UI.ViewModel;

namespace Welbetor.IA.EJX910.Service.UI
{
    /// <summary>
    /// Entry of an EJX910 service screen: a subclass names the view and the view model; this class
    /// joins them with a function context built from the host's agents.
    /// </summary>
    public abstract class UserControlAgent : IUserControlAgent
    {
        private readonly IUIDataAccessAgent uiDataAccessAgent;
        private readonly IUIFunction uiFunction;
        private FunctionProvider functionProvider;
        private FunctionContext context;

        protected UserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction)
        {
            this.uiDataAccessAgent = uiDataAccessAgent;
            this.uiFunction = uiFunction;
            this.context = new FunctionContext { UIDataAccessAgent = uiDataAccessAgent, UIFrame = uiFunction };
        }

        public abstract UserControl View { get; }

        public abstract ServiceViewModel ViewModel { get; }

        public FunctionContext FunctionContext
        {
            get { return this.context; }
        }

        /// <summary>
        /// Binds the view to its view model on the first call; later calls return the same view.
        /// </summary>
        public object CreateControl()
        {
            UserControl view = this.View;
            if (view.DataContext == null)
            {
                this.context.Dispatcher = view.Dispatcher;
                this.ViewModel.Initialize(this.context);
                view.DataContext = this.ViewModel;
            }
            return view;
        }

        public IFunctionProvider GetFunctionProvider()
        {
            return this.functionProvider ?? (this.functionProvider = new FunctionProvider());
        }

        public void InvalidateFunctionProviders()
        {
            if (this.functionProvider != null)
            {
                this.functionProvider.RaiseOnFunctionChangedEvent();
            }
        }

        /// <summary>
        /// The service screens offer no standard or custom actions to the host.
        /// </summary>
        private class FunctionProvider : IFunctionProvider
        {
            public event FunctionChangedEventHandler OnFunctionChanged;

            public IEnumerable<YStandardActionItem> StandardActions
            {
                get { return new List<YStandardActionItem>(); }
            }

            public IEnumerable<YApplicationSpecificActionItem> CustomActions
            {
                get { return new List<YApplicationSpecificActionItem>(); }
            }

            public void InvokeStandardAction(YStandardActionId actionId)
            {
            }

            public void InvokeCustomAction(int actionId)
            {
            }

            public void RaiseOnFunctionChangedEvent()
            {
                if (this.OnFunctionChanged != null)
                {
                    this.OnFunctionChanged(this, new FunctionChangedEventArgs(this.StandardActions, this.CustomActions));
                }
            }
        }
    }
}
