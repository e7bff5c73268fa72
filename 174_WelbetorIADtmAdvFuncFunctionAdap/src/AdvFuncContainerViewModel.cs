/*
 * Hosts an IUserInterfaceFunction inside a WPF view model that acts as both the function's
 * component and its controller. Init first starts the function's initialization with this object,
 * then asks it for its control and publishes that control through View. The function reports its
 * buttons through SetStandardActions and SetCustomActions. Those lists are rebuilt on the view's
 * dispatcher into ButtonModel collections whose commands call back into the function. DtmOperation
 * and FrameUi are created on first use around one shared AdvancedFunctionContext, whose Dispatcher
 * is assigned only once CreateControl has a view.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.Ui;
using Fdt.Frame.Ui;
using Fdt.Frame;
using Fdt.Dtm.Functions;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    public class AdvFuncContainerViewModel : ObservableObject, IUserInterfaceFunctionComponent, IUserInterfaceFunctionController
    {
        #region Public Porperties
        public IUserInterfaceFunction UiFunction { get; private set; }
        #endregion

        #region Private Members
        UserControl view = null;
        ObservableCollection<ButtonModel> customActions = null;
        ObservableCollection<ButtonModel> standardActions = null;
        IDtmOperationController dtmOperation = null;
        IDtmUiMessaging dtmUiMessaging = null;
        /// <summary>
        /// A single context instance is shared by the lazily built DtmOperationController and
        /// FrameUi; CreateControl later sets its Dispatcher from the view.
        /// </summary>
        AdvancedFunctionContext FunctionContext = new AdvancedFunctionContext();
        FrameUi frameUi = null;
        private int functionId = 0;
        /// <summary>
        /// Generated once per instance, so InvokeId stays the same for this view model's whole
        /// lifetime.
        /// </summary>
        private Guid invokeId = Guid.NewGuid();
        /// <summary>
        /// Assigned by the host; SendCloseRequest passes it FunctionId. While it is null, close
        /// requests are silently dropped.
        /// </summary>
        public  Action<int> CloseRequest = null;
        bool showButtonBar = false;
        #endregion
        #region C_tor
        /// <summary>
        /// Only stores its arguments; nothing calls into the function until Init runs.
        /// </summary>
        public AdvFuncContainerViewModel(int functionId, IUserInterfaceFunction userInterfaceFunction, IDtmUiMessaging dtmUiMessaging)
        {
            this.functionId = functionId;
            UiFunction = userInterfaceFunction;
            this.dtmUiMessaging = dtmUiMessaging;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Initialization starts before the control is requested, so the function already has this
        /// object when it builds its view. Always returns true, even when UiFunction is null and
        /// both steps do nothing.
        /// </summary>
        public bool Init()
        {
            InitUiFunction();
            CreateControl();
            return true;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Starts the function's asynchronous close with every other argument null, and returns
        /// true whether or not a function exists.
        /// </summary>
        public bool CloseFunction()
        {
            if (UiFunction != null)
            {
                UiFunction.BeginClose(null, null, null);
            }
            return true;
        }
        private void CreateControl()
        {
            if (UiFunction != null)
            {
                // The control must be a UserControl: otherwise the as-cast yields null and
                // subscribing to Loaded on the next line throws NullReferenceException.
                View = UiFunction.CreateControl() as UserControl;
                // WPF raises Loaded each time the control enters a visual tree, so ControlLoaded
                // can be called more than once.
                View.Loaded += View_Loaded;
                // FunctionContext gets no dispatcher from this class until this line runs.
                FunctionContext.Dispatcher = View.Dispatcher;
            }
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            if (UiFunction != null)
            {
                UiFunction.ControlLoaded();
            }
        }
        private void InitUiFunction()
        {
            if (UiFunction != null)
            {
                // Passes this object, which implements both the component and controller
                // interfaces, as the first argument; the remaining arguments are null.
                UiFunction.BeginInitialize(this, null, null, null);
            }
        }
        #endregion
        #region Binding
        public UserControl View
        {
            get
            {
                return view;
            }
            set
            {
                view = value;
                // Raises a change notification so that bindings on View pick up the control, which
                // is created only after construction.
                RaisePropertyChanged("View");
            }
        }

        public ObservableCollection<ButtonModel> CustomActions
        {
            get
            {
                // Created on first read, so a null assigned through the setter is replaced by a
                // fresh empty collection on the next access.
                if (customActions == null)
                {
                    customActions = new ObservableCollection<ButtonModel>();
                }
                return customActions;
            }
            set
            {
                customActions = value;
            }
        }
        public ObservableCollection<ButtonModel> StandardActions
        {
            get
            {
                if (standardActions == null)
                {
                    standardActions = new ObservableCollection<ButtonModel>();
                }
                return standardActions;
            }
            set
            {
                standardActions = value;
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Built on first access around the shared FunctionContext and reused afterwards; FrameUi
        /// below follows the same pattern.
        /// </summary>
        public IDtmOperationController DtmOperation
        {
            get
            {
                if (dtmOperation == null)
                {
                    dtmOperation = new DtmOperationController(FunctionContext);
                }
                return dtmOperation;
            }
        }

        public string DtmRootPath
        {
            get { return ""; }
        }

        public IDtmUiMessaging DtmUiMessaging
        {
            get { return dtmUiMessaging; }
        }

        public IFrameUi FrameUi
        {
            get
            {
                if (frameUi == null)
                {
                    frameUi = new FrameUi(FunctionContext);
                }
                return frameUi;
            }
        }

        /// <summary>
        /// This object is both component and controller, so the function gets the same instance
        /// back.
        /// </summary>
        public IUserInterfaceFunctionController Function
        {
            get { return this; }
        }

        /// <summary>
        /// Each call returns a new MyDtmInfo; only ProductName is set here.
        /// </summary>
        public TypeInfo GetDtmTypeInfo()
        {
            return new MyDtmInfo { ProductName = "RCCT4 0001" ,

            };
        }

        public UserInfo GetUserInfo()
        {
            return null;
        }



        public IDtmLogger Logger
        {
            get{ return null; }
        }

        public int FunctionId
        {
            get { return functionId; }
        }

        public string InitData
        {
            get { return ""; }
        }

        public Guid InvokeId
        {
            get { return invokeId; }
        }

        /// <summary>
        /// Delegate BeginInvoke runs the handler on a thread-pool thread, so this method returns at
        /// once and the handler does not run on the UI thread.
        /// </summary>
        public void SendCloseRequest()
        {
            if (CloseRequest != null)
            {
                CloseRequest.BeginInvoke(FunctionId, null, null);
            }
        }
        #endregion


        /// <summary>
        /// When a view exists, Dispatcher.Invoke runs the action synchronously on the view's thread
        /// and waits for it; without a view, the action runs on the calling thread. This keeps
        /// changes to the bound collections on the UI thread.
        /// </summary>
        private void ExecuteActionWithDispatcher(Action act)
        {
            if (act != null)
            {
                if (this.view != null && this.view.Dispatcher != null)
                {
                    this.view.Dispatcher.Invoke(act);
                }
                else
                {
                    act();
                }
            }
        }


        /// <summary>
        /// Replaces the whole custom button list. For example, three items yield three buttons
        /// after the clear, while a null or empty list leaves the collection empty. The
        /// notification afterwards covers bindings that watch the property rather than the
        /// collection.
        /// </summary>
        public void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActionItems)
        {
            ExecuteActionWithDispatcher(()=>
            {
                CustomActions.Clear();
                if (customActionItems != null && customActionItems.Count > 0)
                {
                    foreach (var action in customActionItems)
                    {
                        var btn = CreateCustomButton(action);
                        if (btn != null)
                            CustomActions.Add(btn);
                    }
                }
                RaisePropertyChanged("CustomActions");
            });
        }

        public void SetDataSource(DataSource currentDataSource)
        {
            
        }

        public void SetModalResult(FunctionResult functionResult)
        {
            
        }

        public void SetParametersSummaryState(ParametersSummaryState currentParameterSummaryState)
        {
            
        }

        public void SetServiceModeActive(bool serviceModeIsActive, string description)
        {
            
        }

        public bool ShowButtonBar
        {
            get
            {
                return showButtonBar;
            }
            set
            {
                showButtonBar = value;
                RaisePropertyChanged("ShowButtonBar");
            }
        }

        /// <summary>
        /// Mirrors SetCustomActions for standard actions: clear, rebuild one button per item, then
        /// notify, all on the view's dispatcher.
        /// </summary>
        public void SetStandardActions(FdtList<StandardActionItem> standardActionItems)
        {
            ExecuteActionWithDispatcher(() =>
            {
                StandardActions.Clear();
                if (standardActionItems != null && standardActionItems.Count > 0)
                {
                    foreach (var action in standardActionItems)
                    {
                        var btn = CreateStandardButton(action);
                        if (btn != null)
                            StandardActions.Add(btn);
                    }
                }
                RaisePropertyChanged("StandardActions");
            });
        }
        /// <summary>
        /// Picks the caption from the action id: Apply, Close and Help get matching labels. Any
        /// other id keeps the initial empty label but still yields a button.
        /// </summary>
        private ButtonModel CreateStandardButton(StandardActionItem item)
        {
            StandardActionId actionId = StandardActionId.Undefined;
            string actionLabel = "";

            actionId = item.ActionId;
            switch (actionId)
            {
                case StandardActionId.Apply:
                    actionLabel = @"Apply";
                    break;
                case StandardActionId.Close:
                    actionLabel = @"Close";
                    break;
                case StandardActionId.Help:
                    actionLabel = @"Help";
                    break;
                default:
                    break;
            }
            // The lambda captures the item, so a click sends the item's ActionId back to the
            // function; the command parameter is ignored and the descriptor is empty.
            return new ButtonModel(actionLabel, new RelayCommand((p) =>
            {
                this.UiFunction.InvokeStandardAction(item.ActionId);
            }), (int)item.ActionId, item.Enabled,@"");            
        }

        /// <summary>
        /// Copies the label, id, enabled state and descriptor straight from the item; a click
        /// invokes the matching custom action on the function.
        /// </summary>
        private ButtonModel CreateCustomButton(ApplicationSpecificActionItem item)
        {
            return new ButtonModel(item.Label, new RelayCommand((p) => {
                this.UiFunction.InvokeCustomAction(item.ActionId);
            }), item.ActionId,item.Enabled,item.Descriptor);
        }
        /// <summary>
        /// Always false, whatever the function or its state.
        /// </summary>
        public bool ShowIdentificationArea
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds no members; it exists only as the concrete type that GetDtmTypeInfo returns.
        /// </summary>
        public class MyDtmInfo : TypeInfo
        {


        }

    }

    /// <summary>
    /// Bindable button data: Label, Command and Descriptor are fixed at construction, and only
    /// IsEnabled raises change notifications.
    /// </summary>
    public class ButtonModel : ObservableObject
    {
        string label;

        public string Label
        {
            get { return label; }
        }
        bool isEnabled;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; RaisePropertyChanged("IsEnabled"); }
        }


        ICommand command;

        public ICommand Command
        {
            get { return command; }
        }
        int actionId;

        public int ActionId
        {
            get { return actionId; }
            // Assigning ActionId raises no notification, so bindings do not see later changes.
            set { actionId = value; }
        }
        string descriptor;

        public string Descriptor
        {
            get { return descriptor; }
        }

        public ButtonModel(string label, ICommand command, int actionId, bool isEnabled,string descriptor)
        {
            this.label = label;
            this.command = command;
            this.actionId = actionId;
            this.isEnabled = isEnabled;
            this.descriptor = descriptor;
        }
    }

}
