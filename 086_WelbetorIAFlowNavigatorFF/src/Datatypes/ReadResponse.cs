using System.Runtime.Serialization;

namespace Welbetor.IA.FlowNavigator.FF.Datatypes
{
    /// <summary>
    /// This class holds read response data read from device.
    /// </summary>
    [DataContract]
    public class ReadResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadResponse" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataLength">Length of the data.</param>
        /// <param name="resultCode">The result code.</param>
        public ReadResponse(byte[] data, short dataLength, int resultCode)
        {
            // Data is stored as given and DataLength is not checked against it; the reader in
            // DeviceDataAccess treats null data, a length below 1 or a nonzero result code as a
            // failed read.
            Data = data;
            DataLength = dataLength;
            ResultCode = resultCode;
        }

        /// <summary>
        /// Gets the result code.
        /// </summary>
        /// <value>
        /// The result code.
        /// </value>
        [DataMember]
        public int ResultCode { get; private set; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        [DataMember]
        public byte[] Data { get; private set; }

        /// <summary>
        /// Gets the length of the data.
        /// </summary>
        /// <value>
        /// The length of the data.
        /// </value>
        [DataMember]
        public short DataLength { get; private set; }
    }
}
