/*
 * Data-contract pair of a set id and a set name. Both are fixed at construction because their
 * setters are private.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    [DataContract]
    public class SetInformation
    {
        public SetInformation(int setId, string setName)
        {
            this.SetId = setId;
            this.SetName = setName;
        }

        [DataMember]
        public string SetName { get; private set; }

        [DataMember]
        public int SetId { get; private set; }
    }
}
