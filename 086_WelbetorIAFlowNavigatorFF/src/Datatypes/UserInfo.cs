using System.Runtime.Serialization;

namespace Welbetor.IA.FlowNavigator.FF.Datatypes
{
    /// <summary>
    /// Plain data contract with three string members; none is checked, so any of them may be null
    /// or empty after deserialization.
    /// </summary>
    [DataContract]
    public class UserInfo
    {
        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        [DataMember]
        public string Level { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        /// <value>
        /// The project.
        /// </value>
        [DataMember]
        public string Project { get; set; }
    }
}
