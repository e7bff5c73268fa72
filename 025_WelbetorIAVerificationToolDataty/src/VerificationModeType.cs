using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VerificationModeType
    {
        /// <summary>
        /// Noflow is 0 and Flow is 1 by position.
        /// </summary>
        [EnumMember]
        Noflow,
        [EnumMember]
        Flow,

        /// <summary>
        /// Second name the verification UI uses.
        /// </summary>
        NoFlow = Noflow,

        /// <summary>
        /// Modes of the continuing page: re-verification repeats the flow check, normal goes on to
        /// the no-flow check.
        /// </summary>
        ReVerification = Flow,
        Normal = Noflow
    }
}
