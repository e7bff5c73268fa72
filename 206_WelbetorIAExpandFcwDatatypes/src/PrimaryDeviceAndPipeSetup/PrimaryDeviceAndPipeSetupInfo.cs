/*
 * Pairs a primary device setup with a pipe setup. The serializer reads and writes the private
 * fields, not the properties. Renaming a field therefore changes the data member name on the wire,
 * while renaming a property does not. Neither value is checked for null.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class PrimaryDeviceAndPipeSetupInfo
    {
        [DataMember]
        private PrimaryDeviceSetupInfo primaryDevice;

        [DataMember]
        private PipeSetupInfo pipe;

        public PrimaryDeviceSetupInfo PrimaryDevice 
        {
            get
            {
                return primaryDevice;
            }

            set
            {
                primaryDevice = value;
            }
        }

        public PipeSetupInfo Pipe
        {
            get
            {
                return pipe;
            }

            set
            {
                pipe = value;
            }
        }
    }
}
