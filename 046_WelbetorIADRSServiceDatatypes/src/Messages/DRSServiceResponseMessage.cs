/*
 * Abstract base for the service's responses, adding a serialized ErrorInfo to
 * AdvanceFunctionResponseMessage. Its KnownType list lets the data contract serializer handle each
 * of the four listed subclasses where this base type is declared. A new response subclass needs an
 * entry here as well.
 */
using System.Runtime.Serialization;
using Fdt.Dtm.DataAccess;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [KnownType(typeof(ReadParameterResponseMessage))]
    [KnownType(typeof(ClearRecoverCountResponseMessage))]
    [DataContract]
    [KnownType(typeof(GetParameterValueResponseMessage))]
    [KnownType(typeof(ReadMemoryResponseMessage))]
    public abstract class DRSServiceResponseMessage : AdvanceFunctionResponseMessage
    {

        protected DRSServiceResponseMessage():base()
        {
        }

        [DataMember]
        public DataAccessErrorInfo ErrorInfo { get; set; }

    }
}
