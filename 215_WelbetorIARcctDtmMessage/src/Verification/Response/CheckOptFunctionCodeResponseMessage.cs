using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for CheckOptFunctionCode command
    /// </summary>
    [DataContract]
    public sealed class CheckOptFunctionCodeResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// TUHC leanring enable status
        /// </summary>
        [DataMember]
        public bool IsTuhcEnabled { get; set; }

        /// <summary>
        /// To used for notify dtm if any error during check code operation occurs or not
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }

        /// <summary>
        /// Error information regarding failed operation
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
        
        /// <summary>
        /// Parameterless constructor leaves IsTuhcEnabled and HasError false and ErrorInformation
        /// null until set.
        /// </summary>
        public CheckOptFunctionCodeResponseMessage()
        {
        }

        /// <summary>
        /// Callers reporting a failure pass hasError true and usually errInfo; on success both keep
        /// their defaults, so ErrorInformation stays null.
        /// </summary>
        public CheckOptFunctionCodeResponseMessage(bool isTuhcEnabled, bool hasError = false,
            ErrorInformation errInfo = null)
        {
            IsTuhcEnabled = isTuhcEnabled;
            // HasError has a private setter, so outside this class only the constructor or
            // deserialization can set it.
            HasError = hasError;
            ErrorInformation = errInfo;
        }

    }
}
