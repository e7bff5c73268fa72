/*
 * Provides the shared base for tank result pages. It holds the result table (ResultItems), one
 * chart series that mirrors it, and the point-count input, all backed by the UIParameters
 * singleton. UpdateData brackets the calculated points with a fixed start row at 0/0 and an end
 * row at 100/100, so the count checks compare NumOfPoints + 2 with the row count. GetTankResults
 * reads the inner rows back out before export or apply. Apply, after a confirmation and under a
 * progress indicator, writes to the device in online mode and to the dataset otherwise, then
 * reports through OnApplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using _WelbetorCharting = WPF.WELBETOR.Charting;
using WPFCommon = WPF.MVVM.Componets;
using Welbetor.IA.DRS.UI.Resources;
using Welbetor.IA.DRS.UI.ViewModel.Wizard;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public abstract class TankResultBaseViewModel : WizardPageBaseViewModel
    {
        private string tankMemo;
        /// <summary>
        /// numOfPoints holds the last accepted count, while numOfPointsInput holds the raw text of
        /// the input box, which may be invalid.
        /// </summary>
        protected int numOfPoints;
        protected string numOfPointsInput;
        /// <summary>
        /// Gives access to the chart control once the view binds it; AttachedObject stays null
        /// until then.
        /// </summary>
        private WPFCommon.Behaviors.AttachedBehavior<_WelbetorCharting.Chart> chartBehavior;

        private _WelbetorCharting.XAxis xAxis;
        /// <summary>
        /// The single series drawn by the chart; ShowResult fills it from ResultItems and Sources
        /// attaches it to the chart source.
        /// </summary>
        private _WelbetorCharting.DataSeries dataSeries = new _WelbetorCharting.DataSeries()
        {
            Pen = new Pen(Brushes.Blue, 1),
        };
        private ObservableCollection<_WelbetorCharting.ChartSource> sources;

        /// <summary>
        /// Bound as a single instance and only cleared and refilled, so views bound to it keep
        /// working across updates.
        /// </summary>
        private ObservableCollection<TankCalculateResultItem> resultItems = new ObservableCollection<TankCalculateResultItem>();

        public TankResultBaseViewModel()
        {
            // numOfPoints starts at 0, so this assignment goes through the setter and also seeds
            // the input text with "19".
            NumOfPoints = 19;
        }

        public UIParameters UIParameters
        {
            get
            {
                // Every page reads and writes the same singleton, which is how results and
                // settings pass between wizard pages.
                return UIParameters.Instance;
            }
        }

        public TankParameters Parameter
        {
            get
            {
                return this.UIParameters.Parameters;
            }
        }

        public string TankMemo
        {
            get
            {
                return this.tankMemo;
            }
            set
            {
                this.tankMemo = value;
                // Writing through to the singleton lets other pages and later saves see the memo.
                UIParameters.Instance.TankMemo = value;
                this.RaisePropertyChanged("TankMemo");
            }
        }

        public int ResultCount
        {
            get
            {
                // Row count minus the fixed start and end rows, floored at 0. Example: 21 rows
                // give 19, and 0 to 2 rows give 0.
                if (this.ResultItems.Count() <= 2)
                {
                    return 0;
                }
                return this.ResultItems.Count() - 2;
            }
        }

        public int NumOfPoints
        {
            get
            {
                return this.numOfPoints;
            }
            set
            {
                // Setting the count from code overwrites any typed text and clears its error. It
                // raises only NumOfPointsInput, so callers such as UpdateData raise NumOfPoints
                // themselves.
                if (this.numOfPoints != value)
                {
                    this.numOfPoints = value;
                    this.numOfPointsInput = this.numOfPoints.ToString();
                    this.RemoveDataError("NumOfPointsInput");
                    this.RaisePropertyChanged("NumOfPointsInput");
                }
            }
        }

        public virtual string NumOfPointsInput
        {
            get
            {
                return numOfPointsInput;
            }
            set
            {
                // Invalid text is kept for display, while numOfPoints keeps its last accepted
                // value.
                numOfPointsInput = value;
                int tempNum = this.numOfPoints;
                if (!int.TryParse(value, out tempNum))
                {
                    AddDataError("NumOfPointsInput", Strings.ErrorMsg_InputIntValue);
                }
                else
                {
                    // Accepted range is 1 to MaxNumOfPoints. Example: "0" or "abc" adds an error;
                    // "25" is accepted if MaxNumOfPoints is at least 25.
                    if (tempNum <= 0 || tempNum > this.UIParameters.MaxNumOfPoints)
                    {
                        AddDataError("NumOfPointsInput", string.Format(Strings.ErrorMsg_RangeOfNumOfPoints, 1, this.UIParameters.MaxNumOfPoints));
                    }
                    else
                    {
                        this.numOfPoints = tempNum;
                        RemoveDataError("NumOfPointsInput");
                        RaisePropertyChanged("NumOfPoints");
                        RaisePropertyChanged("IsNumOfPointsModified");
                    }
                }
            }
        }

        public bool IsNumOfPointsModified
        {
            get
            {
                // True when the accepted count differs from the rows on screen, e.g. input 25
                // while 19 points are displayed.
                return !(this.numOfPoints == this.ResultCount);
            }
        }

        /// <summary>
        /// Discards typed text and shows the accepted count again; the notification is queued on
        /// the dispatcher, so the box updates after the current work finishes.
        /// </summary>
        protected void ResetNumOfPoints()
        {
            this.RemoveDataError("NumOfPointsInput");
            this.numOfPointsInput = this.NumOfPoints.ToString();
            this.FunctionContext.Dispatcher.BeginInvoke(new Action(() => {
                this.RaisePropertyChanged("NumOfPointsInput");
            }));
        }

        public WPFCommon.Behaviors.AttachedBehavior<_WelbetorCharting.Chart> ChartBehavior
        {
            get
            {
                if (chartBehavior == null)
                {
                    // Created lazily; when the chart binds, ShowResult draws whatever rows already
                    // exist, so results loaded before the view binds still appear.
                    chartBehavior = new WPFCommon.Behaviors.AttachedBehavior<_WelbetorCharting.Chart>()
                    {
                        OnBinding = (chart) =>
                        {
                            this.ShowResult();
                        }
                    };
                }
                return chartBehavior;
            }
        }

        protected virtual void ShowResult()
        {
            // Runs synchronously on the dispatcher and does nothing until a chart is attached.
            // Each row, including start and end, becomes one point with pressure on X and volume
            // on Y.
            this.FunctionContext.Dispatcher.Invoke(new Action(() =>
            {
                if (ChartBehavior.AttachedObject != null)
                {
                    dataSeries.Points.Clear();
                    foreach (TankCalculateResultItem p in ResultItems)
                    {
                        dataSeries.Points.Add(new _WelbetorCharting.DataPoint<double, double>(p.Pressure.ResultValue, p.Volume.ResultValue, true));
                    }
                    this.RefreshChart();
                }
            }));
        }
        
        protected void RefreshChart()
        {
            // Without an attached chart this is a no-op, so callers need not check binding state.
            if (ChartBehavior.AttachedObject != null)
            {
                ChartBehavior.AttachedObject.Refresh();
            }
        }

        protected void ClearChart()
        {
            this.dataSeries.Points.Clear();
            this.RefreshChart();
        }

        public _WelbetorCharting.XAxis XAxis
        {
            get
            {
                if (xAxis == null)
                {
                    // X axis is fixed from 0 to 100 with 10 ticks, matching the percent range
                    // spanned by the start and end rows.
                    xAxis = new _WelbetorCharting.FixRangeXAxis(new _WelbetorCharting.LinearScale { TickCount = 10 }, new _WelbetorCharting.DoubleAxisData()) { MinValue = 0.0, MaxValue = 100.0 };
                    xAxis.Title = Resources.Strings.Label_Pressure;
                }
                return xAxis;
            }
        }

        public _WelbetorCharting.DataSeries DataSeries
        {
            get
            {
                return this.dataSeries;
            }
        }

        public ObservableCollection<_WelbetorCharting.ChartSource> Sources
        {
            get
            {
                if (sources == null)
                {
                    // Built once: one horizontal scatter source with a fixed 0 to 100 volume axis
                    // that carries the shared series, so later point changes need only a chart
                    // refresh.
                    sources = new ObservableCollection<_WelbetorCharting.ChartSource>();
                    _WelbetorCharting.ChartSource source = new _WelbetorCharting.ChartSource
                    {
                        YAxis = new _WelbetorCharting.FixRangeYAxis(new _WelbetorCharting.LinearScale { TickCount = 10 }, new _WelbetorCharting.DoubleAxisData())
                        {
                            MinValue = 0.0,
                            MaxValue = 100.0,
                            Pen = new Pen(Brushes.Black, 1), 
                            Title = Resources.Strings.Label_Volume
                        },
                        Orientation = _WelbetorCharting.Orientation.Horizontal,
                        VisualType = _WelbetorCharting.ChartVisualType.Scatter,
                    };
                    source.DataSeries.Add(this.dataSeries);
                    this.sources.Add(source);
                }
                return sources;
            }
        }

        public ObservableCollection<TankCalculateResultItem> ResultItems
        {
            get
            {
                return this.resultItems;
            }
        }
        
        protected TankCalculateResultItem CreateItem(string index, double pressure, double volume, ResultPointType pointType = ResultPointType.Normal, bool isPresEditable = true, bool isVolumeEditable = true, bool modified = false)
        {
            // Each row is bound to the page's function context.
            TankCalculateResultItem item = new TankCalculateResultItem(this.FunctionContext);
            item.IndexNo = index;
            item.PointType = pointType;
            item.Pressure.Name = Resources.Strings.Label_Pressure;
            
            // Both values are stored as three-decimal text with unit "%"; the point type is passed
            // along with the modified flag.
            item.Pressure.SetInitValue(pressure.ToFormatedValue("F3"), modified, pointType);
            item.Pressure.ResultUnit = "%";
            item.Pressure.IsEditable = isPresEditable;

            item.Volume.Name = Resources.Strings.Label_Volume;
            item.Volume.SetInitValue(volume.ToFormatedValue("F3"), modified, pointType);
            item.Volume.ResultUnit = "%";
            item.Volume.IsEditable = isVolumeEditable;

            // The closure captures this row, so a refresh from any row redraws the chart from the
            // whole table through OnCalcResultItemRefresh.
            item.RefreshAction = new Action(() => {
                this.OnCalcResultItemRefresh(item);
            });
            return item;
        }

        protected virtual void OnCalcResultItemRefresh(TankCalculateResultItem sender)
        {
            ShowResult();
        }


        protected IList<TankCalculationResult> GetTankResults()
        {
            List<TankCalculationResult> results = new List<TankCalculationResult>();
            // Skips the first and last rows, the fixed start and end. Example: 21 rows yield 19
            // results; fewer than 3 rows yield an empty list.
            for (int i = 1; i < this.ResultItems.Count - 1; i++)
            {
                results.Add(new TankCalculationResult()
                {
                    Volume = this.ResultItems[i].Volume.ResultValue,
                    Pressure = this.ResultItems[i].Pressure.ResultValue
                });
            }
            return results;
        }

        protected virtual void UpdateData()
        {
            // Runs synchronously on the dispatcher in this order: table, count, input reset,
            // chart, then the modified flag, so IsNumOfPointsModified is evaluated against the new
            // rows.
            this.FunctionContext.Dispatcher.Invoke(new Action(() =>
            {
                this.TankMemo = UIParameters.TankMemo;
                this.ResultItems.Clear();
                this.ResultItems.Add(CreateItem(Strings.Label_Start, 0, 0, ResultPointType.Start, false, false, false));
                int i = 1;
                foreach (TankCalculationResult p in this.UIParameters.TankResults)
                {
                    this.ResultItems.Add(CreateItem(i.ToString(), p.Pressure, p.Volume, isPresEditable: true, isVolumeEditable: true, modified: false));
                    i++;
                }
                this.ResultItems.Add(CreateItem(Strings.Label_End, 100, 100, ResultPointType.End, false, false, false));
                // The count comes from UIParameters, not from the number of results, so any
                // mismatch shows up through IsNumOfPointsModified.
                this.NumOfPoints = this.UIParameters.NumOfPoints;
                this.RaisePropertyChanged("NumOfPoints");
                this.ResetNumOfPoints();
                this.ShowResult();
                this.RaisePropertyChanged("IsNumOfPointsModified");
            }));
        }

        /// <summary>
        /// Hook for derived pages; the base does nothing on activation.
        /// </summary>
        public virtual void OnActivePage()
        {
        }

        private WPFCommon.Commands.RelayCommand exportCSVCommand;
        public ICommand ExportCSVCommand
        {
            get
            {
                // Created once; execution goes through InvokeCustomAction with the Export id, so
                // the derived page decides whether export is handled.
                return exportCSVCommand ?? (exportCSVCommand = new WPFCommon.Commands.RelayCommand(
                    (p) => { OnExportCSV(p); },
                    (p) => { return OnCanExportCSV(p); }));
            }
        }

        protected virtual bool OnCanExportCSV(object p)
        {
            return !HasError;
        }

        private void OnExportCSV(object p)
        {
            this.InvokeCustomAction((int)CustomActionsEnum.Export);
        }

        protected abstract String DefaultCSVFileName { get; }

        protected void OnExport()
        {
            // Without valid input and a table matching NumOfPoints plus two rows, nothing happens
            // and no dialog opens.
            if(!HasError && numOfPoints+2 == this.ResultItems.Count)
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog()
                {
                    Filter = Strings.FileFilter_CSV,
                    FileName = this.DefaultCSVFileName
                };

                bool? result = sfd.ShowDialog();
                if (result == true && result != null)
                {
                    // The table, including edited values, is copied into the singleton before
                    // saving, so the file holds what is shown.
                    UIParameters.TankResults = GetTankResults();
                    UIParameters.SaveTankResultsFile(sfd.FileName, (success, error) =>
                    {
                        if (!success)
                        {
                            string message = Strings.ErrorMsg_FailedToSaveFile + error;
                            if (FunctionContext != null && FunctionContext.UIFrame != null)
                            {
                                // Delegate.BeginInvoke runs the message box on a thread-pool
                                // thread, not on the dispatcher.
                                new Action(() => {
                                    FunctionContext.UIFrame.ShowMessageBox(message, Header, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }).BeginInvoke(null, null);
                            }
                        }
                    });
                }
            }
        }

        protected void OnImport()
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = Strings.FileFilter_CSV
            };
            bool? result = ofd.ShowDialog();
            if (result == true && result != null)
            {
                // On success UpdateData rebuilds the table, count and chart from UIParameters.
                this.UIParameters.LoadTankResultsFile(ofd.FileName, (success, error) =>
                {
                    if (success)
                    {
                        this.UpdateData();
                    }
                    else
                    {
                        // A colon separates the message from the error text only when there is
                        // some. Example: "bad header" gives the message, a colon, then "bad
                        // header"; an empty error leaves the message alone.
                        string message = Strings.ErrorMsg_FailedToLoadFile + (string.IsNullOrEmpty(error) ? "" : ":") + error;
                        if (FunctionContext != null && FunctionContext.UIFrame != null)
                        {
                            new Action(() =>
                            {
                                FunctionContext.UIFrame.ShowMessageBox(message, Header, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }).BeginInvoke(null, null);
                        }
                    }
                });
            }
        }

        private void ApplyDataToDevice(Action<bool> onApplied)
        {
            // If the user declines, the method returns without starting progress or calling
            // onApplied.
            MessageBoxResult result = this.FunctionContext.UIFrame.ShowMessageBox(Strings.Message_ConfirmToWriteDataToDevice, Strings.Caption_TankParameterSetting, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The cancel handler only returns true.
                var progress = this.FunctionContext.BeginProgress(Strings.Message_ApplyProgress, new CancelEventHandler(() => {
                    return true;
                }));
                try
                {
                    this.UIParameters.WriteToDevice(this.FunctionContext.UIDataAccessAgent, (success, error) =>
                    {
                        // Progress is ended in the completion callback, or in the catch if
                        // WriteToDevice throws; both paths then report the outcome, false in the
                        // catch.
                        this.FunctionContext.EndProgress(progress);
                        if (!success)
                        {
                            this.FunctionContext.UIFrame.ShowMessageBox(Strings.ErrorMsg_WriteDataToDeviceError, Strings.Caption_TankParameterSetting, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        if (onApplied != null)
                        {
                            onApplied(success);
                        }
                    });
                }
                catch(Exception)
                {
                    this.FunctionContext.EndProgress(progress);
                    this.FunctionContext.UIFrame.ShowMessageBox(Strings.ErrorMsg_WriteDataToDeviceError, Strings.Caption_TankParameterSetting, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    if (onApplied != null)
                    {
                        onApplied(false);
                    }
                }
            }
        }

        private void SavaDataToDataset(Action<bool> onApplied)
        {
            // Mirrors ApplyDataToDevice for offline mode: declining skips onApplied, and a thrown
            // exception ends progress and reports false.
            MessageBoxResult result = this.FunctionContext.UIFrame.ShowMessageBox(Strings.Message_ConfirmToSaveDataToDataset, Strings.Caption_TankParameterSetting, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                var progress = this.FunctionContext.BeginProgress(Strings.Message_SaveProgress, new CancelEventHandler(() =>
                {
                    return true;
                }));
                try
                {
                    this.UIParameters.SaveToDataset(this.FunctionContext.UIDataAccessAgent, (success, error) =>
                    {
                        this.FunctionContext.EndProgress(progress);
                        if (!success)
                        {
                            this.FunctionContext.UIFrame.ShowMessageBox(Strings.ErrorMsg_SavaDataToDatasetError, Strings.Caption_TankParameterSetting, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        if (onApplied != null)
                        {
                            onApplied(success);
                        }
                    });
                }
                catch (Exception)
                {
                    this.FunctionContext.EndProgress(progress);
                    this.FunctionContext.UIFrame.ShowMessageBox(Strings.ErrorMsg_SavaDataToDatasetError, Strings.Caption_TankParameterSetting, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    if (onApplied != null)
                    {
                        onApplied(false);
                    }
                }
            }
        }


        protected void OnApply()
        {
            // Requires more than the two fixed rows; the table and memo are copied into the
            // singleton before choosing the target.
            if (this.ResultItems != null && this.ResultItems.Count() > 2)
            {
                this.UIParameters.TankResults = GetTankResults();
                this.UIParameters.TankMemo = this.TankMemo;
                // Online mode writes to the device; any other start mode saves to the dataset.
                if (UIParameters.StartMode == StartModes.OnlineMode)
                {
                    ApplyDataToDevice((sucess) => { OnApplied(sucess); });
                }
                else
                {
                    SavaDataToDataset((sucess) => { OnApplied(sucess); });
                }
            }
        }

        /// <summary>
        /// Hook called with the outcome of a confirmed write or save; it is not called if the user
        /// declines.
        /// </summary>
        public virtual void OnApplied(bool result)
        {
           
        }
    }
}
