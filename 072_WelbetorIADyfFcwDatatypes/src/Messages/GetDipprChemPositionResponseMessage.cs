/*
 * Returns two integers: a status-like value and the chemical position for the requested method
 * code.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class GetDipprChemPositionResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// The arguments are stored as given with no validation, so callers must read RetValue
        /// before relying on ChemPos.
        /// </summary>
        public GetDipprChemPositionResponseMessage(int retValue, int chemPos)
        {
            RetValue = retValue;
            ChemPos = chemPos;
        }

        /// <summary>
        /// Required member; missing values fail deserialization.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RetValue { get; set; }
        [DataMember(IsRequired = true)]
        public int ChemPos { get; set; }
    }
}
