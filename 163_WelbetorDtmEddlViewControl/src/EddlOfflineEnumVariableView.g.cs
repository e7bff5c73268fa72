#pragma warning disable 1591

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// EddlOfflineEnumVariableView
    /// </summary>
    public partial class EddlOfflineEnumVariableView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 81 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.Grid LayoutRoot;
        
        #line default
        #line hidden
        
        
        #line 83 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewVariableLabel;
        
        #line default
        #line hidden
        
        
        #line 86 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.ComboBox ViewEnumValue;
        
        #line default
        #line hidden
        
        
        #line 87 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewVariableUnit;
        
        #line default
        #line hidden
        
        
        #line 89 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.Image image1;
        
        #line default
        #line hidden
        
        
        #line 107 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.Image ViewVariableValueStateImage;
        
        #line default
        #line hidden
        
        
        #line 122 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.ComboBox ViewUserEnumValue;
        
        #line default
        #line hidden
        
        
        #line 124 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.TextBlock ViewUserVariableUnit;
        
        #line default
        #line hidden
        
        
        #line 129 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Controls.Image ViewVariableRunningState;
        
        #line default
        #line hidden
        
        
        #line 136 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
        internal System.Windows.Shapes.Rectangle rectangle1;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// EddlOfflineEnumVariableView
        /// </summary>
        public EddlOfflineEnumVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual)
        {
            ContentControl content = new EddlOfflineEnumVariableView();

            var vm = (EddlOfflineEnumVariableViewModel)EddlOfflineEnumVariableViewModel.CreateInstance(refItem, editItem);
            vm.Qual = qual;
            vm.QualOffline = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbx = sender as ComboBox;
            if (cbx != null && cbx.SelectedItem != null && cbx.SelectedIndex != 0)
            {
                var selectedItem = (ENUM_VALUE)cbx.SelectedItem;
                
                var viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;

                // Offline Editでは、Inputがぶつからない為、UserVariableにいれる
                viewModel.DisplayValueEnumOffline = selectedItem.value;
                viewModel.CheckValidation(viewModel.DisplayValueEnumOffline);
                viewModel.UploadDragonXData();

                    var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        if (selectedItem.value != UInt32.MaxValue)
                        {
                            MainFrameOffline.RefreshEditBaseItem();
                        }
                    }).ContinueWith(result =>
                    {
                    });
            }
            else if(cbx != null && cbx.SelectedItem != null && cbx.SelectedIndex == 0) 
            {
               var viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;
               viewModel.InputNoneStatus();
            }
        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;
            viewModel.CopyLoadVariables2OfflineVariables();
            viewModel.UploadDragonXData();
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
            System.Uri resourceLocater = new System.Uri("/Welbetor.Dtm.EddlViewControl;component/views/eddlofflineenumvariableview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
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
            this.ViewEnumValue = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 4:
            this.ViewVariableUnit = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 5:
            
            #line 93 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Copy_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.image1 = ((System.Windows.Controls.Image)(target));
            return;
            case 7:
            this.ViewVariableValueStateImage = ((System.Windows.Controls.Image)(target));
            return;
            case 8:
            this.ViewUserEnumValue = ((System.Windows.Controls.ComboBox)(target));
            
            #line 117 "..\..\..\Views\EddlOfflineEnumVariableView.xaml"
            this.ViewUserEnumValue.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ViewEnumValue_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 9:
            this.ViewUserVariableUnit = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.ViewVariableRunningState = ((System.Windows.Controls.Image)(target));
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
