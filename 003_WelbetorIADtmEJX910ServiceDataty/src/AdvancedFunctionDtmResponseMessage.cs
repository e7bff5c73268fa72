/*
 * Carries an advanced-function response as a serializable message built on a base response type.
 * KnownType lets ServiceResponseMessage arrive in Message.
 */
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;

namespace Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(AdvanceFunctionResponseMessage))]
    [KnownType(typeof(ServiceResponseMessage))]
    public class AdvancedFunctionDtmResponseMessage : Welbetor.IA.Dtm.AdvanceFunction.DataTypes.AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// A parameterless constructor lets the serializer create instances; Message stays null.
        /// </summary>
        public AdvancedFunctionDtmResponseMessage()
            :base()
        { }

        /// <summary>
        /// This constructor implicitly runs the base's parameterless constructor.
        /// </summary>
        public AdvancedFunctionDtmResponseMessage(AdvanceFunctionResponseMessage message)
        {
            this.Message = message;
        }

        /// <summary>
        /// The element may be absent, and Message then stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public AdvanceFunctionResponseMessage Message
        {
            get;
            set;
        }
    }
}
