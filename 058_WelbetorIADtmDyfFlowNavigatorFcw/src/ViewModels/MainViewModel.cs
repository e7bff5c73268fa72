/*
 * Backs the FCW UI: Initialize must run first to set the UI culture, build the adaptor, the
 * message-handler chain and the license agent, and subscribe to the function provider's change
 * event. Before that, FcwView returns null. On the first change event, the standard and custom
 * action button collections are filled, on the dispatcher, with an extra OK button placed first.
 * Later events only update each button's enabled state, matched by action id. Every button command
 * runs its provider action through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.Dtm.LicenseManagement.Interface;
using Welbetor.IA.Dtm.LicenseManagement.Overview;
using Welbetor.IA.Dyf.Fcw;
using Welbetor.IA.Dyf.Fcw.Common.Utility;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Resource.Properties;
using Welbetor.IA.FlowNavigator.FF.Interfaces;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.ViewModels
{
    /// <summary>
    /// Main view model class for FCW UI dtm
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region Private

        FunctionAdaptor functionAdaptor;
        FrameworkElement fcwView;
        Dispatcher dispatcher;
        ObservableCollection<ActionModel> standardActions;
        ObservableCollection<ActionModel> customActions;
        IFunctionProvider functionProvider;
        IFcwUiFunction fcwUiFunction;
        /// <summary>
        /// Stays null until Initialize sets it, and FcwView builds nothing while it is null.
        /// </summary>
        IUiLicenseAgent uiLicenseAgent;

        #endregion

        #region Protected
        #endregion

        #region Public

        /// <summary>
        /// Created on first read so bindings never get null; it is filled only from the
        /// function-changed handler.
        /// </summary>
        public ObservableCollection<ActionModel> CustomActions
        {
            get
            {
                if (customActions == null)
                {
                    customActions = new ObservableCollection<ActionModel>();
                }
                return customActions;
            }
        }

        public ObservableCollection<ActionModel> StandardActions
        {
            get
            {
                if (standardActions == null)
                {
                    standardActions = new ObservableCollection<ActionModel>();
                }
                return standardActions;
            }
        }


        /// <summary>
        /// Gets the FCW view.
        /// </summary>
        /// <value>The FCW view.</value>
        public FrameworkElement FcwView
        {
            get
            {
                // The view is built at most once, and only after Initialize; ValidateAndRedirect
                // runs on the container view model before it becomes the view's DataContext.
                if (fcwView == null && uiLicenseAgent != null)
                {
                    var containerViewModel = new FcwContainerViewModel(uiLicenseAgent);
                    containerViewModel.ValidateAndRedirect();
                    fcwView = new ContainerView { DataContext = containerViewModel };
                }

                return fcwView;
            }
        }

        #endregion

        #region Constructor/Destructor

        public MainViewModel()
        {
        }

        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// Initialize Fcw Function
        /// </summary>
        /// <param name="adaptor"></param>
        /// <param name="dispatcher"></param>
        public void Initialize(IAdvanceFunctionAdaptor adaptor, Dispatcher dispatcher)
        {
            // Both arguments are needed, since later steps and every button command use them.
            if (adaptor == null)
            {
                throw new ArgumentNullException(nameof(adaptor));
            }

            if (dispatcher == null)
            {
                throw new ArgumentNullException(nameof(dispatcher));
            }

            int languageFormat = SystemUtil.GetCurrentLanguageFormat();
            // Only a positive value is taken as a culture identifier; otherwise the thread keeps
            // its current UI culture.
            if (languageFormat > 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(languageFormat);
            }

            this.dispatcher = dispatcher;
            functionAdaptor = new FunctionAdaptor();
            functionAdaptor.Initialize(adaptor);

            fcwUiFunction = new FcwUiFunction(adaptor) { Dispatcher = dispatcher };

            // Construction order: external message handler, handler manager, data-access proxy
            // agent, then the UI instance from AssemblyUtil, which supplies both the license agent
            // and the function provider.
            IFcwExternalMessageHandler msgHandler = new FcwExternalMessageHandler(functionAdaptor, adaptor);
            FcwHandlerManager fcwHandlerManager = new FcwHandlerManager(msgHandler);

            UiDataAccessProxyAgent uiDataAccessProxyAgent = new UiDataAccessProxyAgent(fcwHandlerManager);

            IUiUserControlAgent uiUserControlAgent = AssemblyUtil.GetUiInstance(uiDataAccessProxyAgent, fcwUiFunction);

            uiLicenseAgent = new UILicenseAgent(uiUserControlAgent);

            functionProvider = uiUserControlAgent.GetFunctionProvider();
            // The resolver is registered for the whole application domain, not just this view
            // model.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyUtil.OnAssemblyResolve;

            // If the UI instance supplies no provider, no buttons are ever built.
            if (functionProvider != null)
            {
                functionProvider.OnFunctionChanged += FunctionProvider_OnFunctionChanged;
            }
        }

        private void FunctionProvider_OnFunctionChanged(object sender, EventArgs e)
        {
            // Ignores change events that arrive before Initialize has set the provider and
            // dispatcher.
            if (functionProvider == null || dispatcher == null)
            {
                return;
            }

            dispatcher.Invoke(new Action(() =>
            {
                // The count check builds the buttons only once; later events fall through to
                // FunctionChanged, which only updates their states.
                if (StandardActions.Count < 1 && functionProvider.StandardActions != null)
                {
                    //Add okay button into standard actions
                    ActionModel okayButton = new ActionModel(Welbetor.IA.Dyf.Fcw.Resource.Properties.Resources.OK,
                             true,
                             999,
                             new RelayCommand((param) =>
                             {
                                 // The OK button applies and then sends the close request, in that
                                 // order; its id 999 is how FunctionChanged finds it again.
                                 dispatcher.Invoke(new Action(() =>
                                 {
                                     functionProvider.InvokeStandardAction(FcwStandardActionId.Apply);
                                     fcwUiFunction.SendCloseRequest();
                                 }));
                             }));
                    // Inserting at index 0 puts OK ahead of the provider's standard buttons, which
                    // are appended after it.
                    StandardActions.Insert(0, okayButton);
                        
                    // ToList copies the provider's sequence into a list so List.ForEach can be
                    // used on it.
                    CreateStandardActions(functionProvider.StandardActions.ToList());
                }

                if (CustomActions.Count < 1 && functionProvider.CustomActions != null)
                {
                    CreateCustomActions(functionProvider.CustomActions.ToList());
                }

                // Runs with the same sender, so a list of action items passed as the sender also
                // updates the enabled states.
                FunctionChanged(sender, e);
            }));
        }

        private void CreateStandardActions(List<FcwStandardActionItem> standardActions)
        {
            standardActions.ForEach(x =>
            {
                // Ids other than Apply, Close and Help keep their enum name as the label; Close is
                // shown as Cancel.
                string label = $"{x.ActionId}";

                switch (x.ActionId)
                {
                    case FcwStandardActionId.Apply:
                        {
                            label = Welbetor.IA.Dyf.Fcw.Resource.Properties.Resources.Apply;
                            break;
                        }
                    case FcwStandardActionId.Close:
                        {
                            label = Resources.Cancel;
                            break;
                        }
                    case FcwStandardActionId.Help:
                        {
                            label = Resources.Help;
                            break;
                        }
                }

                // The button id is the numeric enum value, which FunctionChanged compares against
                // when matching buttons.
                ActionModel actionButton = new ActionModel(label,
                    x.Enabled,
                    (int)x.ActionId,
                    new RelayCommand((param) =>
                    {
                        // Each lambda captures its own item x, so every button invokes its own
                        // action id.
                        dispatcher.Invoke(new Action(() =>
                        {
                            functionProvider.InvokeStandardAction(x.ActionId);
                        }));
                    }));

                StandardActions.Add(actionButton);
            });
        }

        private void CreateCustomActions(List<FcwApplicationSpecificActionItem> customActions)
        {
            customActions.ForEach(x =>
            {
                // Custom buttons take their label and id straight from the provider's item, with
                // no translation.
                ActionModel actionButton = new ActionModel(x.Label,
                    x.Enabled,
                    x.ActionId,
                    new RelayCommand((param) =>
                    {
                        dispatcher.Invoke(new Action(() =>
                        {
                            functionProvider.InvokeCustomAction(x.ActionId);
                        }));
                    }));

                CustomActions.Add(actionButton);
            });
        }

        private void FunctionChanged(object sender, EventArgs e)
        {
            // The sender is tried as both list types, and only the matching one is processed; any
            // other sender changes nothing.
            List<FcwStandardActionItem> standardActionList = sender as List<FcwStandardActionItem>;

            dispatcher.Invoke(new Action(() =>
            {
                if (standardActionList != null && standardActionList.Count > 0)
                {
                    foreach (FcwStandardActionItem action in standardActionList)
                    {
                        if (action == null)
                        {
                            continue;
                        }

                        // An action id with no matching button is skipped.
                        ActionModel stBtn = StandardActions.Where(b => b.ActionId == (int)action.ActionId).FirstOrDefault();
                        if (stBtn == null)
                        {
                            continue;
                        }

                        stBtn.IsEnabled = action.Enabled;
                        // OK follows Apply's enabled state because the OK command invokes Apply.
                        if (action.ActionId == FcwStandardActionId.Apply)
                        {
                            ActionModel okayBtn = StandardActions.Where(b => b.ActionId == 999).FirstOrDefault();
                            okayBtn.IsEnabled = action.Enabled;
                        }
                    }
                }

                // A sender that was a standard-action list gives null here, so only one of the two
                // blocks runs per call.
                List<FcwApplicationSpecificActionItem> customActionList = sender as List<FcwApplicationSpecificActionItem>;

                if (customActionList != null && customActionList.Count > 0)
                {
                    foreach (FcwApplicationSpecificActionItem action in customActionList)
                    {
                        // As with standard actions, an id with no matching button is skipped.
                        ActionModel customBtn = CustomActions.Where(b => b.ActionId == action.ActionId).FirstOrDefault();
                        if (customBtn != null)
                        {
                            customBtn.IsEnabled = action.Enabled;
                        }
                    }
                }
            }));
        }
        #endregion

        #region Events
        #endregion
    }
}
