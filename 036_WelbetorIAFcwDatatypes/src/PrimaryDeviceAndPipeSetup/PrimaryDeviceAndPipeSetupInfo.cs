/*
 * Pairs a primary device setup with a pipe setup as one serializable record.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class PrimaryDeviceAndPipeSetupInfo
    {
        /// <summary>
        /// The private fields carry the DataMember attributes, so serialization reads and writes
        /// them directly and the properties are plain wrappers around them.
        /// </summary>
        [DataMember]
        PrimaryDeviceSetupInfo primaryDevice;
        [DataMember]
        PipeSetupInfo pipe;
        public PrimaryDeviceSetupInfo PrimaryDevice
        {
            get { return primaryDevice; }
            set { primaryDevice = value; }
        }

        public PipeSetupInfo Pipe
        {
            get { return pipe; }
            set { pipe = value; }
        }
    }
}
