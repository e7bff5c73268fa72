#pragma warning disable 1591

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using EddlOfflineNumericVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlOfflineNumericVariableViewModel;
    
    
    /// <summary>
    /// EddlOfflineNumericVariableView
    /// </summary>
    public partial class EddlOfflineNumericVariableView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 82 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.Grid LayoutRoot;
        
        #line default
        #line hidden
        
        
        #line 84 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewVariableLabel;
        
        #line default
        #line hidden
        
        
        #line 85 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.TextBox ViewVariableValue;
        
        #line default
        #line hidden
        
        
        #line 87 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewUserVariableUnit;
        
        #line default
        #line hidden
        
        
        #line 92 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.Image ViewVariableRunningState;
        
        #line default
        #line hidden
        
        
        #line 93 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.Image image1;
        
        #line default
        #line hidden
        
        
        #line 111 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.Image ViewVariableValueStateImage;
        
        #line default
        #line hidden
        
        
        #line 116 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.TextBox ViewUserVariableValue;
        
        #line default
        #line hidden
        
        
        #line 117 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewVariableUnit;
        
        #line default
        #line hidden
        
        
        #line 125 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
        internal System.Windows.Shapes.Rectangle rectangle1;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// EddlOfflineNumericVariableView
        /// </summary>
        public EddlOfflineNumericVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual)
        {
            ContentControl content = new EddlOfflineNumericVariableView(); 

            var vm = (EddlOfflineNumericVariableViewModel)EddlOfflineNumericVariableViewModel.CreateInstance(refItem, editItem);
            vm.Qual = qual;
            vm.QualOffline = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt != null)
            {
                var viewModel = this.DataContext as EddlOfflineNumericVariableViewModel;
                //Offline Editでは、Inputがぶつからない為、UserVariableにいれる
                viewModel.DisplayValueOffline = txt.Text;
                viewModel.CheckValidation(viewModel.DisplayValueOffline);
            }
        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineNumericVariableViewModel)this.DataContext;

            viewModel.CopyLoadVariables2OfflineVariables();
            viewModel.UploadDragonXData();
        }
        
        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var viewModel = (EddlOfflineNumericVariableViewModel)this.DataContext;
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    MainFrameOffline.SyncDataSet = false;

                    viewModel.UploadDragonXData();
                    MainFrameOffline.RefreshEditBaseItem();

                }).ContinueWith(result =>
                {
                    try
                    {
                        if (result.Exception != null)
                        {
                            viewModel.UploadDragonXData();
                            MainFrameOffline.RefreshEditBaseItem();
                        }
                    }
                    finally
                    {
                        MainFrameOffline.SyncDataSet = true;
                    }
                });
            }
            catch (Exception)
            {
                var viewModel = (EddlOfflineNumericVariableViewModel)this.DataContext;
                viewModel.UploadDragonXData();
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                MainFrameOffline.RefreshEditBaseItem();

                MainFrameOffline.SyncDataSet = true;
            }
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
            System.Uri resourceLocater = new System.Uri("/Welbetor.Dtm.EddlViewControl;component/views/eddlofflinenumericvariableview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.LayoutRoot = ((System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.ViewVariableLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.ViewVariableValue = ((System.Windows.Controls.TextBox)(target));
            return;
            case 4:
            this.ViewUserVariableUnit = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            this.ViewVariableRunningState = ((System.Windows.Controls.Image)(target));
            return;
            case 6:
            
            #line 98 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Copy_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            this.image1 = ((System.Windows.Controls.Image)(target));
            return;
            case 8:
            this.ViewVariableValueStateImage = ((System.Windows.Controls.Image)(target));
            return;
            case 9:
            this.ViewUserVariableValue = ((System.Windows.Controls.TextBox)(target));
            
            #line 116 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
            this.ViewUserVariableValue.LostFocus += new System.Windows.RoutedEventHandler(this.ViewUserVariableValue_LostFocus);
            
            #line default
            #line hidden
            
            #line 116 "..\..\..\Views\EddlOfflineNumericVariableView.xaml"
            this.ViewUserVariableValue.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.ViewVariableValue_TextChanged);
            
            #line default
            #line hidden
            return;
            case 10:
            this.ViewVariableUnit = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this.rectangle1 = ((System.Windows.Shapes.Rectangle)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
