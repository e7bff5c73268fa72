/*
 * Shows a set of X/Y data series as a read-only WPF DataGrid whose columns are built at run time.
 * Assigning GridValueDataViewModel runs OnDataChanged, which turns position i of every series into
 * one row (a DynamicBindingField holding an X and a Y DynamicField per series), stores the rows in
 * CurrentData and queues Refresh. Refresh then points the grid at CurrentData and creates one
 * CustomBoundColumn per field of the first row, binding each column to its field by index.
 * CustomBoundColumn draws each cell by handing that row's DynamicField to a data template, and the
 * LoadingRow handler numbers the rows from 1.
 */
using System;
using System.Collections.Generic;
 using System.Collections.ObjectModel;
 using System.ComponentModel;
 using System.Diagnostics.CodeAnalysis;
 using System.Linq;
 using System.Windows;
 using System.Windows.Controls;
using System.Windows.Data;
 using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using System.Windows.Media;
#pragma warning disable 1591

namespace Welbetor.Dtm.EddlViewControl.Views.Controls
{
    /// <summary>
    /// Interaction logic for DataGridValueDataUserControl.xaml
    /// </summary>
    public partial class DataGridValueDataUserControl : INotifyPropertyChanged
    {

        /// <summary>
        /// Every change to this property goes through OnDataChanged. Setting it to null leaves
        /// CurrentData and the columns as they were.
        /// </summary>
        public static readonly DependencyProperty GridValueDataViewModelProperty =
            DependencyProperty.Register("GridValueDataViewModel", typeof (GridValueDataViewModel<object>),
                typeof (DataGridValueDataUserControl),
                new FrameworkPropertyMetadata(null, OnDataChanged));

        private static void OnDataChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the control is taken from the sender. The null checks
            // further down guard against a sender of another type.
            var arg = (d as DataGridValueDataUserControl);
            var newArgument = e.NewValue as GridValueDataViewModel<object>;
            if (newArgument != null)
            {
                // Row count is the longest Values list among series that have one; series with
                // null Values are left out here. When no series carries Values the row count is
                // zero.
                var lengthMaxLengthFieldValue =
                    (from t in newArgument.Datas where t.Values != null select t.Values.Count).DefaultIfEmpty(0).Max();
                // Example: two series with 3 and 5 values give 5 rows, each holding 4 fields (X
                // and Y for each series).
                var currentData = new ObservableCollection<DynamicBindingField>();
                for (int i = 0; i < lengthMaxLengthFieldValue; i++)
                {
                    currentData.Add(new DynamicBindingField { FieldValues = CreateField(newArgument, i) });

                }
                // Assigning CurrentData raises PropertyChanged. Refresh then reads the new rows.
                if (arg != null) arg.CurrentData = currentData;
              
                if (arg != null)
                    arg.Refresh();
            }

        }

        public void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        /// <summary>
        /// Builds one row: for every series an X field and a Y field, each carrying the series'
        /// caption and brush. A series with null Values gets empty cells.
        /// </summary>
        private static ObservableCollection<DynamicField> CreateField(GridValueDataViewModel<object> fieldData, int index)
        {
            // Fields are added per series in X-then-Y order. Field 2k is series k's X value and
            // field 2k+1 is its Y value, and Refresh relies on this order for its column indexes.
            var fieldValues = new ObservableCollection<DynamicField>();
            List<GridValueData<object>> datas = fieldData.Datas;
            foreach (GridValueData<object> data in datas)
            {
                var xfields = new DynamicField();
                xfields.Color = data.XCaption.Brush;
                if (data.Values != null && data.Values.Count > index)
                {
                    // The display text comes from the view model's formatter delegate, called with
                    // the raw value and the series' X format.
                    xfields.FieldValue = new XValueData {Value = fieldData.XDisplayFormator(data.Values[index], data.XValueFormat)};
                }
                else
                {
                    xfields.FieldValue = new XValueData { Value = "" };
                }
                xfields.FieldTitle =  new XValueHeader{Header = data.XCaption.Caption, Color = data.XCaption.Brush};
                var yfields = new DynamicField();
                yfields.Color = data.YCaption.Brush ;

                if (data.Values != null && data.Values.Count > index)
                {
                    yfields.FieldValue = new YValueData{Value = fieldData.YDisplayFormator(data.Values[index], data.YValueFormat)};
                }
                else
                {
                    // In the empty case the Y cell holds a plain string, not a YValueData as the X
                    // branch uses, so a cell template receives a string here.
                    yfields.FieldValue = "";
                }
                yfields.FieldTitle = new YValueHeader { Header = data.YCaption.Caption, Color = data.YCaption.Brush };
                fieldValues.Add(xfields);
                fieldValues.Add(yfields);
            }

            return fieldValues;
        }
        /// <summary>
        /// Holds the row list that the grid shows. Its setter is the only place that raises
        /// PropertyChanged for it.
        /// </summary>
        private ObservableCollection<DynamicBindingField> currentData;
        public ObservableCollection<DynamicBindingField> CurrentData
        {
            get { return currentData; }
            set
            {
                currentData = value;
                OnPropertyChanged("CurrentData");
            }
        }

        /// <summary>
        /// Changing this template or the header template below does not notify anything. The new
        /// template takes effect only when Refresh runs again.
        /// </summary>
        DataTemplate customBoundColumnCellDataTemplate;
        public DataTemplate CustomBoundColumnCellDataTemplate
        {
            get { return customBoundColumnCellDataTemplate; }
            set { customBoundColumnCellDataTemplate = value; }

        }
        DataTemplate customColumnHeaderDataTemplate;
        public DataTemplate CustomColumnHeaderDataTemplate
        {
            get { return customColumnHeaderDataTemplate; }
            set { customColumnHeaderDataTemplate = value; }
        }

        /// <summary>
        /// CLR wrapper over the dependency property, so values set through it also go through
        /// OnDataChanged.
        /// </summary>
        public GridValueDataViewModel<object> GridValueDataViewModel
        {
            get { return (GridValueDataViewModel<object>) GetValue(GridValueDataViewModelProperty); }
            set { SetValue(GridValueDataViewModelProperty, value); }
        }
        /// <summary>
        /// Rebuilds columns on the dispatcher queue so the work runs after the current property
        /// change has finished. When CurrentData holds no rows, no columns are built.
        /// </summary>
        private void Refresh()
        {
            Dispatcher.BeginInvoke(new Action(() =>
                                                       {
                                                           // ItemsSource is assigned and the columns are
                                                           // cleared before the empty check, so an empty or
                                                           // null CurrentData leaves an empty grid with no
                                                           // columns.
                                                           datagrid.ItemsSource = CurrentData;
                                                           datagrid.Columns.Clear();
                                                           if (CurrentData == null || !CurrentData.Any()) return;
                                                           // Columns are taken from the first row only. Every
                                                           // row is built by CreateField from the same series
                                                           // list, so all rows have the same field count.
                                                           var fileds = CurrentData.First().FieldValues.ToList();
                                                           for (int index = 0; index < fileds.Count; index++)
                                                           {
                                                               var bindingField = fileds[index];
                                                               //自定义内容
                                                               var column = new CustomBoundColumn();
                                                               column.IsReadOnly = true;
                                                               //设定Header的样式为变量提供的数据样式
                                                               column.Header = bindingField;
                                                               if (CustomColumnHeaderDataTemplate != null)
                                                               {
                                                                   column.HeaderTemplate = CustomColumnHeaderDataTemplate;
                                                               }
                                                               else
                                                               {
                                                                   // Without a custom header template, the named
                                                                   // resource is looked up from the grid. FindResource
                                                                   // throws if the key cannot be found.
                                                                   column.HeaderTemplate =
                                                                       datagrid.FindResource(
                                                                           "customerDataGridColumnHeaderDataTemplate") as
                                                                       DataTemplate;
                                                               }
                                                               // For index 2 the path is "FieldValues[2]",
                                                               // evaluated against a DynamicBindingField row, which
                                                               // gives the third DynamicField of that row.
                                                               column.Binding =
                                                                   new Binding(string.Format("FieldValues[{0}]", index));
                                                               // The named template is used only when CellTemplate
                                                               // is null, as chosen in
                                                               // CustomBoundColumn.GenerateElement.
                                                               column.TemplateName = "customerDataGridTextBlockColumnDataTemplate";
                                                               column.CellTemplate = CustomBoundColumnCellDataTemplate;
                                                               datagrid.Columns.Add(column);

                                                           }
                                                       }));
        }
        public DataGridValueDataUserControl()
        {
            InitializeComponent();
            // With the control as its own DataContext, bindings in its XAML such as the one to
            // CurrentData resolve against the control's properties.
            DataContext = this;
            datagrid.LoadingRow += dataGrid_LoadingRow;
        }
 
        //当属性有异动时，呼叫OnPropertyChanged()进行属性值更新的通知
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name. Only the CurrentData setter calls it.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

    }
    /// <summary>
    /// Stores a value
    /// </summary>
    public class DynamicField : INotifyPropertyChanged
    {
        /// <summary>
        /// FieldTitle and Color do not raise change notifications. Only FieldValue does.
        /// </summary>
        public object FieldTitle { get; set; }
        public Brush Color { get; set; }
        private object fieldValue;
        /// <summary>
        /// Holds an XValueData, a YValueData or a plain string, depending on which branch of
        /// CreateField set it.
        /// </summary>
        public object FieldValue
        {
            get { return fieldValue; }
            set
            {
                fieldValue = value;
                OnPropertyChanged("FieldValue");
            }
        }
        public ObservableCollection<DynamicFieldValue> FieldValues { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// Wraps one string value and raises a notification whenever it is replaced.
    /// </summary>
    public class DynamicFieldValue : INotifyPropertyChanged
    {
        private string fieldValue;
        public string FieldValue
        {
            get { return fieldValue; }
            set
            {
                fieldValue = value;
                OnPropertyChanged("FieldValue");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// One grid row. Columns reach its fields through the indexed path FieldValues[n].
    /// </summary>
    public class DynamicBindingField : INotifyPropertyChanged
    {

        /// <summary>
        /// Replacing this collection raises no notification. Only changes inside the
        /// ObservableCollection are reported.
        /// </summary>
        public ObservableCollection<DynamicField> FieldValues { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// Customized DataGridBoundColumn
    /// </summary>
    public class CustomBoundColumn : DataGridBoundColumn
    {

        /// <summary>
        /// Use name of datatemplate to made the binding of content
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// Use cellTemplate to set cell content.
        /// </summary>
        public DataTemplate CellTemplate { get; set; }

        /// <summary>
        /// Customized Element
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="dataItem"></param>
        /// <returns></returns>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            //Get binding path 
            var binding = new Binding(((Binding)Binding).Path.Path);
            //Pass the data to its binded DataTemplate 
            binding.Source = dataItem;
            //Controler insert to cell
            var contentControl = new ContentControl();
            //Load DataTemplate from cell
            if (CellTemplate == null)
            {
                // Without a CellTemplate, TemplateName is looked up as a resource from the cell
                // upward. FindResource throws if the name is not found.
                contentControl.ContentTemplate = cell.FindResource(TemplateName) as DataTemplate;
            }
            else
            {
                contentControl.ContentTemplate = CellTemplate;
            }
            // The column's path, for example FieldValues[1], is applied again with the row item as
            // source. The content is therefore that row's DynamicField, which the template
            // renders.
            contentControl.SetBinding(ContentControl.ContentProperty, binding);

            return contentControl;
        }

        /// <summary>
        /// Call GenerateElement
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="dataItem"></param>
        /// <returns> Customized Element</returns>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            // Editing shows the same element as display. The columns built by Refresh are
            // read-only anyway.
            return GenerateElement(cell, dataItem);
        }
    }
    /// <summary>
    /// Wraps an X cell's formatted text. YValueData below has the same shape for Y cells.
    /// </summary>
    public class XValueData
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// Header data for an X column: the series' X caption and its brush. YValueHeader does the same
    /// for Y.
    /// </summary>
    public class XValueHeader
    {
        public string Header { get; set; }
        public Brush Color { get; set; }
    }

    public class YValueData
    {
        public string Value { get; set; }
    }

    public class YValueHeader
    {
        public string Header { get; set; }
        public Brush Color { get; set; }
    }
}
#pragma warning restore 1591
