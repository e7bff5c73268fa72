/*
 * Shows a frequency analyzer's sensor readings using five of the display items that
 * SensorDataViewModel fills on each data update: vortex frequency, noise ratio, alarm number, date
 * and time, and operation time. This subclass chooses which items are listed and how to blank
 * them, and unhooks the base update handler when disposed.
 */
using System.Collections.Generic;
namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    public class FrequencyAnalyzerSensorDataViewModel : SensorDataViewModel
    {
        private List<Welbetor.IA.SELVATRA.Maintenance.UI.Model.IDisplayValueItem> items;
        public override List<Welbetor.IA.SELVATRA.Maintenance.UI.Model.IDisplayValueItem> Items
        {
            get
            {
                // Built once on first access and then reused, so bindings always get the same list
                // holding the base class's item instances.
                if (items == null)
                {
                    items = new List<Welbetor.IA.SELVATRA.Maintenance.UI.Model.IDisplayValueItem>() { 
                        this.VortexFrequency,
                        this.NoiseRatio,
                        this.AlarmNo,
                        this.DatetimeItem,
                        this.OperationTimeItem
                    };
                }
                return items;
            }
        }

        /// <summary>
        /// Only the five listed items are blanked. Units come back on the next data update because
        /// the base handler sets them again.
        /// </summary>
        public override void ClearDisplayContent()
        {
            this.VortexFrequency.DislpayValue = string.Empty;
            this.VortexFrequency.Unit = string.Empty;

            this.NoiseRatio.DislpayValue = string.Empty;
            this.NoiseRatio.Unit = string.Empty;

            this.AlarmNo.DislpayValue = string.Empty;
            this.AlarmNo.Unit = string.Empty;

            this.DatetimeItem.DislpayValue = string.Empty;
            this.DatetimeItem.Unit = string.Empty;

            this.OperationTimeItem.DislpayValue = string.Empty;
            this.OperationTimeItem.Unit = string.Empty;
        }
        /// <summary>
        /// Detaches the base class update handler from the current source. The source reference
        /// itself stays assigned.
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
