namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes
{
    using System;

    /// <summary>
    /// flow configuration sequence class for Fcw.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SequenceContentInfo))]
    public class FlowConfigurationSequence
    {
        /// <summary>
        /// Field names are the serialized member names; renaming them breaks reading existing
        /// configuration XML.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private string name;

        [System.Runtime.Serialization.DataMemberAttribute]
        private Guid id;

        [System.Runtime.Serialization.DataMemberAttribute]
        private SequenceContentInfo contentInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowConfigurationSequence"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="id">The id.</param>
        /// <param name="contentInfo">The content SequenceContentInfo instance.</param>
        public FlowConfigurationSequence(
            string name,
            Guid id,
            SequenceContentInfo contentInfo)
        {
            this.name = name;
            this.id = id;
            // No null check is made; a sequence may carry a null ContentInfo, and GetSequenceInfo
            // then returns null as though the id were missing.
            this.contentInfo = contentInfo;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// Gets the SequenceContentInfo instance.
        /// </summary>
        public SequenceContentInfo ContentInfo
        {
            get
            {
                return this.contentInfo;
            }
        }
    }
}
