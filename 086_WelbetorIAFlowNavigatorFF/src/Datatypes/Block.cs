using System.Runtime.Serialization;

namespace Welbetor.IA.FlowNavigator.FF.Datatypes
{
    /// <summary>
    /// Block Information.
    /// </summary>
    [DataContract]
    public class Block
    {
        /// <summary>
        /// Gets or sets Block name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the block Index number.
        /// </summary>
        [DataMember]
        public int Index { get; set; }
    }
}
