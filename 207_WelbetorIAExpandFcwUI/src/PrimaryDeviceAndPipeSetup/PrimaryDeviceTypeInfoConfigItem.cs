using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup;
using Welbetor.IA.Fcw.UI.Common.Utility;

namespace Welbetor.IA.ExpandFcw.UI.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Primary Device Type Info Config Item
    /// </summary>
    [DataContract]
    [KnownType(typeof(PrimaryDeviceType))]
    [KnownType(typeof(SensorTypeCode))]
    public class PrimaryDeviceTypeInfoConfigItem
    {
        /// <summary>
        /// The primary device type code
        /// </summary>
        [DataMember]
        private ReadOnlyCollection<PrimaryDeviceTypeCode> primaryDeviceTypeCode;

        /// <summary>
        /// The type
        /// </summary>
        [DataMember]
        private PrimaryDeviceType type;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimaryDeviceTypeInfoConfigItem" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="deviceTypeCode">The device type code.</param>
        public PrimaryDeviceTypeInfoConfigItem(PrimaryDeviceType type, IList<PrimaryDeviceTypeCode> deviceTypeCode)
        {
            this.type = type;
            // ReadOnlyCollection wraps the caller's list without copying, so later changes to that
            // list show through; a null list throws.
            this.primaryDeviceTypeCode = new ReadOnlyCollection<PrimaryDeviceTypeCode>(deviceTypeCode);
        }

        /// <summary>
        /// Gets the primary device type code.
        /// </summary>
        public ReadOnlyCollection<PrimaryDeviceTypeCode> PrimaryDeviceTypeCode
        {
            get
            {
                return this.primaryDeviceTypeCode;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public PrimaryDeviceType Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                // Name comes from the enum value, so ToString and Name always agree.
                return EnumUtil.ToEnumString(this.type, false);
            }
        }

        /// <summary>
        /// Returns primary device name
        /// </summary>
        /// <returns>
        /// The string.
        /// </returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
