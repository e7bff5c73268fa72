/*
 * Data-contract type pairing an integer ID with a name; both properties are serialized as data
 * members.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.FluidTypeSetup
{
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    [DataContract]
    public class NameModel
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
