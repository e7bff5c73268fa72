using System.Runtime.Serialization;

namespace Welbetor.IA.FlowNavigator.FF.Datatypes
{
    /// <summary>
    /// Write response details received from device write.
    /// </summary>
    [DataContract]
    public class WriteResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WriteResponse" /> class.
        /// </summary>
        /// <param name="resultCode">The result code.</param>
        public WriteResponse(int resultCode)
        {
            // Zero means success; DeviceDataAccess turns any other value into a general error on
            // the matching write result.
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
    }
}
