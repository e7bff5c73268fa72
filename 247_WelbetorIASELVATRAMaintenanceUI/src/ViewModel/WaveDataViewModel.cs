/*
 * Turns the two 160-sample waveforms from MonitorWaveData into chart series and labels the x-axis
 * with time. Each data update converts TP2Wave and PWave into 1-based index/value pairs. The
 * series, axis bounds and sampling frequency are then replaced on the UI thread. The view model is
 * its own axis label converter: Convert maps an integer index to 1000 × index / sampling
 * frequency. Two commands turn point markers on and off, and only one of them is enabled at a
 * time.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class WaveDataViewModel : ComponentViewModelBase, Welbetor.IA.SELVATRA.Maintenance.UI.Controls.IAxisLabelConverter
    {
        #region Properties

        #region Maximum & Minimum
        /// <summary>
        /// The nullable axis bounds start at 0 and are reset by each data update.
        /// </summary>
        private double? maximum = 0;

        public double? Maximum
        {
            get { return this.maximum; }
            set
            {
                this.maximum = value;
                RaisePropertyChanged("Maximum");
            }
        }

        private double? minimum = 0;
        public double? Minimum
        {
            get { return this.minimum; }
            set
            {
                this.minimum = value;
                RaisePropertyChanged("Minimum");
            }
        }
        #endregion

        #region DataSource
        private MonitorWaveData dataSource;

        /// <summary>
        /// The setter moves the update subscription to the new source; null leaves none.
        /// </summary>
        public MonitorWaveData DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.DataUpdatedEvent += dataSource_DataUpdatedEvent;
                }
            }
        }

        void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            if (this.DataSource != null)
            {
                // The frequency and both waves are read from the source at the moment of the
                // event.
                this.CreateDataPoints(this.DataSource.LatchSamplingFrequency, this.DataSource.TP2Wave, this.DataSource.PWave);
            }
        }
        #endregion

        public override IDataUpdater DataUpdater
        {
            get { return this.DataSource; }
        }

        /// <summary>
        /// Only a list with exactly 160 entries is converted. Null or any other count leaves that
        /// series empty. Keys run from 1 to 160, so tp2Wave[0] = 37 becomes (1, 37.0), and the uint
        /// samples are widened to double.
        /// </summary>
        void CreateDataPoints(float samplingFrequency, List<int> tp2Wave, List<UInt32> pWave)
        {
            List<KeyValuePair<int, double>> tp2 = new List<KeyValuePair<int, double>>();
            List<KeyValuePair<int, double>> p = new List<KeyValuePair<int, double>>();
            if ((tp2Wave != null) && (tp2Wave.Count == 160))
            {
                for (int i = 0; i < 160; i++)
                {
                    tp2.Add(new KeyValuePair<int, double>(i + 1, tp2Wave[i]));
                }
            }
            if ((pWave != null) && (pWave.Count == 160))
            {
                for (int i = 0; i < 160; i++)
                {
                    p.Add(new KeyValuePair<int, double>(i + 1, pWave[i]));
                }
            }
            // Without a Context, the built lists are dropped and the chart keeps its old data.
            if (this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(() => 
                {
                    // On the UI thread the bounds go to 0..100, the series are nulled and then
                    // given the new lists, and the bounds end at 0..160 to match the key range.
                    this.Minimum = 0;
                    this.Maximum = 100;
                    this.TP2DataPoints = null;
                    this.PDataPoints = null;
                    this.TP2DataPoints = tp2;
                    this.PDataPoints = p;
                    this.Minimum = 0;
                    this.Maximum = 160;
                    // The frequency is set last; its setter re-raises the series and converter
                    // notifications once the new frequency is in place.
                    this.SamplingFrequency = samplingFrequency;
                });
            }
        }

        #region AxisLabelConverter

        public Welbetor.IA.SELVATRA.Maintenance.UI.Controls.IAxisLabelConverter AxisLabelConverter
        {
            // Returns this instance, so the view calls Convert below for axis labels.
            get { return this; }
        }

        double ConvertToWaveTime(double samplingfrequency, int timeIndex)
        {
            // A zero frequency yields 0 rather than an infinite time.
            if (samplingfrequency == 0)
            {
                return 0;
            }
            // For example, index 40 at frequency 8000 gives 1000 × 40 / 8000 = 5.
            return 1000.0 * timeIndex / samplingfrequency;
        }

        /// <summary>
        /// Starts at 1 and is changed only by CreateDataPoints. The setter notifies for the two
        /// series and AxisLabelConverter, so their bindings re-read and relabel with the new
        /// frequency.
        /// </summary>
        private double samplingFrequency = 1;
        public double SamplingFrequency
        {
            get
            {
                return this.samplingFrequency;
            }
            private set
            {
                this.samplingFrequency = value;
                this.RaisePropertyChanged("TP2DataPoints");
                this.RaisePropertyChanged("PDataPoints");
                this.RaisePropertyChanged("AxisLabelConverter");
            }
        }

        private double GetSamplingfrequency()
        {
            return this.SamplingFrequency;
        }

        /// <summary>
        /// The label's text is parsed as an int: "40" becomes a time, while "12.5" or other text is
        /// returned unchanged. A null context parses "" and fails, so null is returned.
        /// </summary>
        public object Convert(object dataContext)
        {
            object ret = dataContext;
            int i = -1;
            if (int.TryParse(dataContext != null ? dataContext.ToString() : "", out i))
            {
                ret = this.ConvertToWaveTime(this.GetSamplingfrequency(), i);
            }
            return ret;
        }
        #endregion

        #region TP2
        private List<KeyValuePair<int, double>> tP2DataPoints;
        public List<KeyValuePair<int, double>> TP2DataPoints
        {
            get { return this.tP2DataPoints; }
            set
            {
                this.tP2DataPoints = value;
                RaisePropertyChanged("TP2DataPoints");
            }
        }
        #endregion

        #region P
        private List<KeyValuePair<int, double>> pDataPoints;
        public List<KeyValuePair<int, double>> PDataPoints
        {
            get { return this.pDataPoints; }
            set
            {
                this.pDataPoints = value;
                RaisePropertyChanged("PDataPoints");
            }
        }
        #endregion

        #region ShowPointStyle
        private bool showPointStyle;
        public bool ShowPointStyle
        {
            get { return this.showPointStyle; }
            set
            {
                this.showPointStyle = value;
                this.RaisePropertyChanged("ShowPointStyle");
            }
        }

        
        RelayCommand showPointStyleCommand;
        public ICommand ShowPointStyleCommand
        {
            get 
            {
                if (this.showPointStyleCommand == null)
                {
                    this.showPointStyleCommand = new RelayCommand(new Action<object>(this.OnShowPointStyle), new Func<object, bool>(this.OnCanShowPointStyle));
                }
                return this.showPointStyleCommand;
            }
        }

        /// <summary>
        /// Show and Hide both flip the flag. Their can-execute tests are opposites, so Show is
        /// enabled only while markers are hidden, and Hide only while they are shown.
        /// </summary>
        public void OnShowPointStyle(object p)
        {
            this.ShowPointStyle = !this.ShowPointStyle;
        }

        public bool OnCanShowPointStyle(object p)
        {
            return !this.ShowPointStyle;
        }

        RelayCommand hidePointStyleCommand;
        public ICommand HidePointStyleCommand
        {
            get
            {
                if (this.hidePointStyleCommand == null)
                {
                    this.hidePointStyleCommand = new RelayCommand(new Action<object>(this.OnHidePointStyle), new Func<object, bool>(this.OnCanHidePointStyle));
                }
                return this.hidePointStyleCommand;
            }
        }

        public void OnHidePointStyle(object p)
        {
            this.ShowPointStyle = !this.ShowPointStyle;
        }

        public bool OnCanHidePointStyle(object p)
        {
            return this.ShowPointStyle;
        }
        #endregion
        #endregion

        /// <summary>
        /// Dispose detaches the update handler from the current data source.
        /// </summary>
        public override void Dispose()
        {
            if (dataSource != null)
            {
                dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }
        }
    }
}
