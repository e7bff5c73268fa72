using System;
using System.Collections.Generic;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    /// <summary>
    /// Maximum band, noise band 1 and noise band 2 table of the frequency analyzer. It shares its
    /// SignalStrengthData with the wave data fragment and shows that source's band rows.
    /// </summary>
    public class BandDataViewModel : ComponentViewModelBase
    {
        private SignalStrengthData dataSource;

        public SignalStrengthData DataSource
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
                this.RaisePropertyChanged("Items");
            }
        }

        public override IDataUpdater DataUpdater
        {
            get { return this.DataSource; }
        }

        /// <summary>
        /// The band rows (maximum band, NR calibration bands 1 and 2) of the data source.
        /// </summary>
        public List<BandDataItem> Items
        {
            get { return this.DataSource != null ? this.DataSource.BandDataItems : new List<BandDataItem>(); }
        }

        void dataSource_DataUpdatedEvent(object sender, EventArgs e)
        {
            AsyncRaisePropertyChanged("Items");
        }

        public override void Dispose()
        {
            if (dataSource != null)
            {
                dataSource.DataUpdatedEvent -= dataSource_DataUpdatedEvent;
            }
        }
    }
}
