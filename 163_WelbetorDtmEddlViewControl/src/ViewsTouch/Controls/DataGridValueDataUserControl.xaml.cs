/*
 * Shows a grid view model's series as a read-only WPF DataGrid that is rebuilt whenever a new view
 * model is assigned. The dependency-property callback turns the series into rows, one row per
 * value index, with an X cell and a Y cell per series. CurrentData holds those rows and raises a
 * change notification. Refresh, queued on the dispatcher, then binds the grid to CurrentData and
 * creates one CustomBoundColumn per field of the first row, each bound by index into the row's
 * FieldValues. CustomBoundColumn renders every cell as a ContentControl whose template is the
 * control's cell template or a named resource.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch.Controls
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

    public partial class DataGridValueDataUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Changing this property is the only trigger that rebuilds rows and columns; the callback
        /// ignores null, so clearing it leaves the last grid on screen.
        /// </summary>
        public static readonly DependencyProperty GridValueDataViewModelProperty =
            DependencyProperty.Register(
            "GridValueDataViewModel",
            typeof(GridValueDataViewModel<object>),
            typeof(DataGridValueDataUserControl),
            new FrameworkPropertyMetadata(null, OnDataChanged)
            );

        /// <summary>
        /// Rows bound to the grid; each row holds two fields per series, X then Y, in series order.
        /// </summary>
        private ObservableCollection<DynamicBindingField> currentData;
        private DataTemplate customBoundColumnCellDataTemplate;
        private DataTemplate customColumnHeaderDataTemplate;
        public GridValueDataViewModel<object> GridValueDataViewModel
        {
            get
            {
                return (GridValueDataViewModel<object>)this.GetValue(DataGridValueDataUserControl.GridValueDataViewModelProperty);
            }

            set
            {
                this.SetValue(DataGridValueDataUserControl.GridValueDataViewModelProperty, value);
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even for the same collection, so bindings against
        /// the control pick up the new rows.
        /// </summary>
        public ObservableCollection<DynamicBindingField> CurrentData
        {
            get
            {
                return this.currentData;
            }

            set
            {
                this.currentData = value;
                this.OnPropertyChanged("CurrentData");
            }
        }

        /// <summary>
        /// Builds a fresh row collection from the new view model, stores it in CurrentData, then
        /// asks Refresh to rebuild the columns.
        /// </summary>
        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newViewModel = e.NewValue as GridValueDataViewModel<object>;
            if (newViewModel != null)
            {
                var sourceData = new ObservableCollection<DynamicBindingField>();

                // Row count is the longest Values list. The nullable cast makes Max return null
                // instead of throwing when no series has values, so counter becomes 0. Example:
                // series with 3 and 1 values give 3 rows.
                var counter = newViewModel.Datas.Where(o => o.Values != null).Max(t => (int?)t.Values.Count) ?? 0;
                for (var index = 0; index < counter; index++)
                {
                    // The row index picks the same position in every series; shorter series yield
                    // blank cells at that position.
                    sourceData.Add(new DynamicBindingField { FieldValues = CreateField(newViewModel, index) });
                }

                ((DataGridValueDataUserControl)d).CurrentData = sourceData;

                ((DataGridValueDataUserControl)d).Refresh();

            }

        }

        public void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
        /// <summary>
        /// Builds one row: for each series an X field and then a Y field, each carrying its axis
        /// caption and brush. With 2 series the row has 4 fields, at indexes 0 to 3, which Refresh
        /// turns into 4 columns.
        /// </summary>
        private static ObservableCollection<DynamicField> CreateField(GridValueDataViewModel<object> fieldData, int index)
        {
            var result = new ObservableCollection<DynamicField>();
            var dataList = fieldData.Datas;
            foreach (var data in dataList)
            {
                var xData = new DynamicField();
                xData.Color = data.XCaption.Brush;
                xData.FieldTitle = new XValueHeader { Header = data.XCaption.Caption, Color = data.XCaption.Brush };
                if (data.Values != null && data.Values.Count > index)
                {
                    // The axis formatter from the view model receives the raw value and the
                    // series' format string.
                    xData.FieldValue = new XValueData { Value = fieldData.XDisplayFormator(data.Values[index], data.XValueFormat) };
                }
                else
                {
                    // A missing value still yields a field, so every row keeps the same field
                    // count and the index bindings stay aligned.
                    xData.FieldValue = new XValueData { Value = string.Empty };
                }

                var YData = new DynamicField();
                YData.Color = data.YCaption.Brush;
                YData.FieldTitle = new YValueHeader { Header = data.YCaption.Caption, Color = data.YCaption.Brush };
                if (data.Values != null && data.Values.Count > index)
                {
                    YData.FieldValue = new YValueData { Value = fieldData.YDisplayFormator(data.Values[index], data.YValueFormat) };
                }
                else
                {
                    YData.FieldValue = string.Empty;
                }
                result.Add(xData);
                result.Add(YData);
            }
            return result;
        }

        /// <summary>
        /// Plain property without change notification. It is read only when Refresh runs, so
        /// setting it later takes effect only after the next view model change.
        /// </summary>
        public DataTemplate CustomBoundColumnCellDataTemplate
        {
            get
            {
                return this.customBoundColumnCellDataTemplate;
            }

            set
            {
                this.customBoundColumnCellDataTemplate = value;
            }
        }

        /// <summary>
        /// When null, Refresh falls back to a header template found on the grid by resource key.
        /// </summary>
        public DataTemplate CustomColumnHeaderDataTemplate
        {
            get
            {
                return this.customColumnHeaderDataTemplate;
            }

            set
            {
                this.customColumnHeaderDataTemplate = value;
            }
        }

        /// <summary>
        /// The work is queued with BeginInvoke, so it runs later on the UI thread and the grid is
        /// not yet rebuilt when OnDataChanged returns.
        /// </summary>
        private void Refresh()
        {
            this.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                this.datagrid.ItemsSource = this.CurrentData;
                // Columns are rebuilt from scratch each time, because the field count can differ
                // between view models.
                this.datagrid.Columns.Clear();
                // The first row decides the column set, which works because CreateField gives
                // every row the same field count. With no rows the grid ends up with no columns.
                var firstRow = this.CurrentData.FirstOrDefault();
                if (firstRow == null)
                {
                    return;
                }

                var fieldCounter = firstRow.FieldValues.ToList();
                for (var i = 0; i < fieldCounter.Count; i++)
                {
                    var currentField = fieldCounter[i];
                    var column = new CustomBoundColumn();
                    column.IsReadOnly = true;

                    // The whole DynamicField is the header, so the header template can bind to its
                    // FieldTitle and Color.
                    column.Header = currentField;

                    if (this.CustomColumnHeaderDataTemplate != null)
                    {
                        column.HeaderTemplate = this.CustomColumnHeaderDataTemplate;
                    }
                    else
                    {
                        column.HeaderTemplate = (DataTemplate)this.datagrid.FindResource("customerDataGridColumnHeaderDataTemplate");
                    }

                    // The path indexes the row's FieldValues, so column i shows field i of each
                    // row.
                    column.Binding = new System.Windows.Data.Binding(string.Format("FieldValues[{0}]", i));
                    // This resource key is used only when CellTemplate is null.
                    column.TemplateName = "customerDataGridTextBlockColumnDataTemplate";
                    column.CellTemplate = this.CustomBoundColumnCellDataTemplate;
                    this.datagrid.Columns.Add(column);
                }
            }));
        }

        public DataGridValueDataUserControl()
        {
            this.InitializeComponent();

            // Making the control its own DataContext lets bindings without an explicit source
            // reach CurrentData and the other properties.
            this.DataContext = this;
            this.datagrid.LoadingRow += this.dataGrid_LoadingRow;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }

    /// <summary>
    /// One cell of a row: FieldTitle and Color feed the column header, and FieldValue is the cell
    /// content.
    /// </summary>
    public class DynamicField : INotifyPropertyChanged
    {
        private object fieldValue;
        public object FieldTitle { get; set; }
        public System.Windows.Media.Brush Color { get; set; }
        public object FieldValue { get { return this.fieldValue; } set { this.fieldValue = value; this.OnPropertyChanged("FieldValue"); } }

        public ObservableCollection<DynamicFieldValue> FieldValues { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class DynamicFieldValue : INotifyPropertyChanged
    {
        private string fieldValue;

        public string FieldValue { get { return this.fieldValue; } set { this.fieldValue = value; this.OnPropertyChanged("FieldValue"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class DynamicBindingField : INotifyPropertyChanged
    {
        public ObservableCollection<DynamicField> FieldValues { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Column that shows each cell through a DataTemplate instead of a fixed element.
    /// </summary>
    public class CustomBoundColumn : DataGridBoundColumn
    {
        public string TemplateName { get; set; }

        public DataTemplate CellTemplate { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            // Copies only the path of the column's Binding, which therefore must be a Binding, and
            // points the copy directly at the row item.
            var binding = new System.Windows.Data.Binding((Binding as System.Windows.Data.Binding).Path.Path) { Source = dataItem };

            var element = new ContentControl();

            if (this.CellTemplate == null)
            {
                // FindResource searches upward from the cell, so the key must be defined in the
                // grid's resources or higher.
                element.ContentTemplate = (DataTemplate)cell.FindResource(this.TemplateName);
            }
            else
            {
                element.ContentTemplate = this.CellTemplate;
            }

            element.SetBinding(ContentControl.ContentProperty, binding);

            return element;
        }

        /// <summary>
        /// Editing shows the same element as display; Refresh marks these columns read-only anyway.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return this.GenerateElement(cell, dataItem);
        }
    }

    /// <summary>
    /// Holds the formatted X value of one cell.
    /// </summary>
    public class XValueData
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// Header content for an X column: the caption and brush of the series' X axis.
    /// </summary>
    public class XValueHeader
    {
        public string Header { get; set; }
        public System.Windows.Media.Brush Color { get; set; }
    }

    /// <summary>
    /// Holds the formatted Y value of one cell.
    /// </summary>
    public class YValueData
    {
        public string Value { get; set; }
    }

    public class YValueHeader
    {
        public string Header { get; set; }
        public System.Windows.Media.Brush Color { get; set; }
    }
}
