/*
 * Carries an OfcResponseMessage as a data contract member of an advanced-function DTM response.
 * Unlike the request, it takes no invoke id, so the parameterless base constructor runs
 * implicitly.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Ofc.Datatypes;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.Datatypes.Messages {
    [DataContract]
    [KnownType(typeof(OfcResponseMessage))]
    public class OfcDtmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
       [DataMember(IsRequired =true)]
       public OfcResponseMessage OfcResponseMessage { get; set;}
       
       public OfcDtmResponseMessage(OfcResponseMessage ofcResponseMessage)  {
           OfcResponseMessage = ofcResponseMessage;          
       }
    }
}
