/*
 * Response to a clear-recover-count request, returning a serialized IsSucceed flag beside the
 * inherited ErrorInfo.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Fdt.Dtm.DataAccess;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    public class ClearRecoverCountResponseMessage: DRSServiceResponseMessage
    {
        [DataMember]
        public bool IsSucceed { get; set; }
    }
}
