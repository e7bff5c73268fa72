/*
 * Response to a parameter read that holds only a success flag beside the inherited ErrorInfo; no
 * values travel back in it.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Fdt.Dtm.DataAccess;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    public class ReadParameterResponseMessage: DRSServiceResponseMessage
    {
        [DataMember]
        public bool IsSucceed { get; set; }
    }
}
