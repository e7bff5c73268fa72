/*
 * Backs a table of paired X/Y points for a TC user table and its chart. LoadAsm creates the data
 * model and the variable helper. LoadData copies units, column headers and the allowed point
 * counts from that data model. InitData builds one editable row for each allowed point and then
 * reads the device values through the variable helper. After that, changing the selected point
 * count, a unit or the reversal flag redraws the chart through RequestRefreshChart and refreshes
 * row state; CSV import and export, sorting and download all work on the same PointParameterList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using Welbetor.Dtm.QualeNor.BurstMode;
using Welbetor.Dtm.QualeNor.Infrastructure.Servicing;
using System.Collections.ObjectModel;
using Microsoft.VisualBasic.FileIO;
using System.Text;
using System.Windows.Forms;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class TCUserTableViewModelBase : ViewModelBase, ITCUserTableCommunicationFunction
    {
        /// <summary>
        /// Helper created in LoadAsm that moves point values to and from the device; InitData,
        /// Download and Refresh all call it, so LoadAsm must run before any of them.
        /// </summary>
        protected TCUserTableVariableBase _variable;

        protected Assembly _asm;

        /// <summary>
        /// Device-specific object read by reflection in LoadVariableList; FunctionClose sets it to
        /// null, after which LoadVariableList cannot read properties from it.
        /// </summary>
        protected object _deviceDataModel;

        /// <summary>
        /// Source of units, headers, point-count limits and default elements; LoadData returns
        /// false while this is still null.
        /// </summary>
        protected TCUserTableDataModelBase _dataModel;

        /// <summary>
        /// One row per point, numbered from 1 through No; Import's rollback and
        /// UpdateSelectedPointList both assume row No n sits at index n - 1.
        /// </summary>
        protected ObservableCollection<PointParameterViewModel> _pointParameterList = new ObservableCollection<PointParameterViewModel>();

        protected Visibility _loadingBrushVisibility = Visibility.Collapsed;

        protected List<string> _unitListX = new List<string>();

        protected List<string> _unitListY = new List<string>();

        /// <summary>
        /// Stored without change notification, so setting NumOfPoints does not update the view.
        /// </summary>
        protected uint _num_of_points;

        protected string _numOfPointsName;

        protected int _selectedValidPointIndex = 0;

        /// <summary>
        /// Every allowed point count in ascending order, from MinPoints to MaxPoints inclusive;
        /// SelectedValidPointIndex is an index into this list, not a count.
        /// </summary>
        protected List<int> _validPointList;

        protected int _selectedUnitIndex_X = 0;

        protected int _selectedUnitIndex_Y = 0;

        protected string _unitTypeNameX;

        protected string _unitTypeNameY;

        protected string _columnHeaderX;

        protected string _columnHeaderY;

        /// <summary>
        /// When true, the chart plots Y values on its horizontal axis and X values on its vertical
        /// axis, and the axis titles swap to match.
        /// </summary>
        protected bool _isChartReversed = false;

        protected bool _isEnabledApply;

        protected bool _isEnabledUnitXSelect;

        public Visibility LoadingBrushVisibility
        {
            get { return _loadingBrushVisibility; }
            set
            {
                _loadingBrushVisibility = value;
                OnPropertyChanged("LoadingBrushVisibility");
            }
        }

        public ObservableCollection<PointParameterViewModel> PointParameterList
        {
            get { return _pointParameterList; }
            set { _pointParameterList = value; }
        }

        public string NumOfPointsName
        {
            get { return _numOfPointsName; }
            set
            {
                _numOfPointsName = value;
                OnPropertyChanged("NumOfPointsName");
            }
        }

        public uint NumOfPoints
        {
            get { return _num_of_points; }
            set { _num_of_points = value; }
        }

        /// <summary>
        /// Setting the index re-applies read-only flags through UpdateView (which calls
        /// UpdateSelectedPointList) before UpdateState, so row state is computed with the new
        /// editable range.
        /// </summary>
        public int SelectedValidPointIndex
        {
            get { return _selectedValidPointIndex; }
            set
            {
                _selectedValidPointIndex = value;
                OnPropertyChanged("SelectedValidPointIndex");
                UpdateView();
                UpdateState();
            }
        }

        public List<int> ValidPointList
        {
            get { return _validPointList; }
            set { _validPointList = value; }
        }

        public int SelectedUnitIndex_X
        {
            get { return _selectedUnitIndex_X; }
            set
            {
                _selectedUnitIndex_X = value;
                OnPropertyChanged("SelectedUnitIndex_X");
                // 選択されたユニットを各ポイントへ反映
                var selectedUnit = SelectedUnit_X;
                foreach (var p in PointParameterList)
                {
                    if (p.PointX != null)
                    {
                        p.PointX.DisplayUnit = selectedUnit;
                    }
                }
                // Both chart titles are raised because, depending on IsChartReversed, either axis
                // may show the X header.
                OnPropertyChanged("ColumnHeaderX");
                OnPropertyChanged("ChartTitleX");
                OnPropertyChanged("ChartTitleY");
                UpdateView();
                UpdateState();
            }
        }

        public List<string> UnitList_X
        {
            get { return _unitListX; }
            set { _unitListX = value; }
        }

        public int SelectedUnitIndex_Y
        {
            get { return _selectedUnitIndex_Y; }
            // Like the X setter, each existing PointY takes the new display unit before the chart
            // redraws, so the plotted values use the new unit.
            set
            {
                _selectedUnitIndex_Y = value;
                OnPropertyChanged("SelectedUnitIndex_Y");
                // 選択されたユニットを各ポイントへ反映
                var selectedUnit = SelectedUnit_Y;
                foreach (var p in PointParameterList)
                {
                    if (p.PointY != null)
                    {
                        p.PointY.DisplayUnit = selectedUnit;
                    }
                }
                OnPropertyChanged("ColumnHeaderY");
                OnPropertyChanged("ChartTitleX");
                OnPropertyChanged("ChartTitleY");
                UpdateView();
                UpdateState();
            }
        }

        public List<string> UnitList_Y
        {
            get { return _unitListY; }
            set { _unitListY = value; }
        }

        public string UnitTypeNameX
        {
            get { return _unitTypeNameX; }
            set
            {
                _unitTypeNameX = value;
                OnPropertyChanged("UnitTypeNameX");
            }
        }

        public string UnitTypeNameY
        {
            get { return _unitTypeNameY; }
            set
            {
                _unitTypeNameY = value;
                OnPropertyChanged("UnitTypeNameY");
            }
        }

        /// <summary>
        /// The getter appends the selected unit in brackets; for example, header "Value" with unit
        /// "mA" gives "Value[mA]". With an empty unit list the result is "Value[]".
        /// </summary>
        public string ColumnHeaderX
        {
            get
            {
                var unit = this.SelectedUnit_X;
                return string.Format("{0}[{1}]", _columnHeaderX, unit);
            }
            set
            {
                _columnHeaderX = value;
                OnPropertyChanged("ColumnHeaderX");
            }
        }

        public string ColumnHeaderY
        {
            get
            {
                var unit = this.SelectedUnit_Y;
                return string.Format("{0}[{1}]", _columnHeaderY, unit);
            }
            set
            {
                _columnHeaderY = value;
                OnPropertyChanged("ColumnHeaderY");
            }
        }

        /// <summary>
        /// Shows the Y column header when the chart is reversed and the X header otherwise;
        /// ChartTitleY does the opposite, so the two titles always stay on different axes.
        /// </summary>
        public string ChartTitleX
        {
            get
            {
                string ret = "";
                if (this.IsChartReversed)
                {
                    ret = this.ColumnHeaderY;
                }
                else
                {
                    ret = this.ColumnHeaderX;
                }
                return ret;
            }
        }

        public string ChartTitleY
        {
            get
            {
                string ret = "";
                if (this.IsChartReversed)
                {
                    ret = this.ColumnHeaderX;
                }
                else
                {
                    ret = this.ColumnHeaderY;
                }
                return ret;
            }
        }

        /// <summary>
        /// Raises both chart title notifications because both titles depend on this flag.
        /// </summary>
        public bool IsChartReversed
        {
            get { return _isChartReversed; }
            set
            {
                _isChartReversed = value;
                OnPropertyChanged("IsChartReversed");
                OnPropertyChanged("ChartTitleX");
                OnPropertyChanged("ChartTitleY");
            }
        }

        public bool IsEnabledApply
        {
            get { return _isEnabledApply; }
            set
            {
                _isEnabledApply = value;
                OnPropertyChanged("IsEnabledApply");
            }
        }

        public bool IsEnabledUnitXSelect
        {
            get { return _isEnabledUnitXSelect; }
            set
            {
                _isEnabledUnitXSelect = value;
                OnPropertyChanged("IsEnabledUnitXSelect");
            }
        }

        private DelegateCommand _redrawCommand;
        public DelegateCommand RedrawCommand
        {
            get
            {
                if (_redrawCommand == null)
                {
                    _redrawCommand = new DelegateCommand(() => Redraw(), () => true);
                }
                return _redrawCommand;
            }
        }

        private DelegateCommand _downloadCommand;
        /// <summary>
        /// The command's can-execute check calls CanDownload, which also switches the Apply and
        /// unit-X controls on or off as a side effect.
        /// </summary>
        public DelegateCommand DownloadCommand
        {
            get
            {
                if (_downloadCommand == null)
                {
                    _downloadCommand = new DelegateCommand(() => Download(), () => CanDownload());
                }
                return _downloadCommand;
            }
        }

        private DelegateCommand _exportAsCSVCommand;
        public DelegateCommand ExportAsCSVCommand
        {
            get
            {
                if (_exportAsCSVCommand == null)
                {
                    _exportAsCSVCommand = new DelegateCommand(() => ExportAsCSV(), () => true);
                }
                return _exportAsCSVCommand;
            }
        }

        private DelegateCommand _importCommand;
        public DelegateCommand ImportCommand
        {
            get
            {
                if (_importCommand == null)
                {
                    _importCommand = new DelegateCommand(() => Import(), () => true);
                }
                return _importCommand;
            }
        }

        /// <summary>
        /// Receives X values, Y values, point count and the reversal flag from UpdateView; it must
        /// be assigned before any setter or method that calls UpdateView, because it is invoked
        /// without a null check.
        /// </summary>
        public Action<List<double>, List<double>, int, bool> RequestRefreshChart;

        private string SelectedUnit_X
        {
            get
            {
                return this.GetUnit(UnitList_X, SelectedUnitIndex_X);
            }
        }

        private string SelectedUnit_Y
        {
            get
            {
                return this.GetUnit(UnitList_Y, SelectedUnitIndex_Y);
            }
        }

        /// <summary>
        /// Returns an empty string for an empty unit list, so headers still format; otherwise
        /// selectedUnitIndex must be a valid index into unitList.
        /// </summary>
        public string GetUnit(List<string> unitList, int selectedUnitIndex)
        {
            if (unitList.Count() == 0)
            {
                return string.Empty;
            }
            string unit = unitList[selectedUnitIndex];
            return unit;
        }

        /// <summary>
        /// 初期化データを読み込みます
        /// </summary>
        /// <remarks>継承先で必ず実装して下さい。</remarks>
        /// <returns>成功：true / 失敗：false</returns>
        public virtual bool LoadAsm(string model, string deviceType, string deviceRev)
        {
            //必ず実装して下さい。

            var dataModel = new TCUserTableDataModelBase();
            _dataModel = dataModel;

            _variable = new TCUserTableVariableBase(this);

            return true;
        }

        /// <summary>
        /// データを読み込みます
        /// </summary>
        /// <remarks>継承先で必要に応じて実装して下さい。</remarks>
        /// <returns>成功：true / 失敗：false</returns>
        public virtual bool LoadData()
        {
            //必要に応じて継承先で実装して下さい。

            if (_dataModel == null)
            {
                return false;
            }

            //Unit
            this.UnitTypeNameX = _dataModel.UnitTypeNameX;
            this.UnitTypeNameY = _dataModel.UnitTypeNameY;
            this.UnitList_X = _dataModel.UnitListX;
            this.UnitList_Y = _dataModel.UnitListY;

            //ColumnHeader
            this.ColumnHeaderX = _dataModel.ColumnHeaderX;
            this.ColumnHeaderY = _dataModel.ColumnHeaderY;

            //NumberOfPoints
            this.NumOfPointsName = _dataModel.NumOfPointsName;

            //IsChartReversed
            this.IsChartReversed = _dataModel.IsChartReversed;

            //ValidPoints
            ValidPointList = new List<int>();
            for (int num = _dataModel.MinPoints; num <= _dataModel.MaxPoints; num++)
            {
                _validPointList.Add(num);
                OnPropertyChanged("ValidPointList");
            }

            return true;
        }

        /// <summary>
        /// Pointの初期化
        /// </summary>
        public void InitData()
        {
            InitVariableData();
            _variable.GetVariableData();
        }

        /// <summary>
        /// POINT選択更新
        /// </summary>
        public void UpdateSelectedPointList()
        {
            var pointListCount = PointParameterList.Count();
            if (pointListCount == 0)
            {
                return;
            }

            var pointNum = ValidPointList[SelectedValidPointIndex];
            var maxPoints = ValidPointList.LastOrDefault();
            foreach (var i in Enumerable.Range(1, maxPoints))
            {
                if (pointListCount < i - 1)
                {
                    break;
                }

                var isReadOnly = (i <= pointNum) ? false : true;
                PointParameterList[i - 1].IsReadOnly = isReadOnly;
            }
        }

        /// <summary>
        /// 状態を更新
        /// </summary>
        public void UpdateState()
        {
            var pointListCount = PointParameterList.Count();
            if (pointListCount == 0)
            {
                return;
            }

            var pointNum = ValidPointList[SelectedValidPointIndex];
            var maxPoints = ValidPointList.LastOrDefault();
            foreach (var i in Enumerable.Range(1, maxPoints))
            {
                if (pointListCount < i - 1)
                {
                    break;
                }

                PointParameterList[i - 1].UpdateState();
            }
        }

        /// <summary>
        /// Validチェックを行う
        /// </summary>
        public void CheckValue()
        {
            var activePointList = PointParameterList.Where(p => p.IsReadOnly == false);
            foreach (var p in activePointList)
            {
                p.CheckValue();
            }
        }

        /// <summary>
        /// Maps a point count to its position in ValidPointList; a count outside
        /// MinPoints..MaxPoints gives index 0. For example, with Min 2, a count of 5 gives index 3.
        /// </summary>
        public int GetValidPointListIndex(int validPoint)
        {
            int index = 0;
            if (validPoint < _dataModel.MinPoints || _dataModel.MaxPoints < validPoint)
            {
                return index;
            }
            foreach (var point in ValidPointList)
            {
                if (point == validPoint)
                {
                    break;
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// Returns false when any editable row reports an error, and sets IsEnabledApply and
        /// IsEnabledUnitXSelect to match, so evaluating the command also drives those controls.
        /// </summary>
        public bool CanDownload()
        {
            var activePointList = PointParameterList.Where(p => p.IsReadOnly == false);
            var invalidExists = activePointList.Any(p => p.HasError());
            if (invalidExists)
            {
                IsEnabledApply = false;
                IsEnabledUnitXSelect = false;
                return false;
            }
            else
            {
                IsEnabledApply = true;
                IsEnabledUnitXSelect = true;
                return true;
            }
        }

        public void FunctionClose()
        {
            _deviceDataModel = null;
        }

        /// <summary>
        /// Places editable rows first, sorted by X display value, then read-only rows, also sorted
        /// by X, and renumbers all rows 1..n; the read-only tail keeps the numbering layout that
        /// UpdateSelectedPointList relies on.
        /// </summary>
        public void SortForSimpleIncrease()
        {
            var increaseList = PointParameterList
                .Where(p => p.IsReadOnly == false)
                .OrderBy(p => p.PointX.GetDisplayValue()).ToList();
            var fixedList = PointParameterList
                .Where(p => p.IsReadOnly == true)
                .OrderBy(p => p.PointX.GetDisplayValue());

            increaseList.AddRange(fixedList);
            // Rows are cleared and re-added rather than moved, so bound views see a reset followed
            // by adds.
            PointParameterList.Clear();

            var pointNo = 1;
            foreach (var point in increaseList)
            {
                point.No = pointNo;
                PointParameterList.Add(point);
                pointNo++;
            }
        }

        /// <summary>
        /// Appends the header, one line per row (number, read-only flag and both element debug
        /// values), then the footer, to a log under the common application data folder; the folder
        /// is created when missing.
        /// </summary>
        public void DebugPointParameterList(string header, string footer)
        {
            var rootFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            var logsFolderPath = rootFolderPath + @"\Welbetor\DTMs\TCUserTable\Logs\";
            var di = new DirectoryInfo(logsFolderPath);
            if (!di.Exists)
            {
                di.Create();
            }
            var logPath = logsFolderPath + "TCUT.log";

            File.AppendAllText(logPath, header);

            var context = new List<string>();
            foreach (var p in PointParameterList)
            {
                context.Add(string.Format("[PointParameterViewModel][No][{0}][IsReadOnly][{1}][PointX][{2}][PointY][{3}]\n", p.No, p.IsReadOnly, p.PointX.DebugValue(), p.PointY.DebugValue()));
            }
            File.AppendAllLines(logPath, context);

            File.AppendAllText(logPath, footer);
        }

        /// <summary>
        /// ポイントパラメータの初期化
        /// </summary>
        protected void InitVariableData()
        {
            // The last index of the last value is the final position, so pointNum is the largest
            // allowed count; ValidPointList must already be filled by LoadData.
            var pointIndex = ValidPointList.LastIndexOf(ValidPointList.LastOrDefault());
            var pointNum = ValidPointList[pointIndex];
            foreach (var i in Enumerable.Range(1, pointNum))
            {
                var x_element = new Element();
                x_element.AxisType = _dataModel.DefaultElementX.AxisType;
                x_element.CommunicationUnit = _dataModel.DefaultElementX.CommunicationUnit;
                x_element.ConvertByUnit = _dataModel.DefaultElementX.ConvertByUnit;
                x_element.ConvertBackByUnit = _dataModel.DefaultElementX.ConvertBackByUnit;
                x_element.Current = _dataModel.DefaultElementX.Current;
                x_element.DisplayUnit = _dataModel.DefaultElementX.DisplayUnit;
                x_element.DisplayFormat = _dataModel.DefaultElementX.DisplayFormat;
                x_element.EditFormat = _dataModel.DefaultElementX.EditFormat;
                x_element.MaxValue = _dataModel.DefaultElementX.MaxValue;
                x_element.MinValue = _dataModel.DefaultElementX.MinValue;

                var y_element = new Element();
                y_element.AxisType = _dataModel.DefaultElementY.AxisType;
                y_element.CommunicationUnit = _dataModel.DefaultElementY.CommunicationUnit;
                y_element.ConvertByUnit = _dataModel.DefaultElementY.ConvertByUnit;
                y_element.ConvertBackByUnit = _dataModel.DefaultElementY.ConvertBackByUnit;
                y_element.Current = _dataModel.DefaultElementY.Current;
                y_element.DisplayUnit = _dataModel.DefaultElementY.DisplayUnit;
                y_element.DisplayFormat = _dataModel.DefaultElementY.DisplayFormat;
                y_element.EditFormat = _dataModel.DefaultElementY.EditFormat;
                y_element.MaxValue = _dataModel.DefaultElementY.MaxValue;
                y_element.MinValue = _dataModel.DefaultElementY.MinValue;

                PointParameterViewModel point = new PointParameterViewModel(this);
                point.No = i;
                point.PointX = new ElementViewModel(x_element, point);
                point.PointY = new ElementViewModel(y_element, point);
                point.SetDeviceValue(x_element.Current, y_element.Current);
                // Error state is cleared after the device value is set, so the initial values do
                // not start out flagged.
                point.PointX.ClearErrorState();
                point.PointY.ClearErrorState();
                point.IsReadOnly = false;
                PointParameterList.Add(point);
            }
        }

        /// <summary>
        /// 機種毎の変数一覧からIEをリストに追加
        /// </summary>
        protected bool LoadVariableList(out object varlist, string property)
        {
            var t = _deviceDataModel.GetType();
            var pi = t.GetProperty(property);
            var value = pi.GetValue(_deviceDataModel, null);
            varlist = value;
            if (varlist == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sorting first means the chart and validation both see the rows in their new order.
        /// </summary>
        public void Redraw()
        {
            SortForSimpleIncrease();
            UpdateView();
            CheckValue();
        }

        /// <remarks>継承先で必ず実装して下さい。</remarks>
        public bool Download()
        {
            //必ず実装して下さい。
            _variable.SetVariableData();
            return true;
        }

        /// <remarks>継承先で必要に応じて実装して下さい。</remarks>
        public bool Refresh()
        {
            _variable.GetVariableData();
            return true;
        }

        /// <summary>
        /// Reads a CSV written in the ExportAsCSV layout. Lines starting with '#' set the point
        /// count and units; other lines fill rows in order. If any step throws, the earlier
        /// selections and display values are restored.
        /// </summary>
        public void Import()
        {
            var backupValidPointsSelected = SelectedValidPointIndex;
            var backupUnitXIndex = SelectedUnitIndex_X;
            var backupUnitYIndex = SelectedUnitIndex_Y;
            // Snapshot of every row's display values, used by the catch block to roll back a
            // partial import by row number.
            var pointParameterDisplayValues = PointParameterList.Select(pp => new { no = pp.No, dispVal_x = pp.PointX.DisplayValue, dispVal_y = pp.PointY.DisplayValue }).ToArray();

            try
            {
                var fd = new OpenFileDialog();
                fd.Filter = "CSV File(*.csv)|*.csv";
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    using (TextFieldParser parser = new TextFieldParser(fd.FileName, Encoding.GetEncoding("Shift_JIS")))
                    {
                        parser.TextFieldType = FieldType.Delimited;
                        parser.SetDelimiters(",");

                        var validPointsIsImported = false;
                        var importedPoint = 0;
                        while (!parser.EndOfData)
                        {
                            // Stops once as many data rows have been read as the largest allowed
                            // point count, so extra lines are ignored.
                            if (importedPoint >= ValidPointList.LastOrDefault())
                            {
                                break;
                            }

                            string[] row = parser.ReadFields();
                            if (row == null)
                            {
                                break;   // 無くていいはず
                            }

                            var columnLength = row.Count();
                            if (columnLength == 0)
                            {
                                break;
                            }

                            if (row[0].FirstOrDefault() == '#')
                            {
                                // The title line is skipped; every other '#' line is matched by
                                // the tag it contains.
                                if (!row[0].Contains("TC User Table Export Data"))
                                {
                                    if (row[0].Contains("ValidPoints"))
                                    {
                                        var validPointString = row[1].Trim(new char[] { '"' });
                                        var validPoint = 0;
                                        if (!int.TryParse(validPointString, out validPoint))
                                        {
                                            throw new System.Exception();
                                        }
                                        var index = ValidPointList.IndexOf(validPoint);
                                        if (index == -1)
                                        {
                                            throw new System.Exception();
                                        }
                                        // Setting the index here goes through the property setter,
                                        // which redraws the chart and updates row state at once.
                                        SelectedValidPointIndex = index;
                                        validPointsIsImported = true;
                                    }
                                    else if (row[0].Contains("Unit_X"))
                                    {
                                        var unitXString = row[1].Trim(new char[] { '"' });
                                        var unitXIndex = UnitList_X.IndexOf(unitXString);
                                        if (unitXIndex == -1)
                                        {
                                            throw new System.Exception();
                                        }
                                        // The unit changes before later data rows are read, so
                                        // those values are taken in the unit named by the header;
                                        // this works because export writes the unit lines ahead of
                                        // the data.
                                        SelectedUnitIndex_X = unitXIndex;
                                    }
                                    else if (row[0].Contains("Unit_Y"))
                                    {
                                        var unitYString = row[1].Trim(new char[] { '"' });
                                        var unitYIndex = UnitList_Y.IndexOf(unitYString);
                                        if (unitYIndex == -1)
                                        {
                                            throw new System.Exception();
                                        }
                                        SelectedUnitIndex_Y = unitYIndex;
                                    }
                                }
                            }
                            else
                            {
                                double numparse;
                                // A one-column row sets only X, and two or more columns set X and
                                // Y. Values are checked as numbers after stripping quotes, but the
                                // raw field is what is stored.
                                if (columnLength == 1)
                                {
                                    var dispValX = row[0].Trim(new char[] { '"' });
                                    if (!double.TryParse(dispValX, out numparse))
                                    {
                                        throw new System.Exception();
                                    }
                                    PointParameterList[importedPoint].PointX.DisplayValue = row[0];
                                }
                                else if (columnLength >= 2)
                                {
                                    var dispValX = row[0].Trim(new char[] { '"' });
                                    var dispValY = row[1].Trim(new char[] { '"' });
                                    if (!double.TryParse(dispValX, out numparse))
                                    {
                                        throw new System.Exception();
                                    }
                                    if (!double.TryParse(dispValY, out numparse))
                                    {
                                        throw new System.Exception();
                                    }
                                    PointParameterList[importedPoint].PointX.DisplayValue = row[0];
                                    PointParameterList[importedPoint].PointY.DisplayValue = row[1];
                                }
                                importedPoint++;
                            }
                        }
                        // Without a ValidPoints header, the number of data rows read is used as
                        // the point count; for example, 6 rows select the index whose value is 6.
                        if (!validPointsIsImported)
                        {
                            //ヘッダにValidPointsがない場合はインポートした行の数からセレクトアイテムを選出する
                            SelectedValidPointIndex = ValidPointList.IndexOf(importedPoint);
                        }
                    }

                    UpdateState();
                }
            }
            catch (System.Exception)
            {
                var message = "Import Failed.";
                // メッセージボックス表示
                ShowMessageBox(message, "TC User Table", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, null);
                SelectedValidPointIndex = backupValidPointsSelected;
                SelectedUnitIndex_X = backupUnitXIndex;
                SelectedUnitIndex_Y = backupUnitYIndex;
                foreach (var pp in pointParameterDisplayValues)
                {
                    PointParameterList[pp.no - 1].PointX.DisplayValue = pp.dispVal_x;
                    PointParameterList[pp.no - 1].PointY.DisplayValue = pp.dispVal_y;
                }
                UpdateState();
            }
        }

        /// <summary>
        /// Writes five '#' header lines (title, format version, point count, X unit, Y unit), a
        /// blank line, and then one quoted X,Y line for every row, including read-only rows.
        /// Returns false on any exception and true otherwise, including when the dialog is
        /// cancelled.
        /// </summary>
        public bool ExportAsCSV()
        {
            try
            {
                var fd = new SaveFileDialog();
                fd.Filter = "CSV File(*.csv)|*.csv";
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fd.FileName, false, Encoding.GetEncoding("Shift-JIS")))
                    {
                        var comma = ',';
                        var newLine = "\r\n";
                        var sharpMark = '#';
                        var space = ' ';

                        sw.Write(sharpMark);
                        sw.Write(space);
                        var TCUserTableHeaderLine = "TC User Table Export Data";
                        sw.Write(TCUserTableHeaderLine);
                        sw.Write(newLine);

                        sw.Write(sharpMark);
                        sw.Write(space);
                        var fileFormatVersionTag = "FileFormatVersion";
                        sw.Write(fileFormatVersionTag);
                        sw.Write(comma);
                        var fileFormatVersionValue = EncloseDoubleQuotes("1.01");
                        sw.Write(fileFormatVersionValue);
                        sw.Write(newLine);

                        sw.Write(sharpMark);
                        sw.Write(space);
                        var validPointsTag = "ValidPoints";
                        sw.Write(validPointsTag);
                        sw.Write(comma);
                        var validPointsValue = EncloseDoubleQuotes(ValidPointList[SelectedValidPointIndex].ToString());
                        sw.Write(validPointsValue);
                        sw.Write(newLine);

                        sw.Write(sharpMark);
                        sw.Write(space);
                        var unitXTag = "Unit_X";
                        sw.Write(unitXTag);
                        sw.Write(comma);
                        var unitXValue = EncloseDoubleQuotes(UnitList_X[SelectedUnitIndex_X]);
                        sw.Write(unitXValue);
                        sw.Write(newLine);

                        sw.Write(sharpMark);
                        sw.Write(space);
                        var unitYTag = "Unit_Y";
                        sw.Write(unitYTag);
                        sw.Write(comma);
                        var unitYValue = EncloseDoubleQuotes(UnitList_Y[SelectedUnitIndex_Y]);
                        sw.Write(unitYValue);
                        sw.Write(newLine);


                        sw.Write(newLine);
                        foreach (var pp in PointParameterList)
                        {
                            var pointXDispValue = EncloseDoubleQuotes(pp.PointX.DisplayValue);
                            sw.Write(pointXDispValue);
                            sw.Write(comma);
                            var pointYDispValue = EncloseDoubleQuotes(pp.PointY.DisplayValue);
                            sw.Write(pointYDispValue);
                            sw.Write(newLine);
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
        /// CSV quoting: inner quotes are doubled and the field is wrapped in quotes; for example,
        /// 1.5 becomes "1.5" and a"b becomes "a""b".
        /// </summary>
        private string EncloseDoubleQuotes(string field)
        {
            if (field.IndexOf('"') > -1)
            {
                field = field.Replace("\"", "\"\"");
            }
            return "\"" + field + "\"";
        }

        /// <summary>
        /// 通信状態を取得する
        /// </summary>
        /// <remarks>継承先で必要に応じて実装してください。</remarks>
        public virtual bool GetCommunicationStatus()
        {
            return false;
        }

        /// <summary>
        /// Loading and UnLoading show and hide the busy overlay bound to LoadingBrushVisibility.
        /// </summary>
        public void Loading()
        {
            LoadingBrushVisibility = Visibility.Visible;
        }

        public void UnLoading()
        {
            LoadingBrushVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Takes a point count, not an index; a count outside the allowed range selects index 0.
        /// </summary>
        public void SetSelectedValidPointIndex(int validPoint)
        {
            SelectedValidPointIndex = this.GetValidPointListIndex(validPoint);
        }

        /// <summary>
        /// index is zero-based, so row No n is at index n - 1.
        /// </summary>
        public void SetDeviceValue(int index, float value_x, float value_y)
        {
            PointParameterList[index].SetDeviceValue(value_x, value_y);
        }

        public void UpdateState(int index)
        {
            PointParameterList[index].UpdateState();
        }

        /// <summary>
        /// Re-applies read-only flags, then plots only editable rows whose X and Y text are both
        /// non-empty; when the chart is reversed, the value lists are swapped before the chart is
        /// asked to redraw.
        /// </summary>
        public void UpdateView()
        {
            UpdateSelectedPointList();
            var activePointList = PointParameterList
                .Where(p => string.IsNullOrEmpty(p.PointX.DisplayValue) == false)
                .Where(p => string.IsNullOrEmpty(p.PointY.DisplayValue) == false)
                .Where(p => p.IsReadOnly == false);
            List<double> pointsX = new List<double>();
            List<double> pointsY = new List<double>();
            if (IsChartReversed)
            {
                pointsX.AddRange(activePointList.Select(p => p.PointY.GetDisplayValue()));
                pointsY.AddRange(activePointList.Select(p => p.PointX.GetDisplayValue()));
            }
            else
            {
                pointsX.AddRange(activePointList.Select(p => p.PointX.GetDisplayValue()));
                pointsY.AddRange(activePointList.Select(p => p.PointY.GetDisplayValue()));
            }
            RequestRefreshChart(pointsX, pointsY, activePointList.Count(), this.IsChartReversed);
        }

        /// <summary>
        /// Returns the selected point count itself rather than its index.
        /// </summary>
        public int GetValidPoint()
        {
            return ValidPointList[SelectedValidPointIndex];
        }

        /// <summary>
        /// The base communication members do no device I/O: they return null, zero, or one-byte and
        /// one-element arrays.
        /// </summary>
        public virtual byte[] CommunicationDevice(short cmd, byte[] Reqeust) 
        {
            return null;
        }

        public virtual int CommunincationRead(string blockTag, string paramName, string elementName, ref byte[] responseData, ref short[] dataLength)
        {
            responseData = new byte[1];
            dataLength = new short[1];
            return 0;
        }

        public virtual int CommunincationWrite(string blockTag, string paramName, string elementName, byte[] Request, short dataLength)
        {
            return 0;
        }

        public virtual Dictionary<string, byte[]> GetItemValue(List<string> symNames)
        {
            return null;
        }

        /// <summary>
        /// The base version shows nothing and returns false, so Import's failure message only
        /// appears when this method is overridden.
        /// </summary>
        public virtual bool ShowMessageBox(string message, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon, Action<MessageBoxResult> callbackAction)
        {
            return false;
        }
    }
}
