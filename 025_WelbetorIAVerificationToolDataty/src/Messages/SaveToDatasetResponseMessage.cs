/*
 * Response that reports whether a save succeeded, with a string-to-string SymbolIds map. The class
 * does not create the dictionary, so it is null unless the sender assigns one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class SaveToDatasetResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public bool IsSucceed
        {
            set;
            get;
        }

        [DataMember]
        public Dictionary<string, string> SymbolIds
        {
            set;
            get;
        }
    }
}
