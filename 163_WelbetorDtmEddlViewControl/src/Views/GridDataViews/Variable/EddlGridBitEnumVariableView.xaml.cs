using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using EddlTimeValueVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlTimeValueVariableViewModel;

namespace Welbetor.Dtm.EddlViewControl.Views.GridDataViews.Variable
{
    /// <summary>
    /// Represent the view data class of EDDL "BIT_ENUMERATED_VARIABLE" object in Grid data.
    /// </summary>
    public partial class EddlGridBitEnumVariableView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridBitEnumVariableView class.
        /// </summary>
        public EddlGridBitEnumVariableView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Member Function

        /// <summary>
        /// This function creates a new instance of bit-enumerated variable from
        /// the object information received from the Interface Components. 
        /// </summary>
        /// <param name="mainFrame">Indicates an object to obtain an interface object to 
        /// communicate with the field device and an interface object to handle GUI.</param>
        /// <param name="_item">Indicates an interface object to access EDD objects.</param>
        /// <param name="qual">Qualifier value obtained from DD_Server.ddl</param>
        /// <returns>ContentControl object</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl control = new EddlGridBitEnumVariableView();
            // The cast assumes the factory returns this view model type. If it does not, viewModel
            // is null and the next line throws.
            var viewModel = EddlBitEnumVariableViewModel.CreateInstance(_item) as EddlBitEnumVariableViewModel;
            viewModel.Qual = qual;
            // Create receives the control by ref before DataContext is set, so any binding it
            // needs must not depend on DataContext yet.
            viewModel.Create(ref mainFrame, ref control);

            // DataContext is assigned last. Every handler below casts it to the matching view
            // model, so none of them works before this point.
            control.DataContext = viewModel;
            return control;
        }

        #endregion

        #region Private Member Function

        /// <summary>
        /// Disable the selection of Items in ComboBox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data provided for a SelectionChanged event.</param>
        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = (ComboBox)sender;
            // Clearing the selection keeps the ComboBox from taking one item as its value. Ticking
            // a check box inside an item is the only way to change the mask, and the TextBox laid
            // over the ComboBox shows the combined text.
            combobox.SelectedItem = null;
        }

        /// <summary>
        /// Execute Action of changing the Combobox selection of the selectable object
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The data for the event.</param>
        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            EddlBitEnumVariableViewModel viewModel = (EddlBitEnumVariableViewModel)this.DataContext;
            // Runs on both Checked and Unchecked. In read-only mode the mask and text stay as they
            // are, even though the check box state has already flipped through its two-way
            // binding.
            if (viewModel.IsReadOnly)
            {
                return;
            }

            // The mask is rebuilt from every checked item on each change, so it never depends on
            // the previous value. Each flag is OR-ed in, so two items sharing a bit count it
            // once; with flags 0x01 and 0x04 checked the result is 5.
            viewModel.DisplayValueEnum = 0;

            var showText = new StringBuilder();
            var showTooltip = new StringBuilder();
            // Items are expected to be SelectableObject<ENUM_VALUE>. Any other item type makes the
            // foreach cast throw.
            foreach (SelectableObject<ENUM_VALUE> item in ViewEnumValue.Items)
            {
                if (item.IsSelected)
                {
                    showText.AppendFormat("{0}, ", item.ObjectData.desc);
                    viewModel.DisplayValueEnum |= item.ObjectData.value;
                    showTooltip.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
            }

            ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValue = showText.ToString().Trim().TrimEnd(',');
            ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValueToolTip = showTooltip.ToString().Trim().TrimEnd('\n');

            // Validation runs on the freshly built mask. It must come after the loop, or it would
            // see the zero set above.
            viewModel.CheckValidation(viewModel.DisplayValueEnum);

            // Post-edit actions run only when validation reports a real edit. A value the user did
            // not change produces no post-edit actions.
            if (viewModel.InputDataStatus != inputDataStates.None)
            {
                viewModel.RunningUpload = Visibility.Hidden;
                viewModel.ExecutePostEditActions();
            }
        }

        /// <summary>
        /// Occurs when the ComboBox is opened.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The data for the event.</param>
        private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
        {
            var viewModel = this.DataContext as EddlBitEnumVariableViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Pre-edit actions run when the list opens, before any check box can change the value.
            viewModel.ExecutePreEditActions();
        }

        #endregion

        #region Nested Class

        /// <summary>
        /// Represent an object that can be selected with a check box in the ComboBox.
        /// </summary>
        /// <typeparam name="T">Type of the wrapped object.</typeparam>
        public class SelectableObject<T> : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for IsSelected. The setter always raises PropertyChanged, even when
            /// the value is unchanged, so re-setting the same state still refreshes the bound check
            /// box.
            /// </summary>
            private bool _isSelected;

            /// <summary>
            /// Initializes a new instance of the SelectableObject class.
            /// </summary>
            /// <param name="objectData">The wrapped object.</param>
            public SelectableObject(T objectData)
            {
                ObjectData = objectData;
            }

            /// <summary>
            /// Initializes a new instance of the SelectableObject class.
            /// </summary>
            /// <param name="objectData">The wrapped object.</param>
            /// <param name="isSelected">Whether the object is selected.</param>
            public SelectableObject(T objectData, bool isSelected)
            {
                // IsSelected is set through the property, so PropertyChanged fires during
                // construction. No listener can be attached yet at this point.
                IsSelected = isSelected;
                ObjectData = objectData;
            }

            /// <summary>
            /// Initializes a new instance of the SelectableObject class.
            /// </summary>
            /// <param name="objectData">The wrapped object.</param>
            /// <param name="isSelected">Whether the object is selected.</param>
            /// <param name="isEnabled">Whether the object can be changed.</param>
            public SelectableObject(T objectData, bool isSelected, bool isEnabled)
            {
                IsSelected = isSelected;
                ObjectData = objectData;
                IsEnabled = isEnabled;
            }

            /// <summary>
            /// Occurs when a property value changes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Gets or sets a value indicating whether the object is selected.
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return _isSelected;
                }

                set
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }

            /// <summary>
            /// Gets or sets the wrapped object.
            /// </summary>
            public T ObjectData { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether the object can be changed.
            /// </summary>
            public bool IsEnabled { get; set; }

            /// <summary>
            /// Raises the PropertyChanged event.
            /// </summary>
            /// <param name="propertyName">Name of the changed property.</param>
            protected void OnPropertyChanged(string propertyName)
            {
                // The handler is copied to a local so that an unsubscribe between the null check
                // and the call cannot cause a NullReferenceException.
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Represent the view data class of EDDL "DATE_VARIABLE" object in Grid data.
    /// </summary>
    public partial class EddlGridDateVariableView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridDateVariableView class.
        /// </summary>
        public EddlGridDateVariableView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Member Function

        /// <summary>
        /// This function creates a new instance of EDDL variable from
        /// the object information received from the Interface Components. 
        /// </summary>
        /// <param name="mainFrame">Indicates an object to obtain an interface object to 
        /// communicate with the field device and an interface object to handle GUI.</param>
        /// <param name="_item">Indicates an interface object to access EDD objects.</param>
        /// <param name="qual">Qualifier value obtained from DD_Server.ddl</param>
        /// <returns>ContentControl object</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl control = new EddlGridDateVariableView();
            var viewModel = EddlDateVariableViewModel.CreateInstance(_item) as EddlDateVariableViewModel;
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref control);

            control.DataContext = viewModel;
            return control;
        }

        #endregion

        #region Private Member Function

        /// <summary>
        /// Occurs when a textbox's content is changed.
        /// </summary>
        /// <param name="sender">The source of the event, which is a textbox.</param>
        /// <param name="e">Contains information about the change that occurred.</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                // The as-cast is not null-checked here, unlike in GotFocus. TextChanged can fire
                // while DataContext is still unset during binding, and then this line throws.
                EddlDateVariableViewModel viewModel = this.DataContext as EddlDateVariableViewModel;
                // DisplayValue is read after the two-way binding has already pushed the new text
                // into it, because UpdateSourceTrigger is PropertyChanged.
                viewModel.CheckValidation(viewModel.DisplayValue);
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }

        /// <summary>
        /// Occurs when a UI element receives focus.
        /// </summary>
        /// <param name="sender">Contains reference to the object that raised the event.</param>
        /// <param name="e">Contains the state information and event data associated with the routed event.</param>
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EddlDateVariableViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Pre-edit actions run on each focus gain, before the first keystroke can change
            // DisplayValue.
            viewModel.ExecutePreEditActions();
        }

        #endregion
    }

    /// <summary>
    /// Represent the view data class of EDDL "ENUMERATED_VARIABLE" object in Grid data.
    /// </summary>
    public partial class EddlGridEnumVariableView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridEnumVariableView class.
        /// </summary>
        public EddlGridEnumVariableView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Member Function

        /// <summary>
        /// This function creates a new instance of EDDL variable from
        /// the object information received from the Interface Components. 
        /// </summary>
        /// <param name="mainFrame">Indicates an object to obtain an interface object to 
        /// communicate with the field device and an interface object to handle GUI.</param>
        /// <param name="_item">Indicates an interface object to access EDD objects.</param>
        /// <param name="qual">Qualifier value obtained from DD_Server.ddl</param>
        /// <returns>ContentControl object</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl control = new EddlGridEnumVariableView();
            var viewModel = EddlEnumVariableViewModel.CreateInstance(_item) as EddlEnumVariableViewModel;
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref control);

            control.DataContext = viewModel;
            return control;
        }

        #endregion

        #region Private Member Function

        /// <summary>
        /// Occurs when the selection of the ComboBox changes.
        /// </summary>
        /// <param name="sender">The source of the event, which is a ComboBox.</param>
        /// <param name="e">Contains information about the change that occurred.</param>
        private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = sender as ComboBox;
            // The selection is null when the list is cleared or reset. In that case nothing is
            // validated.
            if(combo != null && combo.SelectedItem != null)
            {
                // SelectedItem is taken to be an ENUM_VALUE. The value is the raw unsigned code
                // from the device description, not the list index.
                uint selectedValue = ((ENUM_VALUE)combo.SelectedItem).value;

                EddlEnumVariableViewModel viewModel = (EddlEnumVariableViewModel)this.DataContext;
                viewModel.CheckValidation(selectedValue);
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }

        /// <summary>
        /// Occurs when the ComboBox is opened.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The data for the event.</param>
        private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
        {
            var viewModel = this.DataContext as EddlEnumVariableViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.ExecutePreEditActions();
        }

        #endregion
    }

    /// <summary>
    /// Represent the view data class of EDDL "REAL_VARIABLE" and "INTEGER_VARIABLE" object in Grid data.
    /// </summary>
    public partial class EddlGridNumericVariableView : UserControl, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridNumericVariableView class.
        /// </summary>
        public EddlGridNumericVariableView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Member Function

        /// <summary>
        /// This function creates a new instance of EDDL variable from
        /// the object information received from the Interface Components. 
        /// </summary>
        /// <param name="mainFrame">Indicates an object to obtain an interface object to 
        /// communicate with the field device and an interface object to handle GUI.</param>
        /// <param name="_item">Indicates an interface object to access EDD objects.</param>
        /// <param name="qual">Qualifier value obtained from DD_Server.ddl</param>
        /// <returns>ContentControl object</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl control = new EddlGridNumericVariableView();
            var viewModel = EddlNumericVariableViewModel.CreateInstance(_item) as EddlNumericVariableViewModel;
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref control);

            control.DataContext = viewModel;
            return control;
        }

        #endregion

        #region Private Member Function

        /// <summary>
        /// Occurs when a textbox's content is changed.
        /// </summary>
        /// <param name="sender">The source of the event, which is a textbox.</param>
        /// <param name="e">Contains information about the change that occurred.</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                EddlNumericVariableViewModel viewModel = this.DataContext as EddlNumericVariableViewModel;
                // Validation runs on every keystroke, so partial input such as "-" or "1." goes
                // through CheckValidation as well.
                viewModel.CheckValidation(viewModel.DisplayValue);

                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }

        /// <summary>
        /// Dispose the Disposable object.
        /// </summary>
        public void Dispose()
        {
            // The view model is disposed only if it implements IDisposable. The view itself holds
            // nothing else to release.
            var disposable = this.DataContext as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Occurs when a UI element receives focus.
        /// </summary>
        /// <param name="sender">Contains reference to the object that raised the event.</param>
        /// <param name="e">Contains the state information and event data associated with the routed event.</param>
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            // GotFocus can arrive before DataContext is set, so a missing view model is ignored.
            var viewModel = this.DataContext as EddlNumericVariableViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.ExecutePreEditActions();
        }

        #endregion
    }

    /// <summary>
    /// Represent the view data class of EDDL "STRING_VARIABLE" object in Grid data.
    /// </summary>
    public partial class EddlGridStrVariableView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridStrVariableView class.
        /// </summary>
        public EddlGridStrVariableView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Member Function

        /// <summary>
        /// This function creates a new instance of EDDL variable from
        /// the object information received from the Interface Components. 
        /// </summary>
        /// <param name="mainFrame">Indicates an object to obtain an interface object to 
        /// communicate with the field device and an interface object to handle GUI.</param>
        /// <param name="_item">Indicates an interface object to access EDD objects.</param>
        /// <param name="qual">Qualifier value obtained from DD_Server.ddl</param>
        /// <returns>ContentControl object</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl control = new EddlGridStrVariableView();
            var viewModel = EddlStrVariableViewModel.CreateInstance(_item) as EddlStrVariableViewModel;
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref control);

            control.DataContext = viewModel;
            return control;
        }

        #endregion

        #region Private Member Function

        /// <summary>
        /// Occurs when a textbox's content is changed.
        /// </summary>
        /// <param name="sender">The source of the event, which is a textbox.</param>
        /// <param name="e">Contains information about the change that occurred.</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                EddlStrVariableViewModel viewModel = this.DataContext as EddlStrVariableViewModel;
                viewModel.CheckValidation(viewModel.DisplayValue);
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }

        /// <summary>
        /// Occurs when a UI element receives focus.
        /// </summary>
        /// <param name="sender">Contains reference to the object that raised the event.</param>
        /// <param name="e">Contains the state information and event data associated with the routed event.</param>
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EddlStrVariableViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.ExecutePreEditActions();
        }

        #endregion
    }

    /// <summary>
    /// Represent the view data class of EDDL "TIME_VALUE" object in Grid data.
    /// </summary>
    public partial class EddlGridTimeValueVariableView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridTimeValueVariableView class.
        /// </summary>
        public EddlGridTimeValueVariableView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Member Function

        /// <summary>
        /// This function creates a new instance of EDDL variable from
        /// the object information received from the Interface Components. 
        /// </summary>
        /// <param name="mainFrame">Indicates an object to obtain an interface object to 
        /// communicate with the field device and an interface object to handle GUI.</param>
        /// <param name="_item">Indicates an interface object to access EDD objects.</param>
        /// <param name="qual">Qualifier value obtained from DD_Server.ddl</param>
        /// <returns>ContentControl object</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl control = new EddlGridTimeValueVariableView();
            var viewModel = EddlTimeValueVariableViewModel.CreateInstance(_item) as EddlTimeValueVariableViewModel;
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref control);

            control.DataContext = viewModel;
            return control;
        }

        #endregion

        #region Private Member Function

        /// <summary>
        /// Occurs when a textbox's content is changed.
        /// </summary>
        /// <param name="sender">The source of the event, which is a textbox.</param>
        /// <param name="e">Contains information about the change that occurred.</param>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                EddlTimeValueVariableViewModel viewModel = this.DataContext as EddlTimeValueVariableViewModel;
                // Unlike the other views, this handler runs no post-edit actions. Only the upload
                // indicator is hidden after a real edit.
                viewModel.CheckValidation(viewModel.DisplayValue);

                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Represent the view data class of EDDL variable object in Grid data.
    /// </summary>
    public partial class EddlGridVariableViewBase : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the EddlGridVariableViewBase class.
        /// </summary>
        public EddlGridVariableViewBase()
        {
            InitializeComponent();
        }

        #endregion

    }
}
