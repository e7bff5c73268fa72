// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.DataAccessError: why a read or write of a parameter failed.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public enum DataAccessError
    {
        [EnumMember] Unknown,
        [EnumMember] NotSupported,
        [EnumMember] Read,
        [EnumMember] MetaItemRequestFailed,
        [EnumMember] CommError,
        [EnumMember] Communication,
        [EnumMember] CommunicationError,
        [EnumMember] CommunicationFailed,
        [EnumMember] InvalidAddress,
        [EnumMember] DeviceIsBusy,
        [EnumMember] GeneralError,
        [EnumMember] SymbolTypeMismatch,
        [EnumMember] ApplicationError,
        [EnumMember] OtherFailure
    }
}
