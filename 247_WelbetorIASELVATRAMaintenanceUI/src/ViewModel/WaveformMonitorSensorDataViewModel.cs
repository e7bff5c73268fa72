/*
 * Shows waveform monitor readings using five base display items: vortex frequency, flow velocity,
 * alarm number, date and time, and operation time. The base class fills them on each data update.
 * This subclass chooses which items are listed and how to blank them, and detaches the update
 * handler on disposal.
 */
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.UI.Controls;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class WaveformMonitorSensorDataViewModel : SensorDataViewModel
    {
        private List<IDisplayValueItem> items;
        public override List<IDisplayValueItem> Items
        {
            get
            {
                // Built on first access and reused, so the view keeps binding to one list of the
                // base class's item instances.
                if(items == null){
                    items = new List<IDisplayValueItem>() { 
                        this.VortexFrequency, 
                        this.FlowVelocity,
                        this.AlarmNo,
                        this.DatetimeItem,
                        this.OperationTimeItem
                    };
                }
                return items;
            }
        }
        /// <summary>
        /// Blanks text and units of the five listed items only. Noise ratio is left untouched, and
        /// units reappear on the next update.
        /// </summary>
        public override void ClearDisplayContent()
        {
            this.VortexFrequency.DislpayValue = string.Empty;
            this.VortexFrequency.Unit = string.Empty;

            this.FlowVelocity.DislpayValue = string.Empty;
            this.FlowVelocity.Unit = string.Empty;

            this.AlarmNo.DislpayValue = string.Empty;
            this.AlarmNo.Unit = string.Empty;

            this.DatetimeItem.DislpayValue = string.Empty;
            this.DatetimeItem.Unit = string.Empty;

            this.OperationTimeItem.DislpayValue = string.Empty;
            this.OperationTimeItem.Unit = string.Empty;
        }
        /// <summary>
        /// Unhooks the base handler from the current source. The reference itself is kept.
        /// </summary>
        public override void Dispose()
        {
            if (this.DataSource != null)
            {
                this.DataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }
        }
    }
}
