namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// flow configuration class for Fcw.
    /// </summary>
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FlowConfigurationSequence))]
    [System.Runtime.Serialization.DataContractAttribute]
    public class FlowConfiguration
    {
        /// <summary>
        /// Private fields are data members, so the serialized form follows field names; renaming a
        /// field breaks existing configuration XML.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private FlowConfigModeType mode;

        [System.Runtime.Serialization.DataMemberAttribute]
        private Guid id;

        [System.Runtime.Serialization.DataMemberAttribute]
        private List<FlowConfigurationSequence> sequences;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlowConfiguration" /> class.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="id">The id.</param>
        /// <param name="sequences">The FlowConfigurationSequence list.</param>
        public FlowConfiguration(
            FlowConfigModeType mode,
            Guid id,
            List<FlowConfigurationSequence> sequences)
        {
            this.mode = mode;
            this.id = id;
            // The list is stored as given, not copied, so later changes by the caller show through
            // Sequences.
            this.sequences = sequences;
        }

        /// <summary>
        /// Gets the mode.
        /// </summary>
        public FlowConfigModeType Mode
        {
            get
            {
                return this.mode;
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
        /// Gets the FlowConfigurationSequence list.
        /// </summary>
        public IEnumerable<FlowConfigurationSequence> Sequences
        {
            get
            {
                return this.sequences;
            }
        }

        /// <summary>
        /// Gets the sequence information by id.
        /// </summary>
        /// <param name="sequenceId">The sequence id.</param>
        /// <returns>SequenceConfiguration instance.</returns>
        public SequenceContentInfo GetSequenceInfo(Guid sequenceId)
        {
            // A null list from the XML makes this loop throw a NullReferenceException.
            foreach (FlowConfigurationSequence sequence in this.sequences)
            {
                // The first sequence with a matching id wins; duplicate ids after it are never
                // reached.
                if (sequence.ID == sequenceId)
                {
                    return sequence.ContentInfo;
                }
            }

            // Null means no sequence in this flow has the id; callers treat it as "not found".
            return null;
        }
    }
}
