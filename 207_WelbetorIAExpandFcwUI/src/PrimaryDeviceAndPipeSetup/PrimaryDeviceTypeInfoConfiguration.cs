using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;

namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Primary Device Type Info Configuration
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(PrimaryDeviceType))]
    [KnownType(typeof(PrimaryDeviceTypeCode))]
    [KnownType(typeof(SensorTypeCode))]
    [KnownType(typeof(PrimaryDeviceTypeInfoConfigItem))]
    public class PrimaryDeviceTypeInfoConfiguration
    {
        /// <summary>
        /// The primary device configuration type information
        /// </summary>
        [DataMember(Name = "PrimaryDeviceTypeInfoConfigItems")]
        private ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> primaryDeviceConfigurationTypeInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimaryDeviceTypeInfoConfiguration" /> class.
        /// </summary>
        /// <param name="configItems">The configuration item.</param>
        /// <exception cref="System.ArgumentNullException">Config Items is null</exception>
        /// <seealso cref="Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup.PrimaryDeviceTypeInfoConfigItem"/>
        public PrimaryDeviceTypeInfoConfiguration(IList<PrimaryDeviceTypeInfoConfigItem> configItems) 
        {
            // Explicit check so the error names the parameter; ReadOnlyCollection would also throw
            // on null.
            if (configItems == null)
            {
                throw new ArgumentNullException("configItems");
            }

            // Wraps rather than copies; the caller's list stays live behind this read-only view.
            this.primaryDeviceConfigurationTypeInfo = new ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem>(configItems);
        }

        /// <summary>
        /// Gets the configuration items.
        /// </summary>
        /// <value>
        /// The configuration items.
        /// </value>
        public ReadOnlyCollection<PrimaryDeviceTypeInfoConfigItem> PrimaryDeviceConfigurationTypeInfo
        {
            get
            {
                return this.primaryDeviceConfigurationTypeInfo;
            }
        }
    }
}
