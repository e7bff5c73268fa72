/*
 * Describes one selectable output: a display name, the OutputSelectTypes category that decides
 * which generated lists include it, and its analog output select value, all serialized as data
 * contract members.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes
{
    /// <summary>
    /// Define the output category of delicate select widget
    /// </summary>
    [DataContract]
    public class OutputType
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public OutputSelectTypes SelectType
        {
            get;
            set;
        }

        [DataMember]
        public AnalogOutputSelectTypes AnalogOutputSelectType
        {
            get;
            set;
        }
    }
}
