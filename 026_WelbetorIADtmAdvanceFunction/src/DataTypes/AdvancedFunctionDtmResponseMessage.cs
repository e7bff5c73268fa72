/*
 * Wraps a function's response as a DTM response message. The payload is optional and stays null
 * with the parameterless constructor.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    [DataContract]
    [KnownType(typeof(AdvancedFunctionResponseMessage))]
    public class AdvancedFunctionDtmResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Typed as the base response class, so a derived response object serializes only once its
        /// type is known to the serializer.
        /// </summary>
        [DataMember(IsRequired = false)]
        public AdvancedFunctionResponseMessage AdvanceFunctionResponseMessage { get; set; }

        public AdvancedFunctionDtmResponseMessage()
        {
            
        }

        public AdvancedFunctionDtmResponseMessage(AdvancedFunctionResponseMessage advanceFunctionResponseMessage)
        {
            AdvanceFunctionResponseMessage = advanceFunctionResponseMessage;
        }
    }
}
