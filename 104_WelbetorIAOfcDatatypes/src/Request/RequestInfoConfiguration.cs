using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Ofc.Datatypes.Request
{
    /// <summary>
    /// The Request Information Configuration.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RequestInfo))]
    public class RequestInfoConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the RequestInfoConfiguration.
        /// </summary>
        public RequestInfoConfiguration()
        {
        }

        /// <summary>
        /// Gets or sets the RequestInformations.
        /// </summary>
        [DataMember]
        public IEnumerable<RequestInfo> RequestInfos 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets Request Information by ID.
        /// </summary>
        /// <param name="id">The ID to get by.</param>
        /// <returns>Specific RequestInformation.</returns>
        public RequestInfo GetSpecificRequestInfo(string id)
        {
            // An empty id is also reported as ArgumentNullException.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            // Single throws if no entry or more than one entry matches, and a null RequestInfos or
            // a null Id throws too; matching follows the current culture, so case rules depend on
            // locale.
            return this.RequestInfos.Single(x => x.Id.Equals(id, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
