/*
 * Builds the DRS service screen on first request: one Service1View whose data context is a
 * Service1ViewModel, or a Service2ViewModel for any other service type. Both view models are
 * initialized with a shared FunctionContext that holds the current cultures, the view's
 * dispatcher, the view itself and the two agents given to the constructor. The function provider
 * is created separately and lazily. InvalidateFunctionProviders raises its change event only after
 * GetFunctionProvider has created it.
 */
namespace Welbetor.IA.DRS.Service.UI.AFP
{
    using global::Welbetor.IA.DRS.Service.Datatypes;
    using global::Welbetor.IA.DRS.Service.UI.ViewModel;
    using global::Welbetor.IA.DRS.Service.UI.Views;
    using global::Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
    using System;
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// Entry of the DRS service screens: builds the view, its function context and the view model
    /// of the requested service (Service1 or Service2).
    /// </summary>
    public class UserControlAgent : IUserControlAgent
    {
        private readonly ServiceTypes serviceType;
        private readonly IUIDataAccessAgent uiDataAccessAgent;
        private readonly IUIFunction uiFunction;
        private IFunctionProvider functionProvider;
        private Service1View view;
        private FunctionContext context;

        public UserControlAgent(ServiceTypes serviceType, IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction)
        {
            // Both agents are checked here because CreateControl copies them into the context
            // without checking them again.
            if (uiDataAccessAgent == null)
            {
                throw new ArgumentNullException("uiDataAccessAgent");
            }
            if (uiFunction == null)
            {
                throw new ArgumentNullException("uiFunction");
            }
            this.serviceType = serviceType;
            this.uiDataAccessAgent = uiDataAccessAgent;
            this.uiFunction = uiFunction;
        }

        /// <summary>
        /// Null until CreateControl has run.
        /// </summary>
        public FunctionContext FunctionContext
        {
            get { return context; }
        }

        /// <summary>
        /// The view, context and view model are built once; later calls return the same view.
        /// </summary>
        public object CreateControl()
        {
            if (view == null)
            {
                view = new Service1View();
                context = new FunctionContext();
                // Both cultures are read from the thread that makes the first call. Later calls
                // reuse the context and do not read them again.
                context.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                context.CurrentUICulture = CultureInfo.CurrentUICulture;
                context.Dispatcher = view.Dispatcher;
                context.BaseElement = view;
                context.UIFrame = uiFunction;
                context.UIDataAccessAgent = uiDataAccessAgent;
                // Any value other than Service1 falls to the else branch. Both branches use the
                // same Service1View type and differ only in the view model.
                if (serviceType == ServiceTypes.Service1)
                {
                    var viewModel = new Service1ViewModel();
                    // Initialize runs before DataContext is set, so the view binds to a view model
                    // that is already initialized.
                    viewModel.Initialize(context);
                    view.DataContext = viewModel;
                }
                else
                {
                    var viewModel = new Service2ViewModel();
                    viewModel.Initialize(context);
                    view.DataContext = viewModel;
                }
            }
            return view;
        }

        public IFunctionProvider GetFunctionProvider()
        {
            // The provider is created on the first call and reused after that. It does not depend
            // on CreateControl having run.
            if (functionProvider == null)
            {
                functionProvider = new FunctionProvider();
            }
            return functionProvider;
        }

        /// <summary>
        /// Tells the listeners of the provider that its actions changed.
        /// </summary>
        public void InvalidateFunctionProviders()
        {
            // The field is still null until GetFunctionProvider has run, so the cast gives null
            // and no event is raised.
            var provider = functionProvider as FunctionProvider;
            if (provider != null)
            {
                provider.RaiseOnFunctionChangedEvent();
            }
        }
    }
}
