namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Message define for querry parameter
    /// </summary>
    [DataContract]
    public class GetParameterValueRequestMessage : ServiceRequestMessage
    {
        #region Properties
        /// <summary>
        /// Get or set the Parameter names
        /// </summary>
        [DataMember]
        public List<string> Parameters { get; set; }
        #endregion
    }
}
