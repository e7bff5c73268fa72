#region

using System;
using System.Globalization;
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;


#endregion

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ReadDeviceInformationRequestMessage : DtmRequestMessage
    {
        #region Constructors

        /// <summary>
        /// The invokeId argument is accepted but not stored, so it is not part of the serialized
        /// message.
        /// </summary>
        public ReadDeviceInformationRequestMessage(Guid invokeId)
        {
        }

        #endregion
    }

    [DataContract]
    public class ReadDeviceInformationResponseMessage : DtmResponseMessage
    {
        #region Constructors

        /// <summary>
        /// Both id strings must be hexadecimal text; a non-hex value throws FormatException and a
        /// value above 0xFFFFFFFF throws OverflowException, so the message cannot be built.
        /// </summary>
        public ReadDeviceInformationResponseMessage(string model, string deviceType, string deviceTypeId, string deviceRevision, string vendor, string vendorId)
        {
            Model = model;
            DeviceType = deviceType;
            DeviceTypeId = deviceTypeId;
            DeviceRevision = deviceRevision;
            Vendor = vendor;
            VendorId = vendorId;
            // Parsed as base 16, so "1A" gives 26.
            DeviceTypeIdUint = Convert.ToUInt32(DeviceTypeId, 16);
            // Parsed as base 16 like the ids; a revision string that is not hex leaves it at 0.
            uint deviceRevisionUint;
            if (UInt32.TryParse(DeviceRevision, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out deviceRevisionUint))
            {
                DeviceRevisionUint = deviceRevisionUint;
            }
            VendorIdUint = Convert.ToUInt32(VendorId, 16);
        }

        #endregion

        /// <summary>
        /// Gets the Device Model.
        /// </summary>
        /// <value>The Device Model.</value>
        [DataMember]
        public string Model { get; private set; }

        /// <summary>
        /// Gets the Device Type.
        /// </summary>
        /// <value>The Device Type.</value>
        [DataMember]
        public string DeviceType { get; private set; }

        /// <summary>
        /// Gets the Device TypeID.
        /// </summary>
        /// <value>The Device TypeID.</value>
        [DataMember]
        public string DeviceTypeId { get; private set; }

        /// <summary>
        /// Gets the Device Version.
        /// </summary>
        /// <value>The Device Version.</value>
        [DataMember]
        public string DeviceRevision { get; private set; }

        /// <summary>
        /// Gets the Device MFA.
        /// </summary>
        /// <value>The Device MFA.</value>
        [DataMember]
        public string Vendor { get; private set; }

        /// <summary>
        /// Get the Vendor ID.
        /// </summary>
        [DataMember]
        public string VendorId { get; private set; }

        /// <summary>
        /// Get the Device Type ID uint
        /// </summary>
        [DataMember]
        public UInt32 DeviceTypeIdUint { get; private set; }

        /// <summary>
        /// Get the Device Revision uint
        /// </summary>
        [DataMember]
        public UInt32 DeviceRevisionUint { get; private set; }

        /// <summary>
        /// Get the Vendor ID uint
        /// </summary>
        [DataMember]
        public UInt32 VendorIdUint { get; private set; }
    }
}
