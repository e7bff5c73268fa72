using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.UI.Common.Configuration
{
    /// <summary>
    /// Represents the configuration of all flow configurations and their sequences.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes.FlowConfiguration))]
    public class FcwConfiguration
    {
        /// <summary>
        /// The parameterless constructor leaves this null, so the lookup methods throw unless the
        /// instance was filled by deserialization or by the other constructor.
        /// </summary>
        [DataMember]
        private List<Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes.FlowConfiguration> flowConfigurationSequences;

        /// <summary>
        /// Initializes a new instance of the FcwConfiguration
        /// </summary>
        public FcwConfiguration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FcwConfiguration
        /// </summary>
        /// <param name="flowConfigurationSequences">Flow configuration sequences</param>
        public FcwConfiguration(List<Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes.FlowConfiguration> flowConfigurationSequences)
        {
            if (flowConfigurationSequences == null)
            {
                throw new ArgumentNullException("flowConfigurationSequences");
            }

            this.flowConfigurationSequences = flowConfigurationSequences;
        }

        /// <summary>
        /// Gets all flow configuration sequences.
        /// </summary>
        /// <returns>Flow configuration.</returns>
        public IEnumerable<Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes.FlowConfiguration> GetFlowConfigurationSequences()
        {
            return this.flowConfigurationSequences;
        }

        /// <summary>
        /// Gets the flow configuration for the specified sequence.
        /// </summary>
        /// <param name="id">Sequence Id</param>
        /// <returns>Flow configuration.</returns>
        public Datatypes.FlowConfiguration GetFlowConfigurationSequence(Guid id)
        {
            // Matches on the flow configuration ID, not a sequence ID; returns null when none
            // matches, and the first match when IDs repeat.
            return flowConfigurationSequences.Where(x => x.ID == id).FirstOrDefault();
        }

        /// <summary>
        /// Gets the sequence content information of the specified sequence.
        /// </summary>
        /// <param name="id">Sequence Id.</param>
        /// <returns>Sequence content info.</returns>
        public Datatypes.SequenceContentInfo GetSequenceInfo(Guid id)
        {
            foreach (Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes.FlowConfiguration info in this.flowConfigurationSequences)
            {
                // Searches every flow configuration in order, and the first one holding the
                // sequence ID wins.
                if (info.GetSequenceInfo(id) != null)
                {
                    return info.GetSequenceInfo(id);
                }
            }

            return null;
        }
    }
}
