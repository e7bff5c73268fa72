/*
 * Backs a table editor of X/Y point pairs that can be read from a device, edited, drawn as a
 * chart, written back, and moved to or from CSV files. LoadAsm must run first to create the data
 * model and the device-variable helper; LoadData then copies units, headers and the allowed point
 * counts into bindable properties, and InitData builds one row per possible point and asks the
 * helper to read device values. Whenever the selected point count or a unit changes, UpdateView
 * marks the rows beyond the count read-only and hands the editable rows' values to
 * RequestRefreshChart, and UpdateState refreshes each row. The device communication and
 * message-box methods are virtual and return fixed default values here, so a subclass supplies the
 * real behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using System.Reflection;
using System.Diagnostics;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// The class that models the TC User Table function.
    /// </summary>
    public class TCUserTableViewModelBase : ViewModelBase, ITCUserTableCommunicationFunction
    {
        #region Fields

        /// <summary>
        /// Created in LoadAsm with this view model passed in; Download and Refresh use it to write
        /// and read device data, and InitData reads device data through it right after the rows are
        /// built.
        /// </summary>
        protected TCUserTableVariableBase _variable;
        protected System.Reflection.Assembly _asm;
        /// <summary>
        /// Read through reflection by LoadVariableList and set to null by FunctionClose.
        /// </summary>
        protected object _deviceDataModel;
        /// <summary>
        /// Source of the unit lists, column headers, chart orientation, allowed point range and the
        /// default X/Y elements that each new row copies.
        /// </summary>
        protected TCUserTableDataModelBase _dataModel;

        /// <summary>
        /// Rows in display order; a row's No is meant to be its position plus one, which Import
        /// relies on when it restores saved values by No - 1.
        /// </summary>
        protected ObservableCollection<PointParameterViewModel> _pointParameterList = new ObservableCollection<PointParameterViewModel>();
        protected uint _num_of_points;

        protected string _numOfPointsName;
        /// <summary>
        /// Index into _validPointList, not a point count; GetValidPoint turns it into the count.
        /// </summary>
        protected int _selectedValidPointIndex;
        /// <summary>
        /// Holds each allowed point count from MinPoints to MaxPoints in ascending order, so its
        /// last entry is the largest count and sets how many rows InitVariableData builds.
        /// </summary>
        protected List<int> _validPointList;     // Selectable item

        protected Visibility _loadingBrushVisibility = Visibility.Collapsed;

        /// <summary>
        /// Indexes into _unitListX and _unitListY; GetUnit reads them without a range check other
        /// than the empty-list case.
        /// </summary>
        protected int _selectedUnitIndex_X;
        protected int _selectedUnitIndex_Y;
        protected List<string> _unitListX = new List<string>();
        protected List<string> _unitListY = new List<string>();

        protected string _unitTypeNameX;
        protected string _unitTypeNameY;
        protected string _columnHeaderX;
        protected string _columnHeaderY;

        protected bool _isChartReversed;

        protected bool _isEnabledApply;
        protected bool _isEnabledUnitXSelect;

        /// <summary>
        /// Request to refresh the chart (X values, Y values, count, reversed)
        /// </summary>
        public Action<List<double>, List<double>, int, bool> RequestRefreshChart;

        #endregion


        #region Attributes

        /// <summary>
        /// Loading Brush Visibility (Visible/Collapsed)
        /// </summary>
        public Visibility LoadingBrushVisibility
        {
            get
            {
                return _loadingBrushVisibility;
            }
            set
            {
                _loadingBrushVisibility = value;
                OnPropertyChanged("LoadingBrushVisibility");
            }
        }

        /// <summary>
        /// Point parameter list
        /// </summary>
        public ObservableCollection<PointParameterViewModel> PointParameterList
        {
            get
            {
                return _pointParameterList;
            }
            set
            {
                _pointParameterList = value;
            }
        }

        /// <summary>
        /// Number of points name
        /// </summary>
        public string NumOfPointsName
        {
            get
            {
                return _numOfPointsName;
            }
            set
            {
                _numOfPointsName = value;
                OnPropertyChanged("NumOfPointsName");
            }
        }

        /// <summary>
        /// Number of points
        /// </summary>
        public uint NumOfPoints
        {
            get
            {
                return _num_of_points;
            }
            set
            {
                _num_of_points = value;
            }
        }

        /// <summary>
        /// The selected valid point index
        /// </summary>
        public int SelectedValidPointIndex
        {
            get
            {
                return _selectedValidPointIndex;
            }
            set
            {
                _selectedValidPointIndex = value;
                // Redrawing follows at once, so every assignment (including those made by Import
                // and LoadData callers) refreshes read-only flags and the chart.
                OnPropertyChanged("SelectedValidPointIndex");

                // UI
                UpdateView();
                // Control Element enabled/disabled
                UpdateState();
            }
        }

        /// <summary>
        /// Valid point list
        /// </summary>
        public List<int> ValidPointList
        {
            get
            {
                return _validPointList;
            }
            set
            {
                _validPointList = value;
            }
        }

        /// <summary>
        /// The selected unit index X
        /// </summary>
        public int SelectedUnitIndex_X
        {
            get
            {
                return _selectedUnitIndex_X;
            }
            set
            {
                // Besides storing the index, the setter pushes the new unit into every row's X
                // element and raises notifications for the header and both chart titles, because
                // those getters compute their text from the selected unit.
                _selectedUnitIndex_X = value;
                OnPropertyChanged("SelectedUnitIndex_X");
                string unit = SelectedUnit_X;
                foreach (PointParameterViewModel p in PointParameterList)
                {
                    if (p.PointX != null)
                    {
                        // Rows whose X element has not been created yet are skipped.
                        p.PointX.DisplayUnit = unit;
                    }
                }
                OnPropertyChanged("ColumnHeaderX");
                OnPropertyChanged("ChartTitleX");
                OnPropertyChanged("ChartTitleY");
                // UI
                UpdateView();
                // Control Element enabled/disabled
                UpdateState();
            }
        }

        /// <summary>
        /// Unit list X
        /// </summary>
        public List<string> UnitList_X
        {
            get
            {
                return _unitListX;
            }
            set
            {
                _unitListX = value;
            }
        }

        /// <summary>
        /// The selected unit index Y
        /// </summary>
        public int SelectedUnitIndex_Y
        {
            get
            {
                return _selectedUnitIndex_Y;
            }
            set
            {
                // Mirrors the X unit setter for the Y column: each row's Y element gets the new
                // display unit, then headers, titles and the chart are refreshed.
                _selectedUnitIndex_Y = value;
                OnPropertyChanged("SelectedUnitIndex_Y");
                string unit = SelectedUnit_Y;
                foreach (PointParameterViewModel p in PointParameterList)
                {
                    if (p.PointY != null)
                    {
                        p.PointY.DisplayUnit = unit;
                    }
                }
                OnPropertyChanged("ColumnHeaderY");
                OnPropertyChanged("ChartTitleX");
                OnPropertyChanged("ChartTitleY");
                // UI
                UpdateView();
                // Control Element enabled/disabled
                UpdateState();
            }
        }

        /// <summary>
        /// Unit list Y
        /// </summary>
        public List<string> UnitList_Y
        {
            get
            {
                return _unitListY;
            }
            set
            {
                _unitListY = value;
            }
        }

        /// <summary>
        /// Unit type name X
        /// </summary>
        public string UnitTypeNameX
        {
            get
            {
                return _unitTypeNameX;
            }
            set
            {
                _unitTypeNameX = value;
                OnPropertyChanged("UnitTypeNameX");
            }
        }

        /// <summary>
        /// Unit type name Y
        /// </summary>
        public string UnitTypeNameY
        {
            get
            {
                return _unitTypeNameY;
            }
            set
            {
                _unitTypeNameY = value;
                OnPropertyChanged("UnitTypeNameY");
            }
        }

        /// <summary>
        /// Column header X
        /// </summary>
        public string ColumnHeaderX
        {
            get
            {
                // Appends the selected unit in brackets; for example a header "Temp" with unit
                // "degC" gives "Temp[degC]", and an empty unit list gives "Temp[]".
                string u_x = SelectedUnit_X;
                return string.Format("{0}[{1}]", _columnHeaderX, u_x);
            }
            set
            {
                _columnHeaderX = value;
                OnPropertyChanged("ColumnHeaderX");
            }
        }

        /// <summary>
        /// Column header Y
        /// </summary>
        public string ColumnHeaderY
        {
            get
            {
                string u_y = SelectedUnit_Y;
                return string.Format("{0}[{1}]", _columnHeaderY, u_y);
            }
            set
            {
                _columnHeaderY = value;
                OnPropertyChanged("ColumnHeaderY");
            }
        }

        /// <summary>
        /// Chart Reversed
        /// </summary>
        public bool IsChartReversed
        {
            get
            {
                return _isChartReversed;
            }
            set
            {
                // Both chart titles depend on this flag, so their notifications are raised with
                // it.
                _isChartReversed = value;
                OnPropertyChanged("IsChartReversed");
                OnPropertyChanged("ChartTitleX");
                OnPropertyChanged("ChartTitleY");
            }
        }

        /// <summary>
        /// ChartTitleX
        /// </summary>
        public string ChartTitleX
        {
            get
            {
                // A reversed chart puts the Y column on the horizontal axis, so the titles swap to
                // match the data swap in UpdateView.
                if (this.IsChartReversed)
                {
                    return ColumnHeaderY;
                }
                else
                {
                    return ColumnHeaderX;
                }
            }
        }

        /// <summary>
        /// ChartTitleY
        /// </summary>
        public string ChartTitleY
        {
            get
            {
                if (this.IsChartReversed)
                {
                    return ColumnHeaderX;
                }
                else
                {
                    return ColumnHeaderY;
                }
            }
        }

        /// <summary>
        /// Is Enabled Apply Button
        /// </summary>
        public bool IsEnabledApply
        {
            get
            {
                return _isEnabledApply;
            }
            set
            {
                _isEnabledApply = value;
                OnPropertyChanged("IsEnabledApply");
            }
        }

        /// <summary>
        /// Is Enabled Unit X Select
        /// </summary>
        public bool IsEnabledUnitXSelect
        {
            get
            {
                return _isEnabledUnitXSelect;
            }
            set
            {
                _isEnabledUnitXSelect = value;
                OnPropertyChanged("IsEnabledUnitXSelect");
            }
        }

        /// <summary>
        /// Each command is built lazily on first access and then reused, so bindings always see the
        /// same instance.
        /// </summary>
        private DelegateCommand _redrawCommand;                      // Command to store
        private DelegateCommand _downloadCommand;                      // Command to store
        private DelegateCommand _exportAsCSVCommand;                      // Command to store
        private DelegateCommand _importCommand;                      // Command to store

        /// <summary>
        /// Instance of DelegateCommand 
        /// </summary>
        public DelegateCommand RedrawCommand
        {
            get
            {
                if (_redrawCommand == null)
                {
                    _redrawCommand = new DelegateCommand(() =>
                    {
                        Redraw();
                    },
                    () =>
                    {
                        return true;
                    });
                }

                return _redrawCommand;
            }
        }

        /// <summary>
        /// Instance of DelegateCommand 
        /// </summary>
        public DelegateCommand DownloadCommand
        {
            get
            {
                if (_downloadCommand == null)
                {
                    _downloadCommand = new DelegateCommand(() =>
                    {
                        Download();
                    },
                    () =>
                    {
                        // CanDownload also switches the Apply button and the X unit selector on or
                        // off, so each time the command's executability is queried those controls
                        // follow the error state of the editable rows.
                        return CanDownload();
                    });
                }

                return _downloadCommand;
            }
        }

        /// <summary>
        /// Instance of DelegateCommand 
        /// </summary>
        public DelegateCommand ExportAsCSVCommand
        {
            get
            {
                if (_exportAsCSVCommand == null)
                {
                    _exportAsCSVCommand = new DelegateCommand(() =>
                    {
                        ExportAsCSV();
                    },
                    () =>
                    {
                        return true;
                    });
                }

                return _exportAsCSVCommand;
            }
        }

        /// <summary>
        /// Instance of DelegateCommand 
        /// </summary>
        public DelegateCommand ImportCommand
        {
            get
            {
                if (_importCommand == null)
                {
                    _importCommand = new DelegateCommand(() =>
                    {
                        Import();
                    },
                    () =>
                    {
                        return true;
                    });
                }

                return _importCommand;
            }
        }
        #endregion


        #region Scope Attributes
        /// <summary>
        /// Resolves the selected X index to its unit text through GetUnit, giving an empty string
        /// while no units are loaded.
        /// </summary>
        private string SelectedUnit_X
        {
            get
            {
                return GetUnit(UnitList_X, SelectedUnitIndex_X);
            }
        }


        private string SelectedUnit_Y
        {
            get
            {
                return GetUnit(UnitList_Y, SelectedUnitIndex_Y);
            }
        }
        #endregion


        #region ITCUserTableCommunicationFunction implementation

        public string GetUnit(List<string> unitList, int selectedUnitIndex)
        {
            // An empty list yields an empty string instead of indexing; for a non-empty list the
            // index must lie inside it.
            if (unitList.Count() == 0)
            {
                return string.Empty;
            }
            string output = unitList[selectedUnitIndex];
            return output;
        }
        #endregion


        #region Abstract Methods

        /// <summary>
        /// Loading of AssemblyDataModel
        /// </summary>
        /// <param name="model">Device model ID</param>
        /// <param name="deviceType">Device Type</param>
        /// <param name="deviceRev">Device Revision</param>
        public virtual bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            // Creates a fresh data model and helper on every call, so any earlier ones are
            // replaced; the parameters are not used by this implementation.
            _dataModel = new TCUserTableDataModelBase();

            _variable = new TCUserTableVariableBase(this);

            return true;
        }

        /// <summary>
        /// Loading of AssemblyDataModel
        /// </summary>
        public virtual bool LoadData()
        {
            // LoadAsm has to have run first; without a data model nothing is loaded and false is
            // returned.
            if (_dataModel == null)
            {
                return false;
            }
            UnitTypeNameX = _dataModel.UnitTypeNameX;
            UnitTypeNameY = _dataModel.UnitTypeNameY;
            // The lists are shared with the data model rather than copied, and their setters raise
            // no change notification.
            UnitList_X = _dataModel.UnitListX;
            UnitList_Y = _dataModel.UnitListY;
            ColumnHeaderX = _dataModel.ColumnHeaderX;
            ColumnHeaderY = _dataModel.ColumnHeaderY;
            NumOfPointsName = _dataModel.NumOfPointsName;
            // Going through the property setter raises the chart title notifications as well.
            IsChartReversed = _dataModel.IsChartReversed;
            ValidPointList = new List<int>();

            // For example MinPoints 2 and MaxPoints 10 give the list 2, 3, ..., 10 with nine
            // entries; if MaxPoints is below MinPoints the list stays empty.
            for (int i = _dataModel.MinPoints; i <= _dataModel.MaxPoints; i++)
            {
                _validPointList.Add(i);      // Selectable item
                // The notification is raised once per added entry, since the ValidPointList setter
                // itself does not notify.
                OnPropertyChanged("ValidPointList");
            }
            return true;
        }

        /// <summary>
        /// Rows must exist before device data is read into them, which is why InitVariableData runs
        /// before GetVariableData; LoadData must already have filled ValidPointList.
        /// </summary>
        public void InitData()
        {
            InitVariableData();
            _variable.GetVariableData();
        }

        public void UpdateSelectedPointList()
        {
            // With no rows yet there is nothing to flag, so the method returns early.
            int pointParameterListCount = PointParameterList.Count();

            if (pointParameterListCount == 0)
            {
                return;
            }

            // Converts the selected index into the chosen point count; for example list 2..10 with
            // index 3 selects 5 points.
            int selectedValidPoint = ValidPointList[SelectedValidPointIndex];
            int lastValidPoint = ValidPointList.LastOrDefault();

            // Walks point numbers 1 up to the largest allowed count; point p maps to row p - 1.
            foreach (int p in Enumerable.Range(1, lastValidPoint))
            {
                if (pointParameterListCount < p - 1)
                {
                    break;
                }

                // With 5 points selected, rows 0 to 4 stay editable and rows 5 onward become
                // read-only.
                bool readOnly = p > selectedValidPoint ? true : false;
                PointParameterList[p - 1].IsReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Control Element enabled/disabled.
        /// </summary>
        public void UpdateState()
        {
            int pointParameterListCount = PointParameterList.Count();

            if (pointParameterListCount == 0)
            {
                return;
            }

            int selectedValidPoint = ValidPointList[SelectedValidPointIndex];
            int lastValidPoint = ValidPointList.LastOrDefault();

            // Uses the same point-to-row walk as UpdateSelectedPointList, but only asks each row
            // to refresh its own state.
            foreach (int p in Enumerable.Range(1, lastValidPoint))
            {
                if (pointParameterListCount < p - 1)
                {
                    break;
                }

                PointParameterList[p - 1].UpdateState();
            }
        }

        /// <summary>
        /// Checks the values of the editable points.
        /// </summary>
        public void CheckValue()
        {
            // Read-only rows are outside the selected point count, so only editable rows are
            // checked.
            var list = PointParameterList.Where(p => p.IsReadOnly == false);

            foreach (var p in list)
            {
                p.CheckValue();
            }
        }

        /// <summary>
        /// Valid point list index
        /// </summary>
        /// <param name="validPoint">Valid point</param>
        public int GetValidPointListIndex(int validPoint)
        {
            int index = 0;
            // A value outside MinPoints..MaxPoints returns 0, which selects the first entry rather
            // than failing.
            if (validPoint < _dataModel.MinPoints || _dataModel.MaxPoints < validPoint)
            {
                return index;
            }

            // Linear search; with MinPoints 2, a validPoint of 5 passes 2, 3 and 4 and returns
            // index 3.
            foreach (int u in ValidPointList)
            {
                if (u == validPoint)
                {
                    break;
                }
                index = index + 1;
            }
            return index;
        }

        /// <summary>
        /// Allows downloads.
        /// </summary>
        public bool CanDownload()
        {
            // Errors in read-only rows are ignored, so rows beyond the selected count never block
            // a download.
            var list = PointParameterList.Where(p => p.IsReadOnly == false);
            bool hasError = list.Any(p => p.HasError());

            if (hasError)
            {
                // The Apply button and the X unit selector are disabled together while any
                // editable row has an error.
                IsEnabledApply = false;
                IsEnabledUnitXSelect = false;
                return false;
            }
            IsEnabledApply = true;
            IsEnabledUnitXSelect = true;
            return true;
        }

        /// <summary>
        /// Processing is required when the DTM function closes.
        /// </summary>
        public void FunctionClose()
        {
            // After this, LoadVariableList has no device data model to read from.
            _deviceDataModel = null;
        }

        /// <summary>
        /// Sort in simple increase order
        /// </summary>
        public void SortForSimpleIncrease()
        {
            // Editable rows are ordered by X display value and placed first; read-only rows
            // follow, also ordered by X. OrderBy is stable, so equal X values keep their previous
            // relative order.
            var list_enable = PointParameterList.Where(p => p.IsReadOnly == false).OrderBy(p => p.PointX.GetDisplayValue()).ToList();
            var list_diable = PointParameterList.Where(p => p.IsReadOnly == true).OrderBy(p => p.PointX.GetDisplayValue());
            list_enable.AddRange(list_diable);

            // The sorted rows are held in list_enable, so clearing the bound collection here does
            // not lose them.
            PointParameterList.Clear();

            // Renumbering from 1 keeps each row's No equal to its new position plus one.
            int no = 1;
            foreach (PointParameterViewModel p in list_enable)
            {
                p.No = no;
                PointParameterList.Add(p);
                no++;
            }
        }

        /// <summary>
        /// Debug for PointParameterList
        /// </summary>
        public void DebugPointParameterList(string header, string footer)
        {
            // Appends a header, one line per row with its number, read-only flag and both element
            // debug values, and a footer to a log file under the common application data folder,
            // creating the folder when it is missing.
            var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            var logFolderPath = folder + @"\Welbetor\DTMs\TCUserTable\Logs\";
            var info = new DirectoryInfo(logFolderPath);
            if (!info.Exists)
            {
                info.Create();
            }

            // AppendAllText creates the file if needed and adds to it on every call, so the log
            // keeps growing.
            var logFilePath = logFolderPath + @"TCUT.log";
            File.AppendAllText(logFilePath, header);

            var temp = new List<string>();
            foreach (PointParameterViewModel p in PointParameterList)
            {
                temp.Add(string.Format("[PointParameterViewModel][No][{0}][IsReadOnly][{1}][PointX][{2}][PointY][{3}]\n", p.No, p.IsReadOnly, p.PointX.DebugValue(), p.PointY.DebugValue()));
            }
            File.AppendAllText(logFilePath, string.Concat(temp));

            File.AppendAllText(logFilePath, footer);
        }
        #endregion


        #region Private Abstract Methods

        /// <summary>
        /// variable data initialization
        /// </summary>
        protected void InitVariableData()
        {
            // LastIndexOf of the last entry is simply the last index, so validPointMax is the
            // largest allowed count; an empty list would make the indexing fail.
            int validPointListMaxIndex = ValidPointList.LastIndexOf(ValidPointList.LastOrDefault());
            int validPointMax = ValidPointList[validPointListMaxIndex];        // maximum point

            // Builds exactly validPointMax rows numbered from 1, adding to PointParameterList
            // without clearing it, so the list is expected to be empty beforehand.
            foreach (int i in Enumerable.Range(1, validPointMax))
            {
                Element x, y;
                // Each row gets its own Element with fields copied from the default, so later
                // edits to one row do not reach the default element or any other row.
                x = new Element();
                x.AxisType = _dataModel.DefaultElementX.AxisType;
                x.CommunicationUnit = _dataModel.DefaultElementX.CommunicationUnit;
                x.ConvertByUnit = _dataModel.DefaultElementX.ConvertByUnit;
                x.ConvertBackByUnit = _dataModel.DefaultElementX.ConvertBackByUnit;
                x.Current = _dataModel.DefaultElementX.Current;
                x.DisplayUnit = _dataModel.DefaultElementX.DisplayUnit;
                x.DisplayFormat = _dataModel.DefaultElementX.DisplayFormat;
                x.EditFormat = _dataModel.DefaultElementX.EditFormat;
                x.MaxValue = _dataModel.DefaultElementX.MaxValue;
                x.MinValue = _dataModel.DefaultElementX.MinValue;

                y = new Element();
                y.AxisType = _dataModel.DefaultElementY.AxisType;
                y.CommunicationUnit = _dataModel.DefaultElementY.CommunicationUnit;
                y.ConvertByUnit = _dataModel.DefaultElementY.ConvertByUnit;
                y.ConvertBackByUnit = _dataModel.DefaultElementY.ConvertBackByUnit;
                y.Current = _dataModel.DefaultElementY.Current;
                y.DisplayUnit = _dataModel.DefaultElementY.DisplayUnit;
                y.DisplayFormat = _dataModel.DefaultElementY.DisplayFormat;
                y.EditFormat = _dataModel.DefaultElementY.EditFormat;
                y.MaxValue = _dataModel.DefaultElementY.MaxValue;
                y.MinValue = _dataModel.DefaultElementY.MinValue;

                var p = new PointParameterViewModel(this);
                p.No = i;
                p.PointX = new ElementViewModel(x, p);
                p.PointY = new ElementViewModel(y, p);
                // The default Current values become the row's device values, then error flags are
                // cleared so freshly built rows start without errors.
                p.SetDeviceValue(x.Current, y.Current);
                p.PointX.ClearErrorState();
                p.PointY.ClearErrorState();
                // All rows start editable; UpdateSelectedPointList later marks the rows beyond the
                // selected count read-only.
                p.IsReadOnly = false;
                PointParameterList.Add(p);
            }
        }

        /// <summary>
        /// Loading of VariableList
        /// The property is specified by passing the property name and the value is returned by reference.
        /// </summary>
        /// <param name="varlist">variable list</param>
        /// <param name="property">property name</param>
        protected bool LoadVariableList(out object varlist, string property)
        {
            // Looks up a public property by name on the runtime type of the device data model and
            // returns its value through varlist; the property must exist on that type and the
            // model must be set.
            Type type = _deviceDataModel.GetType();
            PropertyInfo info = type.GetProperty(property);
            object obj = info.GetValue(_deviceDataModel, null);
            varlist = obj;
            // A property that exists but holds null gives false, with varlist also null.
            if (varlist == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Redraw
        /// </summary>
        public void Redraw()
        {
            // Sorting renumbers the rows first so the chart is drawn from ordered data; the value
            // check runs after the chart update so error marks reflect the redrawn table.
            SortForSimpleIncrease();
            // Processing timing so error check updates after chart update
            UpdateView();
            CheckValue();
        }

        /// <summary>
        /// Set to the device
        /// </summary>
        public bool Download()
        {
            // Always reports success; the outcome of the device write is not checked here.
            _variable.SetVariableData();
            return true;
        }

        /// <summary>
        /// Getting from the device
        /// </summary>
        public bool Refresh()
        {
            // Always reports success; the outcome of the device read is not checked here.
            _variable.GetVariableData();
            return true;
        }

        /// <summary>
        /// Import from csv file
        /// </summary>
        public void Import()
        {
            // Back up the status
            int selectedValidPointIndex = SelectedValidPointIndex;
            // The selection, units and every row's display strings are saved so a failed import
            // can put the table back as it was.
            int selectedUnitIndex_X = SelectedUnitIndex_X;
            int selectedUnitIndex_Y = SelectedUnitIndex_Y;
            // Each saved entry keeps the row's No so the restore can find the row again at index
            // No - 1.
            var dp = PointParameterList.Select(pp => new { no = pp.No, dispVal_x = pp.PointX.DisplayValue, dispVal_y = pp.PointY.DisplayValue }).ToArray();

            try
            {
                // Cancelling the dialog leaves everything unchanged and skips the UpdateState
                // call.
                var openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "CSV File(*.csv)|*.csv";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The file is read as Shift_JIS text with comma-separated fields.
                    using (TextFieldParser parser = new TextFieldParser(openFileDialog.FileName, Encoding.GetEncoding("Shift_JIS")))
                    {
                        parser.TextFieldType = FieldType.Delimited;
                        parser.SetDelimiters(",");

                        bool exist_validpoints = false;
                        int p_count = 0;

                        while (!parser.EndOfData)
                        {
                            // Reading stops once as many data rows as the largest allowed count
                            // have been filled, which equals the number of rows built by
                            // InitVariableData.
                            if (p_count >= ValidPointList.LastOrDefault())
                            {
                                break;
                            }

                            // 1 Read row
                            var columns = parser.ReadFields();
                            if (columns == null)
                            {
                                break;
                            }

                            int columns_count = columns.Count();

                            // 2 Check that the row is empty
                            if (columns_count == 0)
                            {
                                // A row without fields ends reading instead of being skipped.
                                break;
                            }

                            // Lines whose first field starts with '#' carry the title or settings;
                            // any other '#' line, such as the format version written by
                            // ExportAsCSV, matches none of the checks below and is ignored.
                            if (columns[0].FirstOrDefault() == '#')
                            {
                                // 3 Skip header line
                                if (columns[0].Contains("TC User Table Export Data"))
                                {
                                    continue;
                                }

                                // 4 Read the settings
                                if (columns[0].Contains("ValidPoints"))
                                {
                                    // Surrounding double quotes are trimmed before the count is
                                    // parsed; a non-numeric value or a count missing from
                                    // ValidPointList throws, which sends control to the restore
                                    // path.
                                    string val_str = columns[1].Trim('\"');
                                    int val = 0;
                                    if (!Int32.TryParse(val_str, out val))
                                    {
                                        throw new Exception();
                                    }
                                    int index = this.ValidPointList.IndexOf(val);
                                    if (index == -1)
                                    {
                                        throw new Exception();
                                    }
                                    // Assigning through the property redraws and refreshes the
                                    // rows immediately, so the read-only flags follow the imported
                                    // count while data rows are still being read.
                                    SelectedValidPointIndex = index;
                                    exist_validpoints = true;
                                    continue;
                                }

                                if (columns[0].Contains("Unit_X"))
                                {
                                    string val = columns[1].Trim('\"');
                                    // The unit must match a UnitList_X entry exactly after quote
                                    // trimming, otherwise the import fails and is rolled back.
                                    int index = this.UnitList_X.IndexOf(val);
                                    if (index == -1)
                                    {
                                        throw new Exception();
                                    }
                                    SelectedUnitIndex_X = index;
                                    continue;
                                }

                                if (columns[0].Contains("Unit_Y"))
                                {
                                    string val = columns[1].Trim('\"');
                                    int index = this.UnitList_Y.IndexOf(val);
                                    if (index == -1)
                                    {
                                        throw new Exception();
                                    }
                                    SelectedUnitIndex_Y = index;
                                    continue;
                                }
                            }
                            // 5 Read the correct data
                            else
                            {
                                // A one-field row sets only X and leaves the row's Y as it was;
                                // two or more fields set X and Y, and fields past the second are
                                // ignored. Each field is checked as a number before being stored,
                                // and a non-number aborts the import.
                                if (columns_count == 1)
                                {
                                    string val_x = columns[0].Trim('\"');
                                    double val_x_;
                                    if (!double.TryParse(val_x, out val_x_))
                                    {
                                        throw new Exception();
                                    }
                                    PointParameterList[p_count].PointX.DisplayValue = columns[0];
                                }
                                else if (columns_count >= 2)
                                {
                                    string val_x = columns[0].Trim('\"');
                                    string val_y = columns[1].Trim('\"');
                                    double val_x_, val_y_;
                                    if (!double.TryParse(val_x, out val_x_))
                                    {
                                        throw new Exception();
                                    }
                                    if (!double.TryParse(val_y, out val_y_))
                                    {
                                        throw new Exception();
                                    }
                                    PointParameterList[p_count].PointX.DisplayValue = columns[0];
                                    PointParameterList[p_count].PointY.DisplayValue = columns[1];
                                }
                                // Only data rows advance p_count; settings and title lines do not
                                // use up a table row.
                                p_count++;
                            }
                        }
                        if (!exist_validpoints)
                        {
                            // Without a ValidPoints line the count comes from the number of data
                            // rows read; for example six rows with a list starting at 2 select
                            // index 4.
                            SelectedValidPointIndex = ValidPointList.IndexOf(p_count);
                        }
                    }
                    // UI
                    UpdateState();
                }
            }
            catch (Exception)
            {
                // Any exception in the try block, from a bad value, an unknown unit or a file
                // error, ends here.
                string message = "Import Failed.";
                ShowMessageBox(message, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Hand, null);
                // Restore status
                SelectedValidPointIndex = selectedValidPointIndex;
                // Units are restored before the display strings, so the saved strings are written
                // back while the original display units are in place.
                SelectedUnitIndex_X = selectedUnitIndex_X;
                SelectedUnitIndex_Y = selectedUnitIndex_Y;
                // Rows are found by their saved No, assuming positions have not changed since the
                // backup.
                foreach (var p in dp)
                {
                    PointParameterList[p.no - 1].PointX.DisplayValue = p.dispVal_x;
                    PointParameterList[p.no - 1].PointY.DisplayValue = p.dispVal_y;
                }
                // UI
                UpdateState();
            }
        }

        /// <summary>
        /// Export as csv file
        /// </summary>
        public bool ExportAsCSV()
        {
            try
            {
                // Cancelling the dialog writes nothing and still returns true; only an exception
                // returns false.
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "CSV File(*.csv)|*.csv";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Passing false overwrites an existing file rather than appending to it.
                    using (var stream = new StreamWriter(saveFileDialog.FileName, false, Encoding.GetEncoding("Shift-JIS")))
                    {
                        char COMMA = ',';
                        string LB = "\r\n";
                        char SHARP = '#';
                        char SPACE = ' ';
                        // The header block is a title line, then FileFormatVersion, ValidPoints,
                        // Unit_X and Unit_Y lines, each starting with "# ", with every value
                        // quoted by CsvString; Import skips the title and reads the last three
                        // settings back.
                        stream.Write(SHARP);
                        stream.Write(SPACE);
                        string title = "TC User Table Export Data";
                        stream.Write(title);
                        stream.Write(LB);
                        stream.Write(SHARP);
                        stream.Write(SPACE);
                        string fileFormatVersion = "FileFormatVersion";
                        stream.Write(fileFormatVersion);
                        stream.Write(COMMA);
                        string version = CsvString("1.01");
                        stream.Write(version);
                        stream.Write(LB);
                        stream.Write(SHARP);
                        stream.Write(SPACE);
                        string validPoints = "ValidPoints";
                        stream.Write(validPoints);
                        stream.Write(COMMA);
                        // Writes the selected point count, not its index, which is the form Import
                        // looks up in ValidPointList.
                        string count = CsvString(ValidPointList[SelectedValidPointIndex].ToString());
                        stream.Write(count);
                        stream.Write(LB);
                        stream.Write(SHARP);
                        stream.Write(SPACE);
                        string unit_x = "Unit_X";
                        stream.Write(unit_x);
                        stream.Write(COMMA);
                        // These index the unit lists directly, so an empty unit list would throw
                        // here and make the method return false.
                        string u_x = CsvString(UnitList_X[SelectedUnitIndex_X]);
                        stream.Write(u_x);
                        stream.Write(LB);
                        stream.Write(SHARP);
                        stream.Write(SPACE);
                        string unit_y = "Unit_Y";
                        stream.Write(unit_y);
                        stream.Write(COMMA);
                        string u_y = CsvString(UnitList_Y[SelectedUnitIndex_Y]);
                        stream.Write(u_y);
                        stream.Write(LB);
                        // A blank line separates the header block from the data rows.
                        stream.Write(LB);

                        // Every row is written, read-only ones included, one "X,Y" line each in
                        // the current table order.
                        foreach (PointParameterViewModel p in PointParameterList)
                        {
                            var vx = CsvString(p.PointX.DisplayValue);
                            stream.Write(vx);
                            stream.Write(COMMA);
                            var vy = CsvString(p.PointY.DisplayValue);
                            stream.Write(vy);
                            stream.Write(LB);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Doubles any embedded double quote and wraps the field in quotes, so ab"c is written as
        /// "ab""c".
        /// </summary>
        private string CsvString(string field)
        {
            if (field.IndexOf('"') > -1)
            {
                field = field.Replace("\"", "\"\"");    //"->""
            }
            return "\"" + field + "\"";
        }
        #endregion


        #region Inherit

        /// <summary>
        /// Always false here; subclasses report the real communication state.
        /// </summary>
        public virtual bool GetCommunicationStatus()
        {
            return false;
        }
        #endregion


        #region Loading

        /// <summary>
        /// Loading
        /// </summary>
        public void Loading()
        {
            // Shows the loading overlay; UnLoading hides it again.
            LoadingBrushVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Communication end
        /// </summary>
        public void UnLoading()
        {
            LoadingBrushVisibility = Visibility.Collapsed;
        }
        #endregion


        #region MainUI

        /// <summary>
        /// Takes a point count rather than an index; a count outside the allowed range selects the
        /// first entry, and the setter redraws the view.
        /// </summary>
        public void SetSelectedValidPointIndex(int validPoint)
        {
            SelectedValidPointIndex = GetValidPointListIndex(validPoint);
        }

        public void SetDeviceValue(int index, float value_x, float value_y)
        {
            // The index is zero-based into the current row order, which can differ from the row's
            // No until SortForSimpleIncrease renumbers the rows.
            PointParameterList[index].SetDeviceValue(value_x, value_y);
        }

        public void UpdateState(int index)
        {
            PointParameterList[index].UpdateState();
        }

        public void UpdateView()
        {
            // Read-only flags are updated first, because the chart below includes editable rows
            // only.
            UpdateSelectedPointList();

            // Rows with an empty X or Y display string are left out so the chart receives only
            // complete pairs.
            var list = PointParameterList.Where(p => !string.IsNullOrEmpty(p.PointX.DisplayValue))
                .Where(p => !string.IsNullOrEmpty(p.PointY.DisplayValue))
                .Where(p => p.IsReadOnly == false);

            var list_x = new List<double>();
            var list_y = new List<double>();

            // When reversed, Y values feed the horizontal axis and X values the vertical one,
            // matching the swapped chart titles.
            if (IsChartReversed)
            {
                list_x.AddRange(list.Select(p => p.PointY.GetDisplayValue()));      //Drawing the X-axis
                list_y.AddRange(list.Select(p => p.PointX.GetDisplayValue()));      //Draws the Y-axis
            }
            else
            {
                list_x.AddRange(list.Select(p => p.PointX.GetDisplayValue()));      //Drawing the X-axis
                list_y.AddRange(list.Select(p => p.PointY.GetDisplayValue()));      //Draws the Y-axis
            }

            // The count equals the length of both lists.
            RequestRefreshChart(list_x, list_y, list.Count(), IsChartReversed);
        }

        /// <summary>
        /// Gets the number of valid points.
        /// </summary>
        public int GetValidPoint()
        {
            // Converts the selected index back into the number of points in use.
            return ValidPointList[SelectedValidPointIndex];
        }


        /// <summary>
        /// CommunicationDevice
        /// </summary>
        /// <param name="cmd">cmd</param>
        /// <param name="Reqeust">Reqeust</param>
        public virtual byte[] CommunicationDevice(short cmd, byte[] Reqeust)
        {
            // Returns null here; a subclass performs the actual device exchange.
            return null;
        }

        /// <summary>
        /// Sending device read request
        /// </summary>
        /// <param name="blockTag">blockTag</param>
        /// <param name="paramName">paramName</param>
        /// <param name="elementName">elementName</param>
        /// <param name="responseData">Response Data</param>
        /// <param name="dataLength">Data length</param>
        public virtual int CommunincationRead(string blockTag, string paramName, string elementName, ref byte[] responseData, ref short[] dataLength)
        {
            // The default read fills both outputs with one-element arrays and reports 0.
            responseData = new byte[1];
            dataLength = new short[1];

            return 0;
        }

        /// <summary>
        /// Sending device write request
        /// </summary>
        /// <param name="blockTag">blockTag</param>
        /// <param name="paramName">paramName</param>
        /// <param name="elementName">elementName</param>
        /// <param name="Request">Request Data</param>
        /// <param name="dataLength">Data length</param>
        public virtual int CommunincationWrite(string blockTag, string paramName, string elementName, byte[] Request, short dataLength)
        {
            // The default write sends nothing and reports 0.
            return 0;
        }

        /// <summary>
        /// Get a variable
        /// </summary>
        public virtual Dictionary<string, byte[]> GetItemValue(List<string> symNames)
        {
            // Returns null here; a subclass returns values keyed by symbol name.
            return null;
        }

        public virtual bool ShowMessageBox(string message,
            string caption,
            MessageBoxButton button,
            MessageBoxImage icon,
            Action<MessageBoxResult> callbackAction)
        {
            // Shows nothing and returns false in this class, so the "Import Failed." message is
            // seen only when a subclass overrides this method.
            return false;
        }
        #endregion
    }
}
