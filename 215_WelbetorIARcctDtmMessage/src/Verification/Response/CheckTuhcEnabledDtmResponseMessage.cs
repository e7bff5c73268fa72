using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for CheckTuhcEnabled command
    /// </summary>
    [DataContract]
    public class CheckTuhcEnabledDtmResponseMessage:AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// specifies if any error ocurred during execution of request or not
        /// </summary>
        [DataMember]
        public bool HasError { get; private set; }

        /// <summary>
        /// Gets the information of error that occured during execution
        /// </summary>
        [DataMember]
        public ErrorInformation ErrorInformation { get; private set; }
        /// <summary>
        /// With no arguments the message reports success and ErrorInformation stays null.
        /// </summary>
        public CheckTuhcEnabledDtmResponseMessage(bool hasError = false, ErrorInformation errInfo = null)
        {
            HasError = hasError;
            ErrorInformation = errInfo;
        }
    }
}
