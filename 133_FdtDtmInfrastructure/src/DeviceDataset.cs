using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace Fdt.Dtm.Infrastructure
{
    /// <summary>
    /// Dataset for device-specific data that is to be persistent in an FDT Project file. The user
    /// DTM may derive a class from this class and add additional members to it.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DeviceAddress<HartDeviceAddress>))]
    [KnownType(typeof(ModificationInDtm))]
    public class DeviceDataset : IExtensibleDataObject
    {
        /// <summary>  
        /// Contains modification informations about the dataset.
        /// </summary>
        [DataMember]
        public ModificationInDtm ModifiedInDtm { get; set; }

        /// <summary>
        /// Internal.
        /// </summary>
        [DataMember]
        public virtual int Version { get; set; }

        /// <summary>
        /// Internal.
        /// </summary>
        [DataMember]
        public virtual int ConstVariable { get; set; }

        /// <summary>
        /// Internal.
        /// </summary>
        [DataMember]
        public virtual bool UseIncomingSequentialCommunication { get; set; }

        /// <summary>
        /// Internal.
        /// </summary>
        [DataMember]
        public virtual bool UseOutgoingSequentialCommunication { get; set; }

        /// <summary>
        /// Internal.
        /// </summary>
        [DataMember]
        public virtual AddressInfo DeviceAddresses { get; set; }

        /// <summary>
        /// This keeps data members that this contract does not know, so a dataset saved by a
        /// derived or newer type keeps those values when it is read and saved again.
        /// </summary>
        ExtensionDataObject IExtensibleDataObject.ExtensionData { get; set; }
    }


  

    /// <summary>
    /// Sample DTM device dataset.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DeviceAddress<HartDeviceAddress>))]
    public class DemoDeviceDataset : DeviceDataset
    {
        /// <summary>
        ///  Constructor for <see cref="DemoDeviceDataset" />
        /// </summary>
        public DemoDeviceDataset()
        {
            // Only new instances get CurrentVersion here. When DataContractSerializer loads a
            // dataset it skips constructors, so Version keeps the value that was stored.
            Version = CurrentVersion;
        }

        /// <summary>
        /// Example for a string variable.
        /// </summary>
        [DataMember]
        public string Variable1 { get; set; }

        /// <summary>
        /// Example for a int variable.
        /// </summary>
        [DataMember]
        public int Variable2 { get; set; }

        /// <summary>
        /// Contains one of the values Enum1Value1, Enum1Value2, Enum1Value3.
        /// </summary>
        [DataMember]
        public EddEnum Variable3 { get; set; }

        /// <summary>
        /// Persistancy scheme.
        /// </summary>
        public const string PersistencyKey = "DemoDataset";
        /// <summary>
        /// A change to the persisted members should come with a new number here, so that a loaded
        /// dataset's Version can tell the old layout from the new.
        /// </summary>
        private const int CurrentVersion = 1;
    }
}
