// Stand-in for the FDT 2 standard library type Fdt.Dtm.SupportedTransfer: the online transfers (upload, download, status read) a DTM offers.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [Flags]
    [DataContract]
    public enum SupportedTransfer
    {
        [EnumMember] None = 0,
        [EnumMember] ReadDataFromDevice = 1,
        [EnumMember] WriteDataToDevice = 2,
        [EnumMember] ReadDeviceStatus = 4
    }
}
