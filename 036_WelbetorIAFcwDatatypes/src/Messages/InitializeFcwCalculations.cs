/*
 * An empty request paired with a response that returns one required ModeSelectionInformation,
 * stored by its constructor as given.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeFcwCalculationsRequestMessage : FcwRequestMessage
    {

    }

    [DataContract]
    public class InitializeFcwCalculationsResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public ModeSelectionInformation ModeSelectionInfo { get; set; }
        public InitializeFcwCalculationsResponseMessage(ModeSelectionInformation info) => ModeSelectionInfo = info;

    }
}
