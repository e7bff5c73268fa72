namespace Welbetor.IA.AdvFunc.FF.Datatypes
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Details of the block.
    /// </summary>
    [DataContract]
    public class Block
    {
        /// <summary>
        /// Both fields are exposed only through DataMember properties, so the properties define the
        /// serialized contract.
        /// </summary>
        private string name;
        private int index;

        /// <summary>
        /// Gets or sets the block name.
        /// </summary>
        [DataMember]
        public string Name { get => name; set => name = value; }

        /// <summary>
        /// Gets or sets the slot index.
        /// </summary>
        [DataMember]
        public int Index { get => index; set => index = value; }
    }
}
