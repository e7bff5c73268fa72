/*
 * Turns the raw sample lists from two sensor data sources into chart point lists for the view.
 * Setting LoggingDataSource or PrognosisDataSource moves the DataUpdatedEvent subscription from
 * the old instance to the new one. When a source fires, its coefficient and sample list go to
 * CreateLoggingDataPoints or CreatePrognosisDataPoints. Those methods build the points on the
 * calling thread and assign the finished list inside a delegate handed to
 * Context.UIThreadBeginInvoke. The Refresh methods raise change notifications again without
 * rebuilding any data, and Dispose detaches both handlers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class SensorPrognosisDataViewModel : ComponentViewModelBase
    {
        #region Datasource

        /// <summary>
        /// Current logging source; only the instance held here has this view model's handler
        /// attached.
        /// </summary>
        private SensorLoggingData loggingDataSource;

        public SensorLoggingData LoggingDataSource
        {
            get { return loggingDataSource; }
            // The old source is unsubscribed before the swap, so a replaced source no longer
            // triggers rebuilds. Assigning the same instance again leaves exactly one
            // subscription.
            set
            {
                if (loggingDataSource != null)
                {
                    loggingDataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
                }

                loggingDataSource = value;

                if (loggingDataSource != null)
                {
                    loggingDataSource.DataUpdatedEvent += dataSource_DataUpdatedEvent;
                }
            }
        }

        /// <summary>
        /// Reads the coefficient and samples from the current property rather than from sender, so
        /// a rebuild always uses whichever source is attached now.
        /// </summary>
        void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.LoggingDataSource != null)
            {
                this.CreateLoggingDataPoints(this.LoggingDataSource.LoggingDataCoef, this.LoggingDataSource.LoggindDatas);
            }
        }

        /// <summary>
        /// The base-class updater is the logging source; the prognosis source is exposed separately
        /// through PrognosisDataUpdater.
        /// </summary>
        public override Model.IDataUpdater DataUpdater
        {
            get
            {
                return this.LoggingDataSource;
            }
        }

        private SensorPrognosisData prognosisDataSource;

        public SensorPrognosisData PrognosisDataSource
        {
            get { return prognosisDataSource; }
            set
            {
                if (prognosisDataSource != null)
                {
                    prognosisDataSource.DataUpdatedEvent -= PrognosisDataSource_DataUpdatedEvent;
                }

                prognosisDataSource = value;

                if (prognosisDataSource != null)
                {
                    prognosisDataSource.DataUpdatedEvent += PrognosisDataSource_DataUpdatedEvent;
                }
            }
        }

        void PrognosisDataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.PrognosisDataSource != null)
            {
                this.CreatePrognosisDataPoints(this.PrognosisDataSource.PrognosisDataCoef, this.PrognosisDataSource.PrognosisDatas);
            }
        }

        public IDataUpdater PrognosisDataUpdater
        {
            get
            {
                return this.PrognosisDataSource;
            }
        }

        #endregion Datasource


        /// <summary>
        /// Only a list of exactly 160 samples produces points; any other length or null publishes
        /// an empty list, which clears the chart. Index 0 is taken at x 0, then indices 15, 31, …,
        /// 159 at x 16, 32, …, 160, giving 11 points. Each y is the raw value times the
        /// coefficient, so raw 200 with coefficient 0.5 gives 100.
        /// </summary>
        public void CreateLoggingDataPoints(float loggingDataCoef, List<uint> loggingDataList)
        {
            List<KeyValuePair<int, float>> loggingdatas = new List<KeyValuePair<int, float>>();           

            if (loggingDataList != null && loggingDataList.Count == 160)
            {
                // Any exception is swallowed; points added before the failure stay in the list and
                // are still published.
                try
                {
                    float value = (float)loggingDataList[0] * loggingDataCoef;
                    loggingdatas.Add(new KeyValuePair<int, float>(0, value));

                    for (Int32 i = 15; i < 160; i += 16)
                    {
                        value = (float)loggingDataList[i] * loggingDataCoef;

                        loggingdatas.Add(new KeyValuePair<int, float>(i + 1, value));
                    }
                }
                catch
                {
                }
            }

            // Without a Context the list is built but never assigned, so the chart keeps its
            // previous points.
            if (this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(
                    new Action(
                        () =>
                        {
                            this.LoggingDataPoints = loggingdatas;                            
                        }
                        )
                    );                
            }
        }

        /// <summary>
        /// Re-raises notifications for the logging and prognosis lists on the UI thread, so
        /// bindings re-read the current lists without recomputing them.
        /// </summary>
        public void RefreshLoggingData()
        {
            if (this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(
                    new Action(
                        () =>
                        {
                            RaisePropertyChanged("LoggingDataPoints");
                            RaisePropertyChanged("PrognosisDataPoints");
                        }
                        )
                    );
            }
        }

        /// <summary>
        /// Uses the same 160-sample rule and every sixteenth sample as the logging points, but
        /// skips index 0 and shifts x by 160. Indices 15 to 159 become x 176 to 320, so the 10
        /// prognosis points continue to the right of the logging range.
        /// </summary>
        public void CreatePrognosisDataPoints(float prognosisDataCoef, List<uint> prognosisDataList)
        {
            List<KeyValuePair<int, float>> prognosisdatas = new List<KeyValuePair<int, float>>();
            try
            {
                if (prognosisDataList != null)
                {
                    if (prognosisDataList.Count == 160)
                    {
                        for (Int32 i = 15; i < 160; i += 16)
                        {
                            float value = (float)prognosisDataList[i] * prognosisDataCoef;
                            prognosisdatas.Add(new KeyValuePair<int, float>(i + 160 + 1, value));
                        }
                    }
                }
            }
            catch
            {
            }

            if (this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(
                    new Action(
                        () =>
                        {
                            this.PrognosisDataPoints = prognosisdatas;
                        }
                    )
                );
            }
        }
        #region IDisposable Support


        /// <summary>
        /// Only detaches the event handlers; the source references themselves are kept.
        /// </summary>
        public override void Dispose()
        {
            if(this.loggingDataSource != null)
            {
                loggingDataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }

            if (this.prognosisDataSource != null)
            {
                prognosisDataSource.DataUpdatedEvent -= PrognosisDataSource_DataUpdatedEvent;
            }
        }
        #endregion IDisposable Support



        #region Properties

        /// <summary>
        /// Each rebuild replaces the whole list rather than editing it, so a binding sees the new
        /// data through the property notification.
        /// </summary>
        private List<KeyValuePair<int, float>> loggingDataPoints;
        public List<KeyValuePair<int, float>> LoggingDataPoints
        {
            get
            {
                return loggingDataPoints;
            }
            set
            {
                loggingDataPoints = value;
                this.AsyncRaisePropertyChanged("LoggingDataPoints");
            }
        }

        private List<KeyValuePair<int, float>> prognosisDataPoints;
        public List<KeyValuePair<int, float>> PrognosisDataPoints
        {
            get
            {
                return prognosisDataPoints;
            }
            set
            {
                prognosisDataPoints = value;
                AsyncRaisePropertyChanged("PrognosisDataPoints");
            }
        }


        /// <summary>
        /// Within this class these two lists are only assigned by ClearSensorPrognosisDatas, which
        /// sets them to empty.
        /// </summary>
        private List<KeyValuePair<int, float>> prognosisLevelPoints;
        public List<KeyValuePair<int, float>> PrognosisLevelPoints
        {
            get
            {
                return prognosisLevelPoints;
            }
            set
            {
                prognosisLevelPoints = value;
                AsyncRaisePropertyChanged("PrognosisLevelPoints");
            }
        }

        private List<KeyValuePair<uint, float>> prognosisAlarmTimePoints;
        public List<KeyValuePair<uint, float>> PrognosisAlarmTimePoints
        {
            get
            {
                return prognosisAlarmTimePoints;
            }
            set
            {
                prognosisAlarmTimePoints = value;
                AsyncRaisePropertyChanged("PrognosisAlarmTimePoints");
            }
        }

        /// <summary>
        /// Starts as NOT_Selected until a caller assigns another type.
        /// </summary>
        private PrognosisSelectTypes prognosisDataSelectedType = PrognosisSelectTypes.NOT_Selected;
        public PrognosisSelectTypes PrognosisDataSelectedType
        {
            get
            {
                return prognosisDataSelectedType;
            }
            set
            {
                prognosisDataSelectedType = value;
                AsyncRaisePropertyChanged("PrognosisDataSelectedType");         
            }
        }

        /// <summary>
        /// Assigns empty lists directly on the calling thread, not through Context, and each setter
        /// raises its own asynchronous notification.
        /// </summary>
        public void ClearSensorPrognosisDatas()
        {
            LoggingDataPoints = new List<KeyValuePair<int, float>>();            
            PrognosisDataPoints = new List<KeyValuePair<int, float>>();           
            PrognosisLevelPoints = new List<KeyValuePair<int, float>>();            
            PrognosisAlarmTimePoints = new List<KeyValuePair<uint, float>>();
        }

        /// <summary>
        /// Like RefreshLoggingData, but also covers the level and alarm-time lists.
        /// </summary>
        public void RefreshGraphData()
        {
            if (this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(
                    new Action(
                        () =>
                        {
                            RaisePropertyChanged("LoggingDataPoints");
                            RaisePropertyChanged("PrognosisDataPoints");
                            RaisePropertyChanged("PrognosisLevelPoints");
                            RaisePropertyChanged("PrognosisAlarmTimePoints");
                        }
                        )
                    );
            }
        }

        #endregion


    }

}
