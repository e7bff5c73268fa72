/*
 * Holds an integer id and a name, both marked as data members so a data contract serializer reads
 * and writes them.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.ExpandFcw.UI.FluidTypeSetup
{
    [DataContract]
    public class NameModel
    {
        [DataMember]
        public int ID
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }
    }
}
