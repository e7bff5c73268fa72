using System;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.Dtm.Device.AdvFunc.UI
{
    /// <summary>
    /// Builds a view and its view model through the supplied factories, and shares one
    /// FunctionContext between them.
    /// </summary>
    public abstract class UserControlAgent : IUserControlAgent
    {
        protected IUIDataAccessAgent uiDataAccessAgent;
        protected IUIFunction uiFunction;

        protected Func<IUserControlViewModel> viewModelCreator;
        protected Func<UserControl> viewCreator;

        protected BeginCloseOperation beginCloseOperation;

        public UserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction, Func<IUserControlViewModel> vmCreator, Func<UserControl> viewCreator)
        {
            // All four dependencies are required, and a null one fails at construction rather than
            // later in CreateControl.
            if (uiDataAccessAgent == null)
            {
	            throw new ArgumentNullException("uiDataAccessAgent");
            }

            if (uiFunction == null)
            {
                throw new ArgumentNullException("uiFunction");
            }

            if (vmCreator == null)
            {
                throw new ArgumentNullException("vmCreator");
            }

            if (viewCreator == null)
            {
                throw new ArgumentNullException("viewCreator");
            }


            this.uiDataAccessAgent  = uiDataAccessAgent;
            this.uiFunction         = uiFunction;

            this.viewModelCreator   = vmCreator;
            this.viewCreator        = viewCreator;
        }

        /// <summary>
        /// Create user contorl.
        /// </summary>
        /// <returns></returns>
        public object CreateControl()
        {
            //Create the control View and ViewModel
            IUserControlViewModel vm    = viewModelCreator();
            // A new view and view model are built on each call. Nothing is cached here.
            UserControl view            = viewCreator();

            //Diagnostic logic want to keep width and height small
            //If change to 0, then syncfusion grid widgit will fail on assert OSWorks - Record.es.cpp(622)
            if (view.MinHeight < 1.0)
            {
                view.MinHeight = 1.0;
            }
            if (view.MinWidth < 1.0)
            {
                view.MinWidth = 1.0;
            }

            this.Context.UIDataAccessAgent  = this.uiDataAccessAgent;
            this.Context.UIFrame            = this.uiFunction;
            // The context takes the view's dispatcher, so view model work can be marshalled back
            // to the thread that created the view.
            this.Context.Dispatcher         = view.Dispatcher;

            //Initialize ViewModel when control is loaded
            //  1.  Do NOT move this to Constructor, if user do a Close while in initializing, then get an Critical log (Dispatcher shutdown exception)
            //  2.  Do NOT initialize it multitime when Control Loaded?: UI Control will be loaded multi-time when switching between Station1 and Station2.
            //		But all of the VM instance are create once time, so normally we should NOT initialize it multi-time when Contront Loaded.
            bool isInitialized = false;
            // Loaded can fire many times. DisplayVisual is refreshed on every load, but Initialize
            // runs only on the first.
            view.Loaded += (s, e) =>
            {
                Context.DisplayVisual = view;
                // The flag is captured per view, so each CreateControl call initializes its own
                // view model once.
                if (isInitialized == false)
                {
                    vm.Initialize(this.Context);
                    isInitialized = true;
                }
            };

            //Create DataBinding
            view.DataContext = vm;

            return view;
        }

        /// <summary>
        /// abstract function context. hold function's context.
        /// </summary>
        public abstract FunctionContext Context { get; }

        /// <summary>
        /// BeginClose operation provider.
        /// </summary>
        public virtual IBeginCloseOperation BeginCloseOperation
        {
            get 
            {
                if (this.beginCloseOperation == null)
                {
                    // The close operation is created lazily and then kept, so all later calls
                    // share one instance bound to Context.
                    this.beginCloseOperation = new BeginCloseOperation(this.Context);
                }
                return this.beginCloseOperation; 
            }
        }

        /// <summary>
        /// Get function provider, need to be override in sub class if the function can provide the custom actions.
        /// </summary>
        /// <returns></returns>
        public virtual IFunctionProvider GetFunctionProvider()
        {
            // Null means there are no custom actions, and the base UI then skips subscribing to
            // function changes.
            return null;
        }
    }
}
