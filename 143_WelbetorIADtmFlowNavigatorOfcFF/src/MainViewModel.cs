/*
 * Connects a host's advance-function adaptor to the OFC function provider and exposes that
 * provider's actions as two button lists for a WPF view. Initialize builds a chain of adaptors,
 * creates the UI agent, loads the function provider and subscribes to its change event. Each
 * change event rebuilds both lists on the dispatcher thread. Each button's command calls back into
 * the provider through that same dispatcher. FlowCofficient lazily builds a license-checked
 * container view once Initialize has created the license agent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.AdvanceFunctionAdaptor;
using Welbetor.IA.Dtm.LicenseManagement.Interface;
using Welbetor.IA.Dtm.LicenseManagement.Overview;
using Welbetor.IA.FlowNavigator.FF.Interfaces;
using Welbetor.IA.Ofc.Common.Utility;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.Actions;
using Welbetor.IA.Ofc.Interfaces;
using Welbetor.IA.Ofc.Resource.Properties;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    public class MainViewModel
    {
        private Welbetor.IA.Ofc.Interfaces.IFunctionProvider functionProvider;
        private IYDtmFunction dtmUiFunction;
        private IUiLicenseAgent uiLicenseAgent;
        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;
        private FrameworkElement flowCofficient;
        private ObservableCollection<ActionModel> standardButtons;
        private ObservableCollection<ActionModel> customButtons;

        private UiDataAccessProxyAgent dataProxyAgent;
        private OfcUiFunction ofcUiFunction;
        private Dispatcher dispatcher;

        /// <summary>
        /// Created on first read, so a view can bind to it before any actions exist. Later rebuilds
        /// clear and refill this same instance rather than replacing it.
        /// </summary>
        public ObservableCollection<ActionModel> CustomButtons
        {
            get
            {
                if (this.customButtons == null)
                {
                    this.customButtons = new ObservableCollection<ActionModel>();
                }

                return this.customButtons;
            }
        }

        public ObservableCollection<ActionModel> StandardButtons
        {
            get
            {
                if (standardButtons == null)
                {
                    this.standardButtons = new ObservableCollection<ActionModel>();
                }

                return this.standardButtons;
            }
        }

        private const string OFC_UI = "Welbetor.IA.Ofc.UI.dll";
        private const string OFC_UI_AGENT = "Welbetor.IA.Ofc.UI.UiUserControlAgent";
        private const string OFC_RESOURCE = "Welbetor.IA.Ofc.Resource.resources";
        private const string OFC_UI_JP = "ja-JP";

        public FrameworkElement FlowCofficient
        {
            get
            {
                // Returns null until Initialize has set uiLicenseAgent. After that, the view is
                // built once and cached, and ValidateAndRedirect runs only on that first build.
                if ((this.flowCofficient == null) && (this.uiLicenseAgent != null))
                {
                    FcwContainerViewModel fcwProvider = new FcwContainerViewModel(this.uiLicenseAgent);
                    fcwProvider.ValidateAndRedirect();
                    this.flowCofficient = new ContainerView { DataContext = fcwProvider };
                }

                return this.flowCofficient;
            }
        }

        /// <summary>
        /// Both arguments must be non-null. No buttons exist when this returns; they appear only
        /// after the provider raises OnFunctionChanged.
        /// </summary>
        internal void Initialize(IAdvanceFunctionAdaptor adaptor, Dispatcher dispatcher)
        {
            
            if (adaptor == null)
            {
                throw new ArgumentNullException("adaptor");
            }
            
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            this.advanceFunctionAdaptor = adaptor;
            this.dispatcher = dispatcher;

            // set PD-Tool's language to UI
            int currentLanguageFormat = SystemUtil.GetCurrentLanguageFormat();

            // Only a positive language format changes the UI culture; zero or a negative value
            // leaves the thread's current culture in place.
            if (currentLanguageFormat > 0)
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentLanguageFormat);
            }

            try
            {
                /* THE ORDER OF STATEMENTS IS IMPORTANT, DON'T CHANGE IT */
                this.InitializeAdvanceFunctionProvider();
                // The callback given to OfcUiFunction closes the host adaptor, so a close request
                // from the UI side ends the host session.
                this.ofcUiFunction = new OfcUiFunction(() => { this.advanceFunctionAdaptor.Close(); });
                // Needs dtmUiFunction, which the previous call sets. GetUiUserControlAgent then
                // needs both dataProxyAgent and ofcUiFunction, so these lines must run in this
                // order.
                this.dataProxyAgent = new UiDataAccessProxyAgent(this.dtmUiFunction);
                IUiUserControlAgent uiUserControlAgent = GetUiUserControlAgent();

                // Load instance assmblies in parent and child folder
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyUtil.OnAssemblyResolve);

                this.functionProvider = uiUserControlAgent.LoadFunctionProvider();
                this.uiLicenseAgent = new UILicenseAgent(uiUserControlAgent);

                // Subscribing last means the handler can rely on functionProvider already being
                // assigned.
                this.functionProvider.OnFunctionChanged += this.functionProvider_OnFunctionChanged;
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace unchanged.
                throw;
            }
        }

        private void functionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            this.InitButtons();
        }

        private void InitializeAdvanceFunctionProvider()
        {
            try
            {
                // Any exception in this block is discarded, so dtmUiFunction can still be null
                // when the proxy agent is built from it.
                FunctionAdaptor fnAdaptor = new FunctionAdaptor();
                fnAdaptor.Initialize(this.advanceFunctionAdaptor);
                this.dtmUiFunction = new OfcFunction();
                this.dtmUiFunction.Initialize(fnAdaptor);
            }
            catch (Exception)
            {
            }
        }

        private IUiUserControlAgent GetUiUserControlAgent()
        {
            return AssemblyUtil.GetUiInstance(this.dataProxyAgent, this.ofcUiFunction);
        }

        private void InitButtons()
        {
            if (this.functionProvider != null)
            {
                if (this.functionProvider.StandardActions != null)
                {
                    // ToList takes a snapshot, so the dispatcher callback works on a fixed list
                    // even if the provider's sequence changes later.
                    this.CreateStandardActions(functionProvider.StandardActions.ToList());
                }

                if (this.functionProvider.CustomActions != null)
                {
                    this.CreateCustomActions(functionProvider.CustomActions.ToList());
                }
            }
        }

        private void CreateStandardActions(List<OfcStandardActionItem> standardActions)
        {
            // Invoke runs synchronously on the dispatcher thread. The change event may arrive on
            // another thread, but a bound ObservableCollection must be changed on the UI thread.
            this.dispatcher.Invoke(new Action(() =>
            {
                this.StandardButtons.Clear();

                /* Add OK button */
                this.standardButtons.Add(
                    new ActionModel(
                        Resources.OK,
                        false,
                        999,
                        new RelayCommand(param => { this.dispatcher.Invoke(new Action(() => { functionProvider.InvokeStandardAction(OfcStandardActionId.OK); this.ofcUiFunction.SendCloseRequest(); })); })));

                standardActions.ForEach(x =>
                    {
                        // The label is the enum name of the action id, not a localized text. Each
                        // lambda captures its own x, so every command invokes its own action id.
                        ActionModel action = new ActionModel(x.ActionId.ToString(), x.Enabled, (int)x.ActionId, new RelayCommand(param => { this.dispatcher.Invoke(new Action(() => { this.functionProvider.InvokeStandardAction(x.ActionId); })); }));
                        this.StandardButtons.Add(action);
                    });
            }));
        }

        private void CreateCustomActions(List<OfcApplicationSpecificActionItem> customActions)
        {
            this.dispatcher.Invoke(new Action(() =>
            {
                this.CustomButtons.Clear();

                customActions.ForEach(x =>
                {
                    // Unlike standard actions, custom buttons use the provider's label and its
                    // integer id unchanged.
                    ActionModel action = new ActionModel(x.Label, x.Enabled, x.ActionId, new RelayCommand(param => { this.dispatcher.Invoke(new Action(() => { this.functionProvider.InvokeCustomAction(x.ActionId); })); }));
                    this.CustomButtons.Add(action);
                });
            }));
        }

    }
}
