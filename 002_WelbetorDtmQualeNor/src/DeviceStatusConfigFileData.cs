using System.Collections.Generic;
using System.Windows.Forms;

using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Class for Device status configuration file modeling
    /// </summary>
    public class DeviceStatusConfigFileData
    {
        /// <summary>
        /// Gets or sets the device status items.
        /// </summary>
        /// <value>The device status items.</value>
        public List<StatusItem> DeviceStatusItems { get; set; }

        /// <summary>
        /// Gets or sets the hardware failure items.
        /// </summary>
        /// <value>The hardware failure items.</value>
        public List<StatusItem> HardwareFailureItems { get; set; }

        /// <summary>
        /// Gets or sets the transducer status items.
        /// </summary>
        /// <value>The transducer status items.</value>
        public List<StatusItem> TransducerStatusItems { get; set; }

        /// <summary>
        /// Gets or sets the diag status items.
        /// </summary>
        /// <value>The diag status items.</value>
        public List<StatusItem> DiagStatusItems { get; set; }
        /// <summary>
        /// Gets or sets the configuration items.
        /// </summary>
        /// <value>The configuration items.</value>
        public List<StatusItem> ConfigurationItems { get; set; }

        /// <summary>
        /// Gets or sets the status items of each title that Initialize was given, keyed by title.
        /// </summary>
        public Dictionary<string, List<StatusItem>> StatusItemsCollection { get; set; }

        /// <summary>
        /// Gets or sets the communication data.
        /// </summary>
        /// <value>The communication data.</value>
        public List<ICommunicationData> CommunicationData { get; set; }
    }
}
