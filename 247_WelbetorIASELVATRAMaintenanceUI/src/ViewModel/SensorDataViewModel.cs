/*
 * Serves as the shared base for sensor reading views: it holds one SensorData source, listens for
 * its updates and copies each reading into six labelled display items. Subclasses choose which
 * items appear through Items and how they are blanked through ClearDisplayContent. The same source
 * is exposed as DataUpdater for the component base.
 */
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    ///     Handle SenserData connection
    /// </summary>
    public abstract class SensorDataViewModel : ComponentViewModelBase
    {
        #region Fields
        private SensorData dataSource;
        #endregion

        /// <summary>
        /// Subclasses return the subset of display items their view shows.
        /// </summary>
        public abstract List<IDisplayValueItem> Items { get; }
        /// <summary>
        /// Subclasses blank the shown text and units of their listed items.
        /// </summary>
        public abstract void ClearDisplayContent();

        #region Properties
        public SensorData DataSource
        {
            get { return this.dataSource; }
            // The old source is unhooked before the new one is hooked, so updates from one source
            // only reach the items.
            set
            {
                if (this.dataSource != null)
                {
                    this.dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
                }

                this.dataSource = value;
                if (this.dataSource != null)
                {
                    this.dataSource.DataUpdatedEvent += dataSource_DataUpdatedEvent;
                }
            }
        }

        /// <summary>
        /// Public so subclasses can detach it in Dispose. Units are rewritten on every update, so
        /// units blanked by ClearDisplayContent return with the next reading.
        /// </summary>
        public void dataSource_DataUpdatedEvent(object sender, System.EventArgs e)
        {
            if (this.DataSource != null)
            {
                this.VortexFrequency.Value = this.DataSource.VortexFrequency;
                this.VortexFrequency.Unit = "Hz";

                this.FlowVelocity.Value = this.DataSource.FlowVelocity;
                this.FlowVelocity.Unit = "m/s";

                // Noise ratio and alarm number get no unit here, so they keep whatever Unit they
                // already hold.
                this.NoiseRatio.Value = this.DataSource.LatchNoiseRatio;

                this.AlarmNo.Value = this.DataSource.AlarmNo;

                // Uses a 24-hour clock with slash-separated date parts, fixed regardless of
                // culture.
                this.DatetimeItem.Value = this.DataSource.DateAndTime.ToString("yyyy/MM/dd HH:mm:ss");
                this.OperationTimeItem.Value = this.DataSource.OperationTime;
            }
        }

        public override IDataUpdater DataUpdater
        {
            get
            {
                return this.DataSource;
            }
        }
        /// <summary>
        /// g6 is the general numeric format with up to six significant digits, so 1234.5678 reads
        /// 1234.57.
        /// </summary>
        private DisplayValueItem<float> vortexFrequency = new DisplayValueItem<float>()
        {
            Label = Resources.Resources.Label_VortexFrequency,
            Format = "g6"
        };

        public DisplayValueItem<float> VortexFrequency
        {
            get
            {
                return this.vortexFrequency;
            }
        }

        private DisplayValueItem<float> flowVelocity = new DisplayValueItem<float>()
        {
            Label = Resources.Resources.Label_FlowVelocity,
            Format = "g6"
        };

        public DisplayValueItem<float> FlowVelocity
        {
            get
            {
                return this.flowVelocity;
            }
        }

        private DisplayValueItem<float> noiseRatio = new DisplayValueItem<float>()
        {
            Label = Resources.Resources.Label_NoiseRatio_SensorData,
            Format = "g6"
        };

        public DisplayValueItem<float> NoiseRatio
        {
            get
            {
                return this.noiseRatio;
            }
        }

        /// <summary>
        /// String-valued items carry no Format, and their values are stored as received.
        /// </summary>
        private DisplayValueItem<string> alarmNo = new DisplayValueItem<string>()
        {
            Label = Resources.Resources.Label_AlarmNo
        };

        public DisplayValueItem<string> AlarmNo
        {
            get
            {
                return this.alarmNo;
            }
        }

        private DisplayValueItem<string> datetimeItem = new DisplayValueItem<string>()
        {
            Label = Resources.Resources.Label_DateTime
        };

        public DisplayValueItem<string> DatetimeItem
        {
            get
            {
                return this.datetimeItem;
            }
        }

        private DisplayValueItem<string> operationTimeItem = new DisplayValueItem<string>()
        {
            Label = Resources.Resources.Label_OperationTime
        };

        public DisplayValueItem<string> OperationTimeItem
        {
            get
            {
                return this.operationTimeItem;
            }
        }
        #endregion
    }
}
