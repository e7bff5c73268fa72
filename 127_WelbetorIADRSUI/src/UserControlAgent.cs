/*
 * Entry point that builds the DRS user control on demand and wires it to one shared
 * DRSMainViewModel and FunctionContext. The view, view model, context and function provider are
 * each created on first request and then reused. CreateControl fills the context with the view's
 * dispatcher, culture and root element before initializing the view model with it.
 * GetFunctionProvider registers its provider, built on the same view model, with the shared
 * FunctionProviderManager.
 */
using System;
using System.Windows;
using Welbetor.IA.DRS.UI.Views;
using WPF.MVVM.Componets;
using System.Threading;
using System.Windows.Threading;
using Welbetor.IA.DRS.UI.ViewModel.Pages;
using Welbetor.IA.DRS.UI.ViewModel;
using Welbetor.IA.DRS.UI.Views.Pages;
using Welbetor.IA.DRS.UI.Model;
using System.Globalization;

namespace Welbetor.IA.DRS.UI
{
    /// <summary>
    /// DRS画面のエントリクラス
    /// </summary>
    public class UserControlAgent : Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUserControlAgent
    {
        /// <summary>
        /// ユーザコントロールの生成
        /// </summary>
        public object CreateControl()
        {            
            // Only the first call builds the view; later calls return the same instance.
            if (drsView == null)
            {
                drsView = new DRSView();                          
                //ajust context
                FunctionContext context = GetFunctionContext();
                // The context must carry the view's dispatcher and root element before Initialize
                // runs, so the view model can reach them during initialization.
                context.Dispatcher = drsView.Dispatcher;                
                context.CurrentCulture = Thread.CurrentThread.CurrentCulture;                
                context.BaseElement = drsView;
                //initialize viewmodel
                GetViewModel().Initialize(context);                
                // DataContext is set after Initialize, so bindings first see an initialized view
                // model.
                drsView.DataContext = GetViewModel();
            }
            return drsView;
        }

        /// <summary>
        /// FunctionProviderを取得する
        /// </summary>
        /// <returns></returns>
        public Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IFunctionProvider GetFunctionProvider()
        {
            if (functionProvider == null)
            {
                FunctionProvider fp = new FunctionProvider(GetViewModel());
                functionProvider = fp;

                // Registration happens once, when the provider is first created;
                // InvalidateFunctionProviders raises change events through this same manager.
                FunctionProviderManager.Instance.FunctionProviders.Add(fp);
            }
            return functionProvider;
        }

        DRSMainViewModel GetViewModel()
        {
            if (drsViewModel == null)
            {
                drsViewModel = new DRSMainViewModel();
            }            
            return drsViewModel;
        }


        FunctionContext GetFunctionContext()        
        {
            if (context == null)
            {
                context = new FunctionContext();
                // Captures the calling thread's cultures together with the UI frame and data
                // access agent passed to the constructor.
                context.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
                context.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                context.UIFrame = uiFunction;
                context.UIDataAccessAgent = uiDataAccessAgent;                
            }            
            return context;
        }


        /// <summary>
        /// UserControlAgentのインスタンスを作る
        /// </summary>
        /// <param name="uiDataAccessAgent"></param>
        public UserControlAgent(Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUIDataAccessAgent uiDataAccessAgent, Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUIFunction uiFunction)
        {
            // Both collaborators are required because GetFunctionContext copies them into the
            // context.
            if (uiDataAccessAgent == null)
            {
                throw new ArgumentNullException("uiDataAccessAgent");
            }
            if (uiFunction == null)
            {
                throw new ArgumentNullException("uiFunction");
            }
            this.uiDataAccessAgent = uiDataAccessAgent;
            this.uiFunction = uiFunction;
        }

        #region private field
        Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IFunctionProvider functionProvider;
        Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUIFunction uiFunction;
        Welbetor.IA.Dtm.AdvanceFunction.UI.Interface.IUIDataAccessAgent uiDataAccessAgent;
        DRSMainViewModel drsViewModel;
        System.Windows.Controls.UserControl drsView;
        FunctionContext context;
        #endregion
        /// <summary>
        /// FunctionContext 
        /// </summary>
        public FunctionContext FunctionContext
        {
            // Stays null until CreateControl has created the context.
            get { return context; }
        }

        /// <summary>
        /// IUIApplication.InvalidateFunctionProviders()の呼び出し
        /// </summary>
        public void InvalidateFunctionProviders()
        {
            FunctionProviderManager.Instance.RaiseOnFunctionChangedEvents();
        }
    }
}
