using System;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// IDtmRuntimeInformation whose getters all throw NotImplementedException.
    /// FunctionAdaptor.DtmRuntimeInformation throws NotSupportedException instead of returning this
    /// type.
    /// </summary>
    public class FFDtmRuntimeInformation : IDtmRuntimeInformation
    {
        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        public string DeviceTypeID
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the name of the device type.
        /// </summary>
        /// <value>
        /// The name of the device type.
        /// </value>
        public string DeviceTypeName
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the DTM root path.
        /// </summary>
        /// <value>
        /// The DTM root path.
        /// </value>
        public string DtmRootPath
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the hardware revision.
        /// </summary>
        /// <value>
        /// The hardware revision.
        /// </value>
        public string HardwareRevision
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the manufacturer identifier.
        /// </summary>
        /// <value>
        /// The manufacturer identifier.
        /// </value>
        public string ManufacturerID
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the protocol identifier.
        /// </summary>
        /// <value>
        /// The protocol identifier.
        /// </value>
        public string ProtocolID
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the software revision.
        /// </summary>
        /// <value>
        /// The software revision.
        /// </value>
        public string SoftwareRevision
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Gets the support level.
        /// </summary>
        /// <value>
        /// The support level.
        /// </value>
        public string SupportLevel
        {
            get { throw new NotImplementedException(); }
        }
    }
}
