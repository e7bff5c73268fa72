using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes
{
    /// <summary>
    /// Represents a flow configuration with its sequences.
    /// </summary>
    [DataContract]
    [KnownType(typeof(FlowConfigurationSequence))]
    public class FlowConfiguration
    {
        /// <summary>
        /// Fields rather than properties carry DataMember because the properties are get-only;
        /// DataContractSerializer sets these fields directly and never runs the constructor.
        /// </summary>
        [DataMember]
        private Welbetor.IA.Fcw.Datatypes.FlowConfigModeType mode;

        [DataMember]
        private Guid id;

        [DataMember]
        private List<FlowConfigurationSequence> sequences;

        /// <summary>
        /// Initializes a new instance of the FlowConfiguration
        /// </summary>
        /// <param name="mode">Mode</param>
        /// <param name="id">ID</param>
        /// <param name="sequences">List of sequences</param>
        public FlowConfiguration(Welbetor.IA.Fcw.Datatypes.FlowConfigModeType mode, Guid id, List<FlowConfigurationSequence> sequences)
        {
            // This check runs only for code-built instances; a deserialized instance can still
            // hold a null list, because the serializer skips the constructor.
            if (sequences == null)
            {
                throw new ArgumentNullException("sequences");
            }

            this.mode = mode;
            this.id = id;
            // The caller's list is stored as is, not copied, so later changes to it show through
            // Sequences.
            this.sequences = sequences;
        }

        /// <summary>
        /// gets the flow configuration mode.
        /// </summary>
        public Welbetor.IA.Fcw.Datatypes.FlowConfigModeType Mode
        {
            get { return this.mode; }
        }

        /// <summary>
        /// gets the Id of the flow configuration mode
        /// </summary>
        public Guid ID
        {
            get { return this.id; }
        }

        /// <summary>
        /// gets all flowConfigurationSequences
        /// </summary>
        public IEnumerable<FlowConfigurationSequence> Sequences
        {
            get { return this.sequences; }
        }

        /// <summary>
        /// Returns the SequenceContentInfo corresponding to the Guid
        /// </summary>
        /// <param name="sequenceId">Guid of the sequence</param>
        /// <returns>SequenceContentInfo object corresponding to the Guid</returns>
        public SequenceContentInfo GetSequenceInfo(Guid sequenceId)
        {
            // The first sequence with a matching ID wins; duplicate IDs are shadowed. Returns null
            // when no sequence matches.
            foreach (FlowConfigurationSequence info in sequences)
            {
                if (info.ID == sequenceId)
                {
                    return info.ContentInfo;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Defines a sequence flow configuration/mode
    /// </summary>
    [KnownType(typeof(SequenceContentInfo))]
    [DataContract]
    public class FlowConfigurationSequence
    {
        [DataMember]
        private string name;

        [DataMember]
        private Guid id;

        [DataMember]
        private SequenceContentInfo contentInfo;

        /// <summary>
        /// Initializes a new instance of the FlowConfigurationSequence.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="id">ID</param>
        /// <param name="contentInfo">Content info</param>
        public FlowConfigurationSequence(string name, Guid id, SequenceContentInfo contentInfo)
        {
            // Like the other null checks here, this guards only construction in code, not data
            // read by the serializer.
            if (contentInfo == null)
            {
                throw new ArgumentNullException("contentInfo");
            }

            this.name = name;
            this.id = id;
            this.contentInfo = contentInfo;
        }

        /// <summary>
        /// gets the name of the flow configuration sequence.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// gets the id of the flow configuration sequence.
        /// </summary>
        public Guid ID
        {
            get { return this.id; }
        }

        /// <summary>
        /// gets the content info of the flow configuration sequence.
        /// </summary>
        public SequenceContentInfo ContentInfo
        {
            get { return this.contentInfo; }
        }
    }
}
