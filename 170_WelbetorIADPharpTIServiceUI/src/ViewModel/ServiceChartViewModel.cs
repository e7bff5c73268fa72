/*
 * Turns a ServiceOutput into the bindable data for an error-record chart: one RecordInfo per
 * record line of the chart format, one entry for the current alarms, three status values and the
 * header strings. Update stores the output and rebuilds everything. CreateChartViewModel first
 * fills the alarms and interval span of each record. CalclateChart then turns the spans into
 * widths, and InitData derives the remaining widths from the previous record, so the two must run
 * in that order. New collections are built in locals and only moved into the fields at the end,
 * after which one change notice is raised for each.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Imaging;

using Welbetor.IA.WPF.Toolkit.MVVM;


using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.DPharpTI.Service.UI.Model;
using System.Windows.Documents;

using RES = Welbetor.IA.DPharpTI.Service.Resources.Resources;


namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// Error Record Chart View Model
    /// </summary>
    public class ServiceChartViewModel : ObservableObject
    {
        /// <summary>
        /// Total width shared equally by all records; with 4 records each AverageRecordWidth is 460
        /// / 4 = 115.
        /// </summary>
        private float ChartWidth = 460f;

        /// <summary>
        /// Total width shared by the records in proportion to their decoded time spans; see
        /// CalclateChart.
        /// </summary>
        private float RecordSumWidth = 250f;

        /// <summary>
        /// Set only by SetPrintMode; nothing in this class sets it back to false.
        /// </summary>
        private bool isInPrintMode = false;
        /// <summary>
        /// These two flags are only stored and notified here; CaptureChartImage on the result page
        /// sets both to true on the chart it prints.
        /// </summary>
        private bool isRecordInfosAuto = true;
        private bool isConnectionHostAuto = false;
        private ObservableCollection<ErrorRecordStatus> recordStatusList;
        private CurrentRecordInfo currentRecord;
        private string runTime;
        private string errorRecCount;
        private string runTimeLatest;
        private ObservableCollection<RecordInfo> recordInfoList;
        private float lastRecordWidth;

        /// <summary>
        /// Read-only for bindings; it changes through SetPrintMode, which raises the notice itself.
        /// </summary>
        public bool IsInPrintMode
        {
            get
            {
                return isInPrintMode;
            }
        }

        public bool IsConnectionHostAuto
        {
            get
            {
                return this.isConnectionHostAuto;
            }
            set
            {
                this.isConnectionHostAuto = value;
                RaisePropertyChanged("IsConnectionHostAuto");
            }
        }

        public bool IsRecordInfosAuto
        {
            get
            {
                return this.isRecordInfosAuto;
            }
            set
            {
                this.isRecordInfosAuto = value;
                RaisePropertyChanged("IsRecordInfosAuto");
            }
        }

        public ObservableCollection<ErrorRecordStatus> RecordStatusList
        {
            get { return this.recordStatusList; }
            set { this.recordStatusList = value; RaisePropertyChanged("RecordStatusList"); }
        }

        public CurrentRecordInfo CurrentRecord
        {
            get { return this.currentRecord; }
            set { this.currentRecord = value; RaisePropertyChanged("CurrentRecord"); }
        }

        public string RunTime
        {
            get { return this.runTime; }
            set { this.runTime = value; RaisePropertyChanged("RunTime"); }
        }

        public string ErrorRecCount
        {
            get { return this.errorRecCount; }
            set { this.errorRecCount = value; RaisePropertyChanged("ErrorRecCount"); }
        }

        public string RunTimeLatest
        {
            get { return this.runTimeLatest; }
            set { this.runTimeLatest = value; RaisePropertyChanged("RunTimeLatest"); }
        }

        public ObservableCollection<RecordInfo> RecordInfoList
        {
            get { return this.recordInfoList; }
            set { this.recordInfoList = value; RaisePropertyChanged("RecordInfoList"); }
        }

        public float LastRecordWidth
        {
            get { return this.lastRecordWidth; }
            set { this.lastRecordWidth = value; RaisePropertyChanged("LastRecordWidth"); }
        }

        /// <summary>
        /// ServiceOutput
        /// </summary>
        public ServiceOutput ServiceOutput { get; private set; }

        /// <summary>
        /// Each call discards the previous collections and builds new ones from the given output.
        /// </summary>
        public void Update(ServiceOutput serviceOutput)
        {
            this.ServiceOutput = serviceOutput;
            this.CreateChartViewModel();
        }

        /// <summary>
        /// Reads ServiceOutput without a null check, so it must be called through Update or after
        /// Update has run.
        /// </summary>
        public void CreateChartViewModel()
        {
            ObservableCollection<RecordInfo> recordInfoList = new ObservableCollection<RecordInfo>();
            ObservableCollection<ErrorRecordStatus> recordStatusList = new ObservableCollection<ErrorRecordStatus>();
            CurrentRecordInfo currentRecord = new CurrentRecordInfo();

            // The current entry holds the device's current alarms rather than a stored record, so
            // it gets its own list and a fixed name.
            currentRecord.RecordLists = new ObservableCollection<AlarmMessage>();
            currentRecord.DisplayRecordName = "Current Error";


            foreach (ErrorRecordItemLine item in ServiceOutput.Variables.ChartViewFormat.Records)
            {
                RecordInfo RecordInfo = new RecordInfo();

                RecordInfo.DisplayRecordName = item.Label;
                // DisplayRecordIndex is one-based: the line with RecordIndex 0 shows as 1, and
                // CalclateChart uses that value to pick the first-record decoder.
                RecordInfo.DisplayRecordIndex = item.RecordIndex + 1;
                // The interval is set first because CalclateChart later reads TiemSpan. Both
                // helpers index DisplayErrorRecords.Errors by RecordIndex, so the RecordIndex of
                // each record line must be valid there.
                CreateIntervalInfo(RecordInfo, item);
                CreateRecordAlarms(RecordInfo, item);

                recordInfoList.Add(RecordInfo);
            }

            // Current alarms are added as given. Unlike stored records, an empty list gets no "No
            // Error" placeholder.
            foreach (AlarmMessage errorAlarm in ServiceOutput.GetCurrentAlarms())
            {
                currentRecord.RecordLists.Add(errorAlarm);
            }

            // CalclateChart must come first: InitData subtracts each record's RecordWidth and
            // AverageRecordWidth, which CalclateChart sets.
            this.CalclateChart(recordInfoList);
            this.InitData(recordInfoList);
            // All records share the same AverageRecordWidth, so the first one stands for them all;
            // with no records the current entry takes the whole 460.
            currentRecord.AverageRecordWidth = recordInfoList.Count > 0 ? recordInfoList[0].AverageRecordWidth : ChartWidth;

            // Fixed legend entries in display order, independent of the output.
            recordStatusList.Add(ErrorRecordStatus.Normal);
            recordStatusList.Add(ErrorRecordStatus.Warning);
            recordStatusList.Add(ErrorRecordStatus.Error);

            // Each header line is a resource title, a separator, and the formatted value of the
            // parameter that the chart format's text line points to by ValueIndex.
            this.RunTime = RES.Error_Record_Time_Title + " ： " + ServiceOutput.GetParameterOutput(ServiceOutput.Variables.ChartViewFormat.RunTimeTextLine.ValueIndex);
            this.RunTimeLatest = RES.Error_Record_Time_Latest + " ： " + ServiceOutput.GetParameterOutput(ServiceOutput.Variables.ChartViewFormat.RunTimeErrorlatestTextLine.ValueIndex);

            // Five or more stored error records show the note: 5 gives the text and 4 gives an
            // empty string.
            int errorRecordCount = ServiceOutput.DisplayErrorRecords.ErrorRecordCount;
            try
            {
                if (errorRecordCount >= 5)
                {
                    this.ErrorRecCount = "More records in the past";
                }
                else
                {
                    this.ErrorRecCount = String.Empty;
                }
            }
            catch
            {
            }

            // Width of the last record, or 0 when the chart format lists no records.
            this.LastRecordWidth = recordInfoList.Count > 0 ? recordInfoList[recordInfoList.Count - 1].RecordWidth : 0;

            // The fields are set directly so that all three new objects are in place before any of
            // the three notices below is raised.
            this.recordInfoList = recordInfoList;
            this.recordStatusList = recordStatusList;
            this.currentRecord = currentRecord;

            RaisePropertyChanged("RecordInfoList");
            RaisePropertyChanged("RecordStatusList");
            RaisePropertyChanged("CurrentRecord");

        }

        /// <summary>
        /// Stores the record's interval in TiemSpan. The first record (RecordIndex 0) has no stored
        /// interval, so it uses the time from the last error to the current run time, cut to whole
        /// seconds by the int cast: 90.7 seconds becomes 90. Later records take the span of their
        /// stored IntervalTime.
        /// </summary>
        private void CreateIntervalInfo(RecordInfo RecordInfo, ErrorRecordItemLine intervalTextLine)
        {

            if (intervalTextLine.RecordIndex == 0)
            {
                TimeSpan timeSpan = ServiceOutput.DisplayErrorRecords.RunTime - ServiceOutput.DisplayErrorRecords.RunTimeLastError;
                RecordInfo.TiemSpan = (int)timeSpan.TotalSeconds;
            }
            else
            {
                RecordInfo.TiemSpan = ServiceOutput.DisplayErrorRecords.Errors[intervalTextLine.RecordIndex].IntervalTime.GetTimeSpan();
            }
        }

        /// <summary>
        /// Gives each record a fresh collection of its alarms. A record whose alarm list is null or
        /// empty gets one placeholder message with RecordState "Normal" and AlarmNo "No Error", so
        /// every record shows at least one row.
        /// </summary>
        private void CreateRecordAlarms(RecordInfo RecordInfo, ErrorRecordItemLine errorRecordTextLine)
        {
            List<AlarmMessage> alarms = ServiceOutput.DisplayErrorRecords.Errors[errorRecordTextLine.RecordIndex].GetOutputAlarms();
            ObservableCollection<AlarmMessage> alarmsLines = new ObservableCollection<AlarmMessage>();
            if (alarms != null && alarms.Count > 0)
            {
                foreach (AlarmMessage item in alarms)
                {
                    alarmsLines.Add(item);
                }
            }

            if (alarmsLines != null && alarmsLines.Count > 0)
            {
                RecordInfo.RecordLists = alarmsLines;
            }
            else
            {
                var normalRecordList = new ObservableCollection<AlarmMessage>();
                {
                    AlarmMessage messag = new AlarmMessage();
                    messag.RecordState = "Normal";
                    messag.AlarmNo     = "No Error";
                    normalRecordList.Add(messag);
                }
                RecordInfo.RecordLists = normalRecordList;
            }
        }

        /// <summary>
        /// Sets the width left at each record. The first record starts at the full 250 and 460.
        /// Each later record starts at the previous record's start minus that record's own width.
        /// With four records and RecordWidth 25, 75, 150, 0, RecordWidthEx becomes 250, 225, 150, 0
        /// and AverageRecordWidthEx becomes 460, 345, 230, 115. An empty list sets nothing.
        /// </summary>
        private void InitData(ObservableCollection<RecordInfo> RecordInfoList)
        {
            RecordInfo RecordInfoTemp = null;
            foreach (RecordInfo item in RecordInfoList)
            {
                if (RecordInfoTemp == null)
                {
                    item.RecordWidthEx = this.RecordSumWidth;
                    item.AverageRecordWidthEx = this.ChartWidth;
                }
                else
                {
                    item.RecordWidthEx = RecordInfoTemp.RecordWidthEx - RecordInfoTemp.RecordWidth;
                    item.AverageRecordWidthEx = RecordInfoTemp.AverageRecordWidthEx - RecordInfoTemp.AverageRecordWidth;
                }

                RecordInfoTemp = item;
            }
        }

        /// <summary>
        /// Decodes each record's TiemSpan into display text and a numeric span, summing the spans.
        /// It then gives every record an equal share of ChartWidth and a share of RecordSumWidth in
        /// proportion to its span.
        /// </summary>
        private void CalclateChart(ObservableCollection<RecordInfo> RecordInfoList)
        {
            float sum = 0;
            foreach (RecordInfo item in RecordInfoList)
            {
                // DisplayRecordIndex 1 is the record with RecordIndex 0. Its span came from the
                // run times in CreateIntervalInfo and uses its own decoder, and it is never marked
                // as turned off.
                if (item.DisplayRecordIndex == 1)
                {
                    long timSpan;
                    item.TiemDuration = ServiceParameterConverter.DecodeChartViewInterval1Time(item.TiemSpan, out timSpan);
                    item.TiemRealitySpan = timSpan;
                    sum += item.TiemRealitySpan;
                    item.IsTurnOff = false;
                }
                else
                {
                    bool isIntervalZero;
                    long timSpan;
                    // For the other records the decoder also reports a zero interval, which is
                    // kept as IsTurnOff.
                    item.TiemDuration = ServiceParameterConverter.DecodeChartViewIntervalTime(item.TiemSpan, out isIntervalZero, out timSpan);
                    item.TiemRealitySpan = timSpan;
                    sum += item.TiemRealitySpan;
                    item.IsTurnOff = isIntervalZero;
                }
            }

            foreach (var item in RecordInfoList)
            {
                // With an empty list this loop does not run, so no division by a zero count
                // happens.
                item.AverageRecordWidth = this.ChartWidth / RecordInfoList.Count;
                if (sum != 0)
                {
                    // sum is a float, so this is float division: spans 10, 30, 60, 0 sum to 100
                    // and give widths 25, 75, 150, 0 out of 250.
                    item.RecordWidth = item.TiemRealitySpan / sum * this.RecordSumWidth;
                }
                else
                {
                    // When all spans are zero, every record gets width 0 instead of a division by
                    // zero.
                    item.RecordWidth = 0;
                }
            }
        }

        /// <summary>
        /// Switches the chart to print layout for bindings; used for the off-screen chart captured
        /// for the report.
        /// </summary>
        public void SetPrintMode()
        {
            this.isInPrintMode = true;
            RaisePropertyChanged("IsInPrintMode");
        }
    }
    // RecordInfo
    public class RecordInfo : ObservableObject
    {
        /// <summary>
        /// Per-record chart values. Every property setter raises a change notice with the
        /// property's name, and CurrentRecordInfo reuses the same shape for the current-alarms
        /// entry.
        /// </summary>
        private bool isTurnOff;
        private int displayRecordIndex;
        private float recordWidth;
        public ErrorRecordStatus recordStatus;
        public float averageRecordWidth;
        private float recordWidthEx;
        public float averageRecordWidthEx;
        public string displayRecordName;
        private ObservableCollection<AlarmMessage> recordLists;
        /// <summary>
        /// TiemDuration is the decoded display text, TiemSpan the raw interval of the record, and
        /// TiemRealitySpan the decoded span that CalclateChart sums to get the widths.
        /// </summary>
        public string tiemDuration;
        public int tiemSpan;
        public long tiemRealitySpan;
        public bool IsTurnOff
        {
            get { return this.isTurnOff; }
            set
            {
                this.isTurnOff = value;
                RaisePropertyChanged("IsTurnOff");
            }
        }

        public int DisplayRecordIndex
        {
            get { return this.displayRecordIndex; }
            set
            {
                this.displayRecordIndex = value;
                RaisePropertyChanged("DisplayRecordIndex");
            }
        }

        /// <summary>
        /// Share of the 250 proportional width; it is 0 when all spans are zero.
        /// </summary>
        public float RecordWidth
        {
            get { return this.recordWidth; }
            set
            {
                this.recordWidth = value;
                RaisePropertyChanged("RecordWidth");
            }
        }

        public ErrorRecordStatus RecordStatus
        {
            get { return this.recordStatus; }
            set
            {
                this.recordStatus = value;
                RaisePropertyChanged("RecordStatus");
            }
        }

        public float AverageRecordWidth
        {
            get { return this.averageRecordWidth; }
            set
            {
                this.averageRecordWidth = value;
                RaisePropertyChanged("AverageRecordWidth");
            }
        }

        /// <summary>
        /// Width remaining from this record onward, set by InitData after RecordWidth is known.
        /// </summary>
        public float RecordWidthEx
        {
            get { return this.recordWidthEx; }
            set
            {
                this.recordWidthEx = value;
                RaisePropertyChanged("RecordWidthEx");
            }
        }

        public float AverageRecordWidthEx
        {
            get { return this.averageRecordWidthEx; }
            set
            {
                this.averageRecordWidthEx = value;
                RaisePropertyChanged("AverageRecordWidthEx");
            }
        }

        public string DisplayRecordName
        {
            get { return this.displayRecordName; }
            set
            {
                this.displayRecordName = value;
                RaisePropertyChanged("DisplayRecordName");
            }
        }

        public ObservableCollection<AlarmMessage> RecordLists
        {
            get { return this.recordLists; }
            set
            {
                this.recordLists = value;
                RaisePropertyChanged("RecordLists");
            }
        }

        public string TiemDuration
        {
            get { return this.tiemDuration; }
            set
            {
                this.tiemDuration = value;
                RaisePropertyChanged("TiemDuration");
            }
        }

        public int TiemSpan
        {
            get { return this.tiemSpan; }
            set
            {
                this.tiemSpan = value;
                RaisePropertyChanged("TiemSpan");
            }
        }

        public long TiemRealitySpan
        {
            get { return this.tiemRealitySpan; }
            set
            {
                this.tiemRealitySpan = value;
                RaisePropertyChanged("TiemRealitySpan");
            }
        }

        public bool IsRecordExist
        {
            get
            {
                return TiemRealitySpan == 0;
            }
        }
    }
    // CurrentRecordInfo
    public class CurrentRecordInfo : RecordInfo
    {
    }
}
