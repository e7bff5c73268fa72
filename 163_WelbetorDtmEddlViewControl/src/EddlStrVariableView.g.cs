#pragma warning disable 1591

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// EddlStrVariableView
    /// </summary>
    public partial class EddlStrVariableView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 73 "..\..\Views\EddlStrVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewVariableLabel;
        
        #line default
        #line hidden
        
        
        #line 75 "..\..\Views\EddlStrVariableView.xaml"
        internal System.Windows.Controls.TextBox ViewVariableValue;
        
        #line default
        #line hidden
        
        
        #line 76 "..\..\Views\EddlStrVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewVariableUnit;
        
        #line default
        #line hidden
        
        
        #line 78 "..\..\Views\EddlStrVariableView.xaml"
        internal System.Windows.Controls.Image ViewVariableValueStateImage;
        
        #line default
        #line hidden
        
        
        #line 87 "..\..\Views\EddlStrVariableView.xaml"
        internal System.Windows.Controls.Image ViewVariableRunningState;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// EddlStrVariableView
        /// </summary>
        private EddlStrVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation _item, Welbetor.Dds.Hart.QualifierType qual) {
            ContentControl content = new EddlStrVariableView();

            var vm = (EddlStrVariableViewModel)EddlStrVariableViewModel.CreateInstance(_item);
            vm.Qual = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if(txt != null)
            {
                var viewModel = this.DataContext as EddlStrVariableViewModel;
                viewModel.CheckValidation(viewModel.DisplayValue);
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }
        
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EddlStrVariableViewModel;
            if (viewModel == null)
            {
                return;
            }
            viewModel.ExecutePreEditActions();

        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Welbetor.Dtm.EddlViewControl;component/views/eddlstrvariableview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\Views\EddlStrVariableView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ViewVariableLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 2:
            this.ViewVariableValue = ((System.Windows.Controls.TextBox)(target));
            
            #line 75 "..\..\Views\EddlStrVariableView.xaml"
            this.ViewVariableValue.GotFocus += new System.Windows.RoutedEventHandler(this.ViewVariableValue_GotFocus);
            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\EddlStrVariableView.xaml"
            this.ViewVariableValue.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.ViewVariableValue_TextChanged);
            
            #line default
            #line hidden
            return;
            case 3:
            this.ViewVariableUnit = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.ViewVariableValueStateImage = ((System.Windows.Controls.Image)(target));
            return;
            case 5:
            this.ViewVariableRunningState = ((System.Windows.Controls.Image)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
