/*
 * Shows the prognosis start date, stop date, result text and estimate time as labelled display
 * items. PrognosisSensordataSource supplies the estimate time and a numeric result, which is
 * mapped to localized text. PrognosisloggingSensordataSource supplies the start and stop times.
 * Each source setter moves the DataUpdatedEvent subscription to the new instance, and Dispose
 * detaches both. DataUpdater returns null, so the two sources are reached through their own
 * updater properties instead.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Resources;


namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{    
    public class SensorPrognosisSensorDataViewModel : ComponentViewModelBase
    {
        /// <summary>
        /// Format "d" is the .NET standard short-date pattern, so only the date part of the start
        /// and stop times is shown.
        /// </summary>
        private DisplayValueItem<DateTime> prognosisStartTime = new DisplayValueItem<DateTime>()
        {
            Label = Resources.Resources.Label_Prognosis_Start_Time,

            Format = "d"
        };

        private DisplayValueItem<DateTime> prognosisStopTime = new DisplayValueItem<DateTime>()
        {
            Label = Resources.Resources.Label_Prognosis_Stop_Time,

            Format = "d"
        };

        private DisplayValueItem<string> prognosisResult = new DisplayValueItem<string>()
        {
            Label = Resources.Resources.Label_Prognosis_Result,
        };

        /// <summary>
        /// No Format is set, so the estimate time keeps the item's default formatting.
        /// </summary>
        private DisplayValueItem<UInt32> prognosisEstimateTime = new DisplayValueItem<UInt32>()
        {
            Label = Resources.Resources.Label_Prognosis_Estimate_Time,
        };
         

        #region Datasource

        private PrognosisSensorData prognosisSensordataSource;

        public PrognosisSensorData PrognosisSensordataSource
        {
            get { return prognosisSensordataSource; }
            // Unsubscribes the previous source before storing the new one, so only the current
            // instance drives updates.
            set
            {
                if (prognosisSensordataSource != null)
                {
                    prognosisSensordataSource.DataUpdatedEvent -= prognosisSensordataSource_DataUpdatedEvent;
                }

                prognosisSensordataSource = value;

                if (prognosisSensordataSource != null)
                {
                    prognosisSensordataSource.DataUpdatedEvent += prognosisSensordataSource_DataUpdatedEvent;
                }
            }
        }

        /// <summary>
        /// This source updates only the estimate time and result; the start and stop dates come
        /// from the logging source handler.
        /// </summary>
        void prognosisSensordataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.PrognosisSensordataSource != null)
            {
                PrognosisEstimateTime.Value = this.PrognosisSensordataSource.PrognosisEstimateTime;
                PrognosisResult.Value = GetPrognosisResultDisplayValue(this.PrognosisSensordataSource.PrognosisResult);
            }
        }

        public IDataUpdater PrognosisSensorDataUpdater
        {
            get
            {
                return this.PrognosisSensordataSource;
            }
        }

        private PrognosisLoggingSensorData prognosisloggingSensordataSource;

        public PrognosisLoggingSensorData PrognosisloggingSensordataSource
        {
            get { return prognosisloggingSensordataSource; }
            set
            {
                if (prognosisloggingSensordataSource != null)
                {
                    prognosisloggingSensordataSource.DataUpdatedEvent -= prognosisloggingSensordataSource_DataUpdatedEvent;
                }

                prognosisloggingSensordataSource = value;

                if (prognosisloggingSensordataSource != null)
                {
                    prognosisloggingSensordataSource.DataUpdatedEvent += prognosisloggingSensordataSource_DataUpdatedEvent;
                }
            }
        }

        /// <summary>
        /// Updates only the start and stop dates, taken from the current logging source.
        /// </summary>
        void prognosisloggingSensordataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.PrognosisloggingSensordataSource != null)
            {   
                PrognosisStartTime.Value = this.PrognosisloggingSensordataSource.PrognosisStartTime;
                PrognosisStopTime.Value = this.PrognosisloggingSensordataSource.PrognosisStopTime;
            }
        }
        public IDataUpdater PrognosisloggingSensorDataUpdater
        {
            get
            {
                return this.PrognosisloggingSensordataSource;
            }
        }

        /// <summary>
        /// Reads both sources without null checks, so both must be assigned first or a
        /// NullReferenceException is thrown.
        /// </summary>
        private void UpdateSensorData()
        {
            this.PrognosisStartTime.Value = this.PrognosisloggingSensordataSource.PrognosisStartTime;
            this.PrognosisStopTime.Value = this.PrognosisloggingSensordataSource.PrognosisStopTime;
            this.PrognosisEstimateTime.Value = this.PrognosisSensordataSource.PrognosisEstimateTime;

            this.PrognosisResult.Value = GetPrognosisResultDisplayValue(this.PrognosisSensordataSource.PrognosisResult);
        }

        

        /// <summary>
        /// Sets the shown text to empty instead of resetting Value, leaving the result and estimate
        /// items untouched.
        /// </summary>
        public void ClearStartStopDate()
        {
            this.PrognosisStartTime.DislpayValue = string.Empty;
            this.PrognosisStopTime.DislpayValue = string.Empty;
        }

        /// <summary>
        /// Like ClearStartStopDate, but also blanks the result and estimate time text.
        /// </summary>
        public void ClearSensorDatas()
        {
            this.PrognosisStartTime.DislpayValue = string.Empty;
            this.PrognosisStopTime.DislpayValue = string.Empty;
            this.PrognosisResult.DislpayValue = string.Empty;
            this.PrognosisEstimateTime.DislpayValue = string.Empty;
        }


        #endregion Datasource

        /// <summary>
        /// Prognosis Start Time
        /// </summary>
        public DisplayValueItem<DateTime> PrognosisStartTime
        {
            get { return this.prognosisStartTime; }
        }

        /// <summary>
        /// Prognosis Stop Time
        /// </summary>
        public DisplayValueItem<DateTime> PrognosisStopTime
        {
            get { return this.prognosisStopTime; }
        }
                /// <summary>
        /// Prognosis Result
        /// </summary>
        public DisplayValueItem<string> PrognosisResult
        {
            get { return this.prognosisResult; }
        }

        /// <summary>
        /// Prognosis Estimate Time
        /// </summary>
        public DisplayValueItem<UInt32> PrognosisEstimateTime
        {
            get { return this.prognosisEstimateTime; }
        }

        /// <summary>
        /// 显示的条目.
        /// </summary>
        private List<IDisplayValueItem> items;

        /// <summary>
        /// 显示的条目.
        /// </summary>
        public List<IDisplayValueItem> Items
        {
            // Built on first access and then returned unchanged. It holds the same item objects
            // the handlers update, so value changes appear without rebuilding the list. The order
            // is fixed: start, stop, result, estimate.
            get
            {
                if (null == items)
                {
                    items = new List<IDisplayValueItem>() 
                    {
                        this.PrognosisStartTime,
                        this.PrognosisStopTime,
                        this.PrognosisResult,
                        this.PrognosisEstimateTime
                        
                    };
                }

                return items;
            }
        }

        /// <summary>
        /// Maps 1 to Pass and 2 to Failure. Both 0 and any value above 2 give Unknown, so for
        /// example 7 shows Unknown.
        /// </summary>
        private string GetPrognosisResultDisplayValue(UInt32 result)
        {
            string displayString = string.Empty;

            if (result == 0)
            {
               displayString = Resources.Resources.PrognosisResultType_Unknown;
            }
            else if (result == 1)
            {
                displayString = Resources.Resources.PrognosisResultType_Pass;
            }
            else if (result == 2)
            {
                displayString = Resources.Resources.PrognosisResultType_Failure;
            }
            else
            {
                displayString = Resources.Resources.PrognosisResultType_Unknown;
            }

            return displayString;
        }

        #region IDisposable Support

        /// <summary>
        /// Detaches both handlers; the source references are kept.
        /// </summary>
        public override void Dispose()
        {
            if (this.prognosisSensordataSource != null)
            {
                this.prognosisSensordataSource.DataUpdatedEvent -= prognosisSensordataSource_DataUpdatedEvent;
            }

            if (this.prognosisloggingSensordataSource != null)
            {
                this.prognosisloggingSensordataSource.DataUpdatedEvent -= prognosisloggingSensordataSource_DataUpdatedEvent;
            }
        }
        #endregion IDisposable Support

        /// <summary>
        /// Returns null; the two sources are exposed through PrognosisSensorDataUpdater and
        /// PrognosisloggingSensorDataUpdater.
        /// </summary>
        public override IDataUpdater DataUpdater
        {
            get { return null; }
        }
    }
}
