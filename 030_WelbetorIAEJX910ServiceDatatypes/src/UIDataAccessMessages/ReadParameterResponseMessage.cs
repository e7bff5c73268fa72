namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Message define for querry parameter
    /// </summary>
    [DataContract]
    public class ReadParameterResponseMessage : ServiceResponseMessage
    {
        /// <summary>
        /// Get or set the Parameter names
        /// </summary>
        [DataMember]
        public List<string> Parameters { get; set; }
        /// <summary>
        /// The flag of action result
        /// </summary>
        [DataMember]
        public bool IsSucceed { get; set; }
    }
}
