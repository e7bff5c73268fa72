/*
 * Returns one SetupModeInformation object for the setup-mode request.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;

using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetSetupModeInfoResponseMessage : FcwResponseMessage
    {
        public GetSetupModeInfoResponseMessage(SetupModeInformation setupModeInfo)
        {
            SetupModeInfo = setupModeInfo;
        }

        /// <summary>
        /// Required member: if it is missing, DataContractSerializer throws on read.
        /// </summary>
        [DataMember(IsRequired = true)]
        public SetupModeInformation SetupModeInfo { get; set; }
    }
}
