namespace Welbetor.IA.Dyf.Fcw.UI.Common.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes;

    /// <summary>
    /// The configration class for Fcw. This object will be serialized to FcwConfiguration.xml.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FlowConfiguration))]
    public class FcwConfiguration
    {
        /// <summary>
        /// The parameterless constructor leaves this null; the serializer fills it from the XML,
        /// and every lookup below throws while it is still null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        private List<FlowConfiguration> flowConfigurationSequences;

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwConfiguration" /> class.
        /// </summary>
        public FcwConfiguration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwConfiguration" /> class.
        /// </summary>
        /// <param name="flowConfigurationSequences">The flowConfiguration instance list.</param>
        public FcwConfiguration(List<FlowConfiguration> flowConfigurationSequences)
        {
            this.flowConfigurationSequences = flowConfigurationSequences;
        }

        /// <summary>
        /// Gets the FlowConfiguration instance list.
        /// </summary>
        /// <returns>FlowConfiguration instances list.</returns>
        public IEnumerable<FlowConfiguration> GetFlowConfigurationSequences()
        {
            return this.flowConfigurationSequences;
        }

        /// <summary>
        /// Gets FlowConfiguration by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>FlowConfiguration by id.</returns>
        public FlowConfiguration GetFlowConfigurationSequence(Guid id)
        {
            // Returns null when no flow has the id; with duplicate ids, the first one in list
            // order is returned.
            return this.flowConfigurationSequences.Where(x => x.ID == id).FirstOrDefault();
        }

        /// <summary>
        /// Gets the sequence information by id.
        /// </summary>
        /// <param name="id">The sequence id.</param>
        /// <returns>SequenceConfiguration instance, if return null specifies doesn't found.</returns>
        public SequenceContentInfo GetSequenceInfo(Guid id)
        {
            // The flows are searched in list order, so the first flow holding the sequence id
            // wins.
            foreach (FlowConfiguration flowConfig in this.flowConfigurationSequences)
            {
                if (flowConfig.GetSequenceInfo(id) != null)
                {
                    // The lookup runs a second time; it only scans the list and has no side
                    // effects.
                    return flowConfig.GetSequenceInfo(id);
                }
            }

            // Null means no flow holds the sequence id.
            return null;
        }
    }
}
