/*
 * Hosts a plug-in function view and builds its standard and custom button lists. Initialize must
 * run first: it wires a FunctionAdaptor and a FcwUiFunction around the given advance function
 * adaptor, then uses them to obtain the plug-in's function provider and a license agent. The
 * Wizard property uses that license agent to build the container view, and stays null until then.
 * Each OnFunctionChanged event from the provider is marshalled to the dispatcher thread. The first
 * event that carries actions fills the button collections, and every event then refreshes their
 * enabled states.
 */
namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using Welbetor.IA.Dtm.LicenseManagement.Overview;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// View Model
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// The root element of used view.
        /// </summary>
        private FrameworkElement wizard;

        /// <summary>
        /// List of standard action button.
        /// </summary>
        private ObservableCollection<ActionModel> standardActions;

        /// <summary>
        /// List of custom action button.
        /// </summary>
        private ObservableCollection<ActionModel> customActions;

        /// <summary>
        /// The FCW UI function.
        /// </summary>
        private FcwUiFunction fcwUiFunction;

        /// <summary>
        /// Instance of extension view
        /// </summary>
        private IFunctionProvider functionProvider;

        /// <summary>
        /// Instance of UI License Agent.
        /// </summary>
        private Welbetor.IA.Dtm.LicenseManagement.Interface.IUiLicenseAgent uiLicenseAgent;

        /// <summary>
        /// The function adaptor.
        /// </summary>
        private FunctionAdaptor functionAdaptor;

        /// <summary>
        /// The dispatcher.
        /// </summary>
        private Dispatcher dispatcher;

        #region Command Binding Properties

        /// <summary>
        /// Gets the custom actions.
        /// </summary>
        /// <value>The custom actions.</value>
        public ObservableCollection<ActionModel> CustomActions
        {
            // Created on first read, so bindings always get a non-null collection, even before
            // Initialize has run.
            get
            {
                if (this.customActions == null)
                {
                    this.customActions = new ObservableCollection<ActionModel>();
                }

                return this.customActions;
            }
        }

        /// <summary>
        /// Gets the standard actions.
        /// </summary>
        /// <value>The standard actions.</value>
        public ObservableCollection<ActionModel> StandardActions
        {
            // Created on first read in the same way as CustomActions. CreateStandardActions and
            // FunctionChanged both go through this property, so they share one instance.
            get
            {
                if (this.standardActions == null)
                {
                    this.standardActions = new ObservableCollection<ActionModel>();
                }

                return this.standardActions;
            }
        }

        /// <summary>
        /// Gets the wizard view.
        /// </summary>
        /// <value>The wizard view.</value>
        public FrameworkElement Wizard
        {
            get
            {
                // The view is built only once, and only after Initialize has set the license
                // agent. A read before that returns null, and a later read then builds it.
                if (this.wizard == null && this.uiLicenseAgent != null)
                {
                    FcwContainerViewModel viewModel = new FcwContainerViewModel(this.uiLicenseAgent);
                    // ValidateAndRedirect runs before the view gets its DataContext, so the view
                    // is first bound to a view model that has already been checked.
                    viewModel.ValidateAndRedirect();
                    this.wizard = new ContainerView() { DataContext = viewModel };
                }

                return this.wizard;
            }
        }
        #endregion

        #region Initialize Method

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        public MainViewModel()
        {
        }

        /// <summary>
        /// Initializes the specified advance function adaptor.
        /// </summary>
        /// <param name="advanceFunctionAdaptor">Instance of <see cref="Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor"/> instance.</param>
        /// <param name="dispatcher">Instance of <see cref="Dispatcher"/> instance.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <para>advanceFunctionAdaptor</para> or <para>dispatcher</para> argument is <c>null</c>.</exception>
        public void Initialize(Welbetor.IA.FlowNavigator.FF.Interfaces.IAdvanceFunctionAdaptor advanceFunctionAdaptor, Dispatcher dispatcher)
        {
            // Both arguments are checked before any state is changed, so a failed call leaves the
            // object untouched.
            if (advanceFunctionAdaptor == null)
            {
                throw new ArgumentNullException("advanceFunctionAdaptor");
            }

            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            int cultureInt = Welbetor.IA.Fcw.Common.Utility.SystemUtil.GetCurrentLanguageFormat();
            // The value is used as a culture identifier for CultureInfo. Zero or a negative value
            // leaves the thread's current UI culture as it is.
            if (cultureInt > 0)
            {
                // If default culture setting is correct (it is current cultural language), then use current culture.
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(cultureInt);
            }

            // The dispatcher is stored before anything else is wired, because event handlers and
            // button commands all marshal through it.
            this.dispatcher = dispatcher;

            this.functionAdaptor = new FunctionAdaptor();
            // This must run before the FunctionAdaptor is passed on below. Its data access
            // properties use the parameter builder and adaptor that Initialize sets.
            this.functionAdaptor.Initialize(advanceFunctionAdaptor);

            this.fcwUiFunction = new FcwUiFunction(advanceFunctionAdaptor);

            // Requests from the plug-in reach the device through this chain. The proxy agent
            // passes them to the handler manager, which hands them to FcwExternalMessageHandler,
            // which uses the function adaptor built above.
            IUiDataAccessProxyAgent proxyAgent = new UiDataAccessProxyAgent(new Welbetor.IA.Fcw.FcwHandlerManager(new FcwExternalMessageHandler(this.functionAdaptor, advanceFunctionAdaptor)));

            // The plug-in instance is obtained with the proxy agent for data access and the UI
            // function for message boxes and close requests.
            IUiUserControlAgent pluginAgent = Welbetor.IA.Fcw.Common.Utility.AssemblyUtil.GetUiInstance(proxyAgent, this.fcwUiFunction);
            this.functionProvider = pluginAgent.GetFunctionProvider();
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Welbetor.IA.Fcw.Common.Utility.AssemblyUtil.OnAssemblyResolve);
            // The license agent wraps the same plug-in instance that the Wizard property later
            // uses to build the container view.
            this.uiLicenseAgent = new UILicenseAgent(pluginAgent);

            // If the plug-in returns no function provider, no events are subscribed and the button
            // lists stay empty.
            if (this.functionProvider != null)
            {
                this.functionProvider.OnFunctionChanged += new EventHandler(this.functionProvider_OnFunctionChanged);
            }
        }

        /// <summary>
        /// Function Provider_s the on function changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void functionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            // Events that arrive before Initialize has stored the provider and dispatcher are
            // ignored.
            if (this.functionProvider == null || this.dispatcher == null)
            {
                return;
            }

            this.dispatcher.Invoke(
                new Action(() =>
                {
                    // Checked again here, inside the delegate that runs on the dispatcher thread.
                    if (this.functionProvider == null)
                    {
                        return;
                    }

                    // The lists are built only while they are still empty. Later events therefore
                    // do not add duplicate buttons and only update enabled states through
                    // FunctionChanged.
                    if (this.StandardActions.Count < 1 && this.functionProvider.StandardActions != null)
                    {
                        this.CreateStandardActions(this.functionProvider.StandardActions.ToList());
                    }

                    if (this.CustomActions.Count < 1 && this.functionProvider.CustomActions != null)
                    {
                        this.CreateCustomActions(this.functionProvider.CustomActions.ToList());
                    }

                    // FunctionChanged also calls Dispatcher.Invoke. Because this code already runs
                    // on the dispatcher thread, that inner call runs at once.
                    this.FunctionChanged(sender, e);
                }));            
        }

        /// <summary>
        /// Initializes the actions.
        /// </summary>
        private void InitActions()
        {
            // Subscribes FunctionChanged directly and builds both lists straight away, with none
            // of the empty-list checks the event handler uses.
            if (this.functionProvider != null)
            {
                this.functionProvider.OnFunctionChanged += new EventHandler(this.FunctionChanged);

                if (this.functionProvider.StandardActions != null)
                {
                    this.CreateStandardActions(this.functionProvider.StandardActions.ToList());
                }

                if (this.functionProvider.CustomActions != null)
                {
                    this.CreateCustomActions(this.functionProvider.CustomActions.ToList());
                }
            }
        }
        #endregion

        #region Command Interface

        /// <summary>
        /// Creates the standard actions.
        /// </summary>
        /// <param name="actions">The actions.</param>
        private void CreateStandardActions(List<FcwStandardActionItem> actions)
        {
            // Buttons are added in the order the provider lists them. A null item, or a missing
            // provider, is skipped.
            actions.ForEach(x =>
            {
                if (x == null || this.functionProvider == null)
                {
                    return;
                }

                // Actions other than Apply, Cancel and Help keep their enum name as the label.
                string displayText = x.ActionId.ToString();

                switch (x.ActionId)
                {
                    case FcwStandardActionId.Apply:
                        displayText = Welbetor.IA.Fcw.Resource.Properties.Resources.Apply;
                        break;

                    case FcwStandardActionId.Cancel:
                        displayText = Welbetor.IA.Fcw.Resource.Properties.Resources.Cancel;
                        break;

                    case FcwStandardActionId.Help:
                        displayText = Welbetor.IA.Fcw.Resource.Properties.Resources.Help;
                        break;
                }

                // Each command captures its own item, so a click sends that button's ActionId to
                // the provider on the dispatcher thread.
                ActionModel action = new ActionModel(displayText, x.Enabled, (int)x.ActionId, new RelayCommand((param) =>
                {
                    this.dispatcher.Invoke(new Action(() =>
                    {
                        this.functionProvider.InvokeStandardAction(x.ActionId);
                    }));
                }));

                //// Add close button (invisible to user)
                if (action.ActionId == (int)FcwStandardActionId.Apply)
                {
                    // For Apply, an extra OK button with ID 999 is made. It starts in Apply's
                    // enabled state and runs Apply and then asks the adaptor to close the view.
                    ActionModel closeAction = new ActionModel(Welbetor.IA.Fcw.Resource.Properties.Resources.OK, action.IsEnabled, 999, new RelayCommand((param) =>
                    {
                        this.dispatcher.Invoke(new Action(() =>
                        {
                            this.functionProvider.InvokeStandardAction(FcwStandardActionId.Apply);
                            this.fcwUiFunction.SendCloseRequest();
                        }));
                    }));

                    // The OK button goes to the front of the list. For example, Apply, Cancel and
                    // Help give OK, Apply, Cancel, Help.
                    this.StandardActions.Insert(0, closeAction);
                }

                this.StandardActions.Add(action);
            });
        }

        /// <summary>
        /// Creates the custom action.
        /// </summary>
        /// <param name="actions">The actions.</param>
        private void CreateCustomActions(List<FcwApplicationSpecificActionItem> actions)
        {
            // Custom buttons use the provider's own label and ID as they are. Null items are
            // skipped.
            actions.ForEach(x =>
            {
                if (x == null || this.functionProvider == null)
                {
                    return;
                }

                ActionModel action = new ActionModel(x.Label, x.Enabled, x.ActionId, new RelayCommand((param) =>
                {
                    this.dispatcher.Invoke(new Action(() =>
                    {
                        // The captured item's ActionId is sent to the provider on the dispatcher
                        // thread when the button is clicked.
                        this.functionProvider.InvokeCustomAction(x.ActionId);
                    }));                    
                }));

                this.CustomActions.Add(action);
            });
        }

        /// <summary>
        /// Funs the changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void FunctionChanged(object sender, EventArgs e)
        {
            // The event's sender carries the changed actions. Only a standard or a custom action
            // list changes anything, and any other sender changes no button.
            List<FcwStandardActionItem> standardActionList = sender as List<FcwStandardActionItem>;

            this.dispatcher.Invoke(
                new Action(() =>
                {
                    //// Handle Standard Action State
                    if (standardActionList != null && standardActionList.Count > 0)
                    {
                        // Each changed item is matched to its button by ActionId. Items without a
                        // button are skipped, so a change event never creates a button.
                        foreach (FcwStandardActionItem action in standardActionList)
                        {
                            if (action == null)
                            {
                                continue;
                            }

                            ActionModel actionModel = this.StandardActions.Where(b => b.ActionId == (int)action.ActionId).FirstOrDefault();
                            if (actionModel == null)
                            {
                                continue;
                            }

                            // Setting IsEnabled raises PropertyChanged, so the bound button
                            // updates.
                            actionModel.IsEnabled = action.Enabled;

                            //// Handle close button (for plug-in only, no display to user)
                            if (actionModel.ActionId == (int)FcwStandardActionId.Apply)
                            {
                                // OK (ID 999) follows Apply's state. CreateStandardActions always
                                // adds it together with Apply.
                                var closeAction = this.StandardActions.Where(b => b.ActionId == 999).FirstOrDefault();
                                closeAction.IsEnabled = actionModel.IsEnabled;
                            }
                        }
                    }

                    //// Handle Custome Action State
                    List<FcwApplicationSpecificActionItem> customActionList = sender as List<FcwApplicationSpecificActionItem>;
                    // Custom items are matched to existing buttons in the same way, and items with
                    // no button are ignored.
                    if (customActionList != null && customActionList.Count > 0)
                    {
                        foreach (FcwApplicationSpecificActionItem action in customActionList)
                        {
                            if (action != null)
                            {
                                // Buttons are matched by the integer ID that CreateCustomActions
                                // copied from each item.
                                ActionModel actionModel = this.CustomActions.Where(b => b != null && b.ActionId == action.ActionId).FirstOrDefault();
                                if (actionModel != null)
                                {
                                    actionModel.IsEnabled = action.Enabled;
                                }
                            }
                        }
                    }
                }));
        }
        #endregion
    }
}
